/// <summary>
/// Moves the object toward pathPoints in order at speed units per second, facing the current point.
/// It advances to the next point once within 1 unit, and it stays on the last point. pathPoints
/// needs at least one entry, since index 0 is read every frame.
/// </summary>
[System.Serializable]
public class MoveAlongPath : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform[] pathPoints;
    public float speed;
    private int currentIndex;
    public virtual void Start()
    {
        currentIndex = 0;
    }
    public virtual void Update()
    {
        if (UnityEngine.Vector3.Distance(transform.position, pathPoints[currentIndex].position) < 1)
        {
            if (currentIndex < (pathPoints.Length - 1))
            {
                currentIndex++;
            }
        }
        float step = speed * UnityEngine.Time.deltaTime;
        transform.LookAt(pathPoints[currentIndex]);
        transform.position = UnityEngine.Vector3.MoveTowards(transform.position, pathPoints[currentIndex].position, step);
    }
}
