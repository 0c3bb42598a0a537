using UnityEngine;

public class TruckCollider : MonoBehaviour {

    

	// Use this for initialization
	void Start () {
		
	}

    /// <summary>
    /// Anything that hits the truck is parented to it and rides along; it must carry an
    /// ItemController, or this throws.
    /// </summary>
    public void OnCollisionEnter2D(Collision2D col)
    {
        col.transform.parent = gameObject.transform;

        //Getting the ItemController and deactivating it
        ItemController itemController = col.gameObject.GetComponent<ItemController>();
        itemController.enabled = false;

    }

}
