/*
 * Makes a menu rat react to left clicks by converting the cursor to world space, testing it
 * against two child circle colliders and firing one animator trigger. Start caches everything
 * Update reads.
 */
using UnityEngine;

public class MenuRatty : MonoBehaviour
{
    Animator anim;
    CircleCollider2D ratCollider;
    CircleCollider2D ratFaceCollider;
    Camera cam;
    GameObject ratTrigger;
    GameObject ratFaceTrigger;
    float speed = 10f;

    // Start is called before the first frame update
    void Start()
    {
        anim = this.gameObject.GetComponent<Animator>();
        cam = FindObjectOfType<Camera>();
        // Relies on child order: the fourth and fifth children must carry CircleCollider2D
        // components.
        ratCollider = this.transform.GetChild(3).GetComponent<CircleCollider2D>();
        ratFaceCollider = this.transform.GetChild(4).GetComponent<CircleCollider2D>();

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 mousePosv3 = cam.ScreenToWorldPoint(Input.mousePosition);
            Vector2 mousePos = new Vector2(mousePosv3.x, mousePosv3.y);
            Debug.Log(mousePos);
            // The body collider is tested first, so a click inside both circles fires only
            // RatJump.
            if (ratCollider.OverlapPoint(mousePos))
            {
                Debug.Log("overlapped in circle");
                anim.SetTrigger("RatJump");
            }
            else if (ratFaceCollider.OverlapPoint(mousePosv3))
            {
                anim.SetTrigger("RatStiff");
            }
        }
    }

}
