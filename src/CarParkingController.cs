/*
 * Turns a trigger zone into a hold-still objective. While the Player stays inside, a progress
 * image fills by 0.005 per trigger-stay call. Past 1 it either ends the parking task by making the
 * player leave the car, or rescues a friend and removes the zone's minimap marker. Leaving the
 * zone before completion resets the progress. The parking flag makes completion happen once.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarParkingController : MonoBehaviour {
	public enum StopPoint {CarParking,RescueFriend}
	[System.Serializable]
	public class StartCameraManager{
		public GameObject FollowObject;
		public Vector3 Offset;
		public GameObject ObjectToEnable;
		public string Title;
		public string Message;
		public string Hint;
	}
	[Space]
	public StopPoint stopPoint;
	[Space]
	public StartCameraManager startCamManager;
	public bool parking;
	public  float progressValue ;
	public GameObject parkingProgress;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerStay (Collider col) {
		if (col.gameObject.tag.Equals ("Player")) {
			if (!parking) {
				if (stopPoint.Equals (StopPoint.CarParking)) {
					// Parking progress counts only while the level's current task is Parking;
					// otherwise the zone does nothing.
					if (Singleton<GameController>.Instance.currentLevelController.GetCurrentTask ().Equals (LevelController.MissionTask.Parking)) {
						if (!parkingProgress.activeInHierarchy) {
							// The first stay call only shows the bar, and filling starts on the
							// next call.
							parkingProgress.SetActive (true);
						} else {
							// The fill is set before the increment, so the image trails the value
							// by one step; starting at 0, the value passes 1 after about 200
							// calls.
							parkingProgress.transform.GetChild (0).GetComponent<Image> ().fillAmount = progressValue;
							progressValue += 0.005f;
							if (progressValue > 1.0f) {
							//parking done
								parking = true;
								Singleton<GameController>.Instance.myController.ExitFromCar ();

								if (parkingProgress.activeInHierarchy) {
									parkingProgress.SetActive (false);
									progressValue = 0.0f;
								}
							}
						}
					}
				} else if (stopPoint.Equals (StopPoint.RescueFriend)) {
						if (!parkingProgress.activeInHierarchy) {
							parkingProgress.SetActive (true);
						} else {
							// The handbrake is forced on each step while the rescue fills, holding
							// the player's car in the zone.
							Singleton<GameController>.Instance.myController.rccController.handbrakeInput = 1;
							parkingProgress.transform.GetChild (0).GetComponent<Image> ().fillAmount = progressValue;
							progressValue += 0.005f;
							if (progressValue > 1.0f) {
							//parking done
								parking = true;
								Singleton<GameController>.Instance.myController.RescueFriend ();
								Singleton<GameController>.Instance.currentLevelController.MiniMapMarker (gameObject, false);

								if (parkingProgress.activeInHierarchy) {
									parkingProgress.SetActive (false);
									progressValue = 0.0f;
								}
							}
						}
				}
			}
		}
	}

	void OnTriggerExit (Collider col) {
		if (col.gameObject.tag.Equals ("Player")) {
			if (!parking) {
				if (parkingProgress.activeInHierarchy) {
					parkingProgress.SetActive (false);
				}
				// Only resets while not completed, so a finished zone keeps its state.
				progressValue = 0.0f;

			}
		}
	}
}
