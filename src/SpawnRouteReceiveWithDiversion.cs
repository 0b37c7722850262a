/*
 * Moves a spawned unit along its copied waypoint route at roadSpeed until it reaches one random
 * waypoint, then turns it off the road toward soldier1 at offRoadSpeed. Scare puts it back on the
 * route one point further on. Finishing the route destroys the unit. Coming within 50 units of
 * soldier1 starts the paveLow fly-off and sends the failure event to the main camera.
 */
using UnityEngine;

public class SpawnRouteReceiveWithDiversion : MonoBehaviour {

    public Transform[] pathPoints;
    public float roadSpeed;
    public float offRoadSpeed;
    private bool routeAssigned;
    private float speed;
    private bool offTrack;
    private bool scaredOff;
    public GameObject targetPoint;
    public int currentIndex;

    private int deviationIndex;
	
	// Use this for initialization
	void Start () {
        currentIndex = 0;
        // Random.Range with ints excludes the maximum, so with 20 points the diversion waypoint is
        // 5 to 14. The route comes from AssignNavPoints, which is sent right after spawning and
        // before Start runs.
        deviationIndex = Random.Range(5, pathPoints.Length - 5);
        targetPoint = GameObject.Find("soldier1");
        decideNextStage();
	}
	
	// Update is called once per frame
	void Update () {

        if (routeAssigned)
        {
            if (Vector3.Distance(transform.position, pathPoints[currentIndex].position) < 1)
            {
                if (currentIndex < pathPoints.Length - 1)
                {
                    decideNextStage();
                }
                else
                    Destroy(gameObject);
            }

            float currentSpeed = speed * Time.deltaTime;

            // Check if deviated
            if (offTrack == false)
            {
                transform.LookAt(pathPoints[currentIndex].position);
                transform.position = Vector3.MoveTowards(transform.position, pathPoints[currentIndex].position, currentSpeed);
            }
            else
            {
                transform.LookAt(targetPoint.transform);
                transform.position = Vector3.MoveTowards(transform.position, targetPoint.transform.position, currentSpeed);
            }

        }

        checkForGameFinish();
	}

    public void checkForGameFinish()
    {
        if (Vector3.Distance(gameObject.transform.position, GameObject.Find("soldier1").transform.position) < 50)
        {
            speed -= 2 * Time.deltaTime;
            GameObject.Find("paveLow").SendMessage("CommenceFlyOff");
            GameObject.Find("Main Camera").SendMessage("endGameFailedEvent");
        }
    }

    /// <summary>
    /// Both branches advance the index; the check only decides whether the unit now heads for
    /// soldier1. With deviationIndex 7, reaching point 7 sets the index to 8 and offTrack to true.
    /// </summary>
    public void decideNextStage()
    {
        if (currentIndex != deviationIndex)
        {
            currentIndex++;
            offTrack = false;
        }
        else
        {
            currentIndex++;
            offTrack = true;
        }

        modifySpeed();
    }

    public void AssignNavPoints(Transform[] np)
    {
        routeAssigned = true;
        pathPoints = new Transform[np.Length];
        for (int i = 0; i < np.Length; i++)
        {
            pathPoints[i] = np[i];
        }
    }

    public void modifySpeed()
    {
        if (offTrack)
            speed = offRoadSpeed;
        else
            speed = roadSpeed;
    }
    /// <summary>
    /// This acts only while the unit is diverted. It skips one waypoint but leaves speed at
    /// offRoadSpeed until the next decideNextStage call.
    /// </summary>
    public void Scare()
    {
        if (offTrack)
        {
            offTrack = false;
            currentIndex++;
        }
    }
}
