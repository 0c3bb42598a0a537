/*
 * Carries items rightward while their collider touches the object named Conveyor.
 */
using UnityEngine;

public class ItemMoverScript : MonoBehaviour {

    public static float speed;

    Collider2D col;
    Collider2D conCol;

    ItemController itemC;

    public float binBagSpeed = 2f;




	// Use this for initialization
	void Start () {
        itemC = GetComponent<ItemController>();
        GameObject con = GameObject.Find("Conveyor");

        if(con)
        conCol = con.GetComponent<Collider2D>();

        col = gameObject.GetComponent<Collider2D>();
	}
	
	// Update is called once per frame
	void Update () {

        // Ordinary items use the shared static speed, and bonus power-ups use their own
        // binBagSpeed. The step scales with Time.deltaTime, so a speed of 2 moves an item 2 units
        // per second.
        if(col.IsTouching(conCol) && itemC.powerUpType != ItemController.PowerUpTypeEnum.bonus)
        {
            transform.position += Vector3.right * Time.deltaTime * speed;
        }
        else if (col.IsTouching(conCol))
        {
            transform.position += Vector3.right * Time.deltaTime * binBagSpeed;
        }
        
	}
}
