/*
 * Moves a bird rightward at sparrowSpeed units per second and removes it once it passes 100 pixels
 * beyond the right screen edge. A left click inside its circle collider plays the bird sound
 * through BirdSpawn. The click also spawns a feather particle effect tinted featherColor, which is
 * destroyed after one second.
 */
using UnityEngine;

public class BirdMover : MonoBehaviour {

    public float sparrowSpeed;
    private Camera cam;
    CircleCollider2D clickCollider;
    float padding = 100f;
    BirdSpawn birdSpawn;
    public Color featherColor;
    public GameObject feathers;

    // Use this for initialization
    void Start () {
        cam = FindObjectOfType<Camera>();
        clickCollider = GetComponentInChildren<CircleCollider2D>();
        birdSpawn = FindObjectOfType<BirdSpawn>();
    }
	
	// Update is called once per frame
	void Update () {

        // Taken before this frame's move, so the off-screen test below uses last frame's position.
        Vector3 screenPosition = cam.WorldToScreenPoint( gameObject.transform.position);

        gameObject.transform.position = gameObject.transform.position + Vector3.right * sparrowSpeed * Time.deltaTime;

        if(Input.GetMouseButtonDown(0))
        {
            // The Vector3 world point is narrowed to Vector2, dropping z, which is what
            // OverlapPoint needs.
            Vector2 mouseClickPoint =  cam.ScreenToWorldPoint(Input.mousePosition);
            if (clickCollider.OverlapPoint(mouseClickPoint))
            {
                 Debug.Log("bird clicked");
                birdSpawn.PlayBirdSounds();
                GameObject featherParticle = Instantiate(feathers, gameObject.transform.position, Quaternion.identity);
                featherParticle.transform.parent = gameObject.transform;
                ParticleSystem ribbonEffect = featherParticle.GetComponent<ParticleSystem>();
                // The main module is a struct, but setting startColor through this copy still
                // changes the particle system it came from.
                var ribbonColor = ribbonEffect.main;
                ribbonColor.startColor = featherColor;

                Destroy(featherParticle, 1f);          
            }            
        }
        
        if (screenPosition.x > Screen.width + padding)
        {
            Destroy(gameObject);

        }

    }
  
}
