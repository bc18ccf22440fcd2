using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(AudioSource))]
public class DogSpawner : MonoBehaviour
{
    public GameObject[] SpawnPoints;
    public GameObject dog;

    AudioSource audioSource;

    public AudioClip sirens;

    GameObject[] dogs;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // One slot per spawn point. SpawnDogs fills slot i from point i.
        dogs = new GameObject[SpawnPoints.Length];
    }

    void SpawnDogs(GameObject player)
    {
        

        // Each trigger removes the earlier dogs, then spawns a new dog at every point into the slots.
        Hit();
        for (int i = 0; i < SpawnPoints.Length; i++)
        {
            GameObject obj = Instantiate(dog, SpawnPoints[i].transform.position, Quaternion.identity);

            obj.GetComponent<Dog>().player = player;
            obj.GetComponent<Dog>().spawner = this;
            dogs[i] = obj;

        }

    }

    public void Hit()
    {
        for (int i = 0; i < dogs.Length; i++) 
        {
            Destroy(dogs[i]);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only a player who is not stunned (curHitTime at or below zero) sets off the siren and
        // the dogs.
        if (other.gameObject.tag == "Player" && other.gameObject.GetComponent<PlayerController>().curHitTime <=0.0f) 
        {
            audioSource.PlayOneShot(sirens);
            SpawnDogs(other.gameObject);
            
        }

    }
}
