// Stand-in for the EasyTouch library: Gesture, what a touch gesture hands to its handlers.
using UnityEngine;

namespace HedgehogTeam.EasyTouch {

	public class Gesture {
		// The object under the gesture, or null.
		public GameObject pickedObject;
	}
}
