/*
 * Runs this level's cameras and its ending. For the first seconds it switches from a pass camera
 * to a scene camera, then hands over to the main camera and the a10e audio listener. End events
 * set success or failure flags and stamp the end time. Six seconds later, Update saves completion
 * if the mission succeeded and loads either a medal scene on a first completion or the missions
 * menu. A failure that is not a crash switches to the end camera.
 */
using UnityEngine;
[System.Serializable]
public class SerbiaLevel9Script : MonoBehaviour {
	public GameObject[] targets;
	public GUITexture missionCompleteTexture;
	public GUITexture missionFailTexture;
	
	public GameObject[] deployedTargets;
	private int[] usedDeployments;
	private bool usedIndex;
	private bool missionComplete;
	private bool missionFailed;
	private int missionEndTime;
	public int cam1Die=2;
	public int cam2Die=4;
	private GameObject sceneCam;
	private GameObject passCam;
	private GameObject mainCam;
	private GameObject endCam;
	
	private bool showMedal;
	private bool playerCrashed;
	
	
	public virtual void Start () {
		sceneCam=GameObject.Find("SceneCamera");
		passCam=GameObject.Find("PassCamera");
		mainCam=GameObject.Find("Main Camera");
		endCam=GameObject.Find("endCamera");
		usedDeployments=new int[targets.Length];
		missionComplete=false;
		missionFailed=false;
		missionEndTime=0;
	}
	public virtual void checkIntroCameras() {
		if(!missionFailed) {
			// Cameras are chosen by level time: before cam1Die the pass camera, between cam1Die
			// and cam2Die the scene camera, after both the main camera. With the defaults 2 and 4,
			// the scene camera shows at 3 seconds.
			if(Time.timeSinceLevelLoad>cam1Die && Time.timeSinceLevelLoad>cam2Die) {
				//player game
				sceneCam.transform.camera.enabled=false;
				(sceneCam.GetComponent("AudioListener") as AudioListener).enabled=false;
				passCam.transform.camera.enabled=false;
				(passCam.GetComponent("AudioListener") as AudioListener).enabled=false;
				mainCam.transform.camera.enabled=true;
				if(!missionFailed)
					(GameObject.Find("a10e").GetComponent("AudioListener") as AudioListener).enabled=true;
			} else if(Time.timeSinceLevelLoad>cam1Die && Time.timeSinceLevelLoad<cam2Die) {
				//scene camera displays
				sceneCam.transform.camera.enabled=true;
				(sceneCam.GetComponent("AudioListener") as AudioListener).enabled=true;
				passCam.transform.camera.enabled=false;
				(passCam.GetComponent("AudioListener") as AudioListener).enabled=false;
				mainCam.transform.camera.enabled=false;
				(mainCam.GetComponent("AudioListener") as AudioListener).enabled=false;
			} else {
				//pass camera displays
				sceneCam.transform.camera.enabled=false;
				(sceneCam.GetComponent("AudioListener") as AudioListener).enabled=false;
				passCam.transform.camera.enabled=true;
				(passCam.GetComponent("AudioListener") as AudioListener).enabled=true;
				mainCam.transform.camera.enabled=false;
				(mainCam.GetComponent("AudioListener") as AudioListener).enabled=false;
			}
		}
		// After a failure without a crash, the end camera replaces the main camera. A crash leaves
		// the main camera on.
		if((missionFailed) && (!playerCrashed)) {
				mainCam.transform.camera.enabled=false;
				(mainCam.GetComponent("AudioListener") as AudioListener).enabled=false;
				endCam.transform.camera.enabled=true;
				(endCam.GetComponent("AudioListener") as AudioListener).enabled=true;			
		}
	}
	
	public virtual void Update () {
		checkIntroCameras();
		if(missionComplete)
			GameObject.Find("missionComplete").guiTexture.enabled=true;
		// Failure overrides success: the complete banner is hidden and the flag is cleared, so
		// Level9Complete is not saved, and no medal follows.
		if(missionFailed) {
			GameObject.Find("missionFailed").guiTexture.enabled=true;
			GameObject.Find("missionComplete").guiTexture.enabled=false;
			missionComplete=false;
			showMedal=false;
		}
		// Zero means the mission has not ended. The end time is truncated to whole seconds, so an
		// end before the first full second stays zero and starts no countdown.
		if(((missionEndTime>0) && (Time.time-missionEndTime>6))) {
			if(missionComplete) {
					PlayerPrefsX.SetBool("Level9Complete",true);
			}
			if(showMedal)
				Application.LoadLevel("medalLevel9");
			else
				Application.LoadLevel("missionsMenu");
		}
	}
	
	public virtual void endGameSuccess() {
		// Only the first end event sets the timer, so repeated calls, or a call after a failure,
		// do not delay leaving the level.
		if(!missionComplete && !missionFailed)
			missionEndTime=(int)Time.time;
	
		missionComplete=true;
		// The medal is shown only if the level was not already saved as complete, that is, on the
		// first success.
		if(!PlayerPrefsX.GetBool("Level9Complete",false))
			showMedal = true;
		
	}
	
	public virtual void endGameCrashed(bool ind) {
		Debug.Log("crashed1!");
		if(!missionFailed)
			missionEndTime=(int)Time.time;
		Debug.Log("crashed2!");
		// playerCrashed keeps checkIntroCameras from switching to the end camera.
		missionFailed=true;
		playerCrashed = true;
		
	}

	/// <summary>
	/// Works like endGameFailedEvent: it marks failure without a crash, so the end camera takes
	/// over.
	/// </summary>
	public virtual void endGameKilledFriendly() {
		if(!missionFailed)
			missionEndTime=(int)Time.time;
	
		missionFailed=true;
		
	}

	public virtual void endGameFailedEvent() {
		if(!missionFailed)
			missionEndTime=(int)Time.time;
	
		missionFailed=true;
		
	}
	
	public virtual void OnGui() {
	}
}
