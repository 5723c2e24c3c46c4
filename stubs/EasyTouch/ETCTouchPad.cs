// Stand-in for the EasyTouch Controls library: ETCTouchPad, an on-screen pad that turns the
// object set on its horizontal axis. Here the pad reads its axes from the input axes of their names.
using UnityEngine;

public class ETCTouchPad : MonoBehaviour {

	// Horizontal swipes turn axisX.directTransform around Y.
	public ETCAxis axisX = new ETCAxis ("Mouse X");

	void Update () {
		if (axisX.directTransform)
			axisX.directTransform.Rotate (0f, Input.GetAxis (axisX.name) * axisX.speed * Time.deltaTime, 0f);
	}
}
