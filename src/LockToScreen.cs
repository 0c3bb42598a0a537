/*
 * Pins an object to chosen screen edges every frame, so it keeps its place when the screen size or
 * the camera changes.
 */
using UnityEngine;

public class LockToScreen : MonoBehaviour {

    public enum ScreenLockHor {NONE, LEFT, RIGHT};
    public enum ScreenLockVer {NONE, TOP, BOTTOM};

    public Camera cam;
    public ScreenLockHor horizontalLock;
    public ScreenLockVer verticalLock;
    public float horizontalOffset;
    public float verticalOffset;

    // Use this for initialization
    void Start () {

        if (cam == null)
        {
            cam = Camera.main;
        }
	}
	
	// Update is called once per frame
	void Update () {

        if (!cam)
        {
            Debug.LogError("No camera");
            return;
        }

        Vector3 newPos = transform.position;

        // These are the world positions of the screen's top-right and bottom-left corners. Offsets
        // are measured inward from them, so RIGHT with horizontalOffset 1 and a right edge at x 8
        // gives x 7.
        Vector3 camCorner = cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));
        Vector3 camCornerB = cam.ScreenToWorldPoint(new Vector3(0, 0));

        // NONE on an axis leaves that coordinate where it was, and z is always kept.
        if (horizontalLock == ScreenLockHor.LEFT)
        {
            newPos.x = camCornerB.x + horizontalOffset;
        }

        else if (horizontalLock == ScreenLockHor.RIGHT)
        {
            newPos.x = camCorner.x - horizontalOffset;
        }

        if (verticalLock == ScreenLockVer.TOP)
        {
            newPos.y = camCorner.y - verticalOffset;
        }

        else if (verticalLock == ScreenLockVer.BOTTOM)
        {
            newPos.y = camCornerB.y + verticalOffset;
        }

        transform.position = new Vector3(newPos.x, newPos.y, transform.position.z);

        
    }
}
