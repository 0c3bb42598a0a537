/*
 * Plays the truck's sound while its animator is in the TruckItemPark state and stops it in Idle.
 * Menu trucks start driving as soon as they start.
 */
using UnityEngine;

public class truckSpawner : MonoBehaviour {

    public enum TruckType { menu, main };
    public TruckType truckType;

    AudioSource sound;

    Animator anim;

    float animTimer = 12;

	// Use this for initialization
	void Start () {

        //Finding the audio source
        sound = gameObject.GetComponent<AudioSource>();

        anim = gameObject.GetComponent<Animator>();

        if (truckType == TruckType.menu)
        {
            anim.SetTrigger("TruckDrive");
        }
	}
	
	// Update is called once per frame
	void Update () {

        if (anim.GetCurrentAnimatorStateInfo(0).IsName("TruckItemPark"))
        {
            if (!sound.isPlaying)
            {
                // The sound starts one second after the park state is detected.
                sound.PlayDelayed(1);
            }

        }
        else if (anim.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
        {
            sound.Stop();
        }

    }
}
