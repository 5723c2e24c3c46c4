/*
 * Fires bullets and throws bombs with cooldowns and ammunition counts, and switches between weapon
 * setups. SetTriggerState or shoot sets isFiring, and FixedUpdate then calls FireBullet on each
 * physics step. FireBullet only fires once shotInterval has passed since the last attempt, and
 * each shot spawns a BulletCS at projectileOrigin and calls its Init. SelectWeapon copies one
 * MyWeaponSystem entry into the gun's own fields, which FireBullet and Reload then use. FireBomb
 * keeps its own one-second cooldown and bomb count.
 */
using UnityEngine;

[AddComponentMenu("ControlFreak-Demos-CS/GunCS")]
public class GunCS : MonoBehaviour {
	
	/// <summary>
	/// Minimum seconds between shot attempts. With 0.175 and a 0.02 fixed step, held fire shoots
	/// about every ninth step, since eight steps make only 0.16.
	/// </summary>
	public float		shotInterval	= 0.175f;
	public bool			isFiring;
    #region
    public bool isGansgter;
    private float lastShotTime;
    public bool unlimitedAmmo;
    public int bulletCapacity=40;
    public int bulletCount=40;
	public Transform projectileOrigin;
    public ParticleSystem shotParticles;
	public BulletCS	bulletPrefab;
    public AudioClip shotSound;
    public AudioClip emptySound;
    public AudioClip reloadSound;
    public GameObject CurrentWeapon;
    private AudioSource audioSource;
    # region Bomb
    private float bombInterval=1f;
    private float lastBombInterval;
    public int BombCapacity=10;
    public GameObject BombPrefab;
    public float bombThrowSpeed = 50;
    public AudioClip bombThrowSound;
    #endregion Bomb
    #endregion
    void Start()
    {
        // Start overrides the inspector values, so a fresh gun has limited ammo, 12 of 25 bullets
        // and 10 bombs.
        audioSource = GetComponent<AudioSource>();
        unlimitedAmmo = false;
        bulletCapacity = 25;
        bulletCount = 12;
        BombCapacity = 10;
        isFiring = false;
    }

    /// <summary>
    /// Fires at once only when the trigger changes from released to pressed; later shots come from
    /// FixedUpdate while isFiring stays true. A call with the current state does nothing.
    /// </summary>
    public void SetTriggerState(bool fire) {
		if (fire!=isFiring){
			isFiring	= fire;
			if (fire) FireBullet();
		}
	}

