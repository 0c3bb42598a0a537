/*
 * Runs the general-waste bin. General waste scores gwHitScore and plays the correct animation.
 * Recycling costs dmrHitScore, adds a hit and calls GwBinDeath. A life power-up restores a life
 * when hits have been taken. Food items match none of the branches: their sound plays and
 * itemsDestroyed rises, but they are neither destroyed nor scored here.
 */
using UnityEngine;
using UnityEngine.UI;

public class GwBinDestroy : MonoBehaviour
{

    public GameObject scoreFlash;

    private LevelManager levelManager;
    private ItemController itemController;
    private Animator anim;
    private Text text;
    private AudioSource sound;

    [SerializeField] private int dmrHitScore = -500;
    [SerializeField] private int gwHitScore = 2000;

    private AudioClip audioClip;
    private GainLife gainLife;
    private Animator ratAnim;
    private GameObject ratObject;
    private GameObject newScoreFlash;

    // Start is called before the first frame update
    void Start()
    {
        anim = this.gameObject.GetComponent<Animator>();
        levelManager = FindObjectOfType<LevelManager>();
        // Unlike the other bins, the AudioSource is taken from this bin's own object.
        sound = this.gameObject.GetComponent<AudioSource>();
        gainLife = FindObjectOfType<GainLife>();
        ratObject = GameObject.Find("Rat");
        if (ratObject) { ratAnim = ratObject.GetComponent<Animator>(); }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "items")
        {
            WaveSpawner.itemsDestroyed++;

            itemController = col.GetComponent<ItemController>();

            // item sound
            sound.clip = itemController.clip;
            sound.Play();

            if (itemController.itemType == ItemController.ItemTypeEnum.recycling)
            {
                if (ratObject)
                {
                    ratAnim.SetTrigger("RatAngry");
                }
                // Requires a child named notificationPosition; the flash is removed after one
                // second.
                newScoreFlash = Instantiate(scoreFlash, transform.Find("notificationPosition")
                    .position, Quaternion.identity);
                Destroy(newScoreFlash, 1f);

                Destroy(col.gameObject);
                levelManager.ChangeScore(dmrHitScore);
                anim.SetTrigger("BinCloseOpenIncorrect");
                LevelManager.hitCount++;
                levelManager.GwBinDeath();
            }
            else if (itemController.itemType == ItemController.ItemTypeEnum.generalWaste)
            {
                if (ratObject)
                {
                    ratAnim.SetTrigger("RatJump");
                }
                Destroy(col.gameObject);
                anim.SetTrigger("BinCloseOpenCorrect");
                levelManager.ChangeScore(gwHitScore);
            }
            else if (itemController.itemType == ItemController.ItemTypeEnum.powerUp)
            {
                Destroy(col.gameObject);
                anim.SetTrigger("BinCloseOpenCorrect");
                // GainOneLife only restores a heart when hitCount is 1 or 2, so this guard just
                // skips the call at 0.
                if (itemController.powerUpType == ItemController.PowerUpTypeEnum.life && LevelManager.hitCount > 0)
                {
                    Debug.Log("gainLife");
                    gainLife.GainOneLife();
                }
            }
        }
    }
}
