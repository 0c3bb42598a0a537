/*
 * Editor-only marker that draws a wire box sized by the parent's scale.
 */
using UnityEngine;

public class position : MonoBehaviour {


    private void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(transform.position, transform.parent.localScale);
    }

}
