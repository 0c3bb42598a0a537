using UnityEngine;

/// <summary>
/// Runs the subwaves one after another, each a SubwaveScript object kept under this one, and
/// starts a new wave with a wider range of items after every subwavesPerWave subwaves.
/// </summary>
public class WaveSpawner : MonoBehaviour {

    public static int itemsDestroyed;
    public static int itemsToSpawn = 5;
    public static int subwaveNumber;
    public static bool subwaveFinished;
    public static int waveNumber;

    public GameObject subwavePrefab;
    public int subwavesPerWave = 3;

    GameObject subwave;
    ItemFactory itemFactory;

    // Use this for initialization
    void Start () {
        waveNumber = 1;
        subwaveNumber = 0;
        subwaveFinished = false;
        itemFactory = FindObjectOfType<ItemFactory>();
    }

    // Update is called once per frame
    void Update () {

        //SubwaveScript sets the flag once all its items are gone
        if (subwaveFinished)
        {
            //Deactivated at once, so the old subwave cannot set the flag again this frame
            subwave.SetActive(false);
            Destroy(subwave);
            subwave = null;
            subwaveFinished = false;
        }

        //The first subwave starts here, after every Start has run,
        //so ItemFactory has already set rangeToSpawn to 0
        if (subwave == null)
        {
            NextSubwave();
        }
    }

    void NextSubwave()
    {
        //subwaveNumber counts the subwaves started so far
        if (subwaveNumber % subwavesPerWave == 0)
        {
            if (subwaveNumber > 0)
            {
                waveNumber++;
            }

            //Each wave draws from more kinds of item, never past the prefabs there are
            ItemFactory.rangeToSpawn = System.Math.Min(ItemFactory.rangeToSpawn + ItemFactory.rangeIncrease,
                itemFactory.prefabs.Length);
        }

        subwave = Instantiate(subwavePrefab, transform.position, Quaternion.identity);
        subwave.transform.parent = transform;
    }
}
