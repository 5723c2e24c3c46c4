// Stand-in for the EasyTouch Controls library: ETCAxis, one axis of a control.
using UnityEngine;

[System.Serializable]
public class ETCAxis {
	// Input axis read by this stand-in.
	public string name;
	// The transform that this axis turns.
	public Transform directTransform;
	// Degrees per second at full axis value.
	public float speed = 100f;

	public ETCAxis () {
	}

	public ETCAxis (string axisName) {
		name = axisName;
	}
}
