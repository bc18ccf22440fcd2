/*
 * Moves a projectile along a fixed world axis at constant speed through its Rigidbody. When its
 * lifetime runs out or it hits a wall, it tells its spawner that lane Index is free and destroys
 * itself. Hitting a player who is not already stunned calls Gethit on them, and the projectile
 * carries on.
 */
using UnityEngine;

public class MoveInDir : MonoBehaviour
{
  
  public enum Direction 
  {
    Up,
    Right,
    Down,
    Left
  }

  public Direction direction;
  public float speed = 25.0f;
  public float lifeTime = 5.0f;

  float curlifeTime = 0.0f;

  Vector3 moveDir;
  CharacterController characterController;

  Rigidbody rigidbody;

  public Spawner spawner;

  public int Index;

    // Start is called before the first frame update
    void Start()
    {
        rigidbody = GetComponent<Rigidbody>();
        characterController = GetComponent<CharacterController>();
        // The direction is fixed once here, so changing direction or speed after Start has no
        // effect; Up and Down move along the z axis, not y.
        switch (direction)
        {
            case Direction.Up:
                moveDir = new Vector3(0, 0, speed);
                break;
            case Direction.Right:
                moveDir = new Vector3(speed, 0, 0);
                break;
            case Direction.Down:
                moveDir = new Vector3(0,0,-speed);
                break;
            case Direction.Left:
                moveDir = new Vector3(-speed,0, 0);
                break;
            default:
                moveDir = new Vector3(speed,0, 0);
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // With speed 25 and a 0.02 s frame, this step moves 0.5 units.
        rigidbody.MovePosition(transform.position + moveDir * Time.deltaTime);
        

        curlifeTime += Time.deltaTime;

        // Lifetime counts scaled game time, so a 5 s lifetime ends after 5 s of game time.
        if(curlifeTime >= lifeTime)
        {
            spawner.FreeLane(Index);
            Destroy(gameObject);
        }

    }

    // If it does hit stun player and free up the lane in the spawner
    // If it hits the wall Simply free up the lane
    private void OnCollisionEnter(Collision collision) 
    {
        if(collision.gameObject.tag == "Player")
        {
            if(collision.gameObject.GetComponent<PlayerController>().curHitTime <= 0.0f)
            {
                collision.gameObject.GetComponent<PlayerController>().Gethit();
                Debug.Log("Hit");
              
            }
        }
        else if(collision.gameObject.tag == "Wall")
        {
            // The lane is freed before destruction so the spawner can reuse it.
            spawner.FreeLane(Index);
            Destroy(gameObject);
        }
    }
}
