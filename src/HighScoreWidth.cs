using UnityEngine;

public class HighScoreWidth : MonoBehaviour
{
    public float width = 10f;
    public float height = 5f;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Editor-only outline of the width by height area at this position; it has no effect on the
    /// running game.
    /// </summary>
    public void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(transform.position, new Vector3(width, height, 0));
    }
}
