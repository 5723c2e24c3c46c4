// Stand-in for the Realistic Car Controller library: RCCAICarController, which drives a car along
// the waypoints of an RCCAIWaypointsContainer, looping back to the first after the last.
using UnityEngine;

public class RCCAICarController : MonoBehaviour {

	public RCCAIWaypointsContainer waypointsContainer;
	// Index of the waypoint the car is heading for.
	public int currentWaypoint = 0;
	// Driving speed in km/h.
	public float maximumSpeed = 60f;
	// The car heads for the next waypoint once this close (metres) to the current one.
	public float nextWaypointPassRadius = 3f;

	public void setPath (RCCAIWaypointsContainer container, int index) {
		waypointsContainer = container;
		currentWaypoint = index;
	}

	void Update () {
		if (!waypointsContainer)
			waypointsContainer = FindObjectOfType<RCCAIWaypointsContainer> ();
		if (!waypointsContainer || waypointsContainer.waypoints.Count == 0)
			return;

		int count = waypointsContainer.waypoints.Count;
		if (currentWaypoint < 0 || currentWaypoint >= count)
			currentWaypoint = 0;
		Transform target = waypointsContainer.waypoints [currentWaypoint];
		if (!target)
			return;

		// The car keeps to its own height; the ground carries it.
		Vector3 goal = target.position;
		goal.y = transform.position.y;
		Vector3 toGoal = goal - transform.position;
		if (toGoal.magnitude <= nextWaypointPassRadius) {
			currentWaypoint = (currentWaypoint + 1) % count;
			return;
		}

		transform.rotation = Quaternion.LookRotation (toGoal);
		transform.position = Vector3.MoveTowards (transform.position, goal, maximumSpeed / 3.6f * Time.deltaTime);
	}
}
