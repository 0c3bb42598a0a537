using UnityEngine;
using Firebase.Analytics;

/// <summary>
/// Rat tap handler: plays the angry animation and sound and logs a "rat_clicked" analytics event.
/// </summary>
public class MainRatty : MonoBehaviour {


    public GameObject soundPlayer;
    public AudioClip clip;

    //Animator rat will be using
    Animator anim;

    //Ratcollider collider
    private Collider2D ratCollider;

    //Camera
    Camera cam;

    //GameObject to check if trigger exists
    GameObject ratTrigger;

    AudioSource audioSource;

    /// <summary>
    /// Firebase log test
    /// </summary>
    long score;
    long wave;
   


    // Use this for initialization
    void Start () {

        //Finding Rat animator component
        anim = gameObject.GetComponent<Animator>();

        //Finding camera
        cam = FindObjectOfType<Camera>();

        //Getting the rats collider
        ratCollider = gameObject.GetComponent<Collider2D>();

        //Getting AudioSource
        audioSource = soundPlayer.GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update ()
    {

        if (Input.GetMouseButtonDown(0))
        {
            Vector3 mousePosv3 = cam.ScreenToWorldPoint(Input.mousePosition);
            Vector2 mousePos = new Vector2(mousePosv3.x, mousePosv3.y);

            if (ratCollider.OverlapPoint(mousePos))
            {
                // Score and wave number are taken when the rat is tapped and sent as event
                // parameters.
                score = LevelManager.gameScore;
                wave = WaveSpawner.waveNumber;

                Debug.Log("overlapped in circle");

                anim.SetTrigger("RatAngry");

                //Setting the audio clip
                audioSource.clip = clip;
                audioSource.Play();


                //log score test
                Parameter[] parameter = {
                        new Parameter("score", score),
                        new Parameter("wave_number", wave)
                    };
                

                //Logging tracker
                FirebaseAnalytics.LogEvent("rat_clicked", parameter);

            }

        }
	}
}
