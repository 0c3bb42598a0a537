using UnityEngine;

public class ConveyorBeltTest : MonoBehaviour {

    public float conveyorSpeed = 5f;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Same item handling as ConveyorBelt, without the belt sound.
    /// </summary>
    void OnCollisionStay2D(Collision2D col)
    {

        ItemMoverScript item = col.gameObject.GetComponent<ItemMoverScript>();

        if (item != null)
        {

            item.enabled = true;
        }
    }

}
