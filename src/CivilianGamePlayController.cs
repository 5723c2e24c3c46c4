/*
 * Alerts a level's civilians once: every listed Gangster is told it is alerted and every listed
 * walking civilian stops on its path.
 */
using UnityEngine;

public class CivilianGamePlayController : MonoBehaviour {

	[System.Serializable]
	public class StartCameraManager{
		public GameObject FollowObject;
		public Vector3 Offset;
		public GameObject ObjectToEnable;
		public string Title;
		public string Message;
		public string Hint;
	}
	public StartCameraManager startCamManager;
	public Gangster[] attackerScript;
	public CivilianAIController[] walkingScript;
	private bool isAlerted = false;
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}
	public void AlertAllCivilian() {
		// The isAlerted guard makes repeated calls do nothing, so stops and alerts are not
		// restarted.
		if (!isAlerted) {
			foreach (Gangster script in attackerScript) {
				script.getAlerted ();
			}

			foreach (CivilianAIController script in walkingScript) {
				script.StopOnPath ();
			}
			isAlerted = true;
		}
	}

}
