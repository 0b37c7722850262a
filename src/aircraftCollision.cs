/*
 * Destroys the aircraft when it hits a Targets-layer object, a tree-layer object or Terrain-tagged
 * ground. It leaves an explosion and its sound, and tells the camera the game ended in a crash.
 */
using UnityEngine;

public class aircraftCollision : MonoBehaviour {

    public GameObject explosion;
    public Camera cam;
    private GUITexture gunsight;
    public GameObject explosionSoundGenerator;
    public GameObject smokeGen;

	// Use this for initialization
	void Start()
    {
	}

	// Update is called once per frame
	void Update()
    {}

    void OnCollisionEnter(Collision collide)
    {
        Debug.Log("Collision with: " + collide.gameObject.layer);
        if (collide.gameObject.layer == LayerMask.NameToLayer("Targets") || collide.gameObject.tag == "Terrain" || collide.gameObject.layer == LayerMask.NameToLayer("tree"))
            ExplodeAircraft();
     }

    public void ExplodeAircraft()
    {
        // Detaching the camera keeps it alive after the aircraft is destroyed, so it can still
        // receive endGameCrashed.
        cam.transform.parent = null;
        GameObject gunsight = GameObject.Find("gunsight");
        gunsight.transform.guiTexture.enabled = false;

        Instantiate(explosion, transform.position, transform.rotation);
        Instantiate(explosionSoundGenerator, transform.position, transform.rotation);
        cam.SendMessage("endGameCrashed", true);
        // Hides the samLaunched warning only if it exists in the scene.
        if (GameObject.Find("samLaunched") != null)
            GameObject.Find("samLaunched").guiTexture.enabled = false;
        Destroy(gameObject);
    }

    public void SmokeOn()
    {
        // Does nothing when no smoke generator is assigned.
        if (smokeGen != null)
        {

            smokeGen.particleEmitter.emit = true;
            smokeGen.particleEmitter.enabled = true;
        }
    }
}
