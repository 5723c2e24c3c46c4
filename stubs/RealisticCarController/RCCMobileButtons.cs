// Stand-in for the Realistic Car Controller library: RCCMobileButtons, the on-screen gas, brake
// and steering buttons. Here the on-screen buttons are played by the Vertical and Horizontal axes.
using UnityEngine;

public class RCCMobileButtons : MonoBehaviour {

	private bool useUIButtons = false;

	// Switches the car's input to the on-screen buttons.
	public void UseUIButton () {
		useUIButtons = true;
	}

	// Gas (positive) or brake and reverse (negative), -1..1; 0 until the buttons are in use.
	public float gasInput {
		get { return useUIButtons ? Input.GetAxis ("Vertical") : 0f; }
	}

	// Steering, -1 (left) .. 1 (right); 0 until the buttons are in use.
	public float steerInput {
		get { return useUIButtons ? Input.GetAxis ("Horizontal") : 0f; }
	}
}
