/*
 * Turns the object toward target each frame by at most speed radians per second, without snapping,
 * and draws the new facing as a red debug ray.
 */
using UnityEngine;
using Mirror;

public class RotateToPoint : NetworkBehaviour
{
    public Transform target;

    public float speed;
    void Update()
    {
        Vector3 heading = target.position - transform.position;
        float amount = speed * Time.deltaTime;

        Vector3 direction = Vector3.RotateTowards(transform.forward, heading, amount, 0.0f);
        Debug.DrawRay(transform.position, direction, Color.red);
        transform.rotation = Quaternion.LookRotation(direction);
    }
}
