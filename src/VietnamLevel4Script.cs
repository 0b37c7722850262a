/*
 * Runs one mission level. It switches between the intro cameras and the main camera by elapsed
 * time, counts destroyed targets for success, and takes failure messages for a crash or a killed
 * friendly. Once the mission ends it waits six seconds, records completion in PlayerPrefsX, and
 * loads either the medal scene (shown only on a first completion) or the missions menu.
 */
using UnityEngine;

public class VietnamLevel4Script : MonoBehaviour {

    public GameObject[] targetSpawnPoints;
    public GameObject[] targets;
    public GameObject[] friendlies;
    public GUITexture missionCompleteTexture;
    public GUITexture missionFailTexture;
    public GameObject[] deployedTargets;
    private int[] usedDeployments ;
    private bool usedIndex;
    private bool missionComplete;
    private bool missionFailed;
    private int missionEndTime;

    private GameObject sceneCam;
    private GameObject passCam;
    private GameObject mainCam;
    private GameObject endCam;
    private bool showMedal;

    public int cam1Die = 2;
    public int cam2Die = 4;

    // Use this for initialization
    void Start () {
        sceneCam = GameObject.Find("SceneCamera");
        passCam = GameObject.Find("PassCamera");
        mainCam = GameObject.Find("Main Camera");
        endCam = GameObject.Find("endCamera");
        usedDeployments = new int[targets.Length];
        missionComplete = false;
        missionFailed = false;
        missionEndTime = 0;
      
    }
    public void checkIntroCameras()
    {
       
        // Switching is skipped after failure, so the end camera chosen by endGameKilledFriendly
        // stays active.
        if (!missionFailed)
        {
            // With the defaults 2 and 4, the pass camera shows until second 2 and the scene camera
            // until second 4. After that the main camera shows, with the a10e audio listener.
            if (Time.timeSinceLevelLoad > cam1Die && Time.timeSinceLevelLoad > cam2Die)
            {
                sceneCam.transform.camera.enabled = false;
                sceneCam.GetComponent<AudioListener>().enabled = false;
                passCam.transform.camera.enabled = false;
                passCam.GetComponent<AudioListener>().enabled = false;
                mainCam.transform.camera.enabled = true;
                if (!missionFailed)
                    GameObject.Find("a10e").GetComponent<AudioListener>().enabled = true;
            }
            else if (Time.timeSinceLevelLoad > cam1Die && Time.timeSinceLevelLoad < cam2Die)
            {
                sceneCam.transform.camera.enabled = true;
                sceneCam.GetComponent<AudioListener>().enabled = true;
                passCam.transform.camera.enabled = false;
                passCam.GetComponent<AudioListener>().enabled = false;
                mainCam.transform.camera.enabled = false;
                mainCam.GetComponent<AudioListener>().enabled = false;
            }
            else
            {
                sceneCam.transform.camera.enabled = false;
                sceneCam.GetComponent<AudioListener>().enabled = false;
                passCam.transform.camera.enabled = true;
                passCam.GetComponent<AudioListener>().enabled = true;
                mainCam.transform.camera.enabled = false;
                mainCam.GetComponent<AudioListener>().enabled = false;
            }
        }
    }

	// Update is called once per frame
	void Update () {
        checkIntroCameras();

        // Destroyed targets compare equal to null, so count reaches the array length only when
        // every target is gone. An empty array never triggers success.
        int count=0;
        for(int i = 0;i < deployedTargets.Length; i ++)
        {
            if(deployedTargets[i] == null)
            {
                count++;
                if (count >= deployedTargets.Length)
                    endGameSuccess();
            }
        }
        
        if(missionComplete)
        {
            GameObject.Find("missionComplete").guiTexture.enabled = true;
        }
        // Failure overrides success. It hides the success texture and clears the flag, so
        // completion is not saved below, and no medal follows.
        if(missionFailed)
        {
            GameObject.Find("missionFailed").guiTexture.enabled = true;
            GameObject.Find("missionComplete").guiTexture.enabled = false;
            missionComplete = false;
            showMedal = false;
        }
        // missionEndTime holds whole seconds, and 0 means the mission has not ended. An end at
        // Time.time 12.7 stores 12, so the scene loads once Time.time passes 18.
        if (missionEndTime > 0 && ((Time.time - missionEndTime) > 6))
        {
            if (missionComplete)
                PlayerPrefsX.SetBool("Level4Complete", true);
            if (showMedal)
                Application.LoadLevel("medalLevel4");
            else
                Application.LoadLevel("missionsMenu");
        }

	}

    public void endGameSuccess()
    {
        // Only the first call starts the clock, and none after a failure. Update calls this every
        // frame once all targets are gone, and that must not push the scene change back.
        if (missionComplete == false && missionFailed == false)
            missionEndTime = (int)Time.time;

        missionComplete = true;
        // The medal scene is offered only while Level4Complete has not yet been saved.
        if (PlayerPrefsX.GetBool("Level4Complete", false) == false)
            showMedal = true;
    }

    /// <summary>
    /// Returns true as soon as any friendly still exists, and false when all are destroyed or the
    /// array is empty.
    /// </summary>
    public bool checkFriendlies()
    {
        for (int i = 0; i < friendlies.Length; i++)
        {
            if (friendlies[i] != null)
                return true;
        }
        return false;
    }

    public void endGameCrashed(bool ind)
    {
        // Only the first failure sets the end time, so repeated crash messages do not delay the
        // scene change.
        if (missionFailed == false)
            missionEndTime = (int)Time.time;

        missionFailed = true;

    }


    public void endGameKilledFriendly()
    {
        if (missionFailed == false)
            missionEndTime = (int)Time.time;

        missionFailed = true;
        // Switches every view and audio listener to the end camera. checkIntroCameras stops
        // overriding this once missionFailed is set.
        sceneCam.transform.camera.enabled = false;
        sceneCam.GetComponent<AudioListener>().enabled = false;
        passCam.transform.camera.enabled = false;
        passCam.GetComponent<AudioListener>().enabled = false;
        mainCam.transform.camera.enabled = false;
        mainCam.GetComponent<AudioListener>().enabled = false;
        endCam.transform.camera.enabled = true;
        endCam.GetComponent<AudioListener>().enabled = true;
    }
    public void OnGui()
    {
    }

}
