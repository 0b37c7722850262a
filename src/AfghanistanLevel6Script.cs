/*
 * Runs one mission's flow. Each frame, Update first picks the live camera and audio listener, then
 * counts the deployed targets that no longer exist and calls endGameSuccess once all of them are
 * gone. The end methods share missionComplete, missionFailed and missionEndTime. The first end to
 * happen stamps the time, and a failure overrides success. About six seconds later Update saves
 * Level6Complete on success and loads either the medal scene or the missions menu.
 */
using System;
using UnityEngine;

[Serializable]
public class AfghanistanLevel6Script : MonoBehaviour
{
	public GameObject[] targets;
	public GUITexture missionCompleteTexture;
	public GUITexture missionFailTexture;
	public GameObject[] deployedTargets;
	private int[] usedDeployments;
	private bool usedIndex;
	private bool missionComplete;
	private bool missionFailed;
	private int missionEndTime;
	private GameObject sceneCam;
	private GameObject passCam;
	private GameObject mainCam;
	private GameObject endCam;
	private bool showMedal;
	private bool playerCrashed;
	public int cam1Die;
	public int cam2Die;

	public AfghanistanLevel6Script()
	{
		// Default switch times, in seconds since level load: the pass camera shows until 2, the
		// scene camera from 2 to 4, and the main camera after 4. These are serialized public
		// fields, so inspector values replace these defaults.
		this.cam1Die = 2;
		this.cam2Die = 4;
	}

	public virtual void Start()
	{
		// These are looked up by exact name, and checkIntroCameras touches all four every frame,
		// so each must exist in the scene.
		this.sceneCam = GameObject.Find("SceneCamera");
		this.passCam = GameObject.Find("PassCamera");
		this.mainCam = GameObject.Find("Main Camera");
		this.endCam = GameObject.Find("endCamera");
		this.usedDeployments = new int[this.targets.Length];
		this.missionComplete = false;
		this.missionFailed = false;
		this.missionEndTime = 0;
	}

	public virtual void checkIntroCameras()
	{
		if (!this.missionFailed)
		{
			// This branch is checked first: once both times have passed, the main camera and the
			// a10e object's listener take over. With the defaults, at 5 s this branch runs and at
			// 3 s the next one does. At 1 s, or at exactly 2 or 4, the last branch shows the pass
			// camera.
			if (Time.timeSinceLevelLoad > this.cam1Die && Time.timeSinceLevelLoad > this.cam2Die)
			{
				this.sceneCam.transform.camera.enabled = false;
				((AudioListener)this.sceneCam.GetComponent(typeof(AudioListener))).enabled = false;
				this.passCam.transform.camera.enabled = false;
				((AudioListener)this.passCam.GetComponent(typeof(AudioListener))).enabled = false;
				this.mainCam.transform.camera.enabled = true;
				if (!this.missionFailed)
				{
					((AudioListener)GameObject.Find("a10e").GetComponent(typeof(AudioListener))).enabled = true;
				}
			}
			else
			{
				if (Time.timeSinceLevelLoad > this.cam1Die && Time.timeSinceLevelLoad < this.cam2Die)
				{
					this.sceneCam.transform.camera.enabled = true;
					((AudioListener)this.sceneCam.GetComponent(typeof(AudioListener))).enabled = true;
					this.passCam.transform.camera.enabled = false;
					((AudioListener)this.passCam.GetComponent(typeof(AudioListener))).enabled = false;
					this.mainCam.transform.camera.enabled = false;
					((AudioListener)this.mainCam.GetComponent(typeof(AudioListener))).enabled = false;
				}
				else
				{
					this.sceneCam.transform.camera.enabled = false;
					((AudioListener)this.sceneCam.GetComponent(typeof(AudioListener))).enabled = false;
					this.passCam.transform.camera.enabled = true;
					((AudioListener)this.passCam.GetComponent(typeof(AudioListener))).enabled = true;
					this.mainCam.transform.camera.enabled = false;
					((AudioListener)this.mainCam.GetComponent(typeof(AudioListener))).enabled = false;
				}
			}
		}
		// After a failure the intro switching stops. A failure that is not a crash moves view and
		// sound from the main camera to the end camera, while a crash leaves the cameras as they
		// were.
		if (this.missionFailed && !this.playerCrashed)
		{
			this.mainCam.transform.camera.enabled = false;
			((AudioListener)this.mainCam.GetComponent(typeof(AudioListener))).enabled = false;
			this.endCam.transform.camera.enabled = true;
			((AudioListener)this.endCam.GetComponent(typeof(AudioListener))).enabled = true;
		}
	}

	public virtual void Update()
	{
		this.checkIntroCameras();
		int destroyedCount = 0;
		// Destroyed Unity objects compare equal to null, so every removed target counts. With an
		// empty array the loop never runs and success is never reached here.
		for (int i = 0; i < this.deployedTargets.Length; i++)
		{
			if (this.deployedTargets[i] == null)
			{
				destroyedCount++;
				if (destroyedCount >= this.deployedTargets.Length)
				{
					this.endGameSuccess();
				}
			}
		}
		if (this.missionComplete)
		{
			GameObject.Find("missionComplete").guiTexture.enabled = true;
		}
		// Failure wins over completion: the complete texture is hidden and the flag is cleared, so
		// no progress is saved, and no medal follows.
		if (this.missionFailed)
		{
			GameObject.Find("missionFailed").guiTexture.enabled = true;
			GameObject.Find("missionComplete").guiTexture.enabled = false;
			this.missionComplete = false;
			this.showMedal = false;
		}
		// Example: an end stamped at 12 (from Time.time 12.7, truncated) loads the next scene on
		// the first frame after Time.time passes 18, and the save happens just before the load.
		if (this.missionEndTime > 0 && Time.time - this.missionEndTime > 6)
		{
			if (this.missionComplete)
			{
				PlayerPrefsX.SetBool("Level6Complete", true);
			}
			if (this.showMedal)
			{
				Application.LoadLevel("medalLevel6");
			}
			else
			{
				Application.LoadLevel("missionsMenu");
			}
		}
	}

	/// <summary>
	/// Can be called every frame while all targets are gone. Only the first call stamps the end
	/// time, so the 6 s delay is not pushed back; after a failure the failure's end time stands.
	/// </summary>
	public virtual void endGameSuccess()
	{
		if (!this.missionComplete && !this.missionFailed)
		{
			this.missionEndTime = (int)Time.time;
		}
		this.missionComplete = true;
		if (!PlayerPrefsX.GetBool("Level6Complete", false))
		{
			this.showMedal = true;
		}
	}

	public virtual void endGameCrashed(bool ind)
	{
		Debug.Log("crashed1!");
		// Only the first failure stamps the end time. playerCrashed keeps checkIntroCameras from
		// switching to the end camera.
		if (!this.missionFailed)
		{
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
			this.missionEndTime = (int)Time.time;
		}
		this.missionFailed = true;
	}

	public virtual void endGameFailedEvent()
	{
		if (!this.missionFailed)
		{
			this.missionEndTime = (int)Time.time;
		}
		this.missionFailed = true;
	}

	public virtual void OnGui()
	{
	}
}
