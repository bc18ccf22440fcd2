/*
 * When a player enters the trigger, sums the value of every item they carry, plays the delivery
 * sound, adds the total to their points and empties their list.
 */
using UnityEngine;
using Mirror;

[RequireComponent(typeof(AudioSource))]
public class DeliverZone : MonoBehaviour
{

    AudioSource audioSource;
    public AudioClip deliverySound;
    private void Start() {
        audioSource = GetComponent<AudioSource>();
    }
    private void OnTriggerEnter(Collider other) {
        if (other.tag == "Player")
        {
            Debug.Log("Delivery Zone Entered " + other.name);

            PlayerController player = other.GetComponent<PlayerController>();
            // An empty list still plays the sound and adds zero points.
            int value = 0;

            for (int i = 0; i < player.items.Count; i++)
            {
                value += player.items[i].value;
            }

            audioSource.PlayOneShot(deliverySound);
            player.UpdatePointsAndText(value);
            player.ClearItemsList();

        }
    }

}
