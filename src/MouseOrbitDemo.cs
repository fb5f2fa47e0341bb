/*
 * Orbits this object around target at a fixed distance, steered by the mouse axes. It runs in
 * LateUpdate so the camera is placed after the target has moved that frame.
 */
using UnityEngine;

public class MouseOrbitDemo : MonoBehaviour
{
    public Transform target;

    private float x = 0.0f;
    private float y = 0.0f;
    public float distance = 8f;
    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;

    public float yMinLimit = -90f;
    public float yMaxLimit = 90f;

    void Start()
    {
        // Seeding the yaw and pitch from the current rotation stops the camera jumping on the
        // first frame.
        var angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;

        // Make the rigid body not change rotation
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
    }

    void LateUpdate()
    {
        if (target)
        {
            // The 0.02 factor is fixed and not scaled by deltaTime, so orbit speed depends on
            // frame rate.
            x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
            y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;

            //Limits vertical rotation
            y = ClampAngle(y, yMinLimit, yMaxLimit);

            var rotation = Quaternion.Euler(y, x, 0);

            // The offset sits distance units along the rotated back axis. With no rotation and
            // distance 8, the camera is at target + (0, 0, -8).
            var position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;

            transform.rotation = rotation;
            transform.position = position;
        }
    }


    /// <summary>
    /// Wraps the angle by 360 at most once, then clamps it. With limits -90..90, 370 becomes 10 and
    /// stays 10, while -100 is clamped to -90.
    /// </summary>
    private static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }
}
