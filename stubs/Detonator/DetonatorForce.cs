// Stand-in for the Detonator explosion library: DetonatorForce, the push of an explosion: when it
// is enabled, every rigidbody within its radius is thrown away from it.
using System.Collections.Generic;
using UnityEngine;

public class DetonatorForce : MonoBehaviour {

	public float power = 500f;
	public float radius = 10f;

	void OnEnable () {
		Explode ();
	}

	public void Explode () {
		Vector3 centre = transform.position;
		HashSet<Rigidbody> pushed = new HashSet<Rigidbody> ();
		foreach (Collider hit in Physics.OverlapSphere (centre, radius)) {
			Rigidbody body = hit.attachedRigidbody;
			if (body && pushed.Add (body))
				body.AddExplosionForce (power, centre, radius);
		}
	}
}
