using UnityEngine;

/// <summary>
/// Moves along the assigned points and stays still until AssignNavPoints is called.
/// </summary>
public class SpawnRouteReceive : MonoBehaviour {

    public Transform[] pathPoints;
    public float speed;
    private bool routeAssigned;
    private bool offTrack;
    private bool scaredOff;
    private bool earMarkedForDestroy;

    public int currentIndex;
	
	// Use this for initialization
	void Start () {
        earMarkedForDestroy = false;
        currentIndex = 0;
	}
	
	// Update is called once per frame
	void Update () {

        if (routeAssigned)
        {
            // A point counts as reached within 1 unit. Reaching the last one destroys the object
            // without signalling failure.
            if (Vector3.Distance(transform.position, pathPoints[currentIndex].position) < 1)
            {
                if (currentIndex < pathPoints.Length - 1)
                {
                    currentIndex++;
                }

                else
                {
                    earMarkedForDestroy = true;
                    Destroy(gameObject);
                }
            }

            float currentSpeed = speed * Time.deltaTime;
            transform.LookAt(pathPoints[currentIndex].position);
               transform.position = Vector3.MoveTowards(transform.position, pathPoints[currentIndex].position, currentSpeed);
        }
	}

    public void AssignNavPoints(Transform[] np)
    {
        routeAssigned = true;
        // Copies into a new array, so later changes to the caller's array don't alter this route.
        pathPoints = new Transform[np.Length];
        for (int i = 0; i < np.Length;i++ )
        {
            pathPoints[i] = np[i];
        }
    }

    void OnDestroy()
    {
        // Any other destruction, e.g. being shot, sends endGameFailedEvent to the main camera,
        // if one is left; a level load may have torn it down first.
        GameObject cam = GameObject.Find("Main Camera");
        if (earMarkedForDestroy == false && cam != null)
        {
            cam.SendMessage("endGameFailedEvent");
        }
    }
}
