/*
 * Spawns one-second notification and cross prefabs, and the single game-over notification. Index 6
 * is the game-over prefab. It is created only while LevelManager's isGameOver flag is false, and
 * spawning it sets the flag, which GwBinDeath also checks.
 */
using UnityEngine;

public class NotificationSpawner : MonoBehaviour
{
    
    public GameObject[] notificationPrefabs;
    public Transform[] crossTrans;
    public LevelManager levelManager;


    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SpawnNotification(int prefabIndex)
    {
        if (prefabIndex == 6)
        {
            if(!levelManager.isGameOver)
            {
                GameObject notificationClone = Instantiate(notificationPrefabs[prefabIndex],
               transform.position,
               Quaternion.identity);

                // The clone has no parent, so its local position is its world position, which
                // places the game-over notification at the world origin.
                notificationClone.transform.localPosition = new Vector3(0, 0, 0);

                levelManager.isGameOver = true;


            }
            
        }

        if(prefabIndex != 6)
        {
            GameObject notificationClone = Instantiate(notificationPrefabs[prefabIndex],
            transform.position,
            Quaternion.identity);

            // Other notifications appear one unit above the spawner and are destroyed after one
            // second.
            notificationClone.transform.position = transform.position + new Vector3(0, 1, 0);
            Destroy(notificationClone, 1);
        }
    }

    public void SpawnCross(int prefabIndex, int crossPos)
    {
        GameObject notificationClone = Instantiate(notificationPrefabs[prefabIndex],
        crossTrans[crossPos].position, Quaternion.identity);
        Destroy(notificationClone, 1);
    }

   
}
