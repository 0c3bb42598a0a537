using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase.Analytics;



/// <summary>
/// Holds score, lives (hitCount), game-over handling and the stored top-five high scores.
/// </summary>
public class LevelManager : MonoBehaviour
{

    public int[] highScores = new int[5];
    private string highScoreKey;
    public static int gameScore;
    public int highScore;
    public static int hitCount;

    public Text highScoreText;
    public Text scoreText;

    private string endScoreKey = "EndScore";

    public bool isGameOver;

    public GameObject ns;
    public GameObject ws;

    public GameObject scoreValueObject;

    private GameObject paperBall;

    ItemFactory itemFactory;

    //Global timer
    private float timer;

    public GameObject soundPlayer;
    public AudioClip clip;
    AudioSource sound;

    public GameObject musicPlayer;

    /// <summary>
    /// Scoring properties
    /// </summary>
    private int scoreDivisor = 50000;

    /// <summary>
    /// Conveyor belt speed increase variables
    /// </summary>
    ConveyorBelt conveyorBelt;
    private int conveyorSpeedIncrement = 1;
    private float acceleration = 0.08f;

    //scored bool to check if the score has already been
    //incremented
    public static bool scored;

    MenuManager menuManager;

    //gameobject to find the rat
    private GameObject ratObject;

    private Animator ratAnim;

    public GameObject pauseButton;



    // Use this for initialization
    void Start ()
    {
        if (soundPlayer)
        {
            sound = soundPlayer.GetComponent<AudioSource>();
        }


        scored = false;
        ItemController.firstClick = false;
        isGameOver = false;
        gameScore = 0;
        // Set to 3-5 seconds here and not read anywhere in this class.
        timer = UnityEngine.Random.Range(3f, 5f);
        itemFactory = FindObjectOfType<ItemFactory>();
        menuManager = FindObjectOfType<MenuManager>();

        hitCount = 0;


        // Reads the top entry of the stored table, "HighScore1".
        highScore = PlayerPrefs.GetInt("HighScore1", 0);

        //getting a reference to the Conveyor Belt class
        conveyorBelt = FindObjectOfType<ConveyorBelt>();


        //getting the reference to the rat object
        ratObject = GameObject.Find("Rat");


        //if statement to get the reference to the prefabs animator
        if (ratObject)
        {
            ratAnim = ratObject.GetComponent<Animator>();
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        SpeedUp();

        /// New way of exiting the game on menu
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            //if pause object in the scene it is deactiveated
            if (pauseButton)
            {
                //accessing the pauseScript
                PauseScript PS = pauseButton.GetComponent<PauseScript>();

                //if the game is paused, it is then unpaused
                if (PS.paused)
                {
                    PS.Pause();
                }

                    pauseButton.SetActive(false);
            }

            SceneManager.LoadScene("Start");
        }

    }

    public void ChangeScore(int itemScore)
    {

        // Set on every call, including calls after the third hit, which add no score.
        scored = true;

        //If the hitCount is less than three update the gameScore
        if (hitCount < 3)
        {
            gameScore = gameScore + itemScore;

            //Wrapping method to remove negative values from the score
            if (gameScore <= 0)
            {
                gameScore = 0;
            }
        }
        
    }

    /// <summary>
    /// Does nothing until hitCount reaches 3, and nothing once the game is over (NotificationSpawner
    /// sets isGameOver), so later mistakes do not enter the score in the table again.
    /// </summary>
    public void GwBinDeath()
    {
        if(hitCount >= 3 && !isGameOver)
        {
            if (musicPlayer)
            {
                musicPlayer.SetActive(false);
            }
             

            AudioSource sound = GetComponent<AudioSource>();
            sound.Play();

            scoreValueObject.SetActive(false);

            if(gameScore > 0)
            {
                // "EndScore" holds the final score for the game-over scene, never below 0.
                PlayerPrefs.SetInt(endScoreKey, gameScore);
            }
            else PlayerPrefs.SetInt(endScoreKey, 0);


            // ratAnim is null if no "Rat" object was found, and this line then throws.
            ratAnim.SetTrigger("RatSad");

            //Game is over
            NotificationSpawner notifSpawner = FindObjectOfType<NotificationSpawner>();
            // Starts the 3-second delay before the GameOver scene loads.
            GameOver();

            //Sprawning game over screen
            if (notifSpawner)
            {
                notifSpawner.SpawnNotification(6);
            }
           

            //Deativating all notifications
            DisableNotifications();

            //Acquiring the in game score for high score testing
            int inGameScore = gameScore;

            //----------High score testing----------
            //Using a For loop to go through the high scores array
            //to see if the current in game scores on the list


            //Crucial for incrementing the highscore keys
            //during the for loop
            for (int i = 0; i < highScores.Length; i++)
            {
                
                highScoreKey = "HighScore" + (i + 1);
                highScore = PlayerPrefs.GetInt(highScoreKey, 0);

                if (inGameScore > highScore)
                {

                    //Scores getting stored in a temp variable
                    int temp = highScore;

                    PlayerPrefs.SetInt(highScoreKey, inGameScore);

                    inGameScore = temp;
                }



                }
            }

        }

    public void SpeedUp()
    {
        // Scales with the frame time, so called once a frame it adds 0.08 speed per second; the
        // cap is 30.
        conveyorBelt.conveyorSpeed = conveyorBelt.conveyorSpeed + (Time.deltaTime * acceleration);
        
        //speed cap
        if(conveyorBelt.conveyorSpeed >= 30)
        {
            conveyorBelt.conveyorSpeed = 30;
        }
    }

    public void GameOver()
    {
        StartCoroutine("Wait");
        
    }

    IEnumerator Wait()
    {
        //Wait for 3
        //Game must wait for paper ball fiasco to finish
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene("GameOver");

    }

    private void DisableNotifications()
    {
        Destroy(ns);
        Destroy(ws);
    }

    private void DisableAudio()
    {
        
        soundPlayer.SetActive(false);
    }

  

    
}
