/*
 * Spawns the items that make up a wave at this object's position, plus short-lived bin bags at set
 * points. GenerateItem first draws an item index that differs from the last one recorded. It then
 * makes one random roll that chooses a power-up, that item, or a substitute taken from all but the
 * last three prefabs.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;

public class ItemFactory : MonoBehaviour {

    public GameObject[] prefabs;
    public GameObject[] powerUpPrefabs;
    public GameObject[] binBags;
    public Transform[] binBagPos;

    /// <summary>
    /// Exclusive upper bound for item indexes, shared by all factories; Start resets it to 0.
    /// </summary>
    public static int rangeToSpawn;
    public static int rangeIncrease;

    LevelManager levelManager;
    private int itemNumber;
    private int oldItemNumber;
    private float powerUpProb = 0.02f;
    private float binBagProb = 0.5f;
    


    // Use this for initialization
    void Start () {
        rangeIncrease = 3;
        rangeToSpawn = 0;

        levelManager = FindObjectOfType<LevelManager>();
        int test = UnityEngine.Random.Range(0, rangeToSpawn);

    }

    public void GenerateItem()
    {
        // A roll at or below 0.02 gives a power-up, a roll up to 0.5 gives the drawn item, and a
        // roll from 0.5 up gives the drawn item unless it is one of the last three prefabs.
        float powerUpCheck = UnityEngine.Random.value;
        NumberChange();
        if(powerUpCheck < binBagProb)
        {

            if (powerUpCheck > powerUpProb)
            {
                Instantiate(prefabs[itemNumber], transform.position, Quaternion.identity);
                oldItemNumber = itemNumber;
            }
            else if (powerUpCheck <= powerUpProb)
            {
                Instantiate(powerUpPrefabs[0], transform.position, Quaternion.identity);
            }
        }

        else
        {
            
            // Example: with 10 prefabs and itemNumber 8, 8 >= 7, so a random index from 0 to 6 is
            // spawned, yet oldItemNumber still records 8.
            if(itemNumber >= prefabs.Length - 3)
            {
                Instantiate(prefabs[UnityEngine.Random.Range(0, prefabs.Length - 3)], transform.position, Quaternion.identity);
            }
            else Instantiate(prefabs[itemNumber], transform.position, Quaternion.identity);
            oldItemNumber = itemNumber;
        }
    }

    

    public void GenerateBinBag(int bagIndex, int bagPosIndex)
    {
        Transform binBagPosition = binBagPos[bagPosIndex];
        GameObject binBagClone = Instantiate(binBags[bagIndex], binBagPosition.position,
           Quaternion.identity);

        Destroy(binBagClone, 2);
    }

    void NumberChange()
    {
        // Redraws until the index differs from oldItemNumber, which power-up spawns leave
        // unchanged.
        do
        {
            itemNumber = UnityEngine.Random.Range(0, rangeToSpawn);

        } while (oldItemNumber == itemNumber);
    }
}
