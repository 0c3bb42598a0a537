using UnityEngine;

public class GameOverRatty : MonoBehaviour
{
    private Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        animator = gameObject.GetComponent<Animator>();
        // Needs an Animator on the same object; SuccessRat fires once when the object starts.
        animator.SetTrigger("SuccessRat");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
