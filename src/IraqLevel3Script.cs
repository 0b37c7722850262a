/*
 * Runs a strike mission. Start places each target prefab at a random spawn point, at least 12
 * units from the earlier targets. Update runs the timed intro cameras, counts destroyed targets
 * and handles the end of the mission. The success and failure handlers set shared flags and an end
 * time. Six seconds after that time, the level loads the medal scene on a first win, or the
 * missions menu otherwise.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class IraqLevel3Script : MonoBehaviour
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
	private GameObject endCam;
	private bool showMedal;
	private bool playerCrashed;
	public int cam1Die;
	public int cam2Die;

	public IraqLevel3Script()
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
		deployedTargets = new GameObject[targets.Length];
		usedDeployments = new int[targets.Length];
		missionComplete = false;
		missionFailed = false;
		missionEndTime = 0;
		playerCrashed = false;
		for (int i = 0; i < targets.Length; i++)
		{
			// Retries target i until it lands at least 12 units from every earlier target; each
			// rejected copy is destroyed at the start of the next try.
			for (;;)
			{
				if (deployedTargets[i] != null)
				{
					UnityEngine.Object.Destroy(deployedTargets[i]);
				}
				// Gives an index from 0 to n-1. With 4 points and a random value of 0.9: 3.6
				// rounds to 4, minus 0.5 gives 3.5, and the int cast gives 3. A value near 0 gives
				// -0.5, which truncates to 0.
				float spawnIndex = Mathf.RoundToInt(UnityEngine.Random.value * targetSpawnPoints.Length) - 0.5F;
				deployedTargets[i] = (GameObject)UnityEngine.Object.Instantiate(targets[i], targetSpawnPoints[(int)spawnIndex].transform.position, targetSpawnPoints[(int)spawnIndex].transform.rotation);
				usedIndex = false;
				deployedTargets[i].transform.rotation = UnityEngine.Random.rotation;
				// Quaternion is a struct, so each changed component must be written back through
				// the transform.
				Quaternion rotation = deployedTargets[i].transform.rotation;
				rotation.z = 0;
				deployedTargets[i].transform.rotation = rotation;
				rotation = deployedTargets[i].transform.rotation;
				rotation.x = 0;
				deployedTargets[i].transform.rotation = rotation;
				// The first target has nothing to compare against, so its first placement is kept.
				if (i > 0)
				{
					int other = 0;
					while (other < i)
					{
						if (Vector3.Distance(deployedTargets[i].transform.position, deployedTargets[other].transform.position) < 12)
						{
							usedIndex = true;
						}
						other++;
					}
				}
				if (!usedIndex)
				{
					break;
				}
			}
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("target ", i), " placed: "));
		}
	}

	public virtual void checkIntroCameras()
	{
		if (!missionFailed)
		{
			// With the defaults 2 and 4, the pass camera shows up to 2 seconds, the scene camera
			// between 2 and 4, and after that the main camera with the a10e's listener.
			if (Time.timeSinceLevelLoad > cam1Die && Time.timeSinceLevelLoad > cam2Die)
			{
				sceneCam.transform.camera.enabled = false;
				((AudioListener)sceneCam.GetComponent(typeof(AudioListener))).enabled = false;
				passCam.transform.camera.enabled = false;
				((AudioListener)passCam.GetComponent(typeof(AudioListener))).enabled = false;
				mainCam.transform.camera.enabled = true;
				if (!missionFailed)
				{
					((AudioListener)GameObject.Find("a10e").GetComponent(typeof(AudioListener))).enabled = true;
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
		// After a crash this switch to the end camera is skipped; every other failure takes it.
		if (missionFailed && !playerCrashed)
		{
			mainCam.transform.camera.enabled = false;
			((AudioListener)mainCam.GetComponent(typeof(AudioListener))).enabled = false;
			((AudioListener)GameObject.Find("a10e").GetComponent(typeof(AudioListener))).enabled = false;
			endCam.transform.camera.enabled = true;
			((AudioListener)endCam.GetComponent(typeof(AudioListener))).enabled = true;
			GameObject.Find("missionFailed").guiTexture.enabled = true;
		}
	}

	public virtual void Update()
	{
		checkIntroCameras();
		int destroyedCount = 0;
		int index = 0;
		// Destroyed objects compare equal to null, so this counts the targets that are gone. With
		// no targets the loop never runs, so the mission can't succeed this way.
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
		// This runs after the success check, so a failure in the same frame overrides completion:
		// the level is not saved as complete and no medal follows.
		if (missionFailed)
		{
			GameObject.Find("missionFailed").guiTexture.enabled = true;
			GameObject.Find("missionComplete").guiTexture.enabled = false;
			missionComplete = false;
			showMedal = false;
			Debug.Log("breakPointReached3");
		}
		// The end time is stored in whole seconds, so an end at 10.7 seconds stores 10, and the
		// scene changes on the first frame after 16 seconds.
		if (missionEndTime > 0 && Time.time - missionEndTime > 6)
		{
			if (missionComplete)
			{
				// Once this flag is saved, endGameSuccess leaves showMedal off on later wins.
				PlayerPrefsX.SetBool("Level3Complete", true);
			}
			if (showMedal)
			{
				Application.LoadLevel("medalLevel3");
			}
			else
			{
				Application.LoadLevel("missionsMenu");
			}
		}
	}

	public virtual void endGameSuccess()
	{
		// This is called every frame once all targets are gone, so only the first end time is
		// kept; after a failure the failure's end time stands.
		if (!missionComplete && !missionFailed)
		{
			missionEndTime = (int)Time.time;
		}
		missionComplete = true;
		if (!PlayerPrefsX.GetBool("Level3Complete", false))
		{
			showMedal = true;
		}
	}

	public virtual void endGameCrashed(bool ind)
	{
		// Only the first failure sets the end time, so the six-second countdown runs from it.
		if (!missionFailed)
		{
			missionEndTime = (int)Time.time;
		}
		missionFailed = true;
		// This flag is what keeps checkIntroCameras from switching to the end camera after a
		// crash.
		playerCrashed = true;
	}

	public virtual void endGameKilledFriendly()
	{
		if (!missionFailed)
		{
			missionEndTime = (int)Time.time;
		}
		missionFailed = true;
	}

	public virtual void endGameFailedEvent()
	{
		if (!missionFailed)
		{
			missionEndTime = (int)Time.time;
		}
		missionFailed = true;
	}

	public virtual void OnGui()
	{
	}

	public virtual void Main()
	{
	}
}
