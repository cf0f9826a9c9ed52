/*
 * Orbits the camera around a target, turning its yaw a little every frame and easing the shown
 * angles toward the target angles. Start seeds the angles from the current rotation.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/3dsMax Camera Style")]
 public class OrbitCamera : MonoBehaviour
{
    public Transform target;
    public float distance = 10.0f;
    public float xSpeed = 5.0f;
    public float ySpeed = 120f;
    public float yMinLimit = -20;
    public float yMaxLimit = 80;
    public float x = 0.0f;
    public float y = 0.0f;
    public float smoothX = 0f;
    public float smoothY = 0f;
 
    
    void Start()
    {
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
        if (GetComponent<Rigidbody>())
        {
        GetComponent<Rigidbody>().freezeRotation = true;
        }
    }
 
    void LateUpdate()
    {
        if (target)
        {
            // Yaw grows with no input: with xSpeed 5 at 60 fps, each frame adds 0.1 plus about
            // 0.33 degrees.
            x += xSpeed * .02f + Time.deltaTime* 20f;
            // smoothX starts at 0, so the first frames swing in from yaw 0 toward x.
            smoothX = Mathf.Lerp (smoothX, x, Time.deltaTime * 5);
            smoothY = Mathf.Lerp (smoothY, y, Time.deltaTime * 5);
            y = ClampAngle(y, yMinLimit, yMaxLimit);
           
            Quaternion rotation = Quaternion.Euler(smoothY, smoothX, 0);
            // Places the camera distance units behind the target along the rotated view direction.
            Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
       
            transform.rotation = rotation;
            transform.position = position;
        }
    }
    
    /// <summary>
    /// Wraps once by 360 before clamping, so -370 becomes -10, inside the default limits.
    /// </summary>
    static float ClampAngle (float angle, float min, float max) 
     {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp (angle, min, max);
    }
}
