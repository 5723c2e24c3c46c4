using UnityEngine;
using System;

/// <summary>
/// Holds only inspector data for the intro camera: what to follow, the offset, an object to enable,
/// and the texts shown.
/// </summary>
public class SnatchCarController : MonoBehaviour
{
    [Serializable]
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
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
