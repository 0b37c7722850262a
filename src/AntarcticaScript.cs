/*
 * Runs a mission's flow. Each frame, Update sets the cameras, checks whether every deployed target
 * is gone, and handles the end. Success and the three failure entry points share the end flags and
 * missionEndTime. About six seconds after the first end, Update records Level5Complete on success
 * and loads medalLevel5 or the missions menu.
 */
using System;
using UnityEngine;

[Serializable]
public class AntarcticaScript : MonoBehaviour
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

	public AntarcticaScript()
	{
		// Intro timing in seconds since level load: the pass camera shows until cam1Die, the scene
		// camera until cam2Die, then the main camera. Inspector values replace these defaults.
		this.cam1Die = 2;
		this.cam2Die = 4;
	}

	public virtual void Start()
	{
		// Every camera is found by exact name. Each must exist, because checkIntroCameras uses all
		// of them every frame.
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
			// Example with the defaults: at 4.5 s this branch enables the main camera and the a10e
			// listener. At 3 s the scene camera shows. Before 2 s, or at exactly 2 or 4, the pass
			// camera shows.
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
		// Only a failure that is not a crash moves view and sound to the end camera. A crash keeps
		// the current camera.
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
		// Targets that Unity has destroyed compare equal to null. endGameSuccess fires only when
		// every entry is null, so an empty array never succeeds here.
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
		// Failure clears completion, so nothing is saved and no medal follows.
		if (this.missionFailed)
		{
			GameObject.Find("missionFailed").guiTexture.enabled = true;
			GameObject.Find("missionComplete").guiTexture.enabled = false;
			this.missionComplete = false;
			this.showMedal = false;
		}
		// Example: an end stamped at 20 triggers the save and scene load on the first frame with
		// Time.time above 26.
		if (this.missionEndTime > 0 && Time.time - this.missionEndTime > 6)
		{
			if (this.missionComplete)
			{
				PlayerPrefsX.SetBool("Level5Complete", true);
			}
			if (this.showMedal)
			{
				Application.LoadLevel("medalLevel5");
			}
			else
			{
				Application.LoadLevel("missionsMenu");
			}
		}
	}

	/// <summary>
	/// Only the first call stamps the end time, and none after a failure. The medal is shown only
	/// if Level5Complete was not already saved.
	/// </summary>
	public virtual void endGameSuccess()
	{
		if (!this.missionComplete && !this.missionFailed)
		{
			this.missionEndTime = (int)Time.time;
		}
		this.missionComplete = true;
		if (!PlayerPrefsX.GetBool("Level5Complete", false))
		{
			this.showMedal = true;
		}
	}

	public virtual void endGameCrashed(bool ind)
	{
		Debug.Log("crashed1!");
		// The first failure fixes the end time, and later failures keep it. playerCrashed stops
		// the end camera from taking over.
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
