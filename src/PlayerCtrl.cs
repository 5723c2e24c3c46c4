/*
 * Controls the on-foot player: health and death, Animator parameters for movement and fighting,
 * and the hit colliders that animation events switch on and off. Awake registers this instance
 * with GameController. Start turns off every hit collider and selects weapon 5, the same weapon
 * the melee branch of ChangePlayerMode picks. CombatMode chooses the animator branch used by
 * StartIdle, StartWalking and StartRunning. In that branch CombatType is set to 0, 1 or 2 for
 * idle, walk and run, and to 3 while shooting. ShowJumpCrack damages and pushes nearby cars and
 * characters based on their tags.
 */
using UnityEngine;

/// <summary>
/// Root component of the on-foot player.
/// </summary>
public class PlayerCtrl : MonoBehaviour {

	public bool isDead = false;
	/// <summary>
	/// Health at Start, used as the full-bar reference: 100 at start with 30 damage gives a fill of
	/// 0.7.
	/// </summary>
	private float startHealth;
	public float totalHealth = 100;
	public UnityEngine.UI.Image healthBar;
	public GunCS gun;

    public SphereCollider RightHandCollider;
    public SphereCollider LeftHandCollider;
    public SphereCollider RightFootCollider;
    public SphereCollider LeftFootCollider;
    public CapsuleCollider BatCollider;

    public int ShootTypeIndex;
    public int WalkTypeIndex;
    public int RunTypeIndex;

    public Animator myAnim;

    public bool CombatMode;
    public Crack cracks;
  
    public GameObject[] playerBodyMesh;

    void Awake() {
        // Runs before Start so other objects can reach the player through GameController early.
        Singleton<GameController>.Instance.playerController = this;
    }

    // Use this for initialization
    void Start () {
        myAnim = GetComponent<Animator>();
        startHealth = totalHealth;
        // Hit colliders stay off until animation events turn them on for the striking frames.
        RightHandCollider.enabled = false;
        LeftHandCollider.enabled = false;
        LeftFootCollider.enabled = false;
        RightFootCollider.enabled = false;
        BatCollider.enabled = false;
        gun.SelectWeapon(5);
    }

    public bool getDeathInfo() {
        return isDead;
    }

    /// <summary>
    /// Damage is ignored once dead. Health is clamped to 0 and PlayerDead runs once: health 20 with
    /// damage 50 goes to -30, then 0, then death. The bar is still refreshed afterwards.
    /// </summary>
    public void Damage(float dmg)
    {
        if(!isDead)
            totalHealth -= dmg;

        if(totalHealth <= 0 && !isDead)
        {
            totalHealth = 0;
            isDead = true;
            PlayerDead();
        }
	    if(healthBar) 
            healthBar.fillAmount = totalHealth / startHealth;
    }
  
    void  Update () {
     
    }

    /// <summary>
    /// Animation event pairs that wrap the frames in which each limb or the bat can hit.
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

    public void KickLeftEventActive() {
        LeftFootCollider.enabled = true;
    }
    public void KickLeftEventDisable() {
        LeftFootCollider.enabled = false;
    }
    public void KickRightEventActive() {
        RightFootCollider.enabled = true;
    }
    public void KickRightEventDisable() {
        RightFootCollider.enabled = false;
    }

    public void BatEventActive() {
        BatCollider.enabled = true;
    }
    public void BatEventDisactive() {
        BatCollider.enabled = false;
    }

    public void evade() {
        myAnim.SetTrigger("Evading");
    }

    public void Detach() {
        if (myAnim) {
            myAnim.Rebind();
        }
    }

	public void PlayerDead()
	{
        if (myAnim)
        {
            // Rebind resets the animator so the Death trigger plays from a clean state.
            myAnim.Rebind();
            myAnim.SetTrigger("Death");
        }
        UIManager manager =FindObjectOfType<UIManager>();
        manager.GameOver();
 
	}

  
    /// <summary>
    /// In combat it sets CombatType back to idle (0) and matches IdleType to the weapon. In melee
    /// it sets MeleeType to 0 when it differs from currentSpeed, and clears Melee.
    /// </summary>
    public void StartIdle(float currentSpeed) {
       
       if (myAnim.GetBool("CombatMode"))
        {
            if (myAnim.GetFloat("CombatType") != 0)
            {
                myAnim.SetFloat("CombatType", 0);
                myAnim.ResetTrigger("Evading");
            }
            if (myAnim.GetFloat("IdleType") != ShootTypeIndex)
            {
    
                myAnim.SetFloat("IdleType", ShootTypeIndex);
              
            }

        }
        else
        {
            if (myAnim.GetFloat("MeleeType") != currentSpeed)
                myAnim.SetFloat("MeleeType", 0);
                
                  
            if(myAnim.GetBool("Melee"))
            {
                myAnim.SetBool("Melee",false);
                myAnim.ResetTrigger("Evading");
              
            }
        }
     

    }

