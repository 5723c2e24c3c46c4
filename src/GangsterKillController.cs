/*
 * Alerts a group of gangsters at once: AlertGangsters calls getAlerted on each entry of the
 * inspector-filled array, in array order; an empty array alerts nobody.
 */
using UnityEngine;

public class GangsterKillController : MonoBehaviour {
    public Gangster[] gangsters;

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

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void AlertGangsters()
    {
        foreach (Gangster gangster in gangsters)
        {
            gangster.getAlerted();
        }
    }
}
