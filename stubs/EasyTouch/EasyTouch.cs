// Stand-in for the EasyTouch library: EasyTouch, the touch manager placed in the scene. Here the
// mouse plays the touch: a quick press and release of the left button is a simple tap, which
// picks the object under the point through the cameras it holds, on its pickable layers.
using System.Collections.Generic;
using UnityEngine;

namespace HedgehogTeam.EasyTouch {

	public class EasyTouch : MonoBehaviour {

		public delegate void SimpleTapHandler (Gesture gesture);
		public static event SimpleTapHandler On_SimpleTap;

		// A camera used for picking; a GUI camera picks interface items, which this stand-in has
		// none of, so only the others pick 3D objects.
		[System.Serializable]
		public class ECamera {
			public Camera camera;
			public bool guiCamera;
		}

		public List<ECamera> touchCameras = new List<ECamera> ();
		// Pick the object under a gesture.
		public bool enableAutoSelect = true;
		// Pick again where the touch ends, rather than keep what was under it when it began.
		public bool autoUpdatePickedObject = true;
		// Layers on which 3D objects can be picked (all of them by default).
		public int pickableLayers3D = -1;
		// Longest press, in seconds, that still counts as a tap.
		public float maxTapTime = 0.3f;

		private static EasyTouch instance;

		private bool touching;
		private float touchTime;
		private GameObject startPicked;

		void Awake () {
			instance = this;
		}

		void OnDestroy () {
			if (instance == this)
				instance = null;
		}

		// The EasyTouch of the scene.
		private static EasyTouch Instance {
			get {
				if (!instance)
					instance = FindObjectOfType<EasyTouch> ();
				if (!instance)
					Debug.LogWarning ("No EasyTouch in the scene");
				return instance;
			}
		}

		public static void AddCamera (Camera cam, bool guiCam) {
			EasyTouch touch = Instance;
			if (!touch || !cam)
				return;
			foreach (ECamera held in touch.touchCameras) {
				if (held.camera == cam) {
					held.guiCamera = guiCam;
					return;
				}
			}
			ECamera added = new ECamera ();
			added.camera = cam;
			added.guiCamera = guiCam;
			touch.touchCameras.Add (added);
		}

		public static void RemoveCamera (Camera cam) {
			EasyTouch touch = Instance;
			if (touch)
				touch.touchCameras.RemoveAll (held => held.camera == cam);
		}

		public static void SetEnableAutoSelect (bool enable) {
			EasyTouch touch = Instance;
			if (touch)
				touch.enableAutoSelect = enable;
		}

		public static void SetAutoUpdatePickedObject (bool value) {
			EasyTouch touch = Instance;
			if (touch)
				touch.autoUpdatePickedObject = value;
		}

		public static int Get3DPickableLayer () {
			EasyTouch touch = Instance;
			return touch ? touch.pickableLayers3D : -1;
		}

		public static void Set3DPickableLayer (int mask) {
			EasyTouch touch = Instance;
			if (touch)
				touch.pickableLayers3D = mask;
		}

		void Update () {
			Vector3 mouse = Input.mousePosition;
			Vector2 point = new Vector2 (mouse.x, mouse.y);

			if (Input.GetMouseButtonDown (0)) {
				touching = true;
				touchTime = 0f;
				startPicked = PickObject (point);
			} else if (touching) {
				touchTime += Time.unscaledDeltaTime;
			}

			if (touching && Input.GetMouseButtonUp (0)) {
				touching = false;
				if (touchTime <= maxTapTime) {
					Gesture gesture = new Gesture ();
					gesture.pickedObject = autoUpdatePickedObject ? PickObject (point) : startPicked;
					if (On_SimpleTap != null)
						On_SimpleTap (gesture);
				}
			}
		}

		// The nearest object under a screen point, through the first held camera that hits one
		// (the main camera when none is held); null when auto-select is off.
		private GameObject PickObject (Vector2 point) {
			if (!enableAutoSelect)
				return null;
			List<Camera> cameras = new List<Camera> ();
			foreach (ECamera held in touchCameras) {
				if (held.camera && !held.guiCamera)
					cameras.Add (held.camera);
			}
			if (touchCameras.Count == 0 && Camera.main)
				cameras.Add (Camera.main);

			foreach (Camera cam in cameras) {
				if (!cam.enabled)
					continue;
				Ray ray = cam.ScreenPointToRay (new Vector3 (point.x, point.y, 0f));
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit, Mathf.Infinity, pickableLayers3D & cam.cullingMask))
					return hit.collider.gameObject;
			}
			return null;
		}
	}
}
