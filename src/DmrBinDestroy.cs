/*
 * Runs one mixed-recycling or food bin, chosen by binType, which collects items dropped into it
 * and is emptied by a click. OnTriggerEnter2D handles each arriving item: a matching item scores,
 * is counted and widens the bin by moving two bone transforms outward, while a wrong item costs a
 * life and a penalty and resets the count and widening. The count is clamped at maxItemLimit. Once
 * the bin is full, Update waits for a click inside clickCollider, pays a multiplied bonus, spawns
 * a bin bag and resets the bin. LateUpdate copies the stored bone x positions onto the bones each
 * frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DmrBinDestroy : MonoBehaviour
{
    public GameObject soundPlayer;
    public GameObject scoreFlash;

    /// <summary>
    /// Static, so every mixed-recycling bin shares one count, and the Start of any DmrBinDestroy
    /// sets it back to 0.
    /// </summary>
    public static int recyclingItemCounter = 0;
    public static int maxItemLimit = 4;

    /// <summary>
    /// Per-instance count used only by a food bin; it stays between 0 and maxItemLimit.
    /// </summary>
    public int generalWasteItemCounter = 0;

    public BoxCollider2D clickCollider;

    public NotificationSpawner notificationSpawner;

    public enum BinTypeEnum
    {
        mixedRecycling,
        generalWaste,
        food
    }

    private LevelManager levelManager;
    private ItemController itemController;
    private Text text;
    private Animator anim;

    /// <summary>
    /// A single correct item earns this value as it is; emptying a full bin earns it times
    /// scoreMultiplier, which is 2000 × 5 = 10000 with the default values.
    /// </summary>
    [SerializeField] private int rightBinScore = 2000;
    [SerializeField] private int wrongBinScore = -500;

    public GameObject leftBone;
    public GameObject rightBone;

    public BinTypeEnum binType;

    /// <summary>
    /// Total x shift of a bone across a full bin, spread evenly over maxItemLimit items: -0.3 / 4
    /// gives -0.075 per item.
    /// </summary>
    [SerializeField] private float maxLeftBone = -0.3f;
    [SerializeField] private float maxRightBone = 0.3f;

    [SerializeField] private int scoreMultiplier = 5;

    private AudioSource sound;
    public AudioClip yayClip;
    public AudioClip grumbleClip;
    private AudioClip audioClip;
    private GainLife gainLife;
    private GameObject ratObject;
    private Animator ratAnim;
    private GameObject newScoreFlash;
    public GameObject stars;
    private bool userClickedBin = false;
    Camera cam;
    private bool inBin;
    /// <summary>
    /// Despite the name, these hold the target local x of each bone; LateUpdate writes them onto
    /// the transforms.
    /// </summary>
    private float leftBoneWidth;
    private float rightBoneWidth;
    private ItemFactory itemFactory;

    /// <summary>
    /// Kept so that emptying a full bin can snap the bones back to where they began.
    /// </summary>
    private float leftBoneStartPosition;
    private float rightBoneStartPosition;

    void Start()
    {
        // The first Camera found is used to turn mouse positions into world points.
        cam = FindObjectOfType<Camera>();
        recyclingItemCounter = 0;
        generalWasteItemCounter = 0;
        anim = this.gameObject.GetComponent<Animator>();
        levelManager = FindObjectOfType<LevelManager>();

        if (soundPlayer) { sound = soundPlayer.GetComponent<AudioSource>(); }

        gainLife = FindObjectOfType<GainLife>();
        itemController = FindObjectOfType<ItemController>();
        ratObject = GameObject.Find("Rat");
        if (ratObject) { ratAnim = ratObject.GetComponent<Animator>(); }

        leftBoneWidth = leftBone.transform.localPosition.x;
        rightBoneWidth = rightBone.transform.localPosition.x;

        itemFactory = FindObjectOfType<ItemFactory>();

        leftBoneStartPosition = leftBone.transform.localPosition.x;
        rightBoneStartPosition = rightBone.transform.localPosition.x;
    }

    void Update()
    {
        if (binType == BinTypeEnum.mixedRecycling)
        {
            // Clicks are only looked at once the bin is full; clicks on a bin that is not full do
            // nothing here.
            if (recyclingItemCounter >= maxItemLimit && Input.GetMouseButtonDown(0))
            {
                Vector2 userClick = cam.ScreenToWorldPoint(Input.mousePosition);
                if (clickCollider.OverlapPoint(userClick))
                {
                    stars.SetActive(true);
                    // Invoke looks up DisableStars by its string name, so renaming that method
                    // stops the stars from hiding after one second.
                    Invoke("DisableStars", 1f);
                    if (ratObject) { ratAnim.SetTrigger("RatJump"); }
                    sound.clip = yayClip;
                    sound.Play();
                    anim.SetTrigger("binClicked");
                    levelManager.ChangeScore(rightBinScore * scoreMultiplier);
                    // With the count at 0, LateUpdate stops writing the bones until the next
                    // correct item, which then widens from the start position.
                    recyclingItemCounter = 0;
                    // Clears any BinClosed trigger left pending by AddToBin, so it doesn't fire
                    // after the bin has been emptied.
                    anim.ResetTrigger("BinClosed");
                    if (notificationSpawner)
                    {
                        notificationSpawner.SpawnNotification(0);
                    }
                    
                    // The recycling bin passes 0, 0 to GenerateBinBag, and the food bin passes 1,
                    // 1.
                    itemFactory.GenerateBinBag(0,0);
                    leftBoneWidth = leftBoneStartPosition; // reset the bones to starting position
                    rightBoneWidth = rightBoneStartPosition;
                }
            }
        }
        else if (binType == BinTypeEnum.food)
        {
            // A food bin keeps its fill level in generalWasteItemCounter but uses the same shared
            // limit.
            if (generalWasteItemCounter >= maxItemLimit && Input.GetMouseButtonDown(0))
            {
                Vector2 userClick = cam.ScreenToWorldPoint(Input.mousePosition);
                if (clickCollider.OverlapPoint(userClick))
                {
                    stars.SetActive(true);
                    Invoke("DisableStars", 1f);
                    if (ratObject) { ratAnim.SetTrigger("RatJump"); }
                    sound.clip = yayClip;
                    sound.Play();
                    anim.SetTrigger("binClicked");
                    levelManager.ChangeScore(rightBinScore * scoreMultiplier);
                    generalWasteItemCounter = 0;
                    anim.ResetTrigger("BinClosed");
                    if (notificationSpawner)
                    {
                        notificationSpawner.SpawnNotification(0);
                    }
                    itemFactory.GenerateBinBag(1, 1);
                    leftBoneWidth = leftBoneStartPosition;
                    rightBoneWidth = rightBoneStartPosition;
                }
            }
        }
    }

    /// <summary>
    /// Changes only the x of each bone and keeps y and z. Bones are moved only while the matching
    /// count is between 1 and maxItemLimit.
    /// </summary>
    private void LateUpdate()
    {
        if (binType == BinTypeEnum.mixedRecycling)
        {
            if (recyclingItemCounter <= maxItemLimit && recyclingItemCounter > 0)
            {
                Vector3 tempLeftPosition = new Vector3(leftBoneWidth, leftBone.transform.localPosition.y,
                leftBone.transform.localPosition.z);
                leftBone.transform.localPosition = tempLeftPosition;

                Vector3 tempRightPosition = new Vector3(rightBoneWidth, rightBone.transform.localPosition.y,
                    rightBone.transform.localPosition.z);
                rightBone.transform.localPosition = tempRightPosition;
            }
        }
        else if (binType == BinTypeEnum.food)
        {
            if (generalWasteItemCounter <= maxItemLimit && generalWasteItemCounter > 0)
            {
                Vector3 tempLeftPosition = new Vector3(leftBoneWidth, leftBone.transform.localPosition.y,
                leftBone.transform.localPosition.z);
                leftBone.transform.localPosition = tempLeftPosition;

                Vector3 tempRightPosition = new Vector3(rightBoneWidth, rightBone.transform.localPosition.y,
                    rightBone.transform.localPosition.z);
                rightBone.transform.localPosition = tempRightPosition;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "items")
        {
            // Every tagged item counts as destroyed, power-ups and wrong items included.
            WaveSpawner.itemsDestroyed++;
            itemController = col.GetComponent<ItemController>();

            // The item's own clip plays first; the wrong-bin branches then replace it with
            // grumbleClip.
            sound.clip = itemController.clip;
            sound.Play();

            if (itemController.itemType == ItemController.ItemTypeEnum.powerUp)
            {
                Destroy(col.gameObject);
                anim.SetTrigger("BinCloseOpenCorrect");
                // A life is only given back when at least one hit has been taken.
                if (itemController.powerUpType == ItemController.PowerUpTypeEnum.life && LevelManager.hitCount > 0)
                {
                    gainLife.GainOneLife();
                }
            }
            else if (binType == BinTypeEnum.mixedRecycling)
            {
                if (itemController.itemType == ItemController.ItemTypeEnum.recycling)
                {
                    // With the defaults this is -0.3 / 4 = -0.075 left and 0.3 / 4 = 0.075 right
                    // per item.
                    float leftBoneIncrement = maxLeftBone / maxItemLimit;
                    float rightBoneIncrement = maxRightBone / maxItemLimit;

                    // A full bin widens no further, so Contaminated undoes all of it.
                    if (recyclingItemCounter < maxItemLimit)
                    {
                        leftBoneWidth = leftBoneWidth + leftBoneIncrement;
                        rightBoneWidth = rightBoneWidth + rightBoneIncrement;
                    }

                    anim.SetTrigger("BinCloseOpenCorrect");
                    // AddToBin runs after the widening check, so that check sees the count from
                    // before this item.
                    AddToBin();
                    if (ratObject)
                    {
                        ratAnim.SetTrigger("RatJump");
                    }
                    Destroy(col.gameObject);
                    levelManager.ChangeScore(rightBinScore);
                }
                else if (itemController.itemType == ItemController.ItemTypeEnum.generalWaste ||
                    itemController.itemType == ItemController.ItemTypeEnum.food)
                {
                    sound.clip = grumbleClip;
                    sound.Play();

                    EventLoggerScript item = col.GetComponent<EventLoggerScript>();
                    // Requires an EventLoggerScript on the item; the bin's enum name is logged as
                    // the bin type.
                    item.LogEventWrongBin(binType.ToString());

                    Contaminated();
                    if (ratObject)
                    {
                        ratAnim.SetTrigger("RatAngry");
                    }
                    // change score throughout game
                    newScoreFlash = Instantiate(scoreFlash, transform.Find("notificationPosition")
                        .position, Quaternion.identity);
                    // The flash is placed at the child named notificationPosition and removed
                    // after one second.
                    Destroy(newScoreFlash, 1f);

                    Destroy(col.gameObject);
                    // hitCount is static and shared with GainLife, which decrements it when a life
                    // is restored.
                    LevelManager.hitCount++;
                    anim.SetTrigger("BinCloseOpenIncorrect");
                    levelManager.ChangeScore(wrongBinScore);
                    levelManager.GwBinDeath();
                }

            }
            else if (binType == BinTypeEnum.food)
            {
                // A food bin treats recycling and general waste alike as wrong items.
                if (itemController.itemType == ItemController.ItemTypeEnum.recycling 
                    || itemController.itemType == ItemController.ItemTypeEnum.generalWaste)
                {
                    sound.clip = grumbleClip;
                    sound.Play();

                    EventLoggerScript item = col.GetComponent<EventLoggerScript>();
                    item.LogEventWrongBin(binType.ToString());

                    CouldHaveBeenrecycled();
                    if (ratObject)
                    {
                        ratAnim.SetTrigger("RatAngry");
                    }
                    // change score throughout game
                    newScoreFlash = Instantiate(scoreFlash, transform.Find("notificationPosition")
                        .position, Quaternion.identity);
                    Destroy(newScoreFlash, 1f);

                    Destroy(col.gameObject);
                    levelManager.ChangeScore(wrongBinScore);
                    anim.SetTrigger("BinCloseOpenIncorrect");
                    LevelManager.hitCount++;
                    levelManager.GwBinDeath();
                }
                else if (itemController.itemType == ItemController.ItemTypeEnum.food)
                {
                    float leftBoneIncrement = maxLeftBone / maxItemLimit;
                    float rightBoneIncrement = maxRightBone / maxItemLimit;

                    // A full bin widens no further, so Contaminated undoes all of it.
                    if (generalWasteItemCounter < maxItemLimit)
                    {
                        leftBoneWidth = leftBoneWidth + leftBoneIncrement;
                        rightBoneWidth = rightBoneWidth + rightBoneIncrement;
                    }

                    anim.SetTrigger("BinCloseOpenCorrect");
                    AddToGeneralWasteBin();
                    if (ratObject)
                    {
                        ratAnim.SetTrigger("RatJump");
                    }
                    Destroy(col.gameObject);
                    levelManager.ChangeScore(rightBinScore);
                }
            }
        }
    }

    /// <summary>
    /// Clamps the count at maxItemLimit. At the limit, BinClosed is triggered again for every
    /// further correct item.
    /// </summary>
    public void AddToBin()
    {
        if (recyclingItemCounter < maxItemLimit) // lower than max item limit can increment
        {
            recyclingItemCounter += 1;

        }
        if (recyclingItemCounter >= maxItemLimit) // if its equal to or greater than max itemlimit 
        {
            anim.SetTrigger("BinClosed");
            recyclingItemCounter = maxItemLimit;
        }
    }

    public void AddToGeneralWasteBin()
    {
        if (generalWasteItemCounter < maxItemLimit) // lower than max item limit can increment
        {
            generalWasteItemCounter += 1;
        }
        if (generalWasteItemCounter >= maxItemLimit) // if its equal to or greater than max itemlimit 
        {
            anim.SetTrigger("BinClosed");
            generalWasteItemCounter = maxItemLimit;
        }
    }

    /// <summary>
    /// Undoes the widening in proportion to the current count. For example, after 3 items the left
    /// width has moved by 3 × -0.075 = -0.225, and the same amount is subtracted here, bringing it
    /// back to its start.
    /// </summary>
    public void Contaminated()
    {
        // A full bin also plays the same binClicked animation that a click on a full bin plays.
        if (recyclingItemCounter >= maxItemLimit) // if its equal to or 
        {
            anim.SetTrigger("binClicked");
        }

        leftBoneWidth = leftBoneWidth - (maxLeftBone / maxItemLimit) * recyclingItemCounter;
        rightBoneWidth = rightBoneWidth - (maxRightBone / maxItemLimit) * recyclingItemCounter;

        // Clearing the count after the subtraction matters: reversing the order would undo
        // nothing.
        recyclingItemCounter = 0;

        if (notificationSpawner)
        {
            notificationSpawner.SpawnNotification(1);
            notificationSpawner.SpawnCross(3, 0);
        }
    }

    /// <summary>
    /// Mirrors Contaminated for the food bin, using generalWasteItemCounter and notification 2.
    /// </summary>
    public void CouldHaveBeenrecycled()
    {
        if (generalWasteItemCounter >= maxItemLimit) // if its equal to or 
        {
            anim.SetTrigger("binClicked");
        }

        leftBoneWidth = leftBoneWidth - (maxLeftBone / maxItemLimit) * generalWasteItemCounter;
        rightBoneWidth = rightBoneWidth - (maxRightBone / maxItemLimit) * generalWasteItemCounter;

        generalWasteItemCounter = 0;

        if (notificationSpawner)
        {
            notificationSpawner.SpawnNotification(2);
            notificationSpawner.SpawnCross(3, 1);
        }
    }

    /// <summary>
    /// Called only through the Invoke in Update, one second after the stars are shown.
    /// </summary>
    private void DisableStars()
    {
        stars.SetActive(false);
    }
}
