/*
 * Drives a player getting into and out of a car from a trigger volume on the car. OnTriggerEnter
 * registers this component and the car's RCCCarControllerV2 with the level controller and shows
 * the enter button. EnterInCar sets the state to Enter, and Update then slides the player to
 * enterPoint each frame until it arrives and the state becomes InCar. OutFromCar switches to Exit.
 * In both directions the door animation is pulsed, and ChangeState runs four seconds later to hand
 * control to the car or back to the player and to advance parking or driving mission tasks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnterExitController : MonoBehaviour {
    /// <summary>
    /// The cycle is Default, Enter, InCar, Exit, then Default again: EnterInCar sets Enter,
    /// MoveAtEnterPoint sets InCar on arrival, OutFromCar sets Exit, and ChangeState returns to
    /// Default.
    /// </summary>
    public PlayerState playerState;
    public enum PlayerState {  Default, InCar, Enter, Exit }
    public bool carDrive;

    public Animator doorAnim;

    /// <summary>
    /// Found in Start among the parents; its carControl value gates entering
    /// (KS_Controller.EnterInCar needs Non) and is set to PlayerDriving or Non by ChangeState.
    /// </summary>
    public CarAIController aiManager;
    /// <summary>
    /// The player's Animator; root motion is switched on once the player is seated and off again
    /// when the exit finishes.
    /// </summary>
    Animator anim;
    public GameObject enterPoint;
    
    /// <summary>
    /// The pose the player is blended between while entering, captured in EnterInCar from the
    /// player's current transform and from enterPoint.
    /// </summary>
    Vector3 startPos, endPos;
    Quaternion startRotation, endRotation;
    /// <summary>
    /// Blend factor for MoveAtEnterPoint, reset to 0 by EnterInCar and raised by twice the frame
    /// time each frame, so the slide takes about half a second.
    /// </summary>
    [HideInInspector]
    public float moveTime;

    public GameObject carBody;


    [System.Serializable]
    public class StartCameraManager
    {
        public GameObject FollowObject;
        public Vector3 Offset;
        public GameObject ObjectToEnable;
        public string Title;
        public string Message;
        public string Hint;
    }

    public StartCameraManager startCamManager;

    /// <summary>
    /// Rescue versions of the door animator, enter point and in-car scale;
    /// KS_Controller.RescueFriend copies these into its RescueController before starting the rescue
    /// entry.
    /// </summary>
    [System.Serializable]
    public class RescueGameObj
    {
        public Animator _doorAnim;
        public GameObject _rescueEnterPoint;
        public float _carInScale;
    }

    public RescueGameObj rescueGameObjects;

    public float playerCarInScale = 0.7f;	//Scale Of Player In Car


	// Use this for initialization
	void Start () {
        // Read from the level controller's player, so that controller must already be registered;
        // KS_Controller registers itself in Awake.
        anim = Singleton<GameController>.Instance.myController.player.GetComponent<Animator>();
        aiManager = gameObject.GetComponentInParent<CarAIController>();
	}
	
	// Update is called once per frame
	void Update () {
        // Only the Enter state is advanced per frame; the other transitions happen in triggers,
        // button calls and the ChangeState coroutine.
        if (playerState.Equals(PlayerState.Enter)) {
            MoveAtEnterPoint();
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        // The trigger only matters while nobody is using the car; in Enter, InCar or Exit it is
        // ignored.
        if (playerState.Equals(PlayerState.Default))
        {
            if (col.gameObject.tag.Equals("FighterPlayer"))
            {        //If Player then only print debug message
                print("Collide With :" + col.gameObject.name);
                // The car the player last walked up to becomes the one the level controller's
                // EnterInCar, ExitFromCar and CarControlls act on.
                if(Singleton<GameController>.Instance.myController.enterExitController != this) {		//Save My EnterExit Controller Script Reference to current level controller , If exist save reference
                    Singleton<GameController>.Instance.myController.enterExitController = this;
                }

                if(Singleton<GameController>.Instance.myController.rccController != gameObject.GetComponentInParent<RCCCarControllerV2>()) {		//Save this car's controller reference to current level controller
                    Singleton<GameController>.Instance.myController.rccController = gameObject.GetComponentInParent<RCCCarControllerV2>();
                }

                if (!aiManager.carControl.Equals(CarAIController.CarControl.AiDriving))
                {        //If car driving by ai then we should not able to enter in current car
                    StartCoroutine(Singleton<GameController>.Instance.myController.gameUiManager.EnterInCarButton(true));		//If Player then only Active EnterIn Button
                }
            }
        }
    }

    private void OnTriggerExit(Collider col) {
        // Leaving in Exit also hides the button, so walking away after getting out clears it;
        // during Enter and InCar the button is left as it is.
        if (playerState.Equals(PlayerState.Default) || playerState.Equals(PlayerState.Exit)) {
            if (col.gameObject.tag.Equals("FighterPlayer")) {
                StartCoroutine(Singleton<GameController>.Instance.myController.gameUiManager.EnterInCarButton(false));		//If Player then deactivate EnterIn Button
            }
        }
    }

    /// <summary>
    /// Smooth Behaviour Diffrent States ike InCar InCarToOut OutCarToIn Out
    /// </summary>
    public void EnterInCar() {
        Singleton<GameController>.Instance._playerController.MyPlayer.WalkToEnter();     //While hit the enter in car button call walk to enter function on Player Controller
        if(Singleton<GameController>.Instance.myController.rccController) {
            aiManager.CarComponents(true);
        }	//visible car components like smoke white light red light steering wheel
        // The car's NavMeshAgent is switched off before the player boards.
        aiManager.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
        playerState = PlayerState.Enter;
        // Colliders stay on during the walk-in; ChangeState turns them off once the player is
        // InCar, so the trigger stays quiet while driving, and back on after the exit.
        EnterExitCollider(true);
        Singleton<GameController>.Instance.myController.ChangeLayer(13);
        // Player input, its CharacterController and NavMeshAgent are switched off for the scripted
        // slide.
        Singleton<GameController>.Instance.myController.PlayerControlls(false);

        startPos = Singleton<GameController>.Instance.myController.player.transform.position;		//Set Start Position
        endPos = enterPoint.transform.position;		//Set The Car Enter Point To End Position
        startRotation = Singleton<GameController>.Instance.myController.player.transform.rotation;		//Set Start Rotation
        endRotation = enterPoint.transform.rotation;		//Set The Car EnterPoint To End Rotation 
        // The car body and the registered car controller carry the tag Player until OutFromCar
        // sets them back to Car.
        ChangeCarBodyTag("Player");
        moveTime = 0f;
	}

    void NowEnterInCar() {
    }

    private IEnumerator DoorOpenClose() {
        // Sets the Door flag for half a second and then clears it, so the animator sees one pulse
        // per call.
        doorAnim.SetBool("Door" , true);
        yield return new WaitForSeconds(0.5f);
        doorAnim.SetBool("Door" , false);
        StopCoroutine("DoorOpenClose");
	}

    IEnumerator ChangeState(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        // Exit is checked before InCar; the Exit branch sets Default, so at most one branch runs
        // per call.
        if (playerState.Equals(PlayerState.Exit))
        {
            playerState = PlayerState.Default;
            anim.applyRootMotion = false;
            Singleton<GameController>.Instance.myController.PlayerControlls(true);
            Singleton<GameController>.Instance.myController.ChangeLayer(10);
            aiManager.carControl = CarAIController.CarControl.Non;
            EnterExitCollider(true);
            
            // Getting out finishes the parking task only if the parking controller has flagged the
            // car as parked; clearing the flag makes the task advance once.
            if (Singleton<GameController>.Instance.currentLevelController.GetCurrentTask().Equals(LevelController.MissionTask.Parking))
            {
                if (Singleton<GameController>.Instance.currentLevelController.missionCarParking.parkingController.parking)
                {
                    Singleton<GameController>.Instance.currentLevelController.missionCarParking.parkingController.parking = false;
                    Singleton<GameController>.Instance.currentLevelController.NextTask();
                    Singleton<GameController>.Instance.currentLevelController.MiniMapMarker(Singleton<GameController>.Instance.currentLevelController.missionCarParking.parkingController.gameObject, false);
                }
            }   
        }
        if (playerState.Equals(PlayerState.InCar))
        {
            // CarControlls parents the player to the car and hands over input, camera and minimap.
            Singleton<GameController>.Instance.myController.CarControlls(true);
            Singleton<GameController>.Instance.myController.player.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
            EnterExitCollider(false);
            aiManager.carControl = CarAIController.CarControl.PlayerDriving;

            if (Singleton<GameController>.Instance.currentLevelController.GetCurrentTask().Equals(LevelController.MissionTask.CarDrive))
            {
                // The carDrive flag lets the driving task advance only the first time the player
                // gets in during that task.
                if (!Singleton<GameController>.Instance.currentLevelController.missionCarDrive.carDriveController.carDrive)
                {
                    Singleton<GameController>.Instance.currentLevelController.missionCarDrive.carDriveController.carDrive = true;
                    Singleton<GameController>.Instance.currentLevelController.NextTask();
                    Singleton<GameController>.Instance.currentLevelController.MiniMapMarker(Singleton<GameController>.Instance.currentLevelController.missionCarDrive.carDriveController.gameObject, false);
                }
            }
            else if (Singleton<GameController>.Instance.currentLevelController.GetCurrentTask().Equals(LevelController.MissionTask.SnatchCar))
            {
                aiManager.SnatchCar();
            }
            
        }
        StopCoroutine("ChangeState");
    }

	public void OutFromCar() {
        // Only a seated player can get out; a call during Enter or Exit does nothing.
        if (playerState.Equals(PlayerState.InCar))
        {
            // Each coroutine is stopped by name before being started again, so repeated calls
            // leave one door pulse and one pending ChangeState; only coroutines started by name
            // can be stopped by name.
            StopCoroutine("DoorOpenClose");
            StartCoroutine("DoorOpenClose");
            StopCoroutine("ChangeState");
            StartCoroutine("ChangeState", 4f);
            playerState = PlayerState.Exit;
            Singleton<GameController>.Instance._playerController.MyPlayer.PlayerExitCar();
            Singleton<GameController>.Instance.myController.CarControlls(false);
            ChangeCarBodyTag("Car");
        }
	}

    void MoveAtEnterPoint() {
        // At 60 frames per second each frame adds about 0.033, so moveTime passes 1 after roughly
        // 30 frames.
        moveTime += Time.deltaTime * 2f;
        Singleton<GameController>.Instance.myController.player.transform.position = Vector3.Lerp(startPos, endPos, moveTime);
        Singleton<GameController>.Instance.myController.player.transform.rotation = Quaternion.Lerp(startRotation, endRotation, moveTime);
        // Lerp clamps its factor at 1, so the position lands on endPos, within rounding, once
        // moveTime reaches 1.
        if (Vector3.Distance(Singleton<GameController>.Instance.myController.player.transform.position, endPos) < 0.01f)
        {
            // The state changes at once on arrival, so Update stops calling this method from the
            // next frame.
            playerState = PlayerState.InCar;
            anim.applyRootMotion = true;
            Singleton<GameController>.Instance._playerController.MyPlayer.PlayerEnterCar();
            StopCoroutine("DoorOpenClose");
            StartCoroutine("DoorOpenClose");
            StopCoroutine("ChangeState");
            StartCoroutine("ChangeState", 4f);
            print("enterplayer");
        }
    }

    void EnterExitCollider(bool isEnable) {
        // Toggles every BoxCollider on this GameObject together.
        BoxCollider[] Col = gameObject.GetComponents<BoxCollider>();
        foreach (BoxCollider Collider in Col) {
            Collider.enabled = isEnable;
        }
    }

    public void ChangeCarBodyTag(string _tag)
    {
        // Uses the rccController registered in OnTriggerEnter, so it tags the car the player last
        // approached.
        carBody.gameObject.tag = _tag;
        Singleton<GameController>.Instance.myController.rccController.gameObject.tag = _tag;
    }
}
