/*
 * Sets up one level: it places the player as a fighter or in a vehicle, then spawns enemy vehicles
 * and enemy fighters around this object over several frames. Awake finds the shared
 * PlayerInputCtrl and UIManager, adds up the fighter counts and starts the player. If a
 * NavMeshAgent sits on the same object, Awake starts the vehicle coroutine, which chains into the
 * fighter coroutine, or starts the fighter coroutine directly when there are no vehicles. Each
 * spawn first waits, one frame per try, until the agent can find a complete path to a random point
 * within spawnRadius. Fighter spawning uses up the Count values stored in FighterEnemies.
 */
using UnityEngine;
using System.Collections;

public class LevelProperties : MonoBehaviour {
    // player vehicle
    public PlayerSetting PlayerVehicle;
    public GameObject Vehicle_Enemy_Prefab;
    // enemy fighter
    public GameObject Fighter_Enemy_Prefab;
    public float LevelTime;
    public int totalEnemyVehicle;
    public EnemyVehicles[] VehicleEnemies;
    public int totalFighters;
    public EnemyFighters[] FighterEnemies;
    /// <summary>
    /// Only used to test reachability with CalculatePath, after Awake stops it.
    /// </summary>
    UnityEngine.AI.NavMeshAgent Spawner;
    public float spawnRadius = 20f;
    PlayerInputCtrl PICTRL;
    UIManager manager;
    public MyTypeOfPlayer StartingControls;
    public Transform spawnPointForPlayerFighter;
    public GameObject Endpoint;
    public bool isTutorialLevel = false;
    UnityEngine.AI.NavMeshPath path;

    public float getLevelTime() {
        return LevelTime;
    }

    public void setTutorial(bool b) {
        isTutorialLevel = b;
    }

    public void spawnFightersNow() {

        StopAllCoroutines();
        StartCoroutine(Spwan());
    }
    public void setActiveEndPoint(bool b) {
        Endpoint.SetActive(b);
    }
    /// <summary>
    /// Hides the car picker and hands the fighter spawn point to the input controller.
    /// </summary>
    void startFighter() {
        manager.setCarPicker(false);
        PICTRL.StartFighter(spawnPointForPlayerFighter);

    }

    void startVehicle() {
       

        // Random.Range with ints excludes the upper bound, so m is a valid index only when
        // VehicleEnemies has at least one entry whose path has a waypoint.
        int m = Random.Range(0,VehicleEnemies.Length);
      
      
        // The chosen vehicle index comes from GameController and picks the prefab from
        // UIManager.PlayerList.
        PlayerVehicle.IndexOfVehicle= Singleton<GameController>.Instance.SelectedVehicle;
        print("Vehicle Index : " + PlayerVehicle.IndexOfVehicle);
        var veh = manager.PlayerList[PlayerVehicle.IndexOfVehicle];
        // The player car starts at the first waypoint of a randomly chosen enemy vehicle's path.
        var  v = Instantiate(veh, VehicleEnemies[m].path.waypoints[0].position, VehicleEnemies[m].path.waypoints[0].rotation);
        PlayerVehicle.Vehicle = v;
        v.name = PlayerVehicle.Name;
        PICTRL.StartVehicle();
     

        // MissionHandler writes "None" on the first launch, so the car picker stays hidden in that
        // case and is shown for any other stored value.
        if (PlayerPrefs.GetString("MyTutorial") == "None")
            manager.setCarPicker(false);
        else
            manager.setCarPicker(true);
    }


    void Awake() {
        PICTRL = FindObjectOfType<PlayerInputCtrl>();
        manager = FindObjectOfType<UIManager>();
        this.Spawner = this.GetComponent<UnityEngine.AI.NavMeshAgent>();
        for(int i=0; i<FighterEnemies.Length; i++) {
            // Adds to whatever totalFighters already holds; with Counts 3 and 2 and an inspector
            // value of 0 it becomes 5.
            totalFighters += FighterEnemies[i].Count;
        }
        // Each vehicle entry spawns exactly one vehicle, so the count is the array length.
        totalEnemyVehicle = VehicleEnemies.Length;


        // The player must exist before enemies spawn, because the fighter branch of Spwan reads
        // the fighter camera from PICTRL.
        switch (StartingControls) {
            case MyTypeOfPlayer.Fighter:
                startFighter();
                break;
            case MyTypeOfPlayer.Vehicle:
                startVehicle();
                break;
        }

        StopAllCoroutines();
        if (this.Spawner) {
            this.Spawner.Stop();
      
            // Vehicles come first; SpwanVehicle starts the fighters itself once it finishes.
            if (totalEnemyVehicle > 0) {
                
                StartCoroutine(SpwanVehicle());
            } else {
                if (totalFighters > 0) {
                     
                    StartCoroutine(Spwan());
                }
            }
        }
    }
    /// <summary>
    /// totalFighters is not lowered by spawning, since Spwan works on a local copy, so this returns
    /// the configured total.
    /// </summary>
    public int getTotalEnemies() {
        return (totalEnemyVehicle + totalFighters);
    }

