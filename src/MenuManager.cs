/// <summary>
/// SCRIPT FOR CONTROLLING MENU NAVIGATION
/// </summary>
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Menu buttons: scene loading, outbound links and quit; on Escape the app quits.
/// </summary>
public class MenuManager : MonoBehaviour {

    //Variables//

    Animator anim;

    GameObject ratObject;

    AudioSource buttonSound;


    // Use this for initialization
    void Start ()
    {
        //Getting a reference to the rats animator
        ratObject = GameObject.Find("Rat");

        //if statement to get the reference to the prefabs animator
        if (ratObject)
        {
            anim = ratObject.GetComponent<Animator>();
        }

        //Getting reference to the menu sound
        buttonSound = gameObject.GetComponent<AudioSource>();
        
	}
	
	// Update is called once per frame
	void Update ()
    {
		if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
        
	}

    /*///////////////////////////////////////////
     * //            NAVIGATION METHODS
     * //  METHODS FOR MENU AND SCENE CONTROL
     * /////////////////////////////////////////
     */

    public void RatMenuJump()
    {
        // anim stays null when no "Rat" object is in the scene.
        anim.SetTrigger("RatJump");
    }

    //Load Levels
    public void LoadLevel(string name)
    {
        //If statement checks for the main game button (plays goofy noise)
        if(name == "Main") {
            // Whether the button sound is heard past the scene switch depends on this object
            // outliving the load, which nothing here ensures.
            buttonSound.Play();
            SceneManager.LoadScene(name);
        }
        else SceneManager.LoadScene(name);
    }

    //WEBSITE BUTTONS
    public void GoToDraviLioWebSite()
    {
        //go to the recycling services site
        Application.OpenURL("https://www.recycler.example/recycling-services-businesses");
    }

    public void GoToFmHomePage()
    {
        //go to the home page
        Application.OpenURL("https://www.recycler.example/");
    }

    /*//Social media website buttons
     * */
    public void FmTwitter()
    {
        //go to twitter
        Application.OpenURL("https://twitter.com/examplerecycler?lang=en");
    }

    public void FmFaceBook()
    {
        Application.OpenURL("https://www.facebook.com/ExampleRecycler/");
    }

    public void FmInsta()
    {
        Application.OpenURL("https://www.instagram.com/example_recycler/");
    }


    //NORMAL BUTTONS
    public void QuitGame()
    {
        Application.Quit();
    }

}
