/*
 * Drives a car along a PathManager's waypoints with a NavMeshAgent. While the AI drives, the
 * physics driving parts are switched off and simple colliders and tweened wheels are switched on.
 * Collisions pause AI cars, and a coroutine hands control back after 20–30 seconds if nothing else
 * took the car meanwhile. carControl and pause are shared by the start, pause, resume and
 * collision paths. Awake must have fetched the components, and path must be assigned, before
 * StartAICar runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;
public class CarAIController : MonoBehaviour {

	/// <summary>
	/// Enabled only while the AI drives; Update and AgentSetDestination read it, so turning it off
	/// also stops waypoint advancing.
	/// </summary>
	private NavMeshAgent agent;
	/// <summary>
	/// Turned on while the car is paused so moving agents route around it, and turned off again on
	/// resume.
	/// </summary>
	private NavMeshObstacle agentObstacle;

	[HideInInspector]
	private RCCCarControllerV2 carController;
	private KS_Controller myController;
	public bool isAICar;
	[HideInInspector]
	public Vector3 rotation;

	[System.Serializable]
	public class CarComponent{
		public BoxCollider boxCollider;
		public MeshCollider meshCollider;
		public GameObject[] CarWheels;
		public TweenRotation[] wheelRotation = new TweenRotation [4];
	}
	/// <summary>
	/// Non marks a car nobody drives; ResumeCar and ReSetAICar act only from this state.
	/// </summary>
	public enum CarControl{PlayerDriving,AiDriving,Non};
	[Space]
	public CarControl carControl = CarControl.Non;
	/// <summary>
	/// Cached from path in StartAICar; currentIndex is the next waypoint to target, not the one
	/// being driven to.
	/// </summary>
	public int wayPointsLenght;
	public int currentIndex;
	public PathManager path;
	public Transform pos;
	RaycastHit hit;
	Ray ray;
	public bool snatch;
	bool pause = false;
	public CarComponent carComponents;
	void Awake () {
		carController = gameObject.GetComponent<RCCCarControllerV2> ();
		agent = gameObject.GetComponent<NavMeshAgent> ();
		agentObstacle = gameObject.GetComponent<NavMeshObstacle>();
	}

	// Use this for initialization
	void Start () {

		if (isAICar) {
			StartAICar ();
		}
	}
	/// <summary>
	/// The agent is enabled before AgentSetDestination because SetDestination needs an active
	/// agent; the index restarts at 0, so every start heads for the first waypoint.
	/// </summary>
	public void StartAICar () {
		CarComponents (false);
		carControl = CarControl.AiDriving;
			wayPointsLenght = path.waypoints.Length;
		currentIndex = 0;
		pause = false;
		agent.enabled = true;
			AgentSetDestination ();
		setAgentSpeed ();

		print ("start call");
	}
	void Update () {
		// The next waypoint is requested once the car is within 1 unit of its current target and
		// the path to it is computed.
		if(agent.enabled && !agent.pathPending && agent.remainingDistance < 1){
			AgentSetDestination ();
		}
	}

	/// <summary>
	/// Wraps before reading, so the index is always valid; with 3 waypoints the targets run 0, 1,
	/// 2, and at index 3 it resets to 0.
	/// </summary>
	public void AgentSetDestination(){
		if (currentIndex >= wayPointsLenght) {
			currentIndex = 0;
		}
		agent.SetDestination(path.waypoints[currentIndex].position);
		currentIndex++;
	}
		
	/// <summary>
	/// The snatch is counted with the level controller only once per car, however often this is
	/// called.
	/// </summary>
	public void SnatchCar (){
		if (!snatch) {
			snatch = true;
			Singleton<GameController>.Instance.currentLevelController.SnatchCarCount ();
		}
	}
	/// <summary>
	/// The pause guard stops a second hit from scheduling a second resume; the rotation is stored
	/// so the resume can restore it.
	/// </summary>
	public void PauseCar(){
		if (!pause) {
			pause = true;
			foreach (TweenRotation wheel in carComponents.wheelRotation) {
				wheel.enabled = false;
			}
			agent.Stop ();
			agent.enabled = false;
			agentObstacle.enabled = true;
			carControl = CarControl.Non;
			rotation = gameObject.transform.eulerAngles;
			ResumeCar ();
		}
	}

	/// <summary>
	/// The float overload of Random.Range gives a wait anywhere from 20 to 30 seconds.
	/// </summary>
	public void ResumeCar () {
		StopCoroutine ("ResumeCar");
		StartCoroutine (ResumeCar (UnityEngine.Random.Range (20f, 30f)));
	}
	IEnumerator ResumeCar (float resumeTime) {
		yield return new WaitForSeconds (resumeTime);
		// The car resumes only if nothing took control during the wait. Otherwise the car is left
		// as is and pause stays set until the AI is started again.
		if (carControl.Equals (CarControl.Non)) {
			carControl = CarControl.AiDriving;
			foreach (TweenRotation wheel in carComponents.wheelRotation) {
				wheel.enabled = true;
			}
			// Keeps the stored x and z tilt but sets the heading to 0 degrees.
			transform.gameObject.transform.eulerAngles = new Vector3(rotation.x,0,rotation.z);
			agentObstacle.enabled = false;
			// The agent is enabled before Resume, and the obstacle is off, so the car does not
			// block its own path.
			agent.enabled = true;
			agent.Resume ();
			setAgentSpeed ();
			pause = false;
		}
		StopCoroutine ("ResumeCar");
	}

	private void OnCollisionEnter (Collision collision) {



		//-----------------------------if Player car is hitting other car----------------------
		if (collision.gameObject.tag.Equals ("Car") && gameObject.tag.Equals ("Player")) {
			print ("RCC car :" + collision.gameObject.name);
			CarAIController carHit = collision.gameObject.GetComponent<CarAIController> ();
			if (carHit) {

				if (carHit.carControl.Equals (CarControl.AiDriving)) {
					carHit.PauseCar ();
					print ("alex here stop car by car hit");
				}
			}
		//-----------------------------if Ai car is hitting other car or enemy----------------------

		} else if (collision.gameObject.tag.Equals ("Car") || collision.gameObject.tag.Equals ("Enemy")) {

			//-----------------------------if Ai car is hitting other car----------------------
			if (collision.gameObject.tag.Equals ("Car")) {

				// An AI car pauses on hitting a Car only while the shared isCollison flag on
				// GameController's controller is false; the flag then flips on every such hit.
				// When both cars of one contact run this branch, the first pauses and sets the
				// flag, and the second sees it set, keeps driving and clears it, so only one of
				// the pair stops.
				if (carControl.Equals (CarControl.AiDriving) && !Singleton<GameController>.Instance.myController.isCollison) {
					PauseCar ();
					print ("i am here :" + collision.gameObject.name);

				} 
				if (!Singleton<GameController>.Instance.myController.isCollison) {
					Singleton<GameController>.Instance.myController.isCollison = true;
				} else {
					Singleton<GameController>.Instance.myController.isCollison = false;
				}
				//-----------------------------if Ai car is hitting enemy----------------------
			} else {
				// Any AI-driven car that hits an Enemy pauses itself.
				if (carControl.Equals (CarControl.AiDriving)) {
					PauseCar ();
				}
			}
		} 
	}
	public void ReSetAICar () {
		// Restarts the AI only when the child EnterExitController reports Exit or Default and no
		// one drives the car.
		if (gameObject.GetComponentInChildren<EnterExitController> ().playerState.Equals (EnterExitController.PlayerState.Exit)
			|| gameObject.GetComponentInChildren<EnterExitController> ().playerState.Equals (EnterExitController.PlayerState.Default)) {
			if (carControl.Equals (CarControl.Non)) {
				StartAICar ();
				print ("Rest car");
			}
		}
	}
	/// <summary>
	/// true switches on physics driving: mesh collider, wheel colliders, the RCC controller and the
	/// obstacle. false switches them off and uses the box collider and tweened wheels with their
	/// box colliders instead. StartAICar calls it with false before enabling the agent.
	/// </summary>
	public void CarComponents (bool isEnable) {
		if (isEnable) {
			carComponents.meshCollider.enabled = true;
			carComponents.boxCollider.enabled = false;
			foreach (TweenRotation wheel in carComponents.wheelRotation) {
				wheel.enabled = false;
				wheel.GetComponent<BoxCollider> ().enabled = false;
			}
			foreach (GameObject CarWheels in carComponents.CarWheels) {
				CarWheels.GetComponent<WheelCollider> ().enabled = true;
				CarWheels.GetComponent<RCCWheelCollider> ().enabled = true;
			}
			carController.enabled = true;
			agentObstacle.enabled = true;
		} else {
			agentObstacle.enabled = false;
			carController.enabled = false;
			carComponents.meshCollider.enabled = false;
			foreach (GameObject CarWheels in carComponents.CarWheels) {
				CarWheels.GetComponent<RCCWheelCollider> ().enabled = false;
				CarWheels.GetComponent<WheelCollider> ().enabled = false;
			}
			foreach (TweenRotation wheel in carComponents.wheelRotation) {
				wheel.enabled = true;
				wheel.GetComponent<BoxCollider> ().enabled = true;
			}
			carComponents.boxCollider.enabled = true;
		}		
	}
	void setAgentSpeed(){
		// The int overload excludes the upper bound, so speed is 8, 9, 10 or 11.
		agent.speed = Random.Range (8, 12);
	}
}
