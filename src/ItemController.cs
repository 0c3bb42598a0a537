using UnityEngine;

/// <summary>
/// Drag-and-fling controller for one item: press on the item to grab it, release far enough away to
/// launch it opposite to the drag.
/// </summary>
public class ItemController : MonoBehaviour {

    public enum ItemTypeEnum
    {
        recycling,
        generalWaste,
        powerUp,
        food
    }

    public enum PowerUpTypeEnum
    {
        none,
        life,
        bonus
    }

    enum State
    {
        idle,
        spring,
        fire
    }

    public ItemTypeEnum itemType;
    public PowerUpTypeEnum powerUpType;

    public GameObject smoke;
    public AudioClip clip;

    public bool userTouched;
    /// <summary>
    /// Shared by every item, so only one item can hold the pointer between press and release.
    /// </summary>
    public static bool clickCapture;
    /// <summary>
    /// Set back to false once a game, in LevelManager's Start; a new item leaves it as it is.
    /// </summary>
    public static bool firstClick;

    State state;
    Vector2 userClickedPosition;

    CircleCollider2D clickCollider;
    Camera cam;

    private GameObject recyclingBinGlowObject;
    private Animator itemAnim;
    private Animator binGlowAnim;
    private Animator gwBinAnim;

    private GameObject generalWasteBinGlowObject;


    /// <summary>
    /// Distance that mouse must drag before
    /// object will be shot
    /// </summary>
    public float minSpringDistance = 0.01f;

    /// <summary>
    /// Amount of force to apply when object is fired
    /// </summary>
    public float springPower = 0.1f;

    /// <summary>
    /// Ints to control sprite layer ordering in the hierarchy
    /// </summary>
    int bagLayerInt = -5;
    int glowLayerInt = -6;
    int parricleSystemLayer = -7;

    public GameObject GeneralWasteBinGlowObject
    {
        get { return generalWasteBinGlowObject; }
        set { generalWasteBinGlowObject = value; }
    }


    // Use this for initialization
    void Start () {
        //setting userTouched to false
        userTouched = false;

        //getting reference to the game objects collider
        clickCollider = GetComponentInChildren<CircleCollider2D>();

        //finding the camera in the scene
        cam = FindObjectOfType<Camera>();

        //Game starts off in idle mode
        state = State.idle;

        //Getting reference to the recycling bin glow prefab
        recyclingBinGlowObject = GameObject.Find("binGlowDmrv2");

        //if statement to get the reference to the prefabs animator
        if (recyclingBinGlowObject)
        {
            binGlowAnim = recyclingBinGlowObject.GetComponent<Animator>();

        }


        //Getting refernce to the general waste bin glow prefab
        GeneralWasteBinGlowObject = GameObject.Find("binGlowGwV2");

        //if statement to get the reference to the prefabs animator
        if (GeneralWasteBinGlowObject)
        {
            gwBinAnim = GeneralWasteBinGlowObject.GetComponent<Animator>();
        }


        //getting this objects itemAnim
        itemAnim = gameObject.GetComponent<Animator>();

    }

    /// <summary>
    /// //////////////////////////////////////////
    /// OTHER USER INPUTS FOR CONTROLS
    /// //////////////////////////////////////////
    /// </summary>

    bool UserClickedPc(bool downTest)
    {
        // With downTest true this reacts only to a press on this item; with it false it reacts to
        // any release.
        bool result = false;

        //Using (downTest) to figure out if 
        //its the first or second click
        if ((Input.GetMouseButtonDown(0) && downTest) ||
        (Input.GetMouseButtonUp(0) && !downTest))
        {
            //Getting the mouse position
            Vector2 pos = cam.ScreenToWorldPoint(Input.mousePosition);


            // The clickCapture check stops a second item from taking a press while another item is
            // being held.
            if (clickCollider.OverlapPoint(pos) && !clickCapture)
            {
                result = true;
                userClickedPosition = pos;
                userTouched = true;

                clickCapture = true;
                firstClick = true;
            }

            // Any release returns true and frees the shared capture, even when it happens away
            // from the item.
            if (Input.GetMouseButtonUp(0))
            {
                result = true;
                clickCapture = false;
            }

        }

        return result;

    }


