/*
 * Runs a mission whose targets are the scene objects listed in targets, not spawned copies. Update
 * runs the same timed intro cameras and treats the mission as won once every listed object is
 * destroyed. Six seconds after the end time it loads medalLevel7 on a first win, or the missions
 * menu otherwise. The failure handlers set missionFailed and an end time. endGameKilledFriendly
 * also switches to the end camera.
 */
using System;
using UnityEngine;

[Serializable]
public class Korea1951Script : MonoBehaviour
{
	public GameObject[] targetSpawnPoints;
	public GameObject[] targets;
	public GameObject[] friendlies;
	public GUITexture missionCompleteTexture;
	public GUITexture missionFailTexture;
	private GameObject[] deployedTargets;
	private int[] usedDeployments;
	private bool usedIndex;
	private bool missionComplete;
	private bool missionFailed;
	private int missionEndTime;
	private GameObject sceneCam;
	private GameObject passCam;
	private GameObject mainCam;
	private GameObject endCam;
	private AudioListener mainCamAudio;
	private bool showMedal;
	public int cam1Die;
	public int cam2Die;

	public Korea1951Script()
	{
		cam1Die = 2;
		cam2Die = 4;
	}

	public virtual void Start()
	{
		sceneCam = GameObject.Find("SceneCamera");
		passCam = GameObject.Find("PassCamera");
		mainCam = GameObject.Find("Main Camera");
		endCam = GameObject.Find("endCamera");
		// The a1skyraider's listener supplies the main view's sound; it is cached here and enabled
		// once the intro ends.
		mainCamAudio = (AudioListener)GameObject.Find("a1skyraider").GetComponent(typeof(AudioListener));
		deployedTargets = new GameObject[targets.Length];
		usedDeployments = new int[targets.Length];
		missionComplete = false;
		missionFailed = false;
		missionEndTime = 0;
		for (int i = 0; i < targets.Length; i++)
		{
			// The array holds the scene objects themselves, so a destroyed target reads as null in
			// its slot.
			deployedTargets[i] = targets[i];
		}
	}

	public virtual void checkIntroCameras()
	{
		// After a failure this method stops switching views, so the end camera set by
		// endGameKilledFriendly stays on.
		if (!missionFailed)
		{
			// With the defaults 2 and 4, the pass camera shows up to 2 seconds, the scene camera
			// between 2 and 4, and the main camera after that.
			if (Time.timeSinceLevelLoad > cam1Die && Time.timeSinceLevelLoad > cam2Die)
			{
				sceneCam.transform.camera.enabled = false;
				((AudioListener)sceneCam.GetComponent(typeof(AudioListener))).enabled = false;
				passCam.transform.camera.enabled = false;
				((AudioListener)passCam.GetComponent(typeof(AudioListener))).enabled = false;
				mainCam.transform.camera.enabled = true;
				if (!missionFailed)
				{
					mainCamAudio.enabled = true;
				}
			}
			else if (Time.timeSinceLevelLoad > cam1Die && Time.timeSinceLevelLoad < cam2Die)
			{
				sceneCam.transform.camera.enabled = true;
				((AudioListener)sceneCam.GetComponent(typeof(AudioListener))).enabled = true;
				passCam.transform.camera.enabled = false;
				((AudioListener)passCam.GetComponent(typeof(AudioListener))).enabled = false;
				mainCam.transform.camera.enabled = false;
				((AudioListener)mainCam.GetComponent(typeof(AudioListener))).enabled = false;
			}
			else
			{
				sceneCam.transform.camera.enabled = false;
				((AudioListener)sceneCam.GetComponent(typeof(AudioListener))).enabled = false;
				passCam.transform.camera.enabled = true;
				((AudioListener)passCam.GetComponent(typeof(AudioListener))).enabled = true;
				mainCam.transform.camera.enabled = false;
				((AudioListener)mainCam.GetComponent(typeof(AudioListener))).enabled = false;
			}
		}
	}

	public virtual void Update()
	{
		checkIntroCameras();
		int destroyedCount = 0;
		int index = 0;
		while (index < deployedTargets.Length)
		{
			if (deployedTargets[index] == null)
			{
				destroyedCount++;
				if (destroyedCount >= deployedTargets.Length)
				{
					endGameSuccess();
				}
			}
			index++;
		}
		if (missionComplete)
		{
			GameObject.Find("missionComplete").guiTexture.enabled = true;
		}
		// This runs after the success check, so failure wins within the same frame: nothing is
		// saved and no medal follows.
		if (missionFailed)
		{
			GameObject.Find("missionFailed").guiTexture.enabled = true;
			GameObject.Find("missionComplete").guiTexture.enabled = false;
			missionComplete = false;
			showMedal = false;
		}
		if (missionEndTime > 0 && Time.time - missionEndTime > 6)
		{
			if (missionComplete)
			{
				// endGameSuccess reads this key, so the medal is only offered before the key is
				// first saved.
				PlayerPrefsX.SetBool("Level7Complete", true);
			}
			if (showMedal)
			{
				Application.LoadLevel("medalLevel7");
			}
			else
			{
				Application.LoadLevel("missionsMenu");
			}
		}
		// A false result from checkFriendlies fails the mission as a friendly kill and switches to
		// the end camera.
		if (!checkFriendlies())
		{
			endGameKilledFriendly();
		}
	}

	public virtual void endGameSuccess()
	{
		if (!missionComplete && !missionFailed)
		{
			missionEndTime = (int)Time.time;
		}
		missionComplete = true;
		if (!PlayerPrefsX.GetBool("Level7Complete", false))
		{
			showMedal = true;
		}
	}

	public virtual bool checkFriendlies()
	{
		return true;
	}

	public virtual void endGameCrashed(bool ind)
	{
		// Only the first failure sets the end time, so a later failure doesn't restart the
		// six-second countdown.
		if (!missionFailed)
		{
			missionEndTime = (int)Time.time;
		}
		missionFailed = true;
	}

	public virtual void endGameKilledFriendly()
	{
		if (!missionFailed)
		{
			missionEndTime = (int)Time.time;
		}
		missionFailed = true;
		// Every other camera and listener is turned off and the end camera is turned on, because
		// checkIntroCameras no longer changes views once the mission has failed.
		sceneCam.transform.camera.enabled = false;
		((AudioListener)sceneCam.GetComponent(typeof(AudioListener))).enabled = false;
		passCam.transform.camera.enabled = false;
		((AudioListener)passCam.GetComponent(typeof(AudioListener))).enabled = false;
		mainCam.transform.camera.enabled = false;
		((AudioListener)mainCam.GetComponent(typeof(AudioListener))).enabled = false;
		endCam.transform.camera.enabled = true;
		((AudioListener)endCam.GetComponent(typeof(AudioListener))).enabled = true;
	}

	public virtual void OnGui()
	{
	}

	public virtual void Main()
	{
	}
}
