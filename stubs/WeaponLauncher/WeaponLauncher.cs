// Stand-in for the weapon system library: WeaponLauncher, which fires its projectile from its
// muzzle, no faster than its fire rate allows.
using UnityEngine;

public class WeaponLauncher : MonoBehaviour {

	// The projectile prefab.
	public GameObject Missile;
	// The muzzle the projectile leaves from; the launcher itself when unset.
	public Transform MissileOuter;
	// Projectile speed along the muzzle's forward direction, units per second.
	public float speed = 30f;
	// Least seconds between two shots.
	public float fireRate = 0.5f;

	private float nextFireTime = 0f;

	public void Shoot () {
		if (!Missile || Time.time < nextFireTime)
			return;
		nextFireTime = Time.time + fireRate;

		Transform muzzle = MissileOuter ? MissileOuter : transform;
		GameObject projectile = Instantiate (Missile, muzzle.position, muzzle.rotation);
		Rigidbody body = projectile.GetComponent<Rigidbody> ();
		if (body)
			body.velocity = muzzle.forward * speed;
	}
}
