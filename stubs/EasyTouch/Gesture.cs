// Stand-in for the EasyTouch library: Gesture, what a touch gesture hands to its handlers.
using UnityEngine;

namespace HedgehogTeam.EasyTouch {

	public class Gesture {
		// The object under the gesture, or null.
		public GameObject pickedObject;
		// Screen point where the gesture is now, and where it began.
		public Vector2 position;
		public Vector2 startPosition;
		// Seconds since the gesture began.
		public float actionTime;
	}
}
