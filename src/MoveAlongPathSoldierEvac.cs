/// <summary>
/// Keeps the object turned toward target on the horizontal plane. Once BeginExtraction is called,
/// it also walks toward target. Within 2 units it marks success, destroys itself and sends
/// CommenceFlyOff to target. OnDestroy then reports the outcome to the main camera.
/// </summary>
[System.Serializable]
public class MoveAlongPathSoldierEvac : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject target;
    public float speed;
    private int currentIndex;
    private bool extractionInProgress;
    private bool missionSuccess;
    public virtual void Start()
    {
        currentIndex = 0;
        missionSuccess = false;
    }
    public virtual void Update()
    {
        float step = speed * UnityEngine.Time.deltaTime;
        // Using its own y limits the turn to the vertical axis, and this happens even before
        // extraction begins.
        transform.LookAt(new UnityEngine.Vector3(target.transform.position.x, gameObject.transform.position.y, target.transform.position.z));
        if (extractionInProgress == true)
        {
            transform.position = UnityEngine.Vector3.MoveTowards(transform.position, target.transform.position, step);
            if (UnityEngine.Vector3.Distance(gameObject.transform.position, target.transform.position) < 2)
            {
                // OnDestroy reads this flag to choose endGameSuccess over endGameFailedEvent.
                missionSuccess = true;
                UnityEngine.Object.Destroy(gameObject);
                // Destroy takes effect at the end of the frame, so this message is still sent.
                // SendMessage with its default options logs an error if target has no receiver for
                // it.
                target.SendMessage("CommenceFlyOff");
            }
        }
    }
    public virtual void BeginExtraction()
    {
        extractionInProgress = true;
    }
    /// <summary>
    /// Any destruction other than reaching the target is reported as failure, to the "Main Camera"
    /// if one is left; a level load may have torn it down first.
    /// </summary>
    public virtual void OnDestroy()
    {
        UnityEngine.GameObject cam = UnityEngine.GameObject.Find("Main Camera");
        if (cam == null)
        {
            return;
        }
        if (missionSuccess == false)
        {
            cam.SendMessage("endGameFailedEvent");
            return;
        }
        else
        {
            cam.SendMessage("endGameSuccess");
            return;
        }
    }
}
