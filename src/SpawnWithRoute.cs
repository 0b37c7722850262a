/*
 * Spawns one of three prefabs at this object's position at randomized intervals and hands each one
 * the navPoints route through AssignNavPoints.
 */
using UnityEngine;

public class SpawnWithRoute : MonoBehaviour {

    public GameObject spawnObject1;
    public float spawnObject1Probability = 0.4f;
    public GameObject spawnObject2;
    public float spawnObject2Probability = 0.7f;
    public GameObject spawnObject3;
    public float spawnObject3Probability = 1.0f;
    public Transform[] navPoints;

    public float spawnTimeFrequency;
    public float spawnTimeVariance;
    private float timeOfNextSpawn;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {


        // set time of next spawn after spawn moment
        if (timeOfNextSpawn < Time.timeSinceLevelLoad)
        {
            // timeOfNextSpawn starts at 0, so the first spawn happens on the first frame.
            Spawn();
        }
	}

    public void Spawn()
    {
        float tempRandom = Random.Range(0.0f, 1.0f);
        Debug.Log("random " + tempRandom);
        GameObject spawnedObject = null;
        // The probabilities are cumulative thresholds tested in order. The defaults 0.4, 0.7 and
        // 1.0 give 40%, 30% and 30%, and a roll at or above spawnObject3Probability spawns
        // nothing.
        if (tempRandom < spawnObject1Probability)
        {
            spawnedObject = (GameObject)Instantiate(spawnObject1, transform.position, transform.rotation);
            spawnedObject.SendMessage("AssignNavPoints", navPoints);
        }
        else if (tempRandom < spawnObject2Probability)
        {
            spawnedObject = (GameObject)Instantiate(spawnObject2, transform.position, transform.rotation);
            spawnedObject.SendMessage("AssignNavPoints", navPoints);
        }
        else if (tempRandom < spawnObject3Probability)
        {
            spawnedObject = (GameObject)Instantiate(spawnObject3, transform.position, transform.rotation);
            spawnedObject.SendMessage("AssignNavPoints", navPoints);

        }



        // The next time is set even when nothing spawned. A frequency of 5 and a variance of 2
        // give a gap of 3 to 7 seconds.
        timeOfNextSpawn = Time.timeSinceLevelLoad + spawnTimeFrequency + Random.Range(-spawnTimeVariance, spawnTimeVariance);
    }
}
