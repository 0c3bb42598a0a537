using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Restores one heart per GainOneLife call: hitCount 1 brings back the third heart at child 0, and
/// hitCount 2 brings back the second at child 1.
/// </summary>
public class GainLife : MonoBehaviour
{
    public GameObject lifeSprite3;
    public GameObject lifeSprite2;
    public GameObject oneUp;
    private GameObject newOneUp;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    // when life is gained
    // spawn graphic at hit=1 -> decrement hit=2 
    public void GainOneLife()
    {

        // if hit counter is 1, then spawn third heart
        if (LevelManager.hitCount == 1)
        {
            Debug.Log("creating new life");
            Instantiate(lifeSprite3, gameObject.transform.GetChild(0).position, Quaternion.identity);
            LevelManager.hitCount--;

            newOneUp = Instantiate(oneUp, gameObject.transform.position, Quaternion.identity);
            Destroy(newOneUp, 1f);
            Debug.Log("first life created");
        }

        // if hit counter is 2, then spawn second heart
        if (LevelManager.hitCount == 2)
        {
            // This check must stay after the first one, so a count that just dropped from 1 to 0
            // skips it; in the other order, a count of 2 would regain two lives.
            Instantiate(lifeSprite2, gameObject.transform.GetChild(1).position, Quaternion.identity);
            LevelManager.hitCount--;

            newOneUp = Instantiate(oneUp, gameObject.transform.position, Quaternion.identity);
            Destroy(newOneUp, 1f);
            Debug.Log("second life created");
        }
    }
}
