/*
 * Moves an AI car along a looping path with a hoMove follower, rather than a NavMeshAgent, and
 * switches its physics parts off while doing so. A stop by key or call puts the car in Non and
 * schedules ReSetAICar after 12 seconds, which restarts it if the player is not inside. Collisions
 * pause cars through hoMove.Pause, and a coroutine resumes them after 20–30 seconds. ReStartCar
 * works with the Previous and Current car managers stored on KS_Controller to restart the car last
 * left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarAIManager : MonoBehaviour {

	/// <summary>
	/// Assigned in StartAICar; PauseCar, ResumeCar and StopAICar use it after that.
	/// </summary>
	public hoMove carHoMove;
	[HideInInspector]
	private RCCCarControllerV2 carController;
	private KS_Controller myController;
	public PathManager pathManger;
	public bool isAICar;
	public Vector3 rotation;

	[System.Serializable]
	public class CarComponent{
		public BoxCollider boxCollider;
		public MeshCollider meshCollider;
		public GameObject[] CarWheels;
		public TweenRotation[] wheelRotation = new TweenRotation [4];
	}
	public enum CarControl{PlayerDriving,AiDriving,Non};
	[Space]
	public CarControl carControl = CarControl.Non;

	public bool snatch;
	bool pause = false;
	public CarComponent carComponents;

	public void SnatchCar (){
		if (!snatch) {
			snatch = true;
			Singleton<GameController>.Instance.currentLevelController.SnatchCarCount ();
		}
	}

	// Use this for initialization
	void Awake () {
		carController = gameObject.GetComponent<RCCCarControllerV2> ();
	}
	void Start () {
		if (isAICar) {
			StartAICar ();
		}
		// Fetched in Start, so ReStartCar needs Start to have run first.
		myController = Singleton<GameController>.Instance.myController;
	}

	void Update () {
		// Every CarAIManager in the scene reacts to the same key press: RightShift stops each
		// AI-driven car, and LeftShift starts only AI cars left in Non.
		if (Input.GetKeyDown (KeyCode.RightShift)) {
			StopAICar ();
		} else if(Input.GetKeyDown (KeyCode.LeftShift) && isAICar && carControl.Equals (CarControl.Non)){
			StartAICar ();
		}
	}

	public void StartAICar () {
		carControl = CarControl.AiDriving;
		pause = false;
		CarComponents (false);
			// The component is added only if missing, so restarts reuse it. It is configured as a
			// closed, looping, path-oriented route, and SetPath must come before StartMove.
			if (!gameObject.GetComponent<hoMove> ()) {
				gameObject.AddComponent<hoMove> ();
			}
			gameObject.GetComponent<hoMove> ().enabled = true;
		carHoMove = gameObject.GetComponent<hoMove>();
		carHoMove.closePath = true;
			carHoMove.looptype = hoMove.LoopType.loop;
		carHoMove.orientToPath = true;
		carHoMove.SetPath(pathManger);
			carHoMove.StartMove ();

		print ("start call");
	}
	public void StopAICar(){
		if (carControl == CarControl.AiDriving) {
			carControl = CarControl.Non;
			carHoMove.Stop ();
			if (gameObject.GetComponent<hoMove> ()) {
				gameObject.GetComponent<hoMove> ().enabled = false;
			}
			// After 12 seconds ReSetAICar restarts the car only if it is still in Non and the
			// player state allows it.
			Invoke ("ReSetAICar", 12.0f);
			print ("stop call");
		}
	}
	public void ReStartCar () {
		// With previous car A and current car B, A gets its AI restarted and B becomes the
		// previous car; when no previous car exists or it equals the current one, the current car
		// is just recorded.
		if(myController.PreviousCarAiManager && !myController.PreviousCarAiManager.Equals(myController.CurrentCarAiManager)){
			print("Restart Car :" + myController.PreviousCarAiManager.gameObject.name);
			myController.PreviousCarAiManager.StartAICar ();
			myController.PreviousCarAiManager = myController.CurrentCarAiManager;
		}else{
			myController.PreviousCarAiManager = myController.CurrentCarAiManager;
			print ("Current Car :" + myController.PreviousCarAiManager.gameObject.name);
		}
	}
	public void PauseCar(){
		if (!pause) {
			pause = true;
			foreach (TweenRotation wheel in carComponents.wheelRotation) {
				wheel.enabled = false;
			}
			// hoMove is paused, not disabled, so Resume continues from the same point on the path.
			carHoMove.Pause ();
			carControl = CarControl.Non;
			rotation = gameObject.transform.eulerAngles;
			ResumeCar ();
		}
	}

	public void ResumeCar () {
		StopCoroutine ("ResumeCar");
		StartCoroutine (ResumeCar (UnityEngine.Random.Range (20f, 30f)));
	}
	IEnumerator ResumeCar (float resumeTime) {
		yield return new WaitForSeconds (resumeTime);
		// The car resumes only if nothing took control during the wait.
		if (carHoMove && carControl.Equals (CarControl.Non)) {
			carControl = CarControl.AiDriving;
			foreach (TweenRotation wheel in carComponents.wheelRotation) {
				wheel.enabled = true;
			}
			// Keeps the stored tilt but sets the heading to 0 degrees before the path resumes.
			transform.gameObject.transform.eulerAngles = new Vector3(rotation.x,0,rotation.z);
			carHoMove.Resume ();
			pause = false;
		}
		StopCoroutine ("ResumeCar");
	}
	private void OnCollisionEnter (Collision collision) {
		//-----------------------------if Player car is hitting other car----------------------
		if (collision.gameObject.tag.Equals ("Car") && gameObject.tag.Equals ("Player")) {
			print ("RCC car :" + collision.gameObject.name);
			CarAIManager carHit = collision.gameObject.GetComponent<CarAIManager> ();
			if (carHit) {

				if (carHit.carControl.Equals (CarControl.AiDriving)) {
					carHit.PauseCar ();
					print ("stop car by car hit");
				}
			}
			//-----------------------------if Ai car is hitting other car or enemy----------------------
		} else if (collision.gameObject.tag.Equals ("Car") || collision.gameObject.tag.Equals ("Enemy")) {
			if (collision.gameObject.tag.Equals ("Car")) {
				CarAIManager carHit = collision.gameObject.GetComponent<CarAIManager> ();
				// When an AI car hits an AI-driven Car, the car that was hit pauses, not this one.
				if (carControl.Equals (CarControl.AiDriving) && carHit && carHit.carControl.Equals (CarControl.AiDriving)) {
					carHit.PauseCar ();
				}

			} else if (carControl.Equals (CarControl.AiDriving)) {
				PauseCar ();
			}
		}
	}
	public void ReSetAICar () {
		if (gameObject.GetComponentInChildren<EnterExitController> ().playerState.Equals (EnterExitController.PlayerState.Exit)
		    || gameObject.GetComponentInChildren<EnterExitController> ().playerState.Equals (EnterExitController.PlayerState.Default)) {
			if (carControl.Equals (CarControl.Non)) {
				StartAICar ();
				print ("Rest car");
			}
		}
	}
	/// <summary>
	/// Same swap as in CarAIController, except that no NavMeshObstacle or wheel box colliders are
	/// touched.
	/// </summary>
	public void CarComponents (bool isEnable) {
		if (isEnable) {
			carComponents.meshCollider.enabled = true;
			carComponents.boxCollider.enabled = false;
			foreach (TweenRotation wheel in carComponents.wheelRotation) {
				wheel.enabled = false;
			}
			foreach (GameObject CarWheels in carComponents.CarWheels) {
				CarWheels.GetComponent<WheelCollider> ().enabled = true;
				CarWheels.GetComponent<RCCWheelCollider> ().enabled = true;
			}
			carController.enabled = true;
		} else {
			carController.enabled = false;
			carComponents.meshCollider.enabled = false;
			foreach (GameObject CarWheels in carComponents.CarWheels) {
				CarWheels.GetComponent<RCCWheelCollider> ().enabled = false;
				CarWheels.GetComponent<WheelCollider> ().enabled = false;
			}
			foreach (TweenRotation wheel in carComponents.wheelRotation) {
				wheel.enabled = true;
			}
			carComponents.boxCollider.enabled = true;
		}		
	}
}
