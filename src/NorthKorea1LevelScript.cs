/// <summary>
/// Drives a mission's intro cameras and its end state. Every frame it switches between a pass
/// camera, a scene camera and the main camera by time since level load. It also checks whether all
/// deployedTargets are destroyed and shows the complete or failed texture. Outcomes arrive through
/// endGameSuccess and the three failure methods, which keep the first end time. Six seconds after
/// that time, it saves Level2Complete on success and loads either the medal scene for a first-time
/// success or the missions menu.
/// </summary>
[System.Serializable]
public class NorthKorea1LevelScript : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject[] targets;
    public UnityEngine.GUITexture missionCompleteTexture;
    public UnityEngine.GUITexture missionFailTexture;
    public UnityEngine.GameObject[] deployedTargets;
    private int[] usedDeployments;
    private bool usedIndex;
    private bool missionComplete;
    private bool missionFailed;
    /// <summary>
    /// Whole seconds of Time.time at the first outcome. A value of 0 means no outcome has been
    /// recorded yet.
    /// </summary>
    private int missionEndTime;
    private UnityEngine.GameObject sceneCam;
    private UnityEngine.GameObject passCam;
    private UnityEngine.GameObject mainCam;
    private UnityEngine.GameObject endCam;
    private bool showMedal;
    private bool playerCrashed;
    /// <summary>
    /// Seconds since level load at which the pass camera and then the scene camera hand over. The
    /// scene view appears only while cam1Die &lt; t &lt; cam2Die.
    /// </summary>
    public int cam1Die;
    public int cam2Die;
    public NorthKorea1LevelScript()
    {
        cam1Die = 2;
        cam2Die = 4;
    }
    public virtual void Start()
    {
        // These lookups run once, and each named camera object must exist, because the camera
        // checks dereference them every frame.
        sceneCam = UnityEngine.GameObject.Find("SceneCamera");
        passCam = UnityEngine.GameObject.Find("PassCamera");
        mainCam = UnityEngine.GameObject.Find("Main Camera");
        endCam = UnityEngine.GameObject.Find("endCamera");
        usedDeployments = new int[targets.Length];
        missionComplete = false;
        missionFailed = false;
        missionEndTime = 0;
    }
    /// <summary>
    /// With the defaults of 2 and 4, the pass camera shows up to 2 s, the scene camera between 2
    /// and 4 s, and the main camera after that. The listener on "a10e" is on during the pass and
    /// main views, and off during the scene view.
    /// </summary>
    public virtual void checkIntroCameras()
    {
        if (!missionFailed)
        {
            // A time exactly equal to a threshold fails both strict tests and falls to the last
            // branch, which shows the pass camera for that frame.
            if (UnityEngine.Time.timeSinceLevelLoad > cam1Die && UnityEngine.Time.timeSinceLevelLoad > cam2Die)
            {
                sceneCam.transform.camera.enabled = false;
                ((UnityEngine.AudioListener)sceneCam.GetComponent(typeof(UnityEngine.AudioListener))).enabled = false;
                passCam.transform.camera.enabled = false;
                ((UnityEngine.AudioListener)passCam.GetComponent(typeof(UnityEngine.AudioListener))).enabled = false;
                // In the main view the active listener is the one on "a10e", while the main
                // camera's own listener stays as the other branches left it, off.
                mainCam.transform.camera.enabled = true;
                ((UnityEngine.AudioListener)UnityEngine.GameObject.Find("a10e").GetComponent(typeof(UnityEngine.AudioListener))).enabled = true;
            }
            else
            {
                if (UnityEngine.Time.timeSinceLevelLoad > cam1Die && UnityEngine.Time.timeSinceLevelLoad < cam2Die)
                {
                    sceneCam.transform.camera.enabled = true;
                    ((UnityEngine.AudioListener)sceneCam.GetComponent(typeof(UnityEngine.AudioListener))).enabled = true;
                    passCam.transform.camera.enabled = false;
                    ((UnityEngine.AudioListener)passCam.GetComponent(typeof(UnityEngine.AudioListener))).enabled = false;
                    mainCam.transform.camera.enabled = false;
                    ((UnityEngine.AudioListener)mainCam.GetComponent(typeof(UnityEngine.AudioListener))).enabled = false;
                    ((UnityEngine.AudioListener)UnityEngine.GameObject.Find("a10e").GetComponent(typeof(UnityEngine.AudioListener))).enabled = false;
                }
                else
                {
                    sceneCam.transform.camera.enabled = false;
                    ((UnityEngine.AudioListener)sceneCam.GetComponent(typeof(UnityEngine.AudioListener))).enabled = false;
                    passCam.transform.camera.enabled = true;
                    ((UnityEngine.AudioListener)UnityEngine.GameObject.Find("a10e").GetComponent(typeof(UnityEngine.AudioListener))).enabled = true;
                    mainCam.transform.camera.enabled = false;
                    ((UnityEngine.AudioListener)mainCam.GetComponent(typeof(UnityEngine.AudioListener))).enabled = false;
                }
            }
        }
        // Once failed, the intro switching above is skipped. A non-crash failure moves to the end
        // camera, while a crash leaves the cameras as they were.
        if (missionFailed && !playerCrashed)
        {
            mainCam.transform.camera.enabled = false;
            ((UnityEngine.AudioListener)mainCam.GetComponent(typeof(UnityEngine.AudioListener))).enabled = false;
            endCam.transform.camera.enabled = true;
            ((UnityEngine.AudioListener)endCam.GetComponent(typeof(UnityEngine.AudioListener))).enabled = true;
        }
    }
    public virtual void Update()
    {
        checkIntroCameras();
        int destroyedCount = 0;
        // Counts destroyed entries, and when all are gone the mission succeeds. An empty array
        // never triggers success. Later calls to endGameSuccess keep the first end time, or a
        // failure's.
        for (int i = 0; i < deployedTargets.Length; i++)
        {
            if (deployedTargets[i] == null)
            {
                destroyedCount++;
                // Destroyed Unity objects compare equal to null. With 3 entries all destroyed, the
                // third null raises the count to 3 and triggers success. With one entry still
                // alive, the count peaks at 2.
                if (destroyedCount >= deployedTargets.Length)
                {
                    endGameSuccess();
                }
            }
        }
        if (missionComplete)
        {
            UnityEngine.GameObject.Find("missionComplete").guiTexture.enabled = true;
        }
        // Failure wins over success: the complete texture is hidden and missionComplete is
        // cleared, so Level2Complete is not saved, and no medal follows.
        if (missionFailed)
        {
            UnityEngine.GameObject.Find("missionFailed").guiTexture.enabled = true;
            UnityEngine.GameObject.Find("missionComplete").guiTexture.enabled = false;
            missionComplete = false;
            showMedal = false;
        }
        // With missionEndTime at 30, the scene changes on the first frame where Time.time exceeds
        // 36.
        if (missionEndTime > 0 && UnityEngine.Time.time - missionEndTime > 6)
        {
            if (missionComplete)
            {
                // This is written only after the delay, so endGameSuccess still sees the key unset
                // during the run that first completes the level.
                PlayerPrefsX.SetBool("Level2Complete", true);
            }
            if (showMedal)
            {
                UnityEngine.Application.LoadLevel("medalLevel2");
            }
            else
            {
                UnityEngine.Application.LoadLevel("missionsMenu");
            }
        }
    }
    public virtual void endGameSuccess()
    {
        if (!missionComplete && !missionFailed)
        {
            // Only the first outcome sets the time. A success after a failure leaves the time
            // unchanged; missionComplete is still set here but Update then clears it.
            missionEndTime = (int)UnityEngine.Time.time;
        }
        missionComplete = true;
        // A medal follows only when no earlier run has stored the completion flag.
        if (!PlayerPrefsX.GetBool("Level2Complete", false))
        {
            showMedal = true;
        }
    }
    /// <summary>
    /// ind is not read. This also sets playerCrashed, which keeps the end camera from taking over.
    /// </summary>
    public virtual void endGameCrashed(bool ind)
    {
        UnityEngine.Debug.Log("crashed1!");
        if (!missionFailed)
        {
            missionEndTime = (int)UnityEngine.Time.time;
        }
        UnityEngine.Debug.Log("crashed2!");
        missionFailed = true;
        playerCrashed = true;
    }
    /// <summary>
    /// Has the same effect on state as endGameFailedEvent, and both keep the first end time.
    /// </summary>
    public virtual void endGameKilledFriendly()
    {
        if (!missionFailed)
        {
            missionEndTime = (int)UnityEngine.Time.time;
        }
        missionFailed = true;
    }
    public virtual void endGameFailedEvent()
    {
        if (!missionFailed)
        {
            missionEndTime = (int)UnityEngine.Time.time;
        }
        missionFailed = true;
    }
    public virtual void OnGui()
    {
    }
}