    /// <summary>
    /// Spawns one fighter per pass, walking FighterEnemies in order until every Count is used up.
    /// </summary>
    IEnumerator Spwan() {
        path = new UnityEngine.AI.NavMeshPath();
        int count_outer = 0;
        int tFighters = totalFighters;
        // Stops when the local count reaches zero or every entry has been passed over.
        while (tFighters > 0 && count_outer < FighterEnemies.Length) {
            UnityEngine.AI.NavMeshHit hit;
          
            do {

                Vector3 randomDirection = Random.insideUnitSphere * spawnRadius;
                randomDirection += transform.position;

                // Area mask -1 accepts every NavMesh area, and the search reaches at most
                // spawnRadius from the random point.
                UnityEngine.AI.NavMesh.SamplePosition(randomDirection, out hit, spawnRadius, -1);
             
                this.Spawner.CalculatePath(hit.position, path);
                // Waiting one frame per try spreads spawns over frames and keeps a failing search
                // from blocking the game.
                yield return null;
            }
            while (path.status != UnityEngine.AI.NavMeshPathStatus.PathComplete);


            // An entry with Count 0 is passed over without spawning.
            if (FighterEnemies[count_outer].Count > 0) {
      
                GameObject fObj = Instantiate(Fighter_Enemy_Prefab, hit.position, Quaternion.Euler(0, Random.Range(0, 360), 0));

                fObj.name = FighterEnemies[count_outer].Name;
                // Fighters aim at "Player" when the player is on foot or in the tutorial, and are
                // alerted at once.
                if (StartingControls == MyTypeOfPlayer.Fighter || isTutorialLevel == true){
                    fObj.GetComponentInChildren<Gangster>().ChangeAimTarget("Player");
                    fObj.GetComponentInChildren<Gangster>().getAlerted();
                    
                    
                    EnemyLocator e = fObj.GetComponent<EnemyLocator>();
                    e.changeMainCamera(PICTRL.getFighterCamera());
                    
                }
                else {
                    // Outside the tutorial, a vehicle-mode player is targeted as "Vehicle".
                    if (StartingControls == MyTypeOfPlayer.Vehicle)
                        fObj.GetComponentInChildren<Gangster>().ChangeAimTarget("Vehicle");
                }
                // An entry of type None gets no behaviour call.
                if (FighterEnemies[count_outer].EnemyFighterType == EnemyFighters.EnemyType.Normal)
                    fObj.GetComponentInChildren<Gangster>().setBehaviour("Normal");

                else
                  if (FighterEnemies[count_outer].EnemyFighterType == EnemyFighters.EnemyType.Bat)
                fObj.GetComponentInChildren<Gangster>().setBehaviour("Bat");
                else
                  if (FighterEnemies[count_outer].EnemyFighterType == EnemyFighters.EnemyType.Pistol)
                    fObj.GetComponentInChildren<Gangster>().setBehaviour("Pistol");
                else
                  if (FighterEnemies[count_outer].EnemyFighterType == EnemyFighters.EnemyType.Rifle)
                    fObj.GetComponentInChildren<Gangster>().setBehaviour("Rifle");
           

                // The Count is lowered on the shared entry itself, so a later call to
                // spawnFightersNow spawns only what is left. With Counts 2 and 1 the passes go A,
                // A, then B, and tFighters drops from 3 to 0.
                FighterEnemies[count_outer].Count--;
                tFighters--;
                if (FighterEnemies[count_outer].Count <= 0)
                {
                    count_outer++;
                }
                if (tFighters <= 0)
                    tFighters = 0;

            }
            else
                count_outer++;


        }
        StopCoroutine(Spwan());
    }

