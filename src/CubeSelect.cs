/*
 * Turns a tapped object named Cube red and restores the previously tapped one, listening to
 * EasyTouch's simple tap while enabled. The cube field holds the one currently highlighted.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class CubeSelect : MonoBehaviour 
{
	private GameObject cube;
	
	void OnEnable()
	{
		EasyTouch.On_SimpleTap += On_SimpleTap;
	}
	
	/// <summary>
	/// Unsubscribing stops the static event from calling a disabled or destroyed object.
	/// </summary>
	void OnDisable()
	{
		EasyTouch.On_SimpleTap -= On_SimpleTap;
	}
	
	void Start()
	{
		cube = null;
	}
	
	void On_SimpleTap (Gesture gesture)
	{
		if (gesture.pickedObject != null )
		{
			if ( gesture.pickedObject.name == "Cube")
			{
				// The old cube is reset before the new one is stored, so only one stays red.
				// Tapping the same cube again resets it and then turns it red again.
				ResteColor();
				
				cube = gesture.pickedObject;
				cube.GetComponent<Renderer>().material.color = Color.red; 
			}
		}
	}
	
	void ResteColor()
	{
		if (cube != null)
		{
			// Writes a fixed RGBA color to the material.
			cube.GetComponent<Renderer>().material.color  =  new Color (60/255F, 143/255F, 201/255F, 255/255F);
		}
	}
}
