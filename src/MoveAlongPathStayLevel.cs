/// <summary>
/// Moves the object along pathPoints at a fixed height, turning only around the vertical axis. On
/// the step to index 12 it sends BeginExtraction to "soldier1" and stops. It resumes once
/// CommenceFlyOff clears the wait, then continues to the last point and stays there.
/// </summary>
[System.Serializable]
public class MoveAlongPathStayLevel : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform[] pathPoints;
    
    public float speed;
    private int currentIndex;
    private bool waitingForSoldier;
    public virtual void Start()
    {
        currentIndex = 0;
        waitingForSoldier = false;
    }
    public virtual void Update()
    {
        if (UnityEngine.Vector3.Distance(transform.position, pathPoints[currentIndex].position) < 1)
        {
        if (currentIndex < (pathPoints.Length - 1))
        {
                currentIndex++;
                // Index 12 is reached after arriving at point 11, so the path needs at least 13
                // points for extraction to start, and "soldier1" must exist at that moment.
                if(currentIndex == 12){
                    UnityEngine.GameObject.Find("soldier1").SendMessage("BeginExtraction");
                    waitingForSoldier = true;
                    
                }
            }
        }
                
        float step = speed * UnityEngine.Time.deltaTime;
        // While waiting, the object neither turns nor moves, but the distance check above still
        // runs each frame.
        if(waitingForSoldier==false){
            transform.LookAt(new UnityEngine.Vector3(pathPoints[currentIndex].position.x, transform.position.y, pathPoints[currentIndex].position.z));
            transform.position = UnityEngine.Vector3.MoveTowards(transform.position,pathPoints[currentIndex].position, step);
        }
    }
    public virtual void CommenceFlyOff()
    {
    // MoveAlongPathSoldierEvac sends this when it reaches its target. Clearing the flag resumes
    // movement toward point 12.
    waitingForSoldier = false;
    if (UnityEngine.GameObject.Find("soldier1") != null){
    }
    }
}
