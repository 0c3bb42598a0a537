/*
 * Catches bags that fall into the truck and runs the bonus sequence once three have landed.
 * OnTriggerEnter2D takes an item only if the player touched it and it is moving down. The item is
 * then reparented under truckCollider and counted, and each of the first two bags earns a small
 * bonus. Update is a state machine that moves one step per frame. Idle becomes explosions once the
 * count reaches maxBags. Explosions, notification and destroy each run once, acting on every child
 * of truckCollider, and the cycle ends back at idle.
 */
using UnityEngine;

public class BinBagTriggerLayer : MonoBehaviour {

    enum States { idle, explosions, notification, destroy}   
    States state;

    int maxBags = 3;
    public GameObject truckCollider;
    public GameObject soundPlayer;
    public NotificationSpawner noteSpawner;
    public LevelManager levelManager;
    public AudioClip clip;
    AudioSource sound;
    int bagCounter;
    int tripleBonus = 15000;
    int bonus = 5000;
    GameObject[] bagsArray;
    



    // Use this for initialization
    void Start () {
        state = States.idle;
        if (soundPlayer)
        {
            sound = soundPlayer.GetComponent<AudioSource>();
        }
        bagCounter = 0;
    }
	
	// Update is called once per frame
	void Update () {

        
            if (state == States.idle)
            {

            // With maxBags of 3 this fires on the frame the third bag lands; leaving idle keeps
            // the triple bonus from being paid again before bagCounter is reset in the
            // notification step.
            if (bagCounter >= maxBags)
            {
                sound.clip = clip;
                levelManager.ChangeScore(tripleBonus);

                state = States.explosions;
            }
        }
            else if (state == States.explosions)
            {
                foreach (Transform child in truckCollider.transform)
                {             
                // Alpha 0 hides the bag sprite while its explosion plays, since the bag object
                // itself is only destroyed two states later.
                child.GetComponentInChildren<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);
                    Transform explosion = child.Find("Explosion");
                        explosion.gameObject.SetActive(true);
                    child.GetComponent<BinBagExplosion>().CreateExplosion();
                                         
            }
            state = States.notification;
            }
            else if (state == States.notification)
            {
                noteSpawner.SpawnNotification(4); // 4 is the bonus notification
                sound.Play();
                // Resetting here lets idle wait for a fresh set of three bags.
                bagCounter = 0;
                state = States.destroy;
            }
            else if (state == States.destroy)
            {
                foreach (Transform child in truckCollider.transform)
                {
                    // The two-second delay lets each explosion, which is parented under its bag,
                    // play before the bag and its effect are removed.
                    Destroy(child.gameObject, 2f);
                }                
            state = States.idle;             
            }     

    }

    public void OnTriggerEnter2D(Collider2D col)
    {

        ItemController itemController = col.GetComponent<ItemController>();
        BagItemCollisionDetection bagItemCollisionDetection = col.gameObject.GetComponent<BagItemCollisionDetection>();

        // Only bags the player has handled count; the velocity check below also rejects bags
        // moving upward through the trigger.
        if (itemController.userTouched == true)
        {
            Rigidbody2D rigidbody = col.GetComponent<Rigidbody2D>();
            float verticalVelocity = rigidbody.velocity.y;

            if (verticalVelocity < 0)
            {

                // Being a child of truckCollider is what lets the explosions and destroy states
                // find this bag later.
                col.transform.parent = truckCollider.transform;
                itemController.SetSortingOrder();

                col.gameObject.layer = 14; // layer 14 bagsInTruck       
                                           //increment the number of destroyed items                

                bagItemCollisionDetection.AddToItemsDestroyed();
                // The check runs before the increment, so it sees the bags already in the truck:
                // counts 0 and 1 pay the single bonus, and the third bag gets the triple bonus in
                // Update instead.
                if (bagCounter < maxBags - 1)
                {
                    noteSpawner.SpawnNotification(5);
                    levelManager.ChangeScore(bonus);
                }

                itemController.enabled = false;
                bagCounter++;
            }
        }
    }

}
