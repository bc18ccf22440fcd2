/*
 * Handles one player's pickups, catapult launches, hits and timers. An F press is captured so that
 * physics-step trigger callbacks can act on it. Collected Items go into a capped list, and the bag
 * mesh grows with each pickup. Hits empty the list, reset the bag size and start stun and hit
 * timers. A catapult launch disables movement for flyTime seconds and blocks further launches for
 * catapultTimer seconds.
 */
using System.Collections.Generic;
using Mirror;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;

[RequireComponent(typeof(CharacterMovement))]
public class PlayerController : NetworkBehaviour
{
    [SerializeField] public int maxItems = 10;
    [SerializeField] private string itemTag = "Item";
    public List<Item> items;

    public float Hittime = 5;
    public float Stuntime = 3;
    public int points;
    public float jumpForce = 20f;
    public float flyTime = 5f;
    public float maxBagSize = 2;

    public float catapultTimer = 5;
    
    [SerializeField] private bool debug = false;
    [SerializeField] private TextMeshProUGUI text;
    [SerializeField] private TextMeshProUGUI inventoryText;
    [SerializeField] private Animator animator;

    [SerializeField] private GameObject bag;

    public float curHitTime;
    public float curStunTime;

    private Rigidbody rigidbody;

    public bool isFlying = false;
    public float curFlyTime = 0;

    public Vector3 startBagSize;
    public GameObject hitPartikel;

    public AudioClip hitSound;

    public AudioClip pickupSound;

    private AudioSource audioSource;
    
    public bool usedCatapul = false;
    private float curCatapultTimer;

    // F as the physics steps see it: down in one step after the press, also when a frame runs no step or several.
    private bool fKeyDown;
    /// <summary>
    /// Set by Update when a press arrives in a frame whose physics step has not run yet; consumed
    /// by the next FixedUpdate.
    /// </summary>
    private bool fKeyWaiting;
    /// <summary>
    /// True once a FixedUpdate ran since the last Update, i.e. that step already saw this frame's
    /// GetKeyDown.
    /// </summary>
    private bool stepped;
    
    // Start is called before the first frame update
    void Start()
    {
        text.text = "Points: " + points;
        rigidbody = GetComponent<Rigidbody>();
        startBagSize = bag.transform.localScale;
        UpdateInventoryText();
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    private void Update()
    {
        // The physics step runs before Update, so !stepped means no step saw this press; it is
        // latched for the next one.
        fKeyWaiting = fKeyWaiting || Input.GetKeyDown("f") && !stepped;
        stepped = false;
        if (transform.position.y < -10)
        {
            // Falling below y = -10 puts the player back at a fixed spot.
            transform.position = new Vector3(-43, 1, -4);
        }
        // Both timers tick down until just below zero and then stop; the hit particles are hidden
        // once stun goes negative.
        if (curHitTime >= 0)
        {
            curHitTime -= Time.deltaTime;
        }

        if (curStunTime >= 0)
        {
            curStunTime -= Time.deltaTime;
        }
        else
        {
            hitPartikel.SetActive(false);
        }

        if (usedCatapul)
        {
            curCatapultTimer += Time.deltaTime;
        }

        // With the default of 5, a launch blocks the catapult for just over 5 seconds.
        if (curCatapultTimer > catapultTimer && usedCatapul)
        {
            usedCatapul = false;
            curCatapultTimer = 0;
        }
        
        if (isFlying)
        {
            curFlyTime += Time.deltaTime;
            if (curFlyTime >= flyTime)
            {
                curFlyTime = 0;
                // Movement returns after flying unless the round ended meanwhile, so the end
                // screen freeze holds.
                GetComponent<CharacterMovement>().enabled = !GameController.Instance.gameEnded;
                isFlying = false;
            }
        }
    }

    private void FixedUpdate()
    {
        // Only the first step of a frame takes the direct press, because later steps see stepped
        // as true; a latched press from an earlier frame also counts.
        fKeyDown = Input.GetKeyDown("f") && !stepped || fKeyWaiting;
        // Clearing the latch makes each press count in exactly one step.
        fKeyWaiting = false;
        stepped = true;
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == itemTag)
        {
            var item = other.GetComponent<ItemHolder>();
            if (fKeyDown)
            {
                // When the list holds maxItems the press is ignored and the item stays in the
                // world.
                if (items.Count < maxItems)
                {
                    items.Add(item.item);
                    item.item.Print();
                    animator.Play("Pickup");
                    // The bag grows 0.5 per pickup while its x scale is below maxBagSize: from 1
                    // it goes to 1.5 and then 2, and then it stops.
                    if (bag.transform.localScale.x < maxBagSize)
                    {
                        bag.transform.localScale += new Vector3(0.5f, 0.5f, 0.5f);
                    }
                    audioSource.PlayOneShot(pickupSound);
                    UpdateInventoryText();
                    // The item is removed on every client through the server rather than only
                    // locally.
                    GameController.Instance.CmdDestroyObject(other.gameObject);
                }
                else
                {
                    Debug.Log("Inventory Full");
                }
            }
        }
        else if (other.tag == "Katapult")
        {
            Debug.Log("Katapult");
            if (fKeyDown && !usedCatapul)
            {
                usedCatapul = true;
                GetComponent<CharacterMovement>().enabled = false;
                // Called during a trigger step, this force acts for that one physics step.
                rigidbody.AddForce(0, 1500, 500, ForceMode.Force);
                isFlying = true;
            }
        }
    }

    public void UpdatePointsAndText(int points)
    {
        this.points += points;
        this.text.text = "Points: " + this.points;
    }

    public void ClearItemsList()
    {
        // Restores the scale recorded in Start, undoing all growth from pickups.
        bag.transform.localScale = startBagSize;
        items.Clear();
        UpdateInventoryText();
    }

    public void UpdateInventoryText()
    {
        inventoryText.text = "Inventory\n" + items.Count + " / " + maxItems;
    }

    public void Gethit()
    {
        ClearItemsList();
        curHitTime = Hittime;
        curStunTime = Stuntime;
        hitPartikel.SetActive(true);
        audioSource.PlayOneShot(hitSound);
    }

    public void GethitUp()
    {
        Gethit();
        // Gethit empties the bag first, then the upward velocity replaces the body's current
        // velocity.
        rigidbody.velocity = this.jumpForce * Vector3.up;
    }
}
