/*
 * Chases its assigned player over the navmesh each frame and starts the attack animation within 2
 * units. While that animation plays, it hits the player once per armed attack. When the clip
 * reaches its end, it asks the spawner to remove all dogs.
 */
using Mirror;
using UnityEngine;
using UnityEngine.AI;

public class Dog : MonoBehaviour
{
    public GameObject player;
    public NavMeshAgent agent;
    public Animator animator;
    public DogSpawner spawner;

    bool attack = false;


    // Update is called once per frame
    void Update()
    {
        if(animator.GetCurrentAnimatorStateInfo(0).IsName("Armature|Attack"))
        {
            if(animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
            {
                spawner.Hit();
            }
            if(attack)
            {
                player.GetComponent<PlayerController>().GethitUp();
                // Clearing the flag limits the hit to once until the distance check arms it again.
                attack = false;
            }
        }
        agent.SetDestination(player.transform.position);

        if (Vector3.Distance(transform.position, player.transform.position) <= 2)
        {
            animator.SetBool("Attack", true);
            attack = true;
        }

    }
}
