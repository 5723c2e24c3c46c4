// Stand-in for the tween library: TweenRotation, which turns its object's local rotation from one
// set of Euler angles to another over a duration, over and over while it is enabled.
using UnityEngine;

public class TweenRotation : MonoBehaviour {

	public Vector3 from;
	public Vector3 to;
	// Seconds for one turn from `from` to `to`.
	public float duration = 1f;

	private float elapsed;

	void OnEnable () {
		elapsed = 0f;
	}

	void Update () {
		elapsed += Time.deltaTime;
		float t = duration > 0f ? (elapsed % duration) / duration : 1f;
		transform.localRotation = Quaternion.Euler (Vector3.Lerp (from, to, t));
	}
}
