using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws the final score as digit sprites and shows newRecordGraphic when the score equals or beats
/// the stored best.
/// </summary>
public class EndGameScore : MonoBehaviour
{
    public GameObject[] numberSprites;
    public Transform[] posObjects;

    public GameObject newRecordGraphic;

    private GameObject newNumber;

    private int endScore;
    private int currentHighScore;

    private int scoreLength;
    private int leftPos;
    private float xOffset = 0.5f;
    private float transformX = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so with neither key saved, 0 >= 0 shows
        // the record graphic.
        endScore = PlayerPrefs.GetInt("EndScore");
        currentHighScore = PlayerPrefs.GetInt("HighScore1");
        FindScoreLength();
        leftPos = posObjects.Length - scoreLength + 1;
        GetHighScoreInts();
        // Shifts left by xOffset for each digit past the first: 4 digits give 0.5 - 3 * 0.5 = -1.
        OffsetTransformX();

        transform.position = new Vector3(transformX, transform.position.y, transform.position.z);

        // check user score against high score 
        if (endScore >= currentHighScore)
        {
            Instantiate(newRecordGraphic, transform.Find("graphicPos").position, Quaternion.identity);

        }

    }

    void Update()
    {

    }

    public void GetHighScoreInts()
    {
        //If we have an integer of 9461 we need to display that on screen
        //Get all integers in this integer e.g. 9+4+6+1 and put them into an array
        //Then add as many positions as we need, in this instance its 4 

        int count = 1;


        //Get the current integer that we need to display -> 94600




        int num = endScore;
        while (num > 0)
        {

            //take the last int off the selected integer -> take the 0 first
            int div = num % 10;
            // Digits are placed right to left: for 9461 (scoreLength 4) the 1 lands on
            // posObjects[3] and the 9 on posObjects[0]. A score of 0 draws no digits.
            newNumber = Instantiate(numberSprites[div], posObjects[scoreLength - count].position, Quaternion.identity);

            newNumber.transform.parent = gameObject.transform;
            newNumber.transform.localScale = new Vector3(1, 1, 1);

            num = num / 10; //remove that number from the integer to go down 946, then 94, then 9
            count++;

            //this count variable can then be used on the next symbol down 
        }
        if (num <= 0)
        {
            num = endScore;
        }
    }

    // get score length
    private void FindScoreLength()
    {
        int divisor = 10;
        int digitCount;

        int num = endScore;
        // Counts decimal digits, e.g. 9461 gives 4. For 0 the loop never runs and scoreLength
        // stays 0.
        for (digitCount = 1; num > 0; digitCount++)
        {
            num = num / divisor;
            scoreLength = digitCount;
        }
    }

    // remove offset for further character string length
    private void OffsetTransformX()
    {
        for (int i = 1; i < scoreLength; i++)
        {
            transformX -= xOffset;
        }
    }


}
