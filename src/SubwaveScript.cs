using UnityEngine;

/// <summary>
/// One subwave: spawns WaveSpawner.itemsToSpawn items, then marks the subwave finished once that
/// many have been destroyed.
/// </summary>
public class SubwaveScript : MonoBehaviour {

    //Mouse click variables
    Camera cam;
    CircleCollider2D clickCollider;

    ItemFactory itemFactory;

    int counter;
    bool allItemsHaveSpawned;
   


    // Use this for initialization
    void Start () {

        //Items destroyed is static and resides in the WaveSpawner script
        WaveSpawner.itemsDestroyed = 0;

        //Setting the flag to fale to allow
        //spwaning to proceede
        allItemsHaveSpawned = false;

        //Counter to spawn the allotted number of items
        counter = WaveSpawner.itemsToSpawn;

        //finding ith obect in the scene
        itemFactory = FindObjectOfType<ItemFactory>();
        cam = FindObjectOfType<Camera>();

        //Getting reference to the game objects collider
        clickCollider = GetComponentInChildren<CircleCollider2D>();



        //Extracting an item from the item factory and instatiating it
        InvokeRepeating("GetItemFromItemFactory", 0.5f, 1.9f);


        WaveSpawner.subwaveNumber++;

    }

    // Update is called once per frame
    void Update () {

        if (counter <= 0)
        {
            //Stops spwaning at the end of the cycle
            CancelInvoke("GetItemFromItemFactory");
        }

        //Checking if the subwave is finished; a bin bag thrown into the truck
        //counts too, so the count can pass itemsToSpawn
        if (allItemsHaveSpawned && WaveSpawner.itemsDestroyed >= WaveSpawner.itemsToSpawn)
        {
            Debug.Log("items are gone");
            WaveSpawner.subwaveFinished = true;
        }
    }

    void GetItemFromItemFactory()
    {

        itemFactory.GenerateItem();
        counter--;

        //checking for the last subwave item
        if(counter <= 0)
        {
            //If spawned is the last object in the wave this flag is set to true
            allItemsHaveSpawned = true;
        }
    }
}
