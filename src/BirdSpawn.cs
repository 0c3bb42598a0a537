/*
 * Keeps at most one bird alive. One bird spawns in Start, and every two seconds SpawnBird checks
 * whether that bird is gone. If it is, a random roll picks which prefabs may spawn next. Clicked
 * birds call PlayBirdSounds, and gizmos show the spawner's transform tree in the editor.
 */
using UnityEngine;

public class BirdSpawn : MonoBehaviour {

    public GameObject[] birdPrefabs;
    public GameObject soundPlayer;
    public AudioClip clip;

    GameObject newSparrow;
    bool noBirds;
    float timer;
    AudioSource audio;

    float sparrowProb = .7f;
    float blueTitProb = .6f;
    float goldFinchProb = .4f;

    public Transform[] birdSpawnPositions;

    // Use this for initialization
    void Start () {
        newSparrow = Instantiate(birdPrefabs[ Random.Range(0, birdPrefabs.Length)], birdSpawnPositions[Random.Range(0,birdSpawnPositions.Length)].position, transform.rotation);
        timer = 2f;
        if (soundPlayer)
        {
            audio = soundPlayer.GetComponent<AudioSource>();
        }
    }
	
	// Update is called once per frame
	void Update () {
        timer -= Time.deltaTime;
        if(timer <= 0f)
        {
            SpawnBird();
            timer = 2f;
        }
    }

    void SpawnBird() // spawns one bird at a time using probability weightings
    {
        float i = Random.value;

        // SparrowNull must run first: it sets noBirds when the bird is gone, so the second
        // condition only holds because of that call.
        if (SparrowNull(true) && noBirds == true)
        {

            // The roll narrows the choice: 0.4 or less picks any prefab, above 0.4 up to 0.6
            // excludes the last prefab, above 0.6 up to 0.7 uses only the first, and above 0.7
            // spawns nothing.
            if (i <= sparrowProb)
            {
                if (i <= blueTitProb)
                {
                    if (i <= goldFinchProb)
                    {
                        newSparrow = Instantiate(birdPrefabs[Random.Range(0, birdPrefabs.Length)], 
                        birdSpawnPositions[Random.Range(0, birdSpawnPositions.Length)].position, transform.rotation);
                    }
                    else
                    {
                        newSparrow = Instantiate(birdPrefabs[Random.Range(0, birdPrefabs.Length - 1)],
                        birdSpawnPositions[Random.Range(0, birdSpawnPositions.Length)].position, transform.rotation);
                    }
                }
                else
                {
                    newSparrow = Instantiate(birdPrefabs[0],
                    birdSpawnPositions[Random.Range(0, birdSpawnPositions.Length)].position, transform.rotation);
                }
            }
            // Also cleared when the roll spawned nothing; the next call finds newSparrow still
            // null, sets noBirds again and rolls again.
            noBirds = false;
        }
    }

    bool SparrowNull(bool test)
    {
        bool isNull = false;

        // Unity's overloaded equality makes this true once the bird destroys itself off screen,
        // not only before any spawn.
        if (newSparrow == null)
        {
            isNull = true;
            noBirds = true;
        }

        return isNull;
    }
    private void OnDrawGizmos()
    {
        DrawGizmos(transform);
    }

    /// <summary>
    /// Draws a blue sphere of radius 1 at each transform and a line to each child, recursing
    /// through the whole hierarchy.
    /// </summary>
    private void DrawGizmos(Transform trans)
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(trans.position, 1);

        foreach (Transform child in trans)
        {
            Gizmos.DrawLine(trans.position, child.position);
            DrawGizmos(child);
        }
    }

    public void PlayBirdSounds()
    {
        audio.clip = clip;
        audio.Play();
    }
    
}
