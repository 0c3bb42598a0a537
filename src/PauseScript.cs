/*
 * Toggles the pause when its collider is clicked: it freezes time and audio, disables every
 * ItemController found, and logs the click to Firebase Analytics. LevelManager also calls Pause to
 * unpause before it loads the start scene.
 */
using UnityEngine;
using Firebase.Analytics;

public class PauseScript : MonoBehaviour {

    public Sprite pause;
    public Sprite play;
    public bool paused;

    BoxCollider2D clickCollider;
    Camera cam;
    SpriteRenderer sr;

    ItemController[] ics;



    // Use this for initialization
    void Start () {
        sr = GetComponent<SpriteRenderer>();
        cam = FindObjectOfType<Camera>();
        clickCollider = GetComponentInChildren<BoxCollider2D>();

        sr.sprite = pause;
        paused = false;
    }
	
	// Update is called once per frame
	public void Update ()
    {

        // Update still runs while Time.timeScale is 0, so this click check can also unpause the
        // game.
        if (Input.GetMouseButtonDown(0))
        {
            Vector2 mousePos = cam.ScreenToWorldPoint(Input.mousePosition);


            //Triggering pause to pause function if
            //the object is clicked
            if(clickCollider.OverlapPoint(mousePos))
            {
                Pause();

                //Firebase testing
                LogEventTest();
            }

                


        }


	}


    public void Pause()
    {
        // Each call flips the state, so two calls cancel each other out.
        paused = !paused;

        if(paused)
        {
            Time.timeScale = 0;
            AudioListener.pause = true;
            // Disabling the item controllers stops their Update from reading clicks, so items
            // cannot be launched while time is frozen.
            GetItemControllers();
            sr.sprite = play;
        }
        

        else if(!paused)
        {
            Time.timeScale = 1;
            AudioListener.pause = false;
            GetItemControllers();
            sr.sprite = pause;
        }
    }

    private void LogEventTest()
    {
        FirebaseAnalytics.LogEvent("pause_clicked");
    }



    private void GetItemControllers()
    {
        // The controllers are looked up again on each toggle, so items spawned since the last
        // toggle are included.
        ics = FindObjectsOfType<ItemController>();

        if (paused)
        {
            foreach (ItemController ic in ics)
            {
                ic.enabled = false;
            }
        }
        
        if(!paused)
        {
            foreach (ItemController ic in ics)
            {
                ic.enabled = true;
            }
        }
        
    }




}
