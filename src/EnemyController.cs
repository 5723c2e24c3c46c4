/*
 * Drives one enemy: it sets the enemy's type, arms it, fires at the player when close and tracks
 * its health until it dies. A spawner sets the type through SetBehavior (a letter code plus a kill
 * reward) or through setBehaviour (a type name, which then runs StartEnemy). StartEnemy sets
 * health, weapon, range, fire rate and textures, and starts looking for the player. Once Player is
 * found, Update calls CanFire each frame the player is in range, and CanFire schedules goFire or
 * Shoot by name. TakeDamage lowers health, updates the bar, and runs the death steps once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyController : MonoBehaviour

{
	public Animator enemyAnimator;
	public GameObject Enemy;
	public GameObject Player;
	public WeaponLauncher[] weaponLauncher;
	private bool isAlert = false;
	public int currentHealth;
	/// <summary>
	/// Set once health reaches zero; after that TakeDamage changes nothing.
	/// </summary>
	private bool isDead = false;
	public GameObject enemyCollider;
	public EnemyController.EnemyType selectedType;
	public GameObject enemyPanel;
	public GameObject rifle;
	public GameObject rocket;
	/// <summary>
	/// Index into weaponLauncher for gun and missile, or the 1 or 2 code that Shoot maps to grenade
	/// or mine.
	/// </summary>
	private int weaponLauncherIndex;
	/// <summary>
	/// Attack range in world units; it stays 0 until InitIalizeEnemyBehavior sets it, and no
	/// distance is below 0.
	/// </summary>
	private int distanceToAttach;
	/// <summary>
	/// Number of in-range calls between shots, counted by fireCounter in CanFire.
	/// </summary>
	private int fireRate;
	public GameObject minePrefab;
	public GameObject grenadePrefab;
	public GameObject enemyHandPos;
	/// <summary>
	/// True picks the 0.4 s goFire path (launcher weapons); false picks the 1.2 s Shoot path (a
	/// thrown grenade or mine).
	/// </summary>
	private bool animationType;
	public Texture[] vehicleTextures;
	public Texture[] enemyTextures;
	public GameObject enemyModel;
	public Destroyer destroyer;
	private int fireCounter = 0;

	/// <summary>
	/// Written by CanFire and read later by goFire or Shoot when the Invoke runs.
	/// </summary>
	private int weaponIndex;

	/// <summary>
	/// Multiplier for the throw in Shoot; it keeps its last value between throws.
	/// </summary>
	private int force;

	public int startingHealth = 100;

	/// <summary>
	/// Maps a full type name to selectedType and then always runs StartEnemy; an unknown name
	/// leaves selectedType as it was but still starts the enemy.
	/// </summary>
	public void setBehaviour(string type)
	{
		if (type.Equals("EnemyWithCar"))
		{
			this.selectedType = EnemyController.EnemyType.EnemyWithCar;
		}
		else if (type.Equals("EnemyWithGun"))
		{
			this.selectedType = EnemyController.EnemyType.EnemyWithGun;
		}
		else if (type.Equals("EnemyWithMissile"))
		{
			this.selectedType = EnemyController.EnemyType.EnemyWithMissile;
		}
		else if (type.Equals("EnemyWithGrenade"))
		{
			this.selectedType = EnemyController.EnemyType.EnemyWithGrenade;
		}
		else if (type.Equals("EnemyWithMine"))
		{
			this.selectedType = EnemyController.EnemyType.EnemyWithMine;
		}
		this.StartEnemy();
	}

	// Standard start function
	private void StartEnemy()
	{
		// Health comes first, then the type-specific setup, which needs selectedType already
		// chosen. destroyer is fetched last, so SetBehavior needs it assigned in the Inspector if
		// it runs before this.
		this.InitializeHealth();
		this.InitIalizeEnemyBehavior();
		this.InitializeCarsOrEnemyTextures();
		// The player may not exist yet, so the search runs in a coroutine rather than here.
		base.StartCoroutine(this.findingPlayer());
		this.destroyer = base.gameObject.GetComponent<Destroyer>();
	}

	/// <summary>
	/// Waits one second, then looks for a PlayerController about once a second until Player is set;
	/// Update stays idle until then.
	/// </summary>
	private IEnumerator findingPlayer()
	{
		yield return new WaitForSeconds(1f);
		while (Player == null)
		{
			PlayerController playerController = FindObjectOfType<PlayerController>();
			if (playerController) Player = playerController.gameObject;
			yield return null;
			yield return new WaitForSeconds(1f);
		}
		StopCoroutine(findingPlayer());
		yield break;
	}

	private void InitializeCarsOrEnemyTextures()
	{
		// Picks a random skin from enemyTextures for the model's third material slot. Random.Range
		// with ints excludes its maximum, so the index runs from 0 to Length-1. The model needs at
		// least three materials and the array must not be empty.
		this.enemyModel.GetComponent<SkinnedMeshRenderer>().materials[2].mainTexture = enemyTextures[UnityEngine.Random.Range(0, enemyTextures.Length)];
	}

	/// <summary>
	/// Letter code used by the wave spawner: A to E map to car, gun, missile, grenade and mine,
	/// with kill rewards of 100 to 500. It does not run StartEnemy, and an unknown letter changes
	/// nothing.
	/// </summary>
	public void SetBehavior(string val)
	{
		if (val == "A")
		{
			this.selectedType = EnemyController.EnemyType.EnemyWithCar;
			this.destroyer.CashPrice = 100;
		}
		else if (val == "B")
		{
			this.selectedType = EnemyController.EnemyType.EnemyWithGun;
			this.destroyer.CashPrice = 200;
		}
		else if (val == "C")
		{
			this.selectedType = EnemyController.EnemyType.EnemyWithMissile;
			this.destroyer.CashPrice = 300;
		}
		else if (val == "D")
		{
			this.selectedType = EnemyController.EnemyType.EnemyWithGrenade;
			this.destroyer.CashPrice = 400;
		}
		else if (val == "E")
		{
			this.selectedType = EnemyController.EnemyType.EnemyWithMine;
			this.destroyer.CashPrice = 500;
		}
	}

	/// <summary>
	/// Sets the panel, visible weapon, launcher index, range, fire rate and shot path for each
	/// type, using vehicleTextures 0 to 4 in enum order from car. None matches no branch and leaves
	/// every setting at its default.
	/// </summary>
	private void InitIalizeEnemyBehavior()
	{
		if (this.selectedType == EnemyController.EnemyType.EnemyWithCar)
		{
			// Cars carry no weapon: their panel is hidden and Update has no attack branch for
			// them.
			this.enemyPanel.SetActive(false);
			this.enemyCollider.gameObject.GetComponent<MeshRenderer>().material.mainTexture = this.vehicleTextures[0];
		}
		else if (this.selectedType == EnemyController.EnemyType.EnemyWithGun)
		{
			this.enemyPanel.SetActive(true);
			this.rifle.SetActive(true);
			this.rocket.SetActive(false);
			this.weaponLauncherIndex = 0;
			this.distanceToAttach = 80;
			this.fireRate = 50;
			this.animationType = true;
			this.enemyCollider.gameObject.GetComponent<MeshRenderer>().material.mainTexture = this.vehicleTextures[1];
		}
		else if (this.selectedType == EnemyController.EnemyType.EnemyWithMissile)
		{
			this.enemyPanel.SetActive(true);
			this.rifle.SetActive(false);
			this.rocket.SetActive(true);
			this.weaponLauncherIndex = 1;
			this.distanceToAttach = 80;
			this.fireRate = 50;
			this.animationType = true;
			this.enemyCollider.gameObject.GetComponent<MeshRenderer>().material.mainTexture = this.vehicleTextures[2];
		}
		else if (this.selectedType == EnemyController.EnemyType.EnemyWithGrenade)
		{
			this.enemyPanel.SetActive(true);
			this.rifle.SetActive(false);
			this.rocket.SetActive(false);
			// Grenade and mine share the thrown path; this 1 or 2 is read by Shoot to choose the
			// prefab and force, not used as a launcher index.
			this.weaponLauncherIndex = 1;
			this.distanceToAttach = 50;
			this.fireRate = 200;
			this.animationType = false;
			this.enemyCollider.gameObject.GetComponent<MeshRenderer>().material.mainTexture = this.vehicleTextures[3];
		}
		else if (this.selectedType == EnemyController.EnemyType.EnemyWithMine)
		{
			this.enemyPanel.SetActive(true);
			this.rifle.SetActive(false);
			this.rocket.SetActive(false);
			this.weaponLauncherIndex = 2;
			this.distanceToAttach = 50;
			this.fireRate = 200;
			this.animationType = false;
			this.enemyCollider.gameObject.GetComponent<MeshRenderer>().material.mainTexture = this.vehicleTextures[4];
		}
	}

	private void InitializeHealth()
	{
		this.currentHealth = this.startingHealth;
		// Fills the health bar; the bar takes a fraction, with 1 meaning full.
		GetComponent<EnemyLocator>().updateBarValue(1f);
	}

	// Update is called once per frame
	private void Update()
	{
		// Nothing happens until findingPlayer has found the player.
		if (Player == null)
		{
			return;
		}
		// Launcher types clear FireReady, set Fire, and turn the Enemy object to face the player
		// while in range.
		if (this.selectedType == EnemyController.EnemyType.EnemyWithGun || this.selectedType == EnemyController.EnemyType.EnemyWithMissile)
		{
			float distance = Vector3.Distance(this.Player.transform.position, base.transform.position);
			if (distance < this.distanceToAttach)
			{
                enemyAnimator.SetBool("FireReady", false);
                this.enemyAnimator.SetBool("Fire", true);
				this.CanFire(this.weaponLauncherIndex);
				this.Enemy.transform.LookAt(this.Player.transform);
			}
		}
		if (this.selectedType == EnemyController.EnemyType.EnemyWithGrenade || this.selectedType == EnemyController.EnemyType.EnemyWithMine)
		{
			float distance = Vector3.Distance(this.Player.transform.position, base.transform.position);
			if (distance < this.distanceToAttach)
			{
                // Thrown types use the FireReady pose instead; the throw itself comes later from
                // Shoot.
                enemyAnimator.SetBool("FireReady", true);
				this.CanFire(this.weaponLauncherIndex);
				this.Enemy.transform.LookAt(this.Player.transform);
			}
		}
	}

	/// <summary>
	/// Runs by name through Invoke from CanFire and fires the launcher chosen by weaponIndex, so
	/// weaponLauncher needs entries 0 and 1 for gun and missile.
	/// </summary>
	private void goFire()
	{
		this.weaponLauncher[this.weaponIndex].Shoot();
	}

	/// <summary>
	/// Fires on the call that pushes fireCounter past fireRate. With fireRate 50, call 51 fires and
	/// resets the counter, giving one shot every 51 in-range frames. The trigger starts the
	/// animation, and Invoke delays the shot itself by 0.4 s or 1.2 s.
	/// </summary>
	public void CanFire(int index)
	{
		this.fireCounter++;
		this.weaponIndex = index;
		if (this.fireCounter > this.fireRate)
		{
			this.fireCounter = 0;
			this.enemyAnimator.SetTrigger("canFire");
			if (animationType)
			{
				// Invoke takes the method name as a string, so renaming goFire or Shoot stops the
				// shot from happening.
				base.Invoke("goFire", 0.4f);
			}
			else
			{
				base.Invoke("Shoot", 1.2f);
			}
			print("Shoot");
		}
	}

	// shoot grenade and land mine function
	public void Shoot()
	{
		// Grenade is the default prefab; force stays at its last value if weaponIndex is neither 1
		// nor 2.
		GameObject prefab = this.grenadePrefab;
		if (weaponIndex == 1)
		{
			prefab = this.grenadePrefab;
			this.force = 250;
		}
		else if (weaponIndex == 2)
		{
			prefab = this.minePrefab;
			this.force = 100;
		}
		// Spawns 2 units above the hand with the Enemy's local rotation. The projectile and
		// enemyCollider both need a BoxCollider for IgnoreCollision, which keeps the throw from
		// hitting its thrower.
		GameObject projectile = UnityEngine.Object.Instantiate(prefab, new Vector3(this.enemyHandPos.transform.position.x, this.enemyHandPos.transform.position.y + 2f, this.enemyHandPos.transform.position.z), this.Enemy.transform.localRotation);
		Physics.IgnoreCollision(projectile.GetComponent<BoxCollider>(), this.enemyCollider.GetComponent<BoxCollider>());
		// The offset to the player is not normalized, so the push grows with distance: a player 20
		// units away with force 250 gets a force of 5000.
		projectile.GetComponent<Rigidbody>().AddForce((this.Player.transform.position - this.Enemy.transform.position) * this.force);
	}

	/// <summary>
	/// The bar shows health over 100, so 100 health hit for 30 shows 0.7. At 0 or less the enemy is
	/// marked dead first, so later hits neither lower health nor repeat the death steps. The death
	/// steps enable the Destroyer, play a voice line if a sound controller exists, and remove the
	/// health bar.
	/// </summary>
	public void TakeDamage(int amount)
	{
		if (!this.isDead)
		{
			this.currentHealth -= amount;
			GetComponent<EnemyLocator>().updateBarValue(this.currentHealth / 100f);
		}
		if (this.currentHealth <= 0 && !this.isDead)
		{
			this.isDead = true;
			base.gameObject.GetComponent<Destroyer>().enabled = true;
			if (Singleton<GameController>.Instance.soundController != null)
			{
				Singleton<GameController>.Instance.soundController.VoiceSound();
			}
			base.GetComponent<EnemyLocator>().DestroyHealthBar();
		}
	}

	/// <summary>
	/// None is the default before any behaviour is set; the other values follow the A to E order of
	/// SetBehavior.
	/// </summary>
	public enum EnemyType
	{
		None,
		EnemyWithCar,
		EnemyWithGun,
		EnemyWithMissile,
		EnemyWithGrenade,
		EnemyWithMine
	}
}