    /// <summary>
    /// Spawns one enemy vehicle per VehicleEnemies entry, in array order.
    /// </summary>
    IEnumerator SpwanVehicle() {
        path = new UnityEngine.AI.NavMeshPath();
        int count_outer = 0;
        while (count_outer < totalEnemyVehicle) {

            do
            {
                Vector3 randomDirection = Random.insideUnitSphere * spawnRadius;
                randomDirection += transform.position;

                UnityEngine.AI.NavMeshHit hit;
                // The sampled point only decides when to go on; the vehicle is placed on its own
                // waypoint.
                UnityEngine.AI.NavMesh.SamplePosition(randomDirection, out hit, spawnRadius, -1);
                this.Spawner.CalculatePath(hit.position, path);
                yield return null;
            }
            while (path.status != UnityEngine.AI.NavMeshPathStatus.PathComplete);

         
          
            // The vehicle starts at waypoint spwaningIndex of its path, and setPath gets the same
            // index so it drives on from there.
            GameObject vehicle = Instantiate(Vehicle_Enemy_Prefab, VehicleEnemies[count_outer].path.waypoints[VehicleEnemies[count_outer].spwaningIndex].position,VehicleEnemies[count_outer].path.waypoints[VehicleEnemies[count_outer].spwaningIndex].rotation);
           vehicle.name = VehicleEnemies[count_outer].Name;
           
            vehicle.GetComponent<RCCAICarController>().setPath(VehicleEnemies[count_outer].path, VehicleEnemies[count_outer].spwaningIndex);
            print("Tester here Current waypoint : " + VehicleEnemies[count_outer].spwaningIndex);
            if (VehicleEnemies[count_outer].EnemyVehicleType == EnemyVehicles.EnemyType.EnemyWithCar)
                vehicle.GetComponentInChildren<EnemyController>().setBehaviour("EnemyWithCar");
            else
              if (VehicleEnemies[count_outer].EnemyVehicleType == EnemyVehicles.EnemyType.EnemyWithGun)
                vehicle.GetComponentInChildren<EnemyController>().setBehaviour("EnemyWithGun");
            else
              if(VehicleEnemies[count_outer].EnemyVehicleType == EnemyVehicles.EnemyType.EnemyWithMissile)
                vehicle.GetComponentInChildren<EnemyController>().setBehaviour("EnemyWithMissile");
            else
              if (VehicleEnemies[count_outer].EnemyVehicleType == EnemyVehicles.EnemyType.EnemyWithGrenade)
                vehicle.GetComponentInChildren<EnemyController>().setBehaviour("EnemyWithGrenade");
            else
              if (VehicleEnemies[count_outer].EnemyVehicleType == EnemyVehicles.EnemyType.EnemyWithMine)
                vehicle.GetComponentInChildren<EnemyController>().setBehaviour("EnemyWithMine");
            count_outer++;

        }
        // In the tutorial, fighters are not chained here and wait for spawnFightersNow.
        if (totalFighters > 0&& isTutorialLevel !=true) {
            StartCoroutine(Spwan());
        }
        StopCoroutine(SpwanVehicle());
    }

    /// <summary>
    /// One enemy vehicle: its name, its behaviour type, its path and the waypoint it starts from.
    /// </summary>
    [System.Serializable]
    public class EnemyVehicles {
        public string Name;
        public EnemyType EnemyVehicleType;
        public int spwaningIndex;
        public RCCAIWaypointsContainer path;
        public enum EnemyType {
            None = 0,
            EnemyWithCar = 1,
            EnemyWithGun=2,
            EnemyWithMissile=3,
            EnemyWithGrenade=4,
            EnemyWithMine=5
        };

    }

    /// <summary>
    /// A group of identical fighters; Count says how many to spawn and is lowered as each one
    /// appears.
    /// </summary>
    [System.Serializable]
    public class EnemyFighters {
        public string Name;
        public EnemyType EnemyFighterType;
        public int Count;
        public enum EnemyType {
            None = 0,
            Normal = 1,
            Bat = 2,
            Pistol = 3,
            Rifle = 4
        };
    }
    /// <summary>
    /// The player's car. Vehicle holds the spawned instance, and Name is given to that object.
    /// </summary>
    [System.Serializable]
    public class PlayerSetting {
        public string Name;
        public GameObject Vehicle;
        /// <summary>
        /// This is a property, so Unity does not serialize it; startVehicle sets it from
        /// GameController.
        /// </summary>
        public int IndexOfVehicle { get; set; }
    
    }
    /// <summary>
    /// Chooses which start method Awake runs.
    /// </summary>
    public enum MyTypeOfPlayer { Fighter, Vehicle};
}
