using UnityEngine;

public class DestroyGameObject : MonoBehaviour {

	public float time;
	// Use this for initialization
	void Start () {
		// The object is removed time seconds after Start. With 0 it goes at the end of the current
		// frame.
		Destroy (gameObject, time);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
