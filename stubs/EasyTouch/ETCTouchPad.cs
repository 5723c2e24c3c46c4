// Stand-in for the EasyTouch Controls library: ETCTouchPad, an on-screen pad that turns the
// object set on each of its axes. Here the pad reads its axes from the input axes of their names.
using UnityEngine;

public class ETCTouchPad : MonoBehaviour {

	// Horizontal swipes turn axisX.directTransform around Y; vertical ones axisY's around X.
	public ETCAxis axisX = new ETCAxis ("Mouse X");
	public ETCAxis axisY = new ETCAxis ("Mouse Y");

	void Update () {
		if (axisX.directTransform)
			axisX.directTransform.Rotate (0f, Input.GetAxis (axisX.name) * axisX.speed * Time.deltaTime, 0f);
		if (axisY.directTransform)
			axisY.directTransform.Rotate (-Input.GetAxis (axisY.name) * axisY.speed * Time.deltaTime, 0f, 0f);
	}
}
