// Stand-in for the Realistic Car Controller library: RCCCarCamera, the camera that follows the
// player's car (or the player) from behind and above.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour {

	// The target followed.
	public Transform playerCar;
	// Wanted height above and distance behind the target.
	public float _height = 2.4f;
	public float _distance = 5.6f;
	// Ease the current height and distance toward the wanted ones instead of snapping.
	public bool _lerpHD = false;
	// How fast the easing is, per second.
	public float lerpSpeed = 2f;

	private float currentHeight;
	private float currentDistance;
	private bool placed;

	void LateUpdate () {
		if (!playerCar)
			return;

		if (_lerpHD && placed) {
			float t = Mathf.Clamp01 (lerpSpeed * Time.deltaTime);
			currentHeight = Mathf.Lerp (currentHeight, _height, t);
			currentDistance = Mathf.Lerp (currentDistance, _distance, t);
		} else {
			currentHeight = _height;
			currentDistance = _distance;
		}
		placed = true;

		transform.position = playerCar.position - playerCar.forward * currentDistance + Vector3.up * currentHeight;
		transform.LookAt (playerCar);
	}
}