    /// <summary>
    /// In melee, MeleeType holds the movement speed that the blend uses, and Melee is set only when
    /// it is not already on.
    /// </summary>
    public void StartWalking(float currentSpeed) {
        if (myAnim.GetBool("CombatMode"))
        {
     
          
            myAnim.SetFloat("CombatType", 1);
            
            myAnim.SetFloat("WalkType", ShootTypeIndex);
         

        }
        else
        {
            myAnim.SetFloat("MeleeType", currentSpeed);
            if (!myAnim.GetBool("Melee"))
              myAnim.SetBool("Melee", true);
        }
    }

    public void StartRunning(float currentSpeed) {
        if (myAnim.GetBool("CombatMode"))
        {
            myAnim.SetFloat("CombatType", 2);
            myAnim.SetFloat("RunType", ShootTypeIndex);
         
        }
        else
        {
            myAnim.SetFloat("MeleeType", currentSpeed);
            if (!myAnim.GetBool("Melee"))
                myAnim.SetBool("Melee", true);
        }
    }

    /// <summary>
    /// index drives the animator's ShootType, while w picks the gun's weapon and becomes
    /// ShootTypeIndex, which feeds IdleType, WalkType and RunType.
    /// </summary>
    public void SwitchMyWeapon( int index,int w)
    {
        myAnim.SetFloat("ShootType", index);
       
        gun.SelectWeapon(w);
        ShootTypeIndex = w;
    }


    public void shoot(bool shoot) {
          print("Shooooting");

        // 3 is the shooting value of CombatType; releasing the trigger writes ShootTypeIndex back.
        if (shoot)
            myAnim.SetFloat("CombatType", 3);

        else
        {
             myAnim.SetFloat("CombatType", ShootTypeIndex);
        }
        // Weapon index 0 never fires the gun.
        if (ShootTypeIndex > 0)
            gun.shoot(shoot);
    }
       
    
   
    public void PlayerEnterCar()
    {
        myAnim.SetTrigger("EnterCar");
        print("EnterCar");
    }

    public void WalkToEnter()
    {
        myAnim.SetTrigger("Walk");
        print("EnterCar");
    }

    public void PlayerExitCar() {
        myAnim.SetTrigger("ExitCar");
   
    }
    /// <summary>
    /// Toggles the mode rather than setting it, so two calls return to the starting mode. Rebind
    /// comes first so the new bools apply to a reset animator.
    /// </summary>
    public void ChangePlayerMode(int index, int w) {
          
        CombatMode = !CombatMode;
        ShootTypeIndex = w;
        myAnim.Rebind();
        myAnim.SetBool("CombatMode", CombatMode);
        if (CombatMode) {
            myAnim.SetFloat("ShootType", index);
            gun.SelectWeapon(ShootTypeIndex);
            myAnim.SetBool("IdleCombat", true);
            myAnim.SetBool("IdleMelee", false);
        }

        else
        {
            myAnim.SetBool("IdleMelee", true);
            myAnim.SetBool("IdleCombat", false);
            gun.SelectWeapon(5);
        }

    }

    public bool getPlayerMode()
    {
        return CombatMode;
    }
    
    /// <summary>
    /// Reapplies the idle bools for the current mode without toggling it.
    /// </summary>
    public void ChangeMode()
    {
        if (CombatMode)
        {
            myAnim.SetBool("IdleCombat", true);
            myAnim.SetBool("IdleMelee", false);
        }
        else
        {
            myAnim.SetBool("IdleMelee", true);
            myAnim.SetBool("IdleCombat", false);
        }

    }

    /// <summary>
    /// The sound plays only on the press (true), not on the release.
    /// </summary>
    public void punch(bool p)
    {
        myAnim.SetBool("Punch", p);
        if(p)
        {
                Singleton<GameController>.Instance.soundController.PlayPunchSound();
        }
    }

    public void kick(bool k)
    {
        myAnim.SetBool("Kick", k);
        if(k)
        {
                Singleton<GameController>.Instance.soundController.PlayKickSound();
             
        }
    }

   public void Jump(bool isJump ) {
        myAnim.SetBool("Jump", isJump);
    }

