using UnityEngine;

/// <summary>
/// One life icon; it disappears once hitCount reaches its lifeCount, e.g. the icon with lifeCount 2
/// goes on the second hit.
/// </summary>
public class LoseLife : MonoBehaviour {

    public int lifeCount;
    public GameObject lifeSmoke;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        //If statement to spawn a life animation and remove a life
        if (LevelManager.hitCount >= lifeCount)
        {
            
            GameObject lifeSmokeClone = Instantiate(lifeSmoke,
                        transform.position, Quaternion.identity);

            Destroy(gameObject);
            // Smoke lasts 1 second; it is a separate object, so it survives the icon's own
            // destruction.
            Destroy(lifeSmokeClone, 1);

        }

	}
}
