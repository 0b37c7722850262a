/*
 * Places and judges a level's targets. Start puts one copy of each target prefab at a random spawn
 * point with a random heading, retrying until it lies at least 12 units from those already placed.
 * Each frame Update switches the intro cameras by elapsed time and reports success once every
 * placed target is destroyed. Success and failure share missionEndTime; six seconds after it, the
 * level saves completion and loads the medal scene or the missions menu.
 */
using System;
using UnityEngine;

[Serializable]
public class AfghanistanLevel1Script : MonoBehaviour
{
	public GameObject[] targetSpawnPoints;
	public GameObject[] targets;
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
	private bool showMedal;
	public int cam1Die=2;
	public int cam2Die=4;	

	public virtual void Start()
	{
		sceneCam = GameObject.Find("SceneCamera");
		passCam = GameObject.Find("PassCamera");
		mainCam = GameObject.Find("Main Camera");
		deployedTargets = new GameObject[targets.Length];
		usedDeployments = new int[targets.Length];
		missionComplete = false;
		missionFailed = false;
		missionEndTime = 0;	
		for (int i=0; i < targets.Length; i++)
		{
			// Retries until the new copy is 12 or more units from every earlier one. If too few
			// spawn points lie that far apart, the loop does not end.
			while (true)
			{
				if (deployedTargets[i] != null)
					Destroy(deployedTargets[i]);
				
				// Gives an index from 0 to N-1. With 4 points, value 0.3 gives 1, then 0.5, so
				// index 0; value 0.9 gives 4, then 3.5, so index 3; values under 0.125 give -0.5,
				// which the cast also truncates to 0.
				float spawnIndex = Mathf.RoundToInt(UnityEngine.Random.value*targetSpawnPoints.Length)-.5f;
				deployedTargets[i] = (GameObject)Instantiate(targets[i],targetSpawnPoints[(int)spawnIndex].transform.position, targetSpawnPoints[(int)spawnIndex].transform.rotation);
				usedIndex = false;
				deployedTargets[i].transform.rotation = UnityEngine.Random.rotation;
				Quaternion rotation = deployedTargets[i].transform.rotation;
		 		rotation.z = 0;
				deployedTargets[i].transform.rotation = rotation;
				rotation = deployedTargets[i].transform.rotation;
				rotation.x = 0;
				deployedTargets[i].transform.rotation = rotation;
				int j;
				if (i > 0)
				{
					for (j = 0; j < i; j++)
					{
						if (Vector3.Distance(deployedTargets[i].transform.position, deployedTargets[j].transform.position) < 12)
							usedIndex = true;
					}
				}
				if (!usedIndex)			
					break;
			}		
			Debug.Log("target " + i + " placed: ");
		}
	}

	public virtual void checkIntroCameras()
	{
		
			if (missionFailed == false)
			{
				// With cam1Die 2 and cam2Die 4, the pass camera shows up to 2 s, the scene camera
				// between 2 and 4 s, and the main camera with the a10e listener after 4 s. After a
				// failure the cameras stay as they were.
				if (Time.timeSinceLevelLoad > cam1Die && (Time.timeSinceLevelLoad > cam2Die))
				{
					sceneCam.transform.camera.enabled = false;
					((AudioListener)sceneCam.GetComponent(typeof(AudioListener))).enabled = false;
					passCam.transform.camera.enabled = false;
					((AudioListener)passCam.GetComponent(typeof(AudioListener))).enabled = false;
					mainCam.transform.camera.enabled = true;
	
					if (missionFailed == false)
						((AudioListener)GameObject.Find("a10e").GetComponent(typeof(AudioListener))).enabled = true;
				} else if (Time.timeSinceLevelLoad > cam1Die && Time.timeSinceLevelLoad < cam2Die)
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
		int totalRemoved = 0;
		int i;
		// Success is reported once every slot is null, and again on each later frame, which
		// endGameSuccess tolerates. With no targets it is never reported.
		for (i=0; i < deployedTargets.Length;i++)
		{
			if (deployedTargets[i] == null)
			{
				totalRemoved++;
				if (totalRemoved >= deployedTargets.Length)
				{
					endGameSuccess();
				}
			}
		}	
		if (missionComplete)
		{
			GameObject.Find("missionComplete").guiTexture.enabled = true;
		}
		// Failure overrides completion, so progress is not saved and no medal follows.
		if (missionFailed)
		{
			GameObject.Find("missionFailed").guiTexture.enabled = true;
			GameObject.Find("missionComplete").guiTexture.enabled = false;
			missionComplete = false;
			showMedal = false;
		}
		if (missionEndTime > 0)
		{
			// The end time is stored in whole seconds: ending at 30.7 stores 30, so the scene
			// loads once Time.time passes 36.
			if (Time.time - missionEndTime > 6)
			{
				if (missionComplete)
				{
					PlayerPrefsX.SetBool("Level1Complete",true);
				}
				if (showMedal)
					Application.LoadLevel("medalLevel1");
				else 
					Application.LoadLevel("missionsMenu");
			}
		}
	}

	public virtual void endGameSuccess()
	{
		// Only the first call records the end time, so calls on later frames do not push the
		// deadline back; after a failure the failure's end time stands.
		if (!missionComplete && !missionFailed)
			missionEndTime = (int)Time.time;
		missionComplete = true;
		// The medal shows only while Level1Complete is unsaved, and that flag is written only at
		// the scene change.
		if (!PlayerPrefsX.GetBool("Level1Complete",false))
		{
			showMedal = true;
		}
	}	
	
	public virtual void endGameCrashed(bool ind)
	{
		// A failure after a success restarts the six-second wait from the failure.
		if (!missionFailed)
			missionEndTime = (int)Time.time;
		missionFailed = true;
	}	

	
	public virtual void endGameKilledFriendly()
	{
		if (!missionFailed)
			missionEndTime = (int)Time.time;
		missionFailed = true;
	}

	public virtual void OnGui()
	{
	}
}