    /// <summary>
    /// bool to test if the distance between the
    /// mouse location and initial object mouse position
    /// is enough to shoot the object
    /// </summary>
    /// <returns></returns>
    bool SpringReady()
    {
        // Measured in world units, from where the item was pressed to where the pointer is now.
        float distance = Vector2.Distance(userClickedPosition, cam.ScreenToWorldPoint(Input.mousePosition));

        return distance > minSpringDistance;

    }

    // Update is called once per frame
    void Update () {
        ///Using switch for clarity
        ///


        /// ////////////////////
        /// /IDLE MODE
        /// ////////////////////
        switch (state)
        {
            case State.idle:

                //Checking for first click
                if (UserClickedPc(true) == true)
                {
                    // The idle branch moves to spring only after a press on the item itself.
                    state = State.spring;

                    itemAnim.SetTrigger("Clicked");

                    //Instantiating a smoke animation clip
                    GameObject smokeGO = Instantiate(smoke, transform.position, 
                        Quaternion.identity);

                    //Smoke located under the item in the hierarchy
                    smokeGO.transform.parent = gameObject.transform;
                    // The smoke is parented to the item, so destroying the item before 5 seconds
                    // removes the smoke too.
                    Destroy(smokeGO, 5);
                    
                }
                
                break;

            /// ////////////////////
            /// /SPRING MODE
            /// ////////////////////
            case State.spring:

                //Checking for second click
                if (UserClickedPc(false) == true)
                {
                    //Checks if the distancee is far enough away to fire item
                    if (SpringReady() == true)
                    {
                        // The fire state is set here but overwritten with idle further down before
                        // the frame ends, so the fire branch is never reached after a launch.
                        state = State.fire;

                        ForceMode2D mode = ForceMode2D.Force;

                        //Getting the mouse position
                        Vector3 pointer = cam.ScreenToWorldPoint(Input.mousePosition);

                        //applying the forece
                        GetComponent<Rigidbody2D>().AddForce(
                            (userClickedPosition - new Vector2(pointer.x, pointer.y)) * 
                            springPower, mode);

                        if(powerUpType == PowerUpTypeEnum.bonus)
                        {
                            //Ints for setting the bag prefabs sprite in the hierarchy.
                            //This will bring the top of the bin in front of the conveyer belt
                            bagLayerInt = -5;
                            glowLayerInt = -6;
                        }
                        // Back to idle, so the same item can be grabbed and flung again.
                        state = State.idle;
                    }

                    else
                    {
                        // A release within minSpringDistance returns the item to idle with no
                        // force applied.
                        state = State.idle;
                    }
                    
                }
                break;

            /// ////////////////////
            /// /FIRE MODE
            /// ////////////////////
            case State.fire:

                break;

                

            default:


                break;


        }
    }


    /// <summary>
    /// This hhould remove the click capture on
    /// stopping the game before clicks are
    /// complete
    /// </summary>
    private void OnDestroy()
    {
        // Clears the shared capture flag, so an item destroyed while held does not block input for
        // the other items.
        clickCapture = false;
    }


    /// <summary>
    /// Setting the sprite layer order. This allows for correct spawning
    /// if the prefab is a power up or not
    /// </summary>
    public void SetSortingOrder()
    {
        // Particles, when present, are drawn behind the glow, and the glow behind the bag: -7, -6,
        // -5.
        ParticleSystemRenderer particleSort = gameObject.GetComponentInChildren<ParticleSystemRenderer>();
        
        //if statement to check if the prefab has a particle system
        if (particleSort)
        {
            particleSort.sortingOrder = parricleSystemLayer;
        }

        SpriteRenderer[] sortOrder = GetComponentsInChildren<SpriteRenderer>();


        //Setting the sprite layer for the bag and glow sprites
        sortOrder[0].sortingOrder = bagLayerInt;
        sortOrder[1].sortingOrder = glowLayerInt;
    }

    private void SetBagCollisionLayer()
    {
        if(powerUpType == PowerUpTypeEnum.bonus)
        {
            gameObject.layer = 8;
        }
    }

   
}
