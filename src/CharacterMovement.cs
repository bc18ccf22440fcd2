using UnityEngine;

/// <summary>
/// Reads input in Update and applies it in FixedUpdate. A stunned player keeps only vertical
/// velocity.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class CharacterMovement : MonoBehaviour
{

    // PUBLIC VARIABLES
    public float speed = 2.0f;
    public float rotationSpeed = 10f;
    public float audioTime = 2.0f;


    //PRIVATE VARIABLES
    Vector3 movement;

    Rigidbody rb;
     [SerializeField]
    Animator animator;
    [SerializeField]
    bool debug;
    [SerializeField]
    GameObject playerGraphics;

    public PlayerController playerController;

    AudioSource audioSource;
    public AudioClip[] walkSounds;

    float curAudioTime = 0.0f;


    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();

        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        curAudioTime += Time.deltaTime;
        movement.x=(Input.GetAxisRaw("Horizontal"));
        movement.y = rb.velocity.y;
        movement.z=(Input.GetAxisRaw("Vertical"));
        
        if(debug)
        {
          Debug.LogFormat("movement {0}",movement);
        }
 
    }

    private void FixedUpdate() {

        // If we are not hit then allow us to move
        if(playerController.curHitTime <= 0.0f)
            moveCharacter(movement);
        // if a hit is still in effect then dont update the player but still hold all the player's momentom
        else
        {
            // Horizontal velocity is zeroed and y is kept, so a stunned player still falls.
            Vector3 holdMoment = rb.velocity;
            holdMoment.x = 0.0f;
            holdMoment.z = 0.0f;
            rb.velocity = holdMoment;
        }
    }

    void moveCharacter(Vector3 movement) 
    {
        // So the player can't move at the same speed while holding all objects
        float curSpeed = speed - (speed/2.0f) * playerController.items.Count/playerController.maxItems;
        Debug.Log(curSpeed);
        Vector3 move = movement * Time.deltaTime * curSpeed;
        Vector3 newPos = transform.position + move;

        // Turns the graphics at most rotationSpeed radians per second toward the input direction.
        Quaternion targetRotation = Quaternion.LookRotation(Vector3.RotateTowards(playerGraphics.transform.forward, movement, rotationSpeed * Time.deltaTime, 0.0f));

        targetRotation.x = 0.0f;

        // smoothly rotate the character based on the movement direction
        playerGraphics.transform.rotation = Quaternion.Slerp(playerGraphics.transform.rotation, targetRotation, 0.6f);

        // Check if we are still moving
        if(movement.x != 0.0f || movement.z != 0.0f)
        {
            animator.SetBool("isWalking", true);
            // Footsteps play at most once every audioTime seconds. The timer also runs while idle,
            // so the first step after standing still plays at once.
            if(curAudioTime >= audioTime)
            {
                // The int Range excludes its upper bound, so every index is valid. walkSounds must
                // not be empty.
                int rand = UnityEngine.Random.Range(0, walkSounds.Length);
                audioSource.PlayOneShot(walkSounds[rand]);
                curAudioTime = 0.0f;
            }
            
        }
        else
            animator.SetBool("isWalking", false);

        // use the rigid body method to actually move the player
        rb.MovePosition(newPos);
    }


}
