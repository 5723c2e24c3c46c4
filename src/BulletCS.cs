/*
 * Moves a fired projectile, expires it after a set time, and handles its first collision. GunCS
 * instantiates it and calls Init, which gives the rigidbody its velocity. FixedUpdate then counts
 * the bullet's age. OnCollisionEnter applies an effect chosen by the tags of the bullet and the
 * target, spawns an optional hit effect, and destroys the bullet. Trigger contacts destroy it too,
 * except colliders named Player or Detected.
 */
using UnityEngine;

[AddComponentMenu("ControlFreak-Demos-CS/BulletCS")]
public class BulletCS : MonoBehaviour
{

    private GunCS		gun;
	private float		lifetime;

	/// <summary>
	/// Seconds of life. FixedUpdate adds Time.deltaTime, which inside a fixed step is the fixed
	/// timestep, so with 5 the bullet is removed after about 5 seconds of physics time.
	/// </summary>
	public float		maxLifetime		= 5;
	public float		speed			= 40;
	public GameObject	HitEffect;

	public void			Init(GunCS gun)
	{
		this.gun		= gun;
		this.lifetime	= 0f;
		// Velocity is set once, along the current forward axis. With speed 40 the bullet moves 40
		// units per second until something stops it, so Init must come after the bullet is placed
		// and rotated.
		GetComponent<Rigidbody>().velocity = transform.forward * speed;
	}

	void				FixedUpdate()
	{
        if (  (lifetime+=Time.deltaTime) > maxLifetime )
            Destroy( gameObject );
	}

	void OnTriggerEnter(Collider objectHit) {
		// Matches by object name, not tag, so these two colliders let the bullet pass through.
		if (  objectHit.name == "Player" || objectHit.name == "Detected" )return;
		Destroy(this.gameObject);
	}

	void OnCollisionEnter(Collision Other)
	{
        // The first contact point is kept for placing the hit effect.
        ContactPoint contact = Other.contacts[0];
        // Each branch needs both the target's tag and the bullet's own tag: PBullet affects
        // enemies, cars and civilians, and EBullet affects the player.
        if ( Other.gameObject.tag=="Enemy"  && this.gameObject.tag=="PBullet")
        {
            Other.gameObject.SendMessage("Damage",10);
            // Damage goes to the EnemyController on the hierarchy root, so a hit on any child
            // collider of the enemy counts.
            if (Other.gameObject.transform.root.gameObject.GetComponent<EnemyController>())
            {
                Other.gameObject.transform.root.gameObject.GetComponent<EnemyController>().TakeDamage(1);
            }
        }
        else if (Other.gameObject.tag == "FighterPlayer" && this.gameObject.tag == "EBullet")
        {
            if (Other.gameObject.GetComponent<PlayerCtrl>())
            {
                
                Other.gameObject.GetComponent<PlayerCtrl>().Damage(2);
            }
        }
        else if (Other.gameObject.tag=="Player"&&this.gameObject.tag=="EBullet")
        {
            Singleton<GameController>.Instance.playerController.Damage(2);
        }
        else if(Other.gameObject.tag=="Car" && this.gameObject.tag=="PBullet" )
        {
            CarAIController carAI = Other.gameObject.GetComponent<CarAIController>();
            // Only a car under AI driving is paused.
            if (carAI && carAI.carControl.Equals(CarAIController.CarControl.AiDriving))
            {
                carAI.PauseCar();
                print("stop car by car hit");
            }
        }
        // This is a separate if rather than part of the chain above, but a Civilian tag cannot
        // match the earlier branches, so it behaves the same.
        if ( Other.gameObject.tag=="Civilian" && this.gameObject.tag == "PBullet")
        {
            CivilianAIController civ = Other.gameObject.GetComponent<CivilianAIController>();
            if (civ )
            {
                civ.HitPunch();
                civ.Damage(20);
                print("Civillian :" +Other.gameObject.name);
                // When this civilian's alert mode is FriendsAlert, the level's civilian controller
                // alerts all civilians.
                if (Other.gameObject.GetComponent<CivilianAIController>().alert.Equals(CivilianAIController.Alert.FriendsAlert))
                {
                    Singleton<GameController>.Instance.currentLevelController.missionCivilianKill.civilianController.AlertAllCivilian();
                }
            }

            
        }
        if (HitEffect)
        {
            GameObject hitObj = Instantiate(HitEffect, contact.point, Quaternion.identity);
            hitObj.name = "BulletEffect";
            Destroy(hitObj, 1f);
        }
        // The bullet is destroyed on every collision, whether or not a branch matched.
        Destroy(this.gameObject); 
    }

}
