using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws the score saved under "HighScore" + highScoreInt as digit sprites, e.g. highScoreInt 1
/// reads "HighScore1".
/// </summary>
public class HighScoreValue : MonoBehaviour
{
    public int highScoreInt;
    public GameObject[] numberSprites;
    public Transform[] posObjects;

    private GameObject newNumber;

    private int highScore;

    private int scoreLength;
    private int leftPos;

    // Start is called before the first frame update
    void Start()
    {
        highScore = PlayerPrefs.GetInt("HighScore" + highScoreInt, 0);
        FindScoreLength();
        leftPos = posObjects.Length - scoreLength + 1;
        GetHighScoreInts();
    }

    // Update is called once per frame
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




        int num = highScore;
        while (num > 0)
        {

            //take the last int off the selected integer -> take the 0 first
            int div = num % 10;
            // Digits are placed right to left: for 9461 (scoreLength 4) the 1 goes on posObjects[3]
            // and the 9 on posObjects[0]. A score of 0 draws nothing.
            newNumber = Instantiate(numberSprites[div], posObjects[scoreLength - count].position, Quaternion.identity);

            newNumber.transform.parent = gameObject.transform;
            newNumber.transform.localScale = new Vector3(1, 1, 1);

            num = num / 10; //remove that number from the integer to go down 946, then 94, then 9
            count++;

            //this count variable can then be used on the next symbol down 
        }
        if (num <= 0)
        {
            num = highScore;
        }
    }

    private void FindScoreLength()
    {
            int divisor = 10;
            int digitCount;

            int num = PlayerPrefs.GetInt("HighScore" + highScoreInt);
            // Counts decimal digits, e.g. 9461 gives 4; for 0 or a missing key scoreLength stays
            // 0.
            for (digitCount = 1; num > 0; digitCount++)
            {
                num = num / divisor;
                scoreLength = digitCount;
            }
    }
}
