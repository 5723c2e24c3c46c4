/*
 * Turns this object every frame to face target.
 */
using UnityEngine;

public class FollowSlider : MonoBehaviour
{
	public Transform target;

	private void Update()
	{
		base.transform.LookAt(this.target);
	}
}
