// Stand-in for the Simple Waypoint System library: PathManager, a path given by its waypoints.
using UnityEngine;

public class PathManager : MonoBehaviour {
	public Transform[] waypoints;
}
