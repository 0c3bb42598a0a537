using UnityEngine;

public class HighScorePosition : MonoBehaviour
{
    private Camera cam;

    public int xPadding = 300;
    public int ypadding = 300;


    // Start is called before the first frame update
    void Start()
    {
        cam = FindObjectOfType<Camera>();
        // Places the object xPadding pixels from the left edge and ypadding pixels below the top
        // edge of the screen.
        Vector3 screenPosition = cam.ScreenToWorldPoint(new Vector3(xPadding, cam.pixelHeight - ypadding, 0));
        transform.localPosition = screenPosition;
    }

    // Update is called once per frame
    void Update()
    {

    }

}
