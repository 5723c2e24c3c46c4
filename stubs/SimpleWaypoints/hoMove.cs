// Stand-in for the Simple Waypoint System library: hoMove, which moves its object along the
// waypoints of a PathManager at a constant speed.
using UnityEngine;

public class hoMove : MonoBehaviour {

	public enum LoopType { none, loop }

	public PathManager pathContainer;
	// With loop: after the last waypoint, travel on back to the first one instead of jumping there.
	public bool closePath = false;
	// Face the direction of travel.
	public bool orientToPath = false;
	public LoopType looptype = LoopType.none;
	// Units per second.
	public float speed = 5f;
	// Index of the waypoint the object is heading for.
	public int currentPoint = 0;

	private bool moving = false;
	private bool paused = false;

	public void SetPath (PathManager path) {
		pathContainer = path;
	}

	// Starts moving from the first waypoint of the path.
	public void StartMove () {
		currentPoint = 0;
		paused = false;
		moving = pathContainer && pathContainer.waypoints.Length > 0;
	}

	// Ends the movement; StartMove starts it over.
	public void Stop () {
		moving = false;
	}

	public void Pause () {
		paused = true;
	}

	public void Resume () {
		paused = false;
	}

	void Update () {
		if (!moving || paused)
			return;
		Transform[] points = pathContainer.waypoints;
		Vector3 toTarget = points [currentPoint].position - transform.position;
		if (orientToPath && toTarget.sqrMagnitude > 0.0001f)
			transform.rotation = Quaternion.LookRotation (toTarget);
		transform.position = Vector3.MoveTowards (transform.position, points [currentPoint].position, speed * Time.deltaTime);
		if (transform.position != points [currentPoint].position)
			return;
		if (currentPoint < points.Length - 1)
			currentPoint++;
		else if (looptype != LoopType.loop)
			moving = false;
		else if (closePath)
			currentPoint = 0;
		else {
			transform.position = points [0].position;
			currentPoint = Mathf.Min (1, points.Length - 1);
		}
	}
}
