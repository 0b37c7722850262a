/*
 * Drives one mission's outcome. Update runs the timed intro camera switch, treats the loss of
 * every deployed target as success, and shows a banner for the result. The failure entry points
 * only set flags and the end time for Update to act on. Roughly six seconds after the first
 * outcome, Update stores completion and loads the medal scene or the missions menu. The camera
 * lookups in Start must happen before any Update.
 */
using System;
using UnityEngine;

[Serializable]
public class KuwaitLevel8Script : MonoBehaviour
{
    public GameObject[] targets;
    public GUITexture missionCompleteTexture;
    public GUITexture missionFailTexture;
    public GameObject[] deployedTargets;
    int[] usedDeployments;
    bool usedIndex;
    bool missionComplete;
    bool missionFailed;
    /// <summary>
    /// Integer part of Time.time at the first outcome; 0 stands for still running.
    /// </summary>
    int missionEndTime;
    GameObject sceneCam;
    GameObject passCam;
    GameObject mainCam;
    GameObject endCam;
    bool showMedal;
    bool playerCrashed;
    /// <summary>
    /// Intro timeline in seconds since level load: pass camera until cam1Die, scene camera until
    /// cam2Die, then the main camera.
    /// </summary>
    public int cam1Die = 2;
    public int cam2Die = 4;
    public virtual void Start()
    {
        this.sceneCam = GameObject.Find("SceneCamera");
        this.passCam = GameObject.Find("PassCamera");
        this.mainCam = GameObject.Find("Main Camera");
        this.endCam = GameObject.Find("endCamera");
        this.usedDeployments = new int[this.targets.Length];
        this.missionComplete = false;
        this.missionFailed = false;
        this.missionEndTime = 0;
    }

    /// <summary>
    /// At the default 2 and 4, time 1 s shows the pass camera, 3 s the scene camera and 6 s the
    /// main camera, whose audio is heard through the a10e object's listener.
    /// </summary>
    public virtual void checkIntroCameras()
    {
        if (!this.missionFailed)
        {
            if (Time.timeSinceLevelLoad <= this.cam1Die || Time.timeSinceLevelLoad <= this.cam2Die)
            {
                if (Time.timeSinceLevelLoad > this.cam1Die && Time.timeSinceLevelLoad < this.cam2Die)
                {
                    this.sceneCam.transform.camera.enabled = true;
                    this.sceneCam.GetComponent<AudioListener>().enabled = true;
                    this.passCam.transform.camera.enabled = false;
                    this.passCam.GetComponent<AudioListener>().enabled = false;
                    this.mainCam.transform.camera.enabled = false;
                    this.mainCam.GetComponent<AudioListener>().enabled = false;
                }
                else
                {
                    this.sceneCam.transform.camera.enabled = false;
                    this.sceneCam.GetComponent<AudioListener>().enabled = false;
                    this.passCam.transform.camera.enabled = true;
                    this.passCam.GetComponent<AudioListener>().enabled = true;
                    this.mainCam.transform.camera.enabled = false;
                    this.mainCam.GetComponent<AudioListener>().enabled = false;
                }

            }
            else
            {
                this.sceneCam.transform.camera.enabled = false;
                this.sceneCam.GetComponent<AudioListener>().enabled = false;
                this.passCam.transform.camera.enabled = false;
                this.passCam.GetComponent<AudioListener>().enabled = false;
                this.mainCam.transform.camera.enabled = true;
                if (!this.missionFailed)
                {
                    GameObject.Find("a10e").GetComponent<AudioListener>().enabled = true;
                }

            }

        }

        // Runs every frame after a failure, so a non-crash failure keeps the end camera on; after
        // a crash no camera is switched.
        if (this.missionFailed && !this.playerCrashed)
        {
            this.mainCam.transform.camera.enabled = false;
            this.mainCam.GetComponent<AudioListener>().enabled = false;
            this.endCam.transform.camera.enabled = true;
            this.endCam.GetComponent<AudioListener>().enabled = true;
        }

    }

    public virtual void Update()
    {
        this.checkIntroCameras();
        int j = 0;
        int k = 0;
        // Unity's null comparison is also true for destroyed objects, so j reaching the array
        // length means every deployed target is gone. An empty array never triggers success.
        for (k = 0; k < this.deployedTargets.Length; k = k + 1)
        {
            if (this.deployedTargets[k] == null)
            {
                j = j + 1;
                if (j >= this.deployedTargets.Length)
                {
                    this.endGameSuccess();
                }

            }

        }

        if (this.missionComplete)
        {
            GameObject.Find("missionComplete").guiTexture.enabled = true;
        }

        // Failure overrides success. The complete banner is hidden, completion is never saved and no
        // medal follows.
        if (this.missionFailed)
        {
            GameObject.Find("missionFailed").guiTexture.enabled = true;
            GameObject.Find("missionComplete").guiTexture.enabled = false;
            this.missionComplete = false;
            this.showMedal = false;
        }

        // Example: ending at 20.4 s stores 20, so the load starts once Time.time exceeds 26, about
        // 5.6 s after the end.
        if (this.missionEndTime > 0 && Time.time - this.missionEndTime > 6)
        {
            if (this.missionComplete)
            {
                PlayerPrefsX.SetBool("Level8Complete", true);
            }

            if (this.showMedal)
            {
                Application.LoadLevel("medalLevel8");
            }
            else
            {
                Application.LoadLevel("missionsMenu");
            }

        }

    }

    public virtual void endGameSuccess()
    {
        if (!this.missionComplete && !this.missionFailed)
        {
            // Runs every frame after the last kill, so only the first call sets the end time;
            // after a failure the failure's end time stands.
            this.missionEndTime = (int)Time.time;
        }

        this.missionComplete = true;
        // Level8Complete is written only later in Update, so only the first successful run sets
        // showMedal.
        if (!PlayerPrefsX.GetBool("Level8Complete", false))
        {
            this.showMedal = true;
        }

    }

    public virtual void endGameCrashed(bool ind)
    {
        Debug.Log("crashed1!");
        if (!this.missionFailed)
        {
            // Later failures keep the first end time.
            this.missionEndTime = (int)Time.time;
        }

        Debug.Log("crashed2!");
        this.missionFailed = true;
        this.playerCrashed = true;
    }

    public virtual void endGameKilledFriendly()
    {
        if (!this.missionFailed)
        {
            // Leaves playerCrashed false, so the end camera shows after this failure.
            this.missionEndTime = (int)Time.time;
        }

        this.missionFailed = true;
    }

    public virtual void endGameFailedEvent()
    {
        // A success recorded earlier does not block this: the end time is reset and Update
        // switches the banner to failure.
        if (!this.missionFailed)
        {
            this.missionEndTime = (int)Time.time;
        }

        this.missionFailed = true;
    }

    public virtual void OnGui()
    {
    }

    public virtual void Main()
    {
    }
}
