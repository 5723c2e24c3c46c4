/*
 * Holds the level's Gangster list and its intro camera settings. AlertOtherTerrorist calls
 * getAlerted on every entry of terrorists.
 */
using UnityEngine;

public class TerroristKillController : MonoBehaviour
{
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

    public Gangster[] terrorists;

    public StartCameraManager startCamManager;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void AlertOtherTerrorist()
    {
        // An empty array alerts nobody. If terrorists is unassigned, the foreach throws.
        foreach (Gangster terrorist in terrorists)
        {
            terrorist.getAlerted();
        }
    }
}
