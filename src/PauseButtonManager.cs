/*
 * Makes the pause button's pressed sprite match PauseScript's paused flag whenever SetSprite is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseButtonManager : MonoBehaviour {

    PauseScript pauseScript;
    public Sprite pauseSprite;
    public Sprite playSprite;

    Button button;


    // Use this for initialization
    void Start () {

        pauseScript = FindObjectOfType<PauseScript>();
        button = gameObject.GetComponent<Button>();

    }
	
	public void SetSprite () {

        if (button != null && pauseSprite != null && playSprite != null) {
            // SpriteState is a struct, so the edited copy must be assigned back to the button for
            // the change to take effect.
            SpriteState states = button.spriteState;

            if (pauseScript.paused)
            {
                states.pressedSprite = playSprite;
            }

            else if (!pauseScript.paused)
            {
                states.pressedSprite = pauseSprite;
            }


            button.spriteState = states;
        }
	}
}
