using UnityEngine;
using UnityEngine.UI;

public class GetHighScore : MonoBehaviour
{
    public Text highScore;
    // Start is called before the first frame update
    void Start()
    {
        // Reads "HighScore1", the best score in the table that LevelManager keeps; 0 until a
        // game has ended.
        highScore.text = PlayerPrefs.GetInt("HighScore1", 0).ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
