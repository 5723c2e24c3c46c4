using UnityEngine;

public class Heli : MonoBehaviour
{
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
	}

	// Set rotation of heli
	public void SetRotaion()
	{
		// Resets the local rotation to zero.
		base.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
	}
}