    /// <summary>
    /// Leaves a crack and particles where the player stands and hits everything within
    /// cracks.radius on blastMask, ignoring trigger colliders. Cars get force[0] and people get
    /// force[1], so force needs at least two entries. Civilians, enemies and police also take 120
    /// damage. The crack object is destroyed after 10 seconds.
    /// </summary>
    public void ShowJumpCrack() {
         GameObject go = Instantiate(cracks.jumpCrack, transform.position, cracks.jumpCrack.transform.rotation);
            Instantiate(cracks.crackParticle, transform.position, Quaternion.identity);
            Collider[] Cols = Physics.OverlapSphere(transform.position, cracks.radius, cracks.blastMask, QueryTriggerInteraction.Ignore);
        Singleton<GameController>.Instance.soundController.PlayJumpCrackSound();
            for (int i = 0; i < Cols.Length; i++) {
           
                // The Rigidbody is looked up on the parent because the collider can sit on a child
                // of the car.
                if (Cols[i].tag.Equals("Car") && Cols[i].GetComponentInParent<RCCCarControllerV2>()) {
                    print(Cols[i].gameObject.name);
                    ApplyEffect(Cols[i].GetComponentInParent<Rigidbody>(), cracks.force[0]);
                }
                else
                if (Cols[i].tag.Equals("Civilian")) {
                    print(Cols[i].gameObject.name);
                    CivilianAIController enemy = Cols[i].GetComponent<CivilianAIController>();
                    if (enemy) {
                        ApplyEffect(enemy.gameObject.GetComponent<Rigidbody>(), cracks.force[1]);
                        enemy.Damage(120f);
                    }
                }
                else
                if (Cols[i].tag.Equals("Enemy") && Cols[i].gameObject.GetComponent<Gangster>()) {
                    print(Cols[i].gameObject.name);
                Gangster enemy = Cols[i].gameObject.GetComponent<Gangster>();
                    if (enemy) {
                   Rigidbody rb = enemy.gameObject.GetComponent<Rigidbody>();
                    if (rb) {
                        // The enemy's gravity is turned on and its constraints cleared before the
                        // push, so the body can actually be thrown.
                        rb.useGravity = true;
                        rb.constraints = RigidbodyConstraints.None;
                        ApplyEffect(rb, cracks.force[1]);
                        enemy.Damage(120f);
                     }
                 }
                }
                else
                if (Cols[i].tag.Equals("PoliceMan")&& Cols[i].gameObject.GetComponent<Gangster>()) {
                    print(Cols[i].gameObject.name);
                    Gangster police = Cols[i].gameObject.GetComponent<Gangster>();
                    if (police) {
                        ApplyEffect(police.gameObject.GetComponent<Rigidbody>(), cracks.force[1]);
                        police.Damage(120f);
                    }
                }
        }
            Destroy(go, 10f);
    }
    

    /// <summary>
    /// VelocityChange ignores mass. A force of 5 gives a velocity change of (5,5,5) and a spin of
    /// (0,5,-5).
    /// </summary>
    void ApplyEffect(Rigidbody rbody,float _force) {
        Singleton<GameController>.Instance.soundController.PlayCrakEffectSound();
       
        Vector3 force = new Vector3(1, 1, 1);
        rbody.AddForce(force * _force, ForceMode.VelocityChange);
        rbody.AddTorque(new Vector3(0, 1 , -1) * _force, ForceMode.VelocityChange);
    }
    [System.Serializable]
    public class Crack {
        public GameObject jumpCrack;
        public GameObject crackParticle;
        public float radius;
        public LayerMask blastMask;
        public float[] force;
    }

    /// <summary>
    /// Turns all five hit colliders on or off together.
    /// </summary>
    public void ColliderBehaviour(bool isEnable) {
        RightHandCollider.enabled = isEnable;
        RightFootCollider.enabled = isEnable;
        LeftFootCollider.enabled = isEnable;
        LeftHandCollider.enabled = isEnable;
        BatCollider.enabled = isEnable;
    }

    /// <summary>
    /// A MeshRenderer is used if present, otherwise a SkinnedMeshRenderer; objects with neither are
    /// skipped.
    /// </summary>
    public void PlayerBodyMesh(bool isActive) {
        foreach(GameObject pmesh in playerBodyMesh) {
                if (pmesh.GetComponent<MeshRenderer>()) {
                    pmesh.GetComponent<MeshRenderer>().enabled = isActive;
               }
               else 
               if (pmesh.GetComponent<SkinnedMeshRenderer>()) {
                pmesh.GetComponent<SkinnedMeshRenderer>().enabled = isActive;
            }
        }
    }

    /// <summary>
    /// Touching a "CarDoor" trigger shows a message to use another door.
    /// </summary>
    void OnTriggerEnter(Collider Coll) {
        if (Coll.gameObject.tag.Equals("CarDoor")) {
            Singleton<GameController>.Instance.myController.gameUiManager.EndingMsg("This door is Lock go to next door", "Use Next Door");
        }
    }
}
