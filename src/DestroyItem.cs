using UnityEngine;

public class DestroyItem : MonoBehaviour {

    LevelManager levelManager;
    public GameObject soundPlayer;
    public AudioClip clip;
    AudioSource audioSource;

	// Use this for initialization
	void Start () {
        levelManager = FindObjectOfType<LevelManager>();
        audioSource = soundPlayer.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter2D(Collider2D col)
    {
        // if the thing hitting me is an item...destroy it

        if (col.gameObject.tag == "items")
        {

            // The static counters are shared, so every bin adds to the same wave and hit totals.
            WaveSpawner.itemsDestroyed += 1;

            Destroy(col.gameObject);
            LevelManager.hitCount += 1;
            levelManager.GwBinDeath();
            // The clip is assigned before each Play because the soundPlayer's AudioSource may be
            // shared by other scripts.
            audioSource.clip = clip;
                audioSource.Play();
        }
        
    }
}
