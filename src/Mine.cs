/*
 * A mine that removes itself after destroyTime seconds unless a Player-tagged collider enters its
 * trigger first. On contact it sends TakeDamage to the player's root and disables the player
 * through PlayerController. It then tosses and spins the root Rigidbody, sets off the explosion,
 * and destroys itself.
 */
using System;
using UnityEngine;

public class Mine : MonoBehaviour
{
	public GameObject explosionObj;

	public float Damage = 10f;

	public float destroyTime = 30f;

	// Destory prefab after a specific time
	private void Start()
	{
		UnityEngine.Object.Destroy(base.gameObject, this.destroyTime);
	}

	// Detect player collider and apply damage
	private void OnTriggerEnter(Collider coll)
	{
		if (coll.gameObject.tag.Equals("Player"))
		{
			print("mine collide with player");
			coll.gameObject.transform.root.SendMessage("TakeDamage", this.Damage, SendMessageOptions.DontRequireReceiver);
			coll.gameObject.transform.root.GetComponent<PlayerController>().DisableAllScripts();
			coll.gameObject.transform.root.GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * 100f);
			coll.gameObject.transform.root.GetComponent<Rigidbody>().AddTorque(Vector3.up * 10f);
			// Detached before the mine is destroyed so that the explosion outlives it.
			this.explosionObj.gameObject.transform.parent = null;
			this.explosionObj.GetComponent<Detonator>().enabled = true;
			this.explosionObj.GetComponent<DetonatorForce>().enabled = true;
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
