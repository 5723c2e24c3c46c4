/*
 * Sets off a thrown grenade on its first collision by checking colliders within 5 units. A
 * Player-tagged collider gets TakeDamage for 10 sent to its root; then the explosion object is
 * detached and enabled and the grenade is destroyed.
 */
using System;
using UnityEngine;

public class Grenade : MonoBehaviour
{
	private void Start()
	{
	}

	// Detect collision and apply damage
	private void OnCollisionEnter()
	{
		foreach (Collider collider in Physics.OverlapSphere(base.transform.position, 5f))
		{
			// An Enemy-tagged collider ends the loop at once, and colliders after it are not
			// looked at.
			if (collider.gameObject.transform.tag.Equals("Enemy"))
			{
				return;
			}
			if (collider.gameObject.transform.tag.Equals("Player"))
			{
				collider.gameObject.transform.root.SendMessage("TakeDamage", this.Damage, SendMessageOptions.DontRequireReceiver);
			}
			// Detached first so that the explosion is not destroyed along with the grenade.
			this.explosionObj.gameObject.transform.parent = null;
			this.explosionObj.GetComponent<Detonator>().enabled = true;
			this.explosionObj.GetComponent<DetonatorForce>().enabled = true;
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public GameObject explosionObj;

	private float Damage = 10f;
}
