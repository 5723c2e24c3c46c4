// Stand-in for the Realistic Car Controller library: RCCAIWaypointsContainer, the list of
// waypoints that AI cars drive along.
using System.Collections.Generic;
using UnityEngine;

public class RCCAIWaypointsContainer : MonoBehaviour {
	public List<Transform> waypoints = new List<Transform> ();
}
