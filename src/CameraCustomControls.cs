/*
 * Orbits a camera around a target while the left mouse button is held, zooms with the scroll
 * wheel, and pulls in when geometry blocks the view. Start seeds the yaw and pitch from the
 * starting rotation. LateUpdate runs after the target has moved, rebuilds the orbit rotation, and
 * eases the camera toward the point that lies distance units behind the target.
 */
using UnityEngine;

public class CameraCustomControls : MonoBehaviour
{

	public Transform target;
    public float distance = 10.0f;
    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;
    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;
    public float distanceMin = 3f;
    public float distanceMax = 15f;
    public float speedOfPositin = 10.0f;
    public float x = 0.0f;
    public float y = 0.0f;
    RaycastHit hit;
    // Use this for initialization
    void Start()
    {
        Vector3 angles = transform.eulerAngles;
        // Yaw comes from the Y euler angle and pitch from X, matching Quaternion.Euler(y, x, 0)
        // below.
        x = angles.y;
        y = angles.x;
        if (this.GetComponent<Rigidbody>())
        {
            this.GetComponent<Rigidbody>().freezeRotation = false;
        }
    }

    void LateUpdate()
    {
        if (target)
        {
            if (Input.GetMouseButton(0))
            {
                Cursor.visible = false;
                // Mouse motion is scaled by speed and 0.02: an axis value of 1 with xSpeed 250
                // turns the yaw 5 degrees this frame. Yaw is never clamped.
                x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
                y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
            }
            else
            {
                Cursor.visible = true;
            }

             y = ClampAngle(y, yMinLimit, yMaxLimit);
            Quaternion rotation = Quaternion.Euler(y, x, 0);

            // Scrolling forward shortens the distance: a wheel value of 0.1 takes off 0.5.
            distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") * 5, distanceMin, distanceMax);
            // A blocked line sets distance to the hit distance. A clear line grows it by 1 per
            // frame, and the clamp on the next frame bounds both.
            if (Physics.Linecast(target.position, transform.position, out hit))
            {
                distance = hit.distance;
                print("This nis");
            }
            else
            {
                distance = distance + 1f;
            }
           
            Vector3 position = rotation * new Vector3(0, 0, -distance) + target.position;
            transform.rotation = rotation;
            // MoveTowards limits travel to speedOfPositin units per second, so the camera trails
            // toward its target spot rather than jumping there.
            transform.position = Vector3.MoveTowards(transform.position, position, Time.deltaTime * speedOfPositin);
        }
    }

   static float ClampAngle(float angle, float min, float max)
    {
        // Wraps the angle by at most one turn, then clamps it: -370 becomes -10, which lies inside
        // -20 to 80 and is kept.
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }
}
