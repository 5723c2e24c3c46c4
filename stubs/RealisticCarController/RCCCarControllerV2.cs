// Stand-in for the Realistic Car Controller library: RCCCarControllerV2, the script that drives a car.
// A plain arcade model: it sets the car's Rigidbody velocity along the car's forward direction
// and turns the car around its Y axis; the engine integrates the position.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {

	// Whether the player's input drives this car.
	public bool canControl = true;
	// A parked car has its engine off; KillOrStartEngine starts it.
	public bool engineRunning = false;
	// Take throttle and steering from the on-screen buttons instead of the keyboard axes.
	public bool mobileController = false;
	// Find the on-screen buttons in the scene when none are set.
	public bool autoFindButtons = false;
	public RCCMobileButtons mobileButtons;

	// Top speed in km/h.
	public float maxspeed = 220f;
	// Top speed in reverse, in km/h.
	public float maxReverseSpeed = 30f;
	// Metres per second gained each second at full throttle (on the ground the engine's friction
	// takes some of it back, as rolling resistance).
	public float acceleration = 12f;
	// Metres per second lost each second when braking with reverse throttle.
	public float brakeDeceleration = 12f;
	// Metres per second lost each second with the handbrake on.
	public float handbrakeDeceleration = 20f;
	// Metres per second lost each second with no throttle, on top of the ground's friction.
	public float coastDeceleration = 1f;
	// Degrees per second turned at full steering, reached at fullSteerSpeed (m/s).
	public float steerRate = 60f;
	public float fullSteerSpeed = 10f;

	// Inputs: gas and steering in -1..1, handbrake 0..1.
	public float gasInput;
	public float steerInput;
	public float handbrakeInput;

	private Rigidbody rigid;

	// Speed in km/h, from the body's velocity.
	public float speed {
		get {
			Rigidbody body = Body ();
			return body ? body.velocity.magnitude * 3.6f : 0f;
		}
	}

	public void KillOrStartEngine () {
		engineRunning = !engineRunning;
	}

	private Rigidbody Body () {
		if (!rigid)
			rigid = GetComponent<Rigidbody> ();
		return rigid;
	}

	void FixedUpdate () {
		Rigidbody body = Body ();
		if (!body)
			return;

		// A handbrake set from outside since the last step counts as well as the player's own.
		bool braking = handbrakeInput > 0f;
		gasInput = 0f;
		steerInput = 0f;
		if (canControl) {
			ReadInputs ();
			braking = braking || handbrakeInput > 0f;
		}
		Drive (body, braking);
	}

	private void ReadInputs () {
		if (engineRunning) {
			if (mobileController) {
				if (!mobileButtons && autoFindButtons)
					mobileButtons = FindObjectOfType<RCCMobileButtons> ();
				if (mobileButtons) {
					gasInput = mobileButtons.gasInput;
					steerInput = mobileButtons.steerInput;
				}
			} else {
				gasInput = Input.GetAxis ("Vertical");
				steerInput = Input.GetAxis ("Horizontal");
			}
		}
		handbrakeInput = Input.GetKey (KeyCode.Space) ? 1f : 0f;
	}

	private void Drive (Rigidbody body, bool braking) {
		float dt = Time.deltaTime;
		Vector3 forward = transform.forward;
		forward.y = 0f;
		if (forward.sqrMagnitude < 0.0001f)
			return;
		forward.Normalize ();

		// Forward speed in m/s (negative when reversing).
		float v = Vector3.Dot (body.velocity, forward);

		float top = maxspeed / 3.6f;
		float reverseTop = maxReverseSpeed / 3.6f;
		if (braking) {
			v = Mathf.MoveTowards (v, 0f, handbrakeDeceleration * dt);
		} else if (gasInput > 0f) {
			if (v < 0f)
				v = Mathf.MoveTowards (v, 0f, brakeDeceleration * gasInput * dt);
			else if (v < top)
				v = Mathf.Min (v + acceleration * gasInput * dt, top);
		} else if (gasInput < 0f) {
			if (v > 0f)
				v = Mathf.MoveTowards (v, 0f, brakeDeceleration * -gasInput * dt);
			else if (v > -reverseTop)
				v = Mathf.Max (v + acceleration * gasInput * dt, -reverseTop);
		} else {
			v = Mathf.MoveTowards (v, 0f, coastDeceleration * dt);
		}
		// Above the top speed (say after maxspeed was lowered) the car slows down to it.
		if (v > top)
			v = Mathf.MoveTowards (v, top, brakeDeceleration * dt);

		// Steering turns more as the speed grows, the other way round when reversing.
		float grip = Mathf.Clamp01 (Mathf.Abs (v) / fullSteerSpeed);
		float yaw = steerInput * steerRate * grip * Mathf.Sign (v) * dt;
		if (yaw != 0f) {
			transform.Rotate (0f, yaw, 0f);
			forward = transform.forward;
			forward.y = 0f;
			forward.Normalize ();
		}

		// The tyres hold the car on its heading: no sideways slide; falling is left to gravity.
		body.velocity = forward * v + Vector3.up * body.velocity.y;
	}
}
