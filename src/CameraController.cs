/*
 * Orbits the camera around transformPoint using accumulated mouse input. Update sums the mouse
 * deltas and clamps the pitch. LateUpdate runs after other scripts have moved the followed object,
 * places the camera on a sphere of radius distance, and optionally turns it to face the point.
 * Orbiting happens only while moveByMouse is set.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraController : MonoBehaviour
{
  [Header ("Rotation Settings")]
  public float sensitivtyHorizontal = 2.0f;
  public float sensitivtyVertical = 2.0f;
  public float distance = 10.0f;
  public bool clampYAxis = true;
  [SerializeField]
  private float Y_ANGLE_MAX = 40.0f;
  [SerializeField]
  private float Y_ANGLE_MIN = 0.0f;
  public bool lookAtPlayer;
  public Transform transformPoint;

  
  [Header ("Debug Values")]
  [SerializeField]
  private float mouseY;
  [SerializeField]
  private float mouseX;
  [SerializeField]
  private Vector3 camPos;
  [SerializeField]
  private Quaternion camRot;
  [SerializeField]
  private bool moveByMouse;

    void Awake()
    {
        
    }


  void Update()
  {
    
    // The horizontal total is kept unscaled and sensitivtyHorizontal is applied later in
    // camMovement, unlike the vertical axis.
    mouseX+= Input.GetAxis("Mouse X");
    mouseY+= Input.GetAxis("Mouse Y") * sensitivtyVertical;

    if(clampYAxis)
    {
      // Sensitivity has already scaled the vertical delta, so the clamp limits the pitch in degrees.
      mouseY = Mathf.Clamp(mouseY, Y_ANGLE_MIN, Y_ANGLE_MAX);
    }
    
    // camPos and camRot only mirror the transform so they can be watched in the Inspector.
    camPos= transform.position;
    camRot= transform.rotation;
    
  }

  void LateUpdate() 
  {
    if(moveByMouse)
    {
      camMovement();
    }
    
    if(lookAtPlayer)
    {
      transform.LookAt(transformPoint.position);
    }
    
    
  }
  void camMovement()
  {
    Vector3 negDistance = new Vector3 (0.0f, 0.0f, -distance);
    Quaternion rotation = Quaternion.Euler(mouseY, mouseX * sensitivtyHorizontal, 0);
    // Rotating (0,0,-distance) places the camera behind the point; with pitch 0, yaw 90 and
    // distance 10 the offset is (-10,0,0).
    transform.position = transformPoint.position + rotation * negDistance;
  }
}
