using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Patrols the path with a pause at each point and chases a player it sees. After an attack it goes
/// back to patrolling.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class Guard : MonoBehaviour
{

    public NavMeshAgent agent;
    public GameObject player;
    public Vector3[] path;
    public int curPoint;
    public float WaitOnEndPoint = 2.0f;

    float curTime = 0.0f;

    bool onTurnPoint;

    public Animator animator;
    public Rigidbody rb;

    AudioSource audioSource;
    public AudioClip laughingSound;
    public AudioClip punchSound;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {


            // check if the guard is still performing the attack on the player 
        if(animator.GetCurrentAnimatorStateInfo(0).IsName("Armature|Attack"))
        {
            // While the attack animation plays, the target is dropped and speed goes back to the
            // patrol value of 5.
            player = null;
            agent.speed = 5.0f;
            agent.acceleration = 5.0f;
            animator.SetBool("Attack", false);
            animator.SetBool("SeePlayer", false);
        }
        // if the player is not at null then we go to and chase the player. 
        if (player != null)
        {
            animator.SetBool("SeePlayer", true);
            // Setting the destination every frame tracks the moving player. The chase runs at 40
            // against a patrol of 5.
            agent.SetDestination(player.transform.position);
            agent.speed = 40.0f;
            agent.acceleration = 40.0f;

        }
        // Otherwise we do a small mvoement pattern for purpose
        else if(path.Length > 0)
        {
            agent.SetDestination(path[curPoint]);


            // if the guard is close to the target point 
            if(Vector3.Distance(transform.position, path[curPoint]) < 1.0f && !onTurnPoint)
            {
                onTurnPoint = true;
            }

            // After waiting on the point or stopped at the point then continue to the next point
            if(onTurnPoint)
            {
                curTime += Time.deltaTime;
                animator.SetBool("LookAround", true);
                // After WaitOnEndPoint seconds the guard moves on, wrapping to the first point so
                // the path loops.
                if(curTime >= WaitOnEndPoint)
                {
                    animator.SetBool("LookAround", false);
                    onTurnPoint = false;
                    curTime = 0.0f;
                    curPoint++;
                    if(curPoint >= path.Length)
                    {
                        curPoint = 0;
                    }
                }
            }
        }
        

    }

    public void OnTriggerEnter(Collider other) 
    {
        // Eveytime a player is seen by the guard
        if(other.gameObject.tag == "Player")
        {
            RaycastHit hit;

            // check if we actually saw the player
            if( Physics.Raycast(transform.position,  other.gameObject.transform.position - transform.position, out hit))
                
                {
                    if(hit.transform.gameObject.tag == "Player")
                    {
                        Debug.Log("Did Hit");

                        // This checks for if the player has also been caught and ready no override that function
                        if(other.gameObject.GetComponent<PlayerController>().curHitTime <= 0.0f)
                        {
                            audioSource.PlayOneShot(laughingSound);
                            audioSource.PlayOneShot(punchSound);
                            player = other.gameObject;
                        }
                        else
                            player = null;
                        
                    }
                    else
                    {
                        Debug.Log("Did not Hit");
                    }
                    
                }
        }

    }

    // While chasing a player and they actually collide than we play the animation and the player have been caught;
    private void OnCollisionEnter(Collision collision) 
    {
        if(collision.gameObject.tag == "Player")
        {

            Debug.Log("Caught");
            animator.SetBool("Attack", true);
            // Stuns the player and zeroes the guard's velocity so the impact does not push the
            // guard away.
            collision.gameObject.GetComponent<PlayerController>().GethitUp();
            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
            
        }
    }
}
