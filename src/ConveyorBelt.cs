using UnityEngine;


public class ConveyorBelt : MonoBehaviour {

    private AudioSource sound;
    public float conveyorSpeed = 5f;


    // Use this for initialization
    void Start () {
        sound = gameObject.GetComponent<AudioSource>();

    }
	
	// Update is called once per frame
	void Update () {
        // Items on the belt move at its speed
        ItemMoverScript.speed = conveyorSpeed;

        // Restarting whenever playback stops keeps the belt sound playing continuously.
        if (sound.isPlaying == false)
        {
            sound.Play();
        }
       
    }
   
    /// <summary>
    /// Enables the mover on every physics step an item rests on the belt; the belt never disables
    /// it.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {

        ItemMoverScript item = col.gameObject.GetComponent<ItemMoverScript>();

        if (item != null)
        {

            item.enabled = true;
        }
    }
   

}
