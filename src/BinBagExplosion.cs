/*
 * Spawns the explosion prefab at this object's position, unrotated, and parents it here so it
 * moves with the bag.
 */
using UnityEngine;

public class BinBagExplosion : MonoBehaviour {

    public GameObject explosion;
    
	public void CreateExplosion() {
              
        GameObject collisionEffect = Instantiate(explosion, transform.position, Quaternion.identity);
        collisionEffect.transform.parent = gameObject.transform;

        Debug.Log("creating explosion");
    }
}
