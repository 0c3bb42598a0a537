using UnityEngine;

/// <summary>
/// Shows the score as digit sprites, rebuilding them when LevelManager.gameScore changes.
/// </summary>
public class scoreValue : MonoBehaviour {

    //Array for containing number sprite prefabs
    public GameObject[] numberSprites;
    public Transform[] posObjects;

    private enum States { idle, destroy, newScore }


    //Game scoring ints
    int newGameScore;
    int currentGameScore;

    //Instance of a digit prefab
    GameObject newNumber;

    //int to hold length of the score
    int scoreLength;

    //Array to hold intantiated clones
    GameObject[] numberClones;

    //The shooting states
    States state;

    int numberOfChildren;





    // Use this for initialization
    void Start () {

        //Setting the current game score
        newGameScore = LevelManager.gameScore;
        currentGameScore = LevelManager.gameScore;

        //Getting length of game score string
        FindScoreLength();

        GetScoreInts();
    }
	
	// Update is called once per frame
	void Update () {

        switch (state)
        {

            //idle
            case States.idle:

                if (ScoreChanged(true))
                {
                    
                    FindScoreLength();

                    // A change takes idle, then destroy, then newScore over three frames, one step
                    // each.
                    state = States.destroy;
                }
                    
                break;



            //destroy
            case States.destroy:

                currentGameScore = LevelManager.gameScore;

                FindNumberOfChildren();

                // Old digits are cleared only when there are more than 9 children, so below that
                // new digits are laid over the old ones.
                if (numberOfChildren > 9)
                {
                    DestroyNumbers();
                    state = States.newScore;
                }

                else
                {
                    state = States.newScore;
                }

                    break;


            //New score
            case States.newScore:

                GetScoreInts();


                state = States.idle;

                break;
            

        }
		
		
	}



    /// <summary>
    /// Works from the lowest digit up; e.g. 305 puts 5 at slot 3, 0 at slot 2 and 3 at slot 1. A
    /// score of 0 draws nothing.
    /// </summary>
    void GetScoreInts()
    {
        //int vairable to store the digit position lh to rh in the string
        int digitPos = 0;

        //Setting the current game score
        newGameScore = LevelManager.gameScore;



        //Extracting each number from the string
        while (newGameScore > 0)
        {
            //making sure to get the last digit in the score
            int lastDigit = (newGameScore % 10);

            newNumber = Instantiate(numberSprites[lastDigit],
            posObjects[scoreLength - digitPos].position, Quaternion.identity);
            newNumber.transform.parent = gameObject.transform;

           

            //This is the mechanism for looping through the numbers
            newGameScore = newGameScore / 10;

            //making sure to itterate to thw next number
            digitPos++;
            
            



        }
    }

    bool ScoreChanged(bool result)
    {
        result = false;

        //testing if score has increased
        if (currentGameScore != LevelManager.gameScore)
        {
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Counts digits, e.g. 305 gives 3. For 0 it keeps the previous value.
    /// </summary>
    void FindScoreLength()
    {
        int divisor = 10;
        int cutter = LevelManager.gameScore;

        int i;

        //getting the length of the score string
        for (i = 1; cutter > 0; i++)
        {
            cutter = cutter / divisor;
            scoreLength = i;
        }
    }


    void DestroyNumbers()
    {
        //Loop for looping through the digits
        //this loop will destroy earlier score clones as the
        //score increments
        foreach (Transform child in transform)
        {


            // Only children tagged "numbers" are removed.
            if (child.gameObject.tag == "numbers")
            {

                Destroy(child.gameObject);

            }



        }
    }

    void FindNumberOfChildren()
    {
        //setting int to zero
        numberOfChildren = 0;

        //Loop for looping through the digits
        foreach (Transform child in transform)
        {
            numberOfChildren++;
        }
    }

    public bool NumbersDestroyed(bool result)
    {
        result = false;
        //Checking the size of the number array
        int numberOfNumbers = numberClones.Length;

        if (numberOfNumbers == 0)
        {
            result = true;

        }

        return result;
    }
}
