using UnityEngine;

public class BagItemCollisionDetection : MonoBehaviour {

    bool bagCollided;

	// Use this for initialization
	void Start () {
        bagCollided = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Guarded by bagCollided, so each bag adds to the wave count at most once, however often this
    /// is called.
    /// </summary>
    public void AddToItemsDestroyed() {

        if (!bagCollided) {
            WaveSpawner.itemsDestroyed += 1;
            bagCollided = true;
        }
    }
}
