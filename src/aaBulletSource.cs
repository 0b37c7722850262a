/*
 * Turns toward a target with random jitter each frame. It fires bulletPrefab along that heading
 * whenever the target is within maxRange and at least bulletFrequency seconds have passed since
 * the last shot.
 */
using UnityEngine;

public class aaBulletSource : MonoBehaviour 
{
    public GameObject target;
    public GameObject bulletPrefab;
    public float bulletVelocity;
    public float bulletFrequency;
    public float accuracy;
    public float maxRange;
    public float accuracyImprovementModifier = 0.5f;
    private float timeOfLastFiring;
    private float currentAccuracy;

	// Use this for initialization
	void Start () 
    {
        timeOfLastFiring = Time.time;
        currentAccuracy = accuracy;
	}
	
	// Update is called once per frame
	void Update () 
    {
        
        // Each axis gets an offset of up to currentAccuracy units, so smaller values aim tighter.
        float x = Random.Range(-currentAccuracy, currentAccuracy);
        float y = Random.Range(-currentAccuracy, currentAccuracy);
        float z = Random.Range(-currentAccuracy, currentAccuracy);
        gameObject.transform.LookAt(target.transform.position + new Vector3(x, y, z));
        if (Vector3.Distance(transform.position, target.transform.position) < maxRange && Time.time > (timeOfLastFiring + bulletFrequency))
        {
            GameObject missile;
            missile = (GameObject)Instantiate(bulletPrefab, transform.position, gameObject.transform.rotation);
            timeOfLastFiring = Time.time;
            // Jitter shrinks per shot, e.g. accuracy 8 with modifier 0.5 gives 8, 4, 2. The target
            // leaving range resets it to accuracy.
            currentAccuracy = currentAccuracy * accuracyImprovementModifier;
        }
        else if (Vector3.Distance(transform.position, target.transform.position) >= maxRange)
        {
            // Out of range, the aim jitter returns to its starting spread for the next approach.
            currentAccuracy = accuracy;
        }
	}
}
