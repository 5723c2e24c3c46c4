/*
 * Runs one level scene and acts as the hub that other scripts reach through
 * GameController.myController. Awake registers it, activates the chosen level and places the
 * player at that level's spawn point. The current car's EnterExitController and RCCCarControllerV2
 * are filled in from outside when the player nears a car. Button calls go through EnterInCar,
 * ExitFromCar and RescueFriend, which wait for the car to stop before handing off to
 * EnterExitController or RescueController. PlayerControlls and CarControlls switch input, UI,
 * camera and minimap between walking and driving, and FixedUpdate blends the player's scale while
 * another class has set lerpPlayerScale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KS_Controller : MonoBehaviour {
    [System.Serializable]
	public class GameLevel {
        public string levelN0;
        public GameObject LevelObj;
        public GameObject playerPos;
	}
    /// <summary>
    /// Zero-based index into gameLevels, derived in Awake from the selected level.
    /// </summary>
    public int currentLevel;
    public bool testCurrentLevel;
    public GameLevel[] gameLevels;
    // Player
    public GameObject player;
	public GameObject mainCamera;
    #region container
    /// <summary>
    /// The controllers in this region are set by other scripts; EnterExitController writes
    /// enterExitController and rccController when the player enters a car's trigger.
    /// </summary>
    [HideInInspector]
    public EnterExitController enterExitController;
    [HideInInspector]
    public RescueController rescueController;
    [HideInInspector]
    public CarAIController aiController;
    [HideInInspector]
    public RCCCarControllerV2 rccController;
    [HideInInspector]
    public RCCMobileButtons rccMobileButton;
    public UIManager gameUiManager;
    #endregion
    #region  player & compare Controll
    public bool isCollison;

    public CarAIController CurrentCarAiManager;
    public CarAIController PreviousCarAiManager;
    [HideInInspector]
    public PoliceControlRoom policeControlRoom;
    #endregion
    float xValue, zValue;
    [HideInInspector]
    public bool lerpPlayerScale;	//Call By external class such as if player in car then we slowdown the player scale
    [HideInInspector]
    public Vector3 endScale , startScale;	//Slowdown scale
    /// <summary>
    /// Seconds since the current scale blend started; reset to 0 when the blend ends.
    /// </summary>
    float timeSecond;

    private void Awake() {
        // Registering in Awake lets scripts that read myController in their Start find this
        // instance.
        Singleton<GameController>.Instance.myController = this;
        print("unlocked levels :" + Singleton<GameController>.Instance.SelectedLevel);
        // Selected levels count from 1 here: 3 becomes index 2, and both 0 and 1 give index 0.
        currentLevel = Singleton<GameController>.Instance.SelectedLevel;
        if (currentLevel > 0) {
            currentLevel = currentLevel -1;
        }
        print("Current Level :" + currentLevel);
        gameLevels[currentLevel].LevelObj.SetActive(true);
        player.SetActive(false);
        player.transform.position = gameLevels[currentLevel].playerPos.transform.position;
        player.transform.rotation = gameLevels[currentLevel].playerPos.transform.rotation;
        player.SetActive(true);
    }

    // Use this for initialization
    void Start () {
        rccMobileButton = FindObjectOfType<RCCMobileButtons>();
        // The camera starts on foot, following the player's first child at distance 4.5 and height
        // 1.5, the same values CarControlls(false) returns to.
        SetMainCamera(4.5f, 1.5f, player.transform.GetChild(0));
        Singleton<GameController>.Instance.soundController.PlayIngameMusic();
    }

    public void ChangeTouchControl(Transform rotateObj) {
        // Points the X axis of the touch pad named TouchPad at rotateObj, so that axis acts on
        // that transform.
        ETCTouchPad playerTouchController = ETCInput.GetControlTouchPad("TouchPad");
        playerTouchController.axisX.directTransform = rotateObj;
    }

    // Update is called once per frame
    void Update () {
    }

    private void FixedUpdate() {
        // The blend runs in FixedUpdate, where Time.deltaTime returns the fixed time step.
        if (lerpPlayerScale) {
            LerpPlayerScale();
        }
    }

    public void EnterInCar()
    {
        // Entry is allowed only while the car is neither AI-driven nor player-driven; ChangeState
        // puts carControl back to Non after an exit.
        if (enterExitController.aiManager.carControl.Equals(CarAIController.CarControl.Non)) {
            enterExitController.EnterInCar();
        }
    }

    #region Enterexit Area
    public void ExitFromCar() {		//Called from UIManager Exit-Button
        // The exit button's first child doubles as a busy marker: it stays shown while an exit is
        // pending, so repeated presses return here, and each branch that completes the exit hides
        // it again.
        if (gameUiManager.exitButton.gameObject.transform.GetChild(0).gameObject.activeInHierarchy) {
            return;
        }
        gameUiManager.exitButton.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        StopCoroutine("_ExitFromCar");
        StartCoroutine(_ExitFromCar());
        print("Exit from Car");
    }

    private IEnumerator _ExitFromCar() {
        if (rccController == null) {        //If current car has not got rccController script reference then only call ouftcar function
            player.transform.parent = null;     //Player parrent is car So we make null beacuse we need to off player from car
            enterExitController.OutFromCar();
            gameUiManager.exitButton.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
        else {
            rccController.handbrakeInput = 1f;      //Make car hand break 1 value
            xValue = rccController.gameObject.transform.position.x;
            zValue = rccController.gameObject.transform.position.z;
            yield return new WaitForSeconds(0.1f);        //After .1 second again Handbraking condition checked
            print(" i am here ");
            rccController.handbrakeInput = 1f;      //After .1 second also we make it 1 value to confirm the car shoud be stop
            // A speed under 1 counts as stopped; otherwise the coroutine restarts itself, checking
            // again every 0.1 seconds with the handbrake held, and the busy marker stays on until
            // the car stops.
            if (rccController.speed < 1f) {
                if (rescueController != null)
                {
                    // During a rescue the exit is handed to RescueController.OutFromCar; otherwise
                    // the player is detached from the car, which CarControlls(true) made its
                    // parent.
                    if (rescueController.isRescue)
                    {
                        rescueController.OutFromCar();
                        gameUiManager.exitButton.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                        StopCoroutine("_ExitFromCar");
                    }
                    else
                    {
                        player.transform.parent = null;     //Player parrent is car So we make null beacuse we need to off player from car
                        enterExitController.OutFromCar();
                        gameUiManager.exitButton.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                        StopCoroutine("_ExitFromCar");     //After done procedure we close the current coroutine
                    }
                }
                else
                {
                    player.transform.parent = null;     //Player parrent is car So we make null beacuse we need to off player from car
                    enterExitController.OutFromCar();
                    gameUiManager.exitButton.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                    StopCoroutine("_ExitFromCar");     //After done procedure we close the current coroutine
                }
            } else
            {
                StopCoroutine("_ExitFromCar");
                StartCoroutine(_ExitFromCar());
            }
        }
    }

    /// <summary>
    /// Counts the car as stopped only when its x and z positions are exactly unchanged across the
    /// 0.1-second wait; any movement restarts the check.
    /// </summary>
    private IEnumerator _EnterInCar() {
        if (rccController == null) {
            enterExitController.EnterInCar();
        }
        else {
            rccController.handbrakeInput = 1f;
            xValue = rccController.gameObject.transform.position.x;
            zValue = rccController.gameObject.transform.position.z;
            yield return new WaitForSeconds(0.1f);
            print(" i am here ");
            rccController.handbrakeInput = 1f;
            if (rccController.gameObject.transform.position.x == xValue) {
                if (rccController.gameObject.transform.position.z == zValue) {
                    enterExitController.EnterInCar();
                    StopCoroutine("_EnterInCar");
                    yield break;
                }
            }
            StopCoroutine("_EnterInCar");
            StartCoroutine(_EnterInCar());
        }
    }
    #endregion
    #region ControllerH
    /// <summary>
    /// Toggles the fighter UI, player script, CharacterController and NavMeshAgent together;
    /// EnterExitController turns them off as boarding starts and back on when the exit finishes.
    /// </summary>
    public void PlayerControlls(bool isTrue)
    {
        Singleton<GameController>.Instance._playerController.FighterUI.SetActive(isTrue);
		Singleton<GameController>.Instance._playerController.MyPlayer.enabled = isTrue;
        player.GetComponent<CharacterController>().enabled = isTrue;
        player.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = isTrue;
    }

    public void CarControlls(bool isTrue)
    {
        // Does nothing until a car controller has been registered.
        if (rccController) {
            if (isTrue) {
                // The player is parented to the grandparent of the EnterExitController object so
                // it rides with the car; _ExitFromCar clears this parent before getting out.
                player.transform.parent = enterExitController.gameObject.transform.parent.transform.parent;
                rccController.canControl = true;
                rccController.mobileController = true;
                Singleton<GameController>.Instance._playerController.VehicleUI.SetActive(true);
                rccMobileButton.UseUIButton();
                rccController.autoFindButtons = true;
                rccController.KillOrStartEngine();
                // Driving uses a farther, higher camera (distance 5.6, height 2.4) on that same
                // car root.
                SetMainCamera(5.6f, 2.4f, enterExitController.gameObject.transform.parent.transform.parent);
                Singleton<GameController>.Instance._playerController.MiniMap.setPlayer(rccController.gameObject.transform);
                // Top speed is 220 while the player drives and is set to 60 when control is
                // released.
                rccController.maxspeed = 220;
				print("car driver :player");
			} else {
				rccController.canControl = false;
				rccController.engineRunning = false;
				Singleton<GameController>.Instance._playerController.VehicleUI.SetActive(false);
				rccController.maxspeed = 60;
				SetMainCamera(4.5f, 1.5f, player.transform.GetChild(0));
				Singleton<GameController>.Instance._playerController.MiniMap.setPlayer(player.transform);
			}
		}
	}
    #endregion
    public void ChangeLayer(int _layer) {
        // EnterExitController sets 13 when boarding starts and 10 after getting out.
        player.layer = _layer;
    }

    void SetMainCamera(float _dist , float _heig , Transform target) {
        RCCCarCamera camera = mainCamera.GetComponent<RCCCarCamera>();
        if (!camera.enabled) {
            camera.enabled = true;
        }
        camera.playerCar = target;
        camera._height = _heig;
        camera._distance = _dist;
        camera._lerpHD = true;
    }

    void LerpPlayerScale() {        //Call by external class
        // Lerp clamps t at 1, so after one second of accumulated time the scale reaches endScale
        // and the check below ends the blend; at a 0.02 fixed step that is 50 calls.
        timeSecond += Time.deltaTime;
        player.transform.localScale = Vector3.Lerp(startScale , endScale , timeSecond);
        // Finishes when the scale equals endScale exactly.
        if(player.transform.localScale == endScale) {
            lerpPlayerScale = false;
            timeSecond = 0;
            print("LerpCompted");
        }
    }

    public void RescueFriend() {
        // Copies the current car's rescue door animator, enter point and in-car scale into
        // RescueController, so both enterExitController and rescueController must already be set.
        rescueController.doorAnim = enterExitController.rescueGameObjects._doorAnim;
        rescueController.enterPoint = enterExitController.rescueGameObjects._rescueEnterPoint;
        rescueController.ScaleInCar = enterExitController.rescueGameObjects._carInScale;
        if (Singleton<GameController>.Instance._playerController.VehicleUI.activeInHierarchy) {
            Singleton<GameController>.Instance._playerController.VehicleUI.SetActive(false);
        }
        rescueController.EnterInCar();
    }
}
