// Stand-in for the Detonator explosion library: Detonator, an explosion that goes off when it is
// enabled: it plays the particle systems under it and its sound, then removes itself.
using UnityEngine;

public class Detonator : MonoBehaviour {

	// Seconds before the explosion's object is removed.
	public float destroyTime = 7f;

	void OnEnable () {
		Explode ();
	}

	public void Explode () {
		foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem> ())
			particles.Play ();
		AudioSource sound = GetComponent<AudioSource> ();
		if (sound)
			sound.Play ();
		Destroy (gameObject, destroyTime);
	}
}
