using UnityEngine;
using UnityEngine.UI;

public class GetHighScore : MonoBehaviour
{
    public Text highScore;
    // Start is called before the first frame update
    void Start()
    {
        // Reads the "HighScore" key, not the numbered keys HighScoreValue uses; it shows 0 until
        // that key is saved.
        highScore.text = PlayerPrefs.GetInt("HighScore", 0).ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
