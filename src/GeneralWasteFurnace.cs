/*
 * Burns items that reach the furnace. Every tagged item counts as destroyed, plays the furnace
 * clip and raises flames for two seconds. General waste scores and makes the rat jump. Recycling
 * or food logs a wrong-bin event, shows a notification and flash, adds a hit, takes the penalty
 * and calls GwBinDeath. Power-ups are only destroyed and give no life back here.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeneralWasteFurnace : MonoBehaviour
{
    public GameObject soundPlayer;
    public GameObject scoreFlash;

    public NotificationSpawner notificationSpawner;

    public GameObject flamesPrefab;
    public Transform flamePos;

    public AudioClip clip;
    public AudioClip grumbleClip;

    private LevelManager levelManager;
    private ItemController itemController;

    [SerializeField] private int rightBinScore = 2000;
    [SerializeField] private int wrongBinScore = -500;

    private AudioSource sound;
    private GameObject ratObject;
    private Animator ratAnim;
    private GameObject newScoreFlash;
    private ItemFactory itemFactory;
    private EventLoggerScript evs;

    // Start is called before the first frame update
    void Start()
    {
        levelManager = FindObjectOfType<LevelManager>();

        // Without a soundPlayer, sound stays null and the first item's Play call throws.
        if (soundPlayer) { sound = soundPlayer.GetComponent<AudioSource>(); }

        ratObject = GameObject.Find("Rat");
        if (ratObject) { ratAnim = ratObject.GetComponent<Animator>(); }

        itemFactory = FindObjectOfType<ItemFactory>();

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "items")
        {
            WaveSpawner.itemsDestroyed++;

            itemController = col.GetComponent<ItemController>();

            // Flames are spawned before the type check, so every item, power-ups included, burns
            // visibly.
            GameObject flames = Instantiate(flamesPrefab, flamePos.position, Quaternion.identity);

            sound.clip = clip;
            sound.Play();

            if (itemController.itemType == ItemController.ItemTypeEnum.powerUp)
            {
                Destroy(col.gameObject);
            }

            else if (itemController.itemType == ItemController.ItemTypeEnum.generalWaste)
            {
                if (ratObject)
                {
                    ratAnim.SetTrigger("RatJump");
                }
                Destroy(col.gameObject);
                levelManager.ChangeScore(rightBinScore);
            }

            // if its recycling or food
            else if (itemController.itemType == ItemController.ItemTypeEnum.recycling ||
                itemController.itemType == ItemController.ItemTypeEnum.food)
            {
                // Replaces the furnace clip that was started just above, so only the grumble is
                // heard.
                sound.clip = grumbleClip;
                sound.Play();

                evs = col.GetComponent<EventLoggerScript>();
                // The bin name is the fixed string "furnace" rather than an enum name.
                evs.LogEventWrongBin("furnace");

                CouldHaveBeenrecycled();
                if (ratObject)
                {
                    ratAnim.SetTrigger("RatAngry");
                }

                newScoreFlash = Instantiate(scoreFlash, transform.Find("notificationPosition")
                    .position, Quaternion.identity);
                Destroy(newScoreFlash, 1f);

                Destroy(col.gameObject);
                // hitCount is static and shared with GainLife, so a later life power-up caught in
                // a bin can undo this hit.
                LevelManager.hitCount++;
                levelManager.ChangeScore(wrongBinScore);

                levelManager.GwBinDeath();
            }

            // destroy flames
            Destroy(flames, 2f);
        }
    }

    /// <summary>
    /// Only shows a notification; the furnace keeps no item count to reset.
    /// </summary>
    public void CouldHaveBeenrecycled()
    {
        

        if (notificationSpawner)
        {
            notificationSpawner.SpawnNotification(2);
            notificationSpawner.SpawnCross(3, 2);
        }
    }
}
