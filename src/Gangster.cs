/*
 * Drives one non-player character. It picks a weapon setup, wanders or chases on a NavMeshAgent,
 * and feeds movement and attack values into an Animator and a GunCS. Start (when isStart is set)
 * or an outside call to setBehaviour runs StartEnemy, which caches components, configures weapon
 * and animator, and launches the move coroutine. move picks a random reachable NavMesh point,
 * waits, then sets it as the agent's destination; Update restarts move each time the agent
 * arrives, so the two alternate while the character lives. Update chooses walk, run, chase or
 * shoot from Alerted, the weapon and the distance to CurrTargetObj, while Damage, trigger
 * callbacks and animation events change the flags it reads; death runs through Damage into
 * EnemyDead.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Serialization;

public class Gangster : MonoBehaviour
{
	public enum Role
	{
		Civilian				= 0,
		PoliceMan				= 1,
		Gangster				= 2,
		Terrorist				= 3
	}

	/// <summary>
	/// Selects which kill counter EnemyDead reports to when this character dies.
	/// </summary>
	public Role characterRole = Role.PoliceMan;

	public enum b
	{
		RunAway,
		StreetFighting,
		StreetShooting
	}

	public enum e
	{
		Normal,
		Fighter,
		Shooter,
		Idle
	}

	public enum Weapon
	{
		Normal,
		Bat,
		Pistol,
		Rifle,
		Idle,
	}

	public string _type;

	public bool isStart;

	public Animator Anim;

	public float totalHealth;

	public GunCS Gun;

	public Transform MainBody;

    /// <summary>
    /// Set from the string passed to setBehaviour; it decides the loadout in StartEnemy and which
    /// branch of Update runs.
    /// </summary>
    public Weapon GansgterWeapon;

	/// <summary>
	/// Copied into the Animator bool "CombatMode" in StartEnemy; the Start* animation helpers read
	/// that Animator bool, not this field.
	/// </summary>
	public bool CombatMode;

	public bool Alerted;

	public NavMeshAgent Agent;

	/// <summary>
	/// Radius of the random offset move adds around the character or, when alerted, around the
	/// target; also the search radius for NavMesh.SamplePosition. move resets it to 15 while
	/// alerted.
	/// </summary>
	public float walkRadius = 15f;

	public float walkSpeed = 2f;

	public float runSpeed = 4f;

	/// <summary>
	/// Seconds move waits at a reached point before issuing the next destination while not alerted.
	/// </summary>
	public float stayTime = 5f;

	public float shootTime = 5f;

	public float attackTime = 5f;

	public GameObject PlayerTarget;

	public GameObject CurrTargetObj;

	public GameObject PlayerTargetVehicle;

	public string targetName { get; set; }

	private int idleIndex;

	private int walkIndex;

	private int runIndex;

	private int shootIndex;

	/// <summary>
	/// Distance in world units to CurrTargetObj, refreshed every alerted frame; Update compares it
	/// with 15 and 30 to choose between shooting, chasing and roaming.
	/// </summary>
	public float NextDistance;

	/// <summary>
	/// Blend value moved toward 1 (or toward 0 when idling) at 2 per second and sent to the
	/// Animator as "MeleeType"; starting from 0 it reaches 1 after half a second.
	/// </summary>
	private float meleSpeed;

	public SkinnedMeshRenderer Skin;

	public Material[] Faces;

	public Material[] Uniforms;

	/// <summary>
	/// True while a player collider is inside this trigger (bat wielders only); makes the bat
	/// branch of Update hold the agent still.
	/// </summary>
	private bool isNearTo;

	private NavMeshPath path;

	/// <summary>
	/// Last random NavMesh point chosen by move; Update clears it to Vector3.zero when it restarts
	/// the chase.
	/// </summary>
	public Vector3 currTarget;

	/// <summary>
	/// Set once a ranged character within 15 units has arrived; move checks it to decide whether to
	/// open a shooting window.
	/// </summary>
	private bool activateShoot;

   private bool isDead;

	public bool canStop;

	public bool canShoot;

    /// <summary>
    /// True while the Animator is in the "Hites" state, so Damage skips re-triggering the hit
    /// animation.
    /// </summary>
    private bool OnHit;

    private EnemyLocator HealthBar;

    private int hitIndex;

    public string[] HittingStrings = new string[]{"Hit", "Hit_1", "Hit_2", "Hit_3"};

	public GameObject MoneyPack;

	/// <summary>
	/// Copy of the AnimIndex given to SwitchMyWeapon: 0 for Normal, Bat and Idle, 1 for Pistol, 2
	/// for Rifle. Shooting only calls Gun.shoot when it is above 0, and the IdleType, WalkType and
	/// RunType floats take it as their value.
	/// </summary>
	public int ShootTypeIndex;

	/// <summary>
	/// These colliders start disabled in StartEnemy and are switched on and off by the
	/// animation-event methods at the end of the class.
	/// </summary>
	public SphereCollider RightHandCollider;
	public SphereCollider LeftHandCollider;
	public SphereCollider RightFootCollider;
	public SphereCollider LeftFootCollider;
	// Equiped Bat
	public CapsuleCollider BatCollider;



    /// <summary>
    /// Maps the type string to a Weapon and then starts the character; a string matching none of
    /// the five names leaves GansgterWeapon unchanged. "Idle" also disables the agent so the
    /// character stands in place.
    /// </summary>
    public void setBehaviour(string type)
    {
        if (type.Equals("Normal"))
        {
            GansgterWeapon = Weapon.Normal;
        }
        else if (type.Equals("Bat"))
        {
            GansgterWeapon = Weapon.Bat;
        }
        else if (type.Equals("Pistol"))
        {
            GansgterWeapon = Weapon.Pistol;
        }
        else if (type.Equals("Rifle"))
        {
            GansgterWeapon = Weapon.Rifle;

        }
        else if (type.Equals("Idle"))
        {
            Agent.enabled = false;
            GansgterWeapon = Weapon.Idle;
        }

		StartEnemy();
    }

    /// <summary>
    /// Must run before Update can work, since it fetches Anim, Agent and HealthBar. SwitchMyWeapon
    /// gets (animation index, gun index) pairs: (0,10) for Normal and Idle, (0,0) for Bat, (1,1)
    /// for Pistol, (2,2) for Rifle. Anim.Rebind resets the Animator before the new parameters go
    /// in.
    /// </summary>
    private void StartEnemy()
    {
        Anim = gameObject.GetComponent<Animator>();
        Agent = GetComponentInParent<NavMeshAgent>();

        HealthBar = GetComponentInParent<EnemyLocator>();

        Anim.Rebind();

        if (GansgterWeapon == Weapon.Normal)
        {
            SwitchMyWeapon(0, 10);
            CombatMode = false;
        }
        else if (GansgterWeapon == Weapon.Bat)
        {

            SwitchMyWeapon(0, 0);
            CombatMode = true;
        }
        else if (GansgterWeapon == Weapon.Pistol)
        {
            SwitchMyWeapon(1, 1);
            CombatMode = true;
        }
        else if (GansgterWeapon == Weapon.Rifle)
        {
            SwitchMyWeapon(2, 2);
            CombatMode = true;
        }
        else if (GansgterWeapon == Weapon.Idle)
        {
            SwitchMyWeapon(0, 10);
            CombatMode = false;
        }
        Gun.isGansgter = true;

        Anim.SetBool("CombatMode", CombatMode);

        // Strike colliders stay off until an animation event turns them on, so merely touching the
        // character does not land a blow.
        RightHandCollider.enabled=false;
        LeftHandCollider.enabled=false;
        LeftFootCollider.enabled=false;
        RightFootCollider.enabled=false;
        BatCollider.enabled=false;

        StartIdle(0);
        targetName = "Player";
        hitIndex = UnityEngine.Random.Range(0, HittingStrings.Length);

        // Idle characters get no wander coroutine; Update keeps them in the idle pose instead.
        if (GansgterWeapon != Weapon.Idle)
            StartCoroutine("move");

    }

	/// <summary>
	/// Puts a random face into material slot 0 and a random uniform into slot 2, so the renderer
	/// needs at least three slots. The array is written back because sharedMaterials returns a
	/// copy.
	/// </summary>
	private void changeUniform()
	{
		int index = UnityEngine.Random.Range(0, Uniforms.Length);
		int cindex = UnityEngine.Random.Range(0, Faces.Length);
		Material[] mats = Skin.sharedMaterials;
		mats[0] = Faces[cindex];
		mats[2] = Uniforms[index];
		Skin.sharedMaterials = mats;
	}

    /// <summary>
    /// After a random 1 to 2 second delay, polls about once per second for an object tagged
    /// "VehiclePlayer" until one exists, then makes it the current target.
    /// </summary>
    IEnumerator findingPlayerVehicle()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 2f));
        print(PlayerTargetVehicle +" Searching...");
        while(PlayerTargetVehicle == null) {
            PlayerTargetVehicle = GameObject.FindGameObjectWithTag("VehiclePlayer");
            yield return null;
            yield return new WaitForSeconds(1);
        }
        targetName = "Vehicle";
        CurrTargetObj = PlayerTargetVehicle;
        print("Found : " +targetName + "   =>"+ CurrTargetObj.name);
        StopCoroutine(findingPlayerVehicle());
    }

    /// <summary>
    /// Same polling for an object tagged "FighterPlayer"; the aim point is that object's first
    /// child, so the player must have at least one child transform.
    /// </summary>
    IEnumerator findingPlayer()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(1f,2f));
        print(targetName + " Searching...");
        while(PlayerTarget == null) {
            PlayerTarget = GameObject.FindGameObjectWithTag("FighterPlayer");
            yield return null;
            yield return new WaitForSeconds(1);
        }
        targetName = "HitPoint";
        CurrTargetObj = PlayerTarget.transform.GetChild(0).transform.gameObject;
        print("Found : " +targetName + "   =>"+ CurrTargetObj.name );
        StopCoroutine(findingPlayer());
    }

	/// <summary>
	/// "Player" and "FighterPlayer" both aim at the on-foot player, and "Vehicle" aims at the
	/// player's vehicle; any other string changes nothing. A cached target is used at once;
	/// otherwise the matching search coroutine is restarted.
	/// </summary>
	public void ChangeAimTarget(string t)
	{

		if (t == "Player" || t.Equals("FighterPlayer"))
		{

			if (PlayerTarget == null)
			{
				StopCoroutine(findingPlayer());
				StartCoroutine(findingPlayer());
			}
			else
			{
				CurrTargetObj = PlayerTarget.transform.GetChild(0).transform.gameObject;
			}
		}

		else if (t == "Vehicle")
		{
			if (PlayerTargetVehicle == null)
			{
				StopCoroutine(findingPlayerVehicle());
				StartCoroutine(findingPlayerVehicle());
			}
			else
			{
				CurrTargetObj = PlayerTargetVehicle;
			}
		}
	}

	// Use this for initialization
	void Start()
	{
		print(("local rotation :") + transform.localRotation);
		print(("local Eularengle :") + transform.eulerAngles);

		// Characters with isStart configure themselves from _type; others wait for another caller
		// to run setBehaviour.
		if (isStart)
		{
			setBehaviour(_type);
			ChangeAimTarget("FighterPlayer");
		}
	}



	// Update is called once per frame
	void Update()
		{
		// After death Update does nothing, so the agent stays stopped as EnemyDead left it.
		if (isDead)
			return;


		// When the player dies, armed characters drop their alert and stop shooting, which sends
		// them into the calm wandering branch below.
		if (Singleton<GameController>.Instance.playerController.isDead && !GansgterWeapon.Equals(Weapon.Idle))
        {
            if (Alerted)
                Alerted = false;

            CombatMode = false;
            canStop = true;
            canShoot = false;
        }

        // Idle characters only hold the idle pose; the rest of Update is skipped.
        if (GansgterWeapon == Weapon.Idle)
		{
            StartIdle(0);
            return;
        }

        // While the hit reaction plays, the agent is frozen and shooting stops, and the frame ends
        // here so no movement logic fights the animation.
        if (Anim.GetCurrentAnimatorStateInfo(0).IsName("Hites"))
        {
            {
                if (Anim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0f)
                {
                    Agent.speed = 0;
                    Agent.acceleration = 120;
                    print("Oh man ! i' hitting....");
                    canShoot = false;
                    OnHit = true;
                    Shooting(canShoot);
                    Agent.Stop();
					return;
                }
            }
        }

        // Cleared on every frame outside the hit state, so Damage can trigger the next hit
        // reaction.
        OnHit = false;

        if (Alerted)
        {
            if (CurrTargetObj)
            {
                meleSpeed = Mathf.MoveTowards(meleSpeed, 1, Time.deltaTime * 2f);
                NextDistance = Vector3.Distance(transform.position, CurrTargetObj.transform.position);
                // Bat wielders chase the target's position directly; whether they stop depends on
                // isNearTo, which the trigger callbacks set.
                if (GansgterWeapon == Weapon.Bat)
                {
                    if (Agent.destination != CurrTargetObj.transform.position)
                    {
                        Agent.SetDestination(CurrTargetObj.transform.position);
                       
                    }

                    if (isNearTo)
                    {
                        if (Agent.speed != 0)
                        {
                            // Stopping move keeps it from overwriting the chase destination with a
                            // random point.
                            StopCoroutine("move");
                            Agent.speed = 0;
                            Agent.Stop();
                        }
                    }
                    else
                    {
                        if (Agent.speed != runSpeed)
                        {
                            StopCoroutine("move");
                            Agent.speed = runSpeed;
                            Agent.Resume();
                        }

                    }
                    // Here canShoot means in melee reach (set by hitMe). Out of reach, the body
                    // runs facing the agent's heading; in reach, it turns toward the target.
                    if (!canShoot)
                    {
                        StartRunning(meleSpeed);
                        MainBody.transform.rotation = Quaternion.Slerp(MainBody.transform.rotation, transform.parent.rotation, Time.deltaTime * 20);
                    }
                    else
                    {
                        Vector3 relativePos = CurrTargetObj.transform.position - MainBody.transform.position;
                        // Zeroing y keeps the body upright when the target is higher or lower.
                        relativePos.y = 0;
                        Quaternion rotation = Quaternion.LookRotation(relativePos);
                        MainBody.transform.rotation = Quaternion.Slerp(MainBody.transform.rotation, rotation, Time.deltaTime * 20);
                    }
                    // For a bat ShootTypeIndex is 0, so this only switches the Animator to
                    // CombatType 3 without firing the gun.
                    Shooting(canShoot);
                }
                else
                {
					// Non-bat characters pick one of three bands by distance. For example, at 10
					// units they shoot once arrived, at 20 they chase the target, and at 40 they
					// keep running between move's random points.
					if (NextDistance < 30)
					{
						if (NextDistance < 15)
						{
							print("Gangster: i've found point < 30 ");
							// Arriving at a random point near the target (see move) opens fire;
							// restarting move lets it open a shooting window, since activateShoot
							// is now true.
							if (Agent.remainingDistance <= 1)
							{
								canShoot = true;
								activateShoot = true;
                                // The speed check makes this block run once per arrival: speed
                                // becomes 0, so later frames skip it until a new destination
                                // raises the speed again.
                                if (Agent.speed != 0)
								{
									Agent.acceleration = 60;
									Agent.speed = 0;
									Agent.Stop();
									StopCoroutine("move");
									StartCoroutine("move");
								}
							}
							else
							{
								print("Gangster: 'm runing to point < 30 with no shooting");
								if (Agent.speed != runSpeed)
								{
									Agent.acceleration = 5;
									Agent.speed = runSpeed;
									Agent.Resume();
								}
								meleSpeed = Mathf.MoveTowards(meleSpeed, 1, Time.deltaTime * 2f);
								StartRunning(meleSpeed);
								activateShoot = false;
								canShoot = false;
							}
							Shooting(canShoot);
							if (canShoot && CurrTargetObj != null)
							{
								Gun.setAimToTarget(CurrTargetObj.transform);
								Vector3 relativePos = CurrTargetObj.transform.position - MainBody.transform.position;
								relativePos.y = 0;
								Quaternion rotation = Quaternion.LookRotation(relativePos);
								MainBody.transform.rotation = Quaternion.Slerp(MainBody.transform.rotation, rotation, Time.deltaTime * 10);
							}
							else
							{
								MainBody.transform.rotation = Quaternion.Slerp(MainBody.transform.rotation, transform.parent.rotation, Time.deltaTime * 10);

							}

						}
						else
						{
							// A direct chase replaces whatever random point move had picked.
							if (Agent.destination != CurrTargetObj.transform.position)
							{
								currTarget = Vector3.zero;
								StopCoroutine("move");
								StartCoroutine("move");
								Agent.SetDestination(CurrTargetObj.transform.position);
							}

							if (Agent.speed != runSpeed)
							{
								Agent.acceleration = 5;
								Agent.speed = runSpeed;
								Agent.Resume();
							}
							MainBody.transform.rotation = Quaternion.Slerp(MainBody.transform.rotation, transform.parent.rotation, Time.deltaTime * 10);
							meleSpeed = Mathf.MoveTowards(meleSpeed, 1, Time.deltaTime * 2f);
							StartRunning(meleSpeed);
							activateShoot = false;
							canShoot = false;
							Shooting(canShoot);
						}
					}
					else
					{
						meleSpeed = Mathf.MoveTowards(meleSpeed, 1, Time.deltaTime * 2f);
						StartRunning(meleSpeed);
						canShoot = false;
						Shooting(canShoot);
						// Beyond 30 units the character keeps running between move's random points
						// near the target, restarting move at each arrival.
						if (Agent.remainingDistance <= 1)
						{
							if (Agent.speed != 0)
							{
								Agent.acceleration = 60;
								Agent.speed = 0;
								Agent.Stop();
								StopCoroutine("move");
								StartCoroutine("move");
							}
						}
						else
						{
							if (Agent.speed != runSpeed)
							{
								Agent.acceleration = 5;
								Agent.speed = runSpeed;
								Agent.Resume();
							}
						}
					}
				}

            }
            else
            {
				// Alerted with no target: the character keeps running between random points around
				// itself.
				meleSpeed = Mathf.MoveTowards(meleSpeed, 1, Time.deltaTime * 2f);
				StartRunning(meleSpeed);
				canShoot = false;
				Shooting(canShoot);
				if (Agent.remainingDistance <= 1)
				{
					if (Agent.speed != 0)
					{
						Agent.acceleration = 60;
						Agent.speed = 0;
						Agent.Stop();
						StopCoroutine("move");
						StartCoroutine("move");
					}
				}
				else
				{
					if (Agent.speed != runSpeed)
					{
						Agent.acceleration = 5;
						Agent.speed = runSpeed;
						Agent.Resume();
					}
				}
			}
		}
		else
		{
			// Calm wandering: walk while the destination is more than 1 unit away, then idle and
			// restart move, which waits stayTime before choosing the next point.
			if (Agent.remainingDistance > 1)
			{
				meleSpeed = Mathf.MoveTowards(meleSpeed, 1, Time.deltaTime * 2f);
				StartWalking(meleSpeed);
				if (Agent.speed != walkSpeed)
				{
					

					Agent.acceleration = 5;
					Agent.speed = walkSpeed;
					Agent.Resume();
				}
			}
			else
			{
				meleSpeed = Mathf.MoveTowards(meleSpeed, 0, Time.deltaTime * 2f);
				StartIdle(meleSpeed);
				if (Agent.speed != 0)
				{
					Agent.acceleration = 60;
					Agent.speed = 0;
					Agent.Stop();
					StopCoroutine("move");
					StartCoroutine("move");
					if (canShoot)
						canShoot = false;
				}
			}
		}


    }

	/// <summary>
	/// Called when the player enters a bat wielder's trigger. It holds the character in place and
	/// lets it attack.
	/// </summary>
	public void hitMe()
	{
		StopCoroutine("move");
		isNearTo = true;
		canShoot = true;
	}

	void OnTriggerEnter(Collider coll)
	{
		// Only Weapon.Bat characters react to the trigger, and the touch also alerts them.
		if (coll.gameObject.tag.Equals("Player") || coll.gameObject.tag.Equals("FighterPlayer"))
            if (GansgterWeapon == Weapon.Bat)
            {
				print(coll.gameObject.name + " Enemy ENTER");
				hitMe();
                if (!Alerted)
                {
                    Alerted = true;
                }
            }
	}

	void OnTriggerExit(Collider coll)
	{
		if (coll.gameObject.tag.Equals("Player") || coll.gameObject.tag.Equals("FighterPlayer"))
			if (GansgterWeapon == Weapon.Bat)
			{
				print(coll.gameObject.name + " Enemy EXIT");
				followMe();
			}
	}

	/// <summary>
	/// Reverse of hitMe: the bat branch of Update resumes running after the target.
	/// </summary>
	public void followMe()
	{
		isNearTo = false;
		canShoot = false;
	}

    public void getAlerted()
    {
        Alerted = true;
    }

	/// <summary>
	/// Samples random points until one gives a complete path from the current position, yielding a
	/// frame per attempt. Alerted with a target, points lie within 15 units of the target;
	/// otherwise they lie within walkRadius of the character. It then waits (a shooting window, 0.1
	/// s or stayTime) before setting the destination, so Update sees remainingDistance grow and
	/// starts moving again.
	/// </summary>
	IEnumerator move()
	{
        if (!isDead)
        {
            path = new NavMeshPath();
			NavMeshHit hit;
			do
			{
				Vector3 randomDirection;

				randomDirection = UnityEngine.Random.insideUnitSphere * walkRadius;

				if (Alerted && CurrTargetObj != null)
				{
					walkRadius = 15;
					randomDirection += CurrTargetObj.transform.position;
				}

				else
				{
					randomDirection += transform.position;
				}

				if (NavMesh.SamplePosition(randomDirection, out hit, walkRadius, NavMesh.AllAreas) && NavMesh.CalculatePath(transform.position, hit.position, NavMesh.AllAreas, path))
				{
					if (hit.position.x == float.PositiveInfinity)
					{
						yield return null;
					}
				}
				yield return null;
			}
			while (path.status != NavMeshPathStatus.PathComplete);
            // hit holds the sample from the last loop pass, the one whose path was complete.
            currTarget = hit.position;
            if (currTarget.x != float.PositiveInfinity)
            {
                if (Alerted)
                {
                    // Shooting is enabled only for shootTime seconds before the next destination
                    // is issued; a melee enemy (Weapon.Normal) never sets canShoot here.
                    if (GansgterWeapon != Weapon.Normal && activateShoot && CurrTargetObj != null)
                    {
                        canShoot = true;
                        yield return new WaitForSeconds(shootTime);
                        canShoot = false;
                    }
                    else
                    {
                        yield return new WaitForSeconds(0.1f);
                    }
                }
                else
                {
                    yield return new WaitForSeconds(stayTime);
                }
                Agent.SetDestination(currTarget);
            }
        }
		StopCoroutine(move());
	}

	/// <summary>
	/// Subtracts dmg and either kills the character or plays the hit reaction, updates the health
	/// bar and alerts it. The bar receives totalHealth / 100, so 60 remaining shows 0.6.
	/// </summary>
	public void Damage(float dmg)
	{
        if (isDead)
            return;
        totalHealth -= dmg;

		// After death isDead blocks further subtraction.
		if (totalHealth <= 0 && !isDead)
		{
			// Clamped so the stored health is never negative; for example, 10 health hit for 25
			// ends at 0, not -15.
			totalHealth = 0;

			isDead = true;

            this.EnemyDead();

             if (HealthBar)
                    HealthBar.DestroyHealthBar();

            return;
		}
        if (!OnHit)
            Anim.SetTrigger(HittingStrings[0]);

        float newVal = totalHealth / 100;

        if (HealthBar) HealthBar.updateBarValue(newVal);

			if (Alerted == false)
			{
            print("Sam here Gangster Alerted");
				Alerted = true;
			}

	}

	/// <summary>
	/// Freezes the agent and gun, plays the death animation, reports the kill by role, drops an
	/// optional money pack, and hands the body to physics before hiding it.
	/// </summary>
	public void EnemyDead()
	{

		StopCoroutine("move");
		Agent.acceleration = 60;
		Agent.speed = 0;
		Agent.Stop();
		canShoot = false;



		if (Anim)
		{
			Anim.SetTrigger("Death");
		}
		if(characterRole.Equals(Role.Civilian))
			Singleton<GameController>.Instance.currentLevelController.CivilianKillCount();

		else if(characterRole.Equals(Role.Gangster))
			Singleton<GameController>.Instance.currentLevelController.GangsterKillCount();

		else if(characterRole.Equals(Role.PoliceMan))
			Singleton<GameController>.Instance.currentLevelController.PoliceManKillCount();

		else if(characterRole.Equals(Role.Terrorist))
			Singleton<GameController>.Instance.currentLevelController.TerroristKillCount();

		if (MoneyPack)
		{
			  GameObject coloPack = Instantiate(this.MoneyPack, transform.position, Quaternion.identity);
            // Integer Random.Range excludes its upper bound, so the pack holds 50 to 199.
            int cash = UnityEngine.Random.Range(50, 200);
				coloPack.transform.Find("MoneyStack").gameObject.GetComponent<MoneyPack>().SpecificCarCash = cash;
            coloPack.name = "MoneyGift +"+cash.ToString();
		}

        // Turning on gravity and unlocking every constraint lets the body fall and tumble freely.
        Rigidbody rb = gameObject.GetComponent<Rigidbody>();
        if (rb)
        {
            rb.useGravity = true;
            rb.constraints = RigidbodyConstraints.None;
        }

        // The parent object is disabled after three seconds, leaving time for the death animation.
        Invoke("DeActive", 3);
    }

    void DeActive()
    {
        transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Writes Animator parameters only when they differ. In combat mode it sets CombatType to 0 and
    /// picks the weapon's idle pose; otherwise it sends currentSpeed as MeleeType and clears the
    /// Melee bool.
    /// </summary>
    public void StartIdle(float currentSpeed)
        {
            if (Anim.GetBool("CombatMode"))
            {
                if (Anim.GetFloat("CombatType") != 0)
                {
                    Anim.SetFloat("CombatType", 0);
                    Anim.ResetTrigger("Evading");
                }
                if (Anim.GetFloat("IdleType") != ShootTypeIndex)
                {
                    Anim.SetFloat("IdleType", ShootTypeIndex);
                }
            }
            else
            {
                if (Anim.GetFloat("MeleeType") != currentSpeed)
                {
                    Anim.SetFloat("MeleeType", currentSpeed);
                }
                if (Anim.GetBool("Melee"))
                {
                    Anim.SetBool("Melee", false);
                    Anim.ResetTrigger("Evading");
                }
            }
        }

        /// <summary>
        /// In combat mode, CombatType 1 selects walking with the weapon's walk pose; outside combat
        /// mode, the MeleeType blend sets the pace.
        /// </summary>
        public void StartWalking(float currentSpeed)
        {
            if (Anim.GetBool("CombatMode"))
            {

                Anim.SetFloat("CombatType", 1);
                Anim.SetFloat("WalkType", ShootTypeIndex);

            }
            else
            {
                Anim.SetFloat("MeleeType", currentSpeed);
                if (!Anim.GetBool("Melee"))
                {
                    Anim.SetBool("Melee", true);
                }
            }
        }

        /// <summary>
        /// Same as StartWalking but with CombatType 2 and RunType; Update passes meleSpeed so the
        /// run blends in.
        /// </summary>
        public void StartRunning(float currentSpeed)
        {
            if (Anim.GetBool("CombatMode"))
            {

                Anim.SetFloat("CombatType", 2);
                Anim.SetFloat("RunType", ShootTypeIndex);
            }
            else
            {
                Anim.SetFloat("MeleeType", currentSpeed);
                if (!Anim.GetBool("Melee"))
                {
                    Anim.SetBool("Melee", true);
                }
            }
        }

        /// <summary>
        /// AnimIndex drives the Animator pose set and ShootTypeIndex; weaponIndex is handed to
        /// GunCS to select its weapon.
        /// </summary>
        public void SwitchMyWeapon(int AnimIndex, int weaponIndex)
        {

		print("Anim : "+AnimIndex +"\nWeapon : "+ weaponIndex);
                Anim.SetFloat("ShootType", AnimIndex);
                Gun.SelectWeapon(weaponIndex);
                ShootTypeIndex = AnimIndex;
        }

        /// <summary>
        /// A true shoot sets CombatType 3 for the shooting pose; it is not reset here, and the next
        /// Start* call overwrites it. Only pistol and rifle (ShootTypeIndex above 0) pass shoot on
        /// to the gun, which also receives false to stop.
        /// </summary>
        public void Shooting( bool shoot)
        {
            if (shoot)
            {
                if (Anim.GetFloat("CombatType") != 3)
                {
                    Anim.SetFloat("CombatType", 3);
                }
            }
            if (ShootTypeIndex > 0)
            {
                Gun.shoot(shoot);
            }
        }

	void Dead()
	{
		canStop = true;
		canShoot = false;

	}

	/// <summary>
	/// Called in pairs by animation events: each strike enables its collider at the hit frame and
	/// disables it afterwards, so blows only land during the swing.
	/// </summary>
	public void PunchRightEventDisable()
	{
		print("Punch Right Disable");


		RightHandCollider.enabled = false;
	}

	public void PunchRightEventActive()
	{
		print("Punch Right Active");


		RightHandCollider.enabled = true;
	}

	public void PunchLeftEventDisable()
	{
		print("Punch Left Disable");
		LeftHandCollider.enabled = false;
	}

	public void PunchLeftEventActive()
	{
		print("Punch Left Active");
		LeftHandCollider.enabled = true;


	}
	public void KickLeftEventActive()
	{
		LeftFootCollider.enabled = true;
	}
	public void KickLeftEventDisable()
	{
		LeftFootCollider.enabled = false;
	}
	public void KickRightEventActive()
	{
		RightFootCollider.enabled = true;
	}
	public void KickRightEventDisable()
	{
		RightFootCollider.enabled = false;
	}
	public void BatEventActive()
	{
		print("Bat Left Active");
		BatCollider.enabled = true;
	}
	public void BatEventDisactive()
	{
		print("Bat Left DisActive");
		BatCollider.enabled = false;
	}

	/// <summary>
	/// Only Idle characters react. Integer Random.Range(1, 4) yields 1, 2 or 3: 1 plays Punch, 2
	/// plays HitPunch and 3 plays nothing.
	/// </summary>
	public void AttackOnPlayer()
	{
		if (GansgterWeapon == Weapon.Idle)
		{
			int rand = UnityEngine.Random.Range(1, 4);
			print("rand 1-kick 2-punch,3-non :" +rand);
			switch (rand)
			{
				case 0:
					StopCoroutine("_PlayAnimation");
					StartCoroutine(_PlayAnimation("Kick"));
					break;
				case 1:
					StopCoroutine("_PlayAnimation");
					StartCoroutine(_PlayAnimation("Punch"));
					break;

				case 2:
					StopCoroutine("_PlayAnimation");
					StartCoroutine(_PlayAnimation("HitPunch"));
					break;

				case 8:
					if (!Agent.enabled) Agent.enabled = true;
					setBehaviour("Bat");
					ChangeAimTarget("FighterPlayer");
					break;
			}
		}

	}

	/// <summary>
	/// Holds the named Animator bool true for five seconds, then clears it; Anim is fetched here
	/// when StartEnemy has not run.
	/// </summary>
	IEnumerator _PlayAnimation(string _anim)
	{
		print("animation play :" + _anim);
		if (Anim == null) Anim = gameObject.GetComponent<Animator>();
		Anim.SetBool(_anim, true);
		yield return new WaitForSeconds(5);
		Anim.SetBool(_anim, false);
		StopCoroutine("_PlayAnimation");
	}
}
