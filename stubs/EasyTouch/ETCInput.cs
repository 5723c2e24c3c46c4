// Stand-in for the EasyTouch Controls library: ETCInput, the static access to the on-screen
// controls of the scene.
using UnityEngine;

public static class ETCInput {

	// The touch pad in the scene whose object bears that name, or null.
	public static ETCTouchPad GetControlTouchPad (string name) {
		foreach (ETCTouchPad pad in Object.FindObjectsOfType<ETCTouchPad> ()) {
			if (pad.gameObject.name == name)
				return pad;
		}
		Debug.LogWarning ("No touch pad named " + name);
		return null;
	}
}
