// Stand-in for the Realistic Car Controller library: RCCWheelCollider, the script on each wheel.
// The scripts only turn it on and off with the car's physics; in this stand-in the car is driven
// whole by RCCCarControllerV2, so a wheel needs no behaviour of its own beyond existing.
using UnityEngine;

public class RCCWheelCollider : MonoBehaviour {
}
