// Stand-in for the tween library: TweenPosition, which moves its object's local position from one
// point to another over a duration once it is enabled, then leaves it there.
using UnityEngine;

public class TweenPosition : MonoBehaviour {

	public Vector3 from;
	public Vector3 to;
	// Seconds for the move from `from` to `to`.
	public float duration = 1f;

	private float elapsed;
	private bool finished;

	void OnEnable () {
		elapsed = 0f;
		finished = false;
	}

	void Update () {
		if (finished)
			return;
		elapsed += Time.deltaTime;
		float t = duration > 0f ? Mathf.Clamp01 (elapsed / duration) : 1f;
		transform.localPosition = Vector3.Lerp (from, to, t);
		finished = t >= 1f;
	}
}
