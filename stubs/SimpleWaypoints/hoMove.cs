// Stand-in for the Simple Waypoint System library: hoMove, which moves its object along the
// waypoints of a PathManager at a constant speed.
using UnityEngine;

public class hoMove : MonoBehaviour {

	public enum LoopType { none, loop, pingPong }

	public PathManager pathContainer;
	// After the last waypoint, travel on back to the first one.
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
	private int direction = 1;
	private bool closing = false;

	public void SetPath (PathManager path) {
		pathContainer = path;
	}

	// Starts moving from the first waypoint of the path.
	public void StartMove () {
		if (!pathContainer || pathContainer.waypoints == null || pathContainer.waypoints.Length == 0) {
			Debug.LogWarning (name + ": hoMove has no path to move on");
			return;
		}
		currentPoint = 0;
		direction = 1;
		closing = false;
		paused = false;
		moving = true;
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
		if (!moving || paused || !pathContainer)
			return;
		Transform[] points = pathContainer.waypoints;
		if (points == null || points.Length == 0)
			return;
		if (currentPoint < 0 || currentPoint >= points.Length)
			currentPoint = 0;
		Transform target = points [currentPoint];
		if (!target)
			return;

		Vector3 toTarget = target.position - transform.position;
		if (orientToPath && toTarget.sqrMagnitude > 0.0001f)
			transform.rotation = Quaternion.LookRotation (toTarget);
		transform.position = Vector3.MoveTowards (transform.position, target.position, speed * Time.deltaTime);
		if (transform.position == target.position)
			NextPoint (points);
	}

	private void NextPoint (Transform[] points) {
		int last = points.Length - 1;
		if (closing) {
			// Back at the first waypoint after closing the path: the move is over.
			moving = false;
			return;
		}
		if (direction > 0 && currentPoint < last) {
			currentPoint++;
			return;
		}
		if (direction < 0 && currentPoint > 0) {
			currentPoint--;
			return;
		}

		// At an end of the path.
		switch (looptype) {
		case LoopType.loop:
			if (closePath) {
				currentPoint = 0;
			} else {
				transform.position = points [0].position;
				currentPoint = Mathf.Min (1, last);
			}
			break;
		case LoopType.pingPong:
			direction = -direction;
			currentPoint = Mathf.Clamp (currentPoint + direction, 0, last);
			break;
		default:
			if (closePath && last > 0) {
				closing = true;
				currentPoint = 0;
			} else {
				moving = false;
			}
			break;
		}
	}
}
