using UnityEngine;

public class CollisionSoundPicker : MonoBehaviour {

    AudioSource sound;
    ItemController itemController;


    // Use this for initialization
    void Start () {

		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Plays the AudioSource on the entering object itself, not one on this object.
        sound = col.gameObject.GetComponent<AudioSource>();

        if ((col.gameObject.tag == "items") && (col.gameObject != null))
        {
            sound.Play();

        }
    }
}
