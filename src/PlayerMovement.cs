/*
 * Each physics step, moves the body along the horizontal and vertical input axes on the XZ plane,
 * at speed units per second, through Rigidbody.MovePosition.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    private CharacterController characterController;
    public float speed = 10f;
    
    private Rigidbody rigidbody;
    
    private void Start()
    {
        characterController = GetComponent<CharacterController>();
        rigidbody = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        float x = Input.GetAxis("Horizontal");
        float y = Input.GetAxis("Vertical");
        Vector3 dir = new Vector3(x, 0, y);
        dir *= speed;
        // Scaling by the step length turns speed into distance per step.
        dir *= Time.fixedDeltaTime;
        rigidbody.MovePosition(transform.position + dir);
    }
}