    #region
    public MyWeaponSystem[] Weapons;
    /// <summary>
    /// Per-weapon settings, serializable so they appear as array entries in the inspector;
    /// SelectWeapon copies them into the gun.
    /// </summary>
    [System.Serializable]
    public class MyWeaponSystem
    {
        public string _Name;
        public GameObject Weapon;
        public bool _UnlimitedFire;
        public int _BulletCapacity = 40;
        public int _BulletCount = 10;
        /// <summary>
        /// SelectWeapon copies this into lastShotTime, and nothing here writes it back, so each
        /// switch restores this stored value as the cooldown start.
        /// </summary>
        public float _LastShootTime;
        public float _ShootInterval;
        public BulletCS _BulletPrefab;
        public ParticleSystem _ShotParticles;
        public AudioClip _ShotSound;
        public AudioClip _EmptySound;
        public AudioClip _ReloadSound;
       
    }
    void FixedUpdate()
    {
        // Holding F also fires, regardless of isFiring; FireBullet's cooldown still limits the
        // rate.
        if (isFiring || Input.GetKey(KeyCode.F) )  FireBullet();


    }
    public void setAimToTarget(Transform target)
    {
        Vector3 direction = (target.position- projectileOrigin.position);
        Quaternion lookRotation = Quaternion.LookRotation(direction);
        // Turns the muzzle part of the way on each call, about one sixth of the remaining angle at
        // 60 frames per second, so repeated calls home in on the target.
        projectileOrigin.rotation = Quaternion.Slerp(projectileOrigin.rotation, lookRotation, Time.deltaTime * 10.0f);
 
    }
    /// <summary>
    /// Activates the chosen entry's weapon object and calls SetActive(false) on every other entry's
    /// Weapon, so each of those must be set. Optional fields such as the prefab, sounds and
    /// particles replace the gun's only when assigned, so unassigned ones keep the previous
    /// weapon's. An index outside the array hides all weapons and changes no settings.
    /// </summary>
    public void SelectWeapon(int index)
    {
        for (int i = 0; i < Weapons.Length; i++)
        {
            if (i == index)
            {
                if (Weapons[index]._BulletPrefab)
                {
                    bulletPrefab = Weapons[index]._BulletPrefab;
                }
                unlimitedAmmo = Weapons[index]._UnlimitedFire;
                bulletCapacity = Weapons[index]._BulletCapacity;
                bulletCount = Weapons[index]._BulletCount;
                if (Weapons[index]._EmptySound)
                {
                    emptySound = Weapons[index]._EmptySound;
                }
                lastShotTime = Weapons[index]._LastShootTime;
                shotInterval = Weapons[index]._ShootInterval;
                if (Weapons[index]._ReloadSound)
                {
                    reloadSound = Weapons[index]._ReloadSound;
                }
                if (Weapons[index]._ShotParticles)
                {
                    shotParticles = Weapons[index]._ShotParticles;
                    // The muzzle moves to the particle system's transform, so bullets leave from
                    // where the flash plays.
                    projectileOrigin = Weapons[index]._ShotParticles.gameObject.transform;
                }
                if (Weapons[index]._ShotSound)
                {
                    shotSound = Weapons[index]._ShotSound;
                }
                if (Weapons[index].Weapon)
                {
                    CurrentWeapon = Weapons[i].Weapon;
                    CurrentWeapon.SetActive(true);
                }

            }
            else
            {
                Weapons[i].Weapon.SetActive(false);
            }
        }


    }
    public void Reload()
    {
        // The last assignment decides the result: the gun is refilled to its capacity, which
        // stays as it is. With 25 and 12, the count becomes 25.
        if (bulletCapacity >= bulletCount)
        {
            bulletCount = bulletCount;
        }
        else if (bulletCapacity > 0)
        {
            bulletCount = bulletCapacity;
        }
        bulletCount = bulletCapacity;


        // The reload clip plays only when both the AudioSource and the clip exist.
        if (audioSource != null && reloadSound != null)
        {
            audioSource.loop = false;
            audioSource.PlayOneShot(reloadSound);
        }
    }
    /// <summary>
    /// Sets isFiring directly, without the immediate first shot that SetTriggerState makes.
    /// </summary>
    public void shoot(bool s)
    {
        isFiring = s;

    }
	public void			FireBullet()
	{
        if (Time.time - lastShotTime >= shotInterval) {
			// The timer restarts on every attempt, including empty ones, so the empty click
			// repeats at the same rate as shots.
			lastShotTime		= Time.time;
			if ( unlimitedAmmo || bulletCount > 0) {
                // Unlimited ammo leaves bulletCount untouched.
                if (!unlimitedAmmo) bulletCount--;
                if (shotParticles != null)
                {
                    shotParticles.Play();

                }
                if (projectileOrigin != null && bulletPrefab != null) {
					BulletCS bullet = Instantiate(bulletPrefab, projectileOrigin.position, projectileOrigin.rotation);
                    // This sets the object's name, not its tag; BulletCS chooses its effects by
                    // tag.
                    bullet.name = "PBullet";

                        if (bullet != null) bullet.Init(this);

				}
                if (audioSource != null && shotSound != null)
                {
                    audioSource.loop = false;
                    audioSource.PlayOneShot(shotSound);
                }
			}
            else
            if ((audioSource != null) && (emptySound != null))
            {
                audioSource.loop = false;
                audioSource.PlayOneShot(emptySound);

            }
        }
	}
    public void FireBomb()
    {
        // Bombs use a separate timer with a fixed one-second interval.
        if (Time.time - lastBombInterval >= bombInterval)
        {
            lastBombInterval = Time.time;
            if (BombCapacity > 0)
            {
                BombCapacity--;
                if (projectileOrigin != null && BombPrefab != null)
                {
                    GameObject bomb = Instantiate(BombPrefab, projectileOrigin.position, projectileOrigin.rotation);
                    // The throw direction is the offset from this object to the muzzle and is not
                    // normalized, so the force grows with that offset: an offset of 0.5 units
                    // times 50 gives a force of 25.
                    Vector3 dir = (projectileOrigin.position - gameObject.transform.position);
                    
                    // The bomb prefab needs a Rigidbody for this push.
                    bomb.GetComponent<Rigidbody>().AddForce(dir*bombThrowSpeed);
                   
                    
                   
                }
                if (audioSource != null && bombThrowSound != null)
                {
                    audioSource.loop = false;
                    audioSource.PlayOneShot(bombThrowSound);
                }
            }
            else
            if ((audioSource != null) && (emptySound != null))
            {
                audioSource.loop = false;
                audioSource.PlayOneShot(emptySound);

            }
        }
    }
    #endregion
}
