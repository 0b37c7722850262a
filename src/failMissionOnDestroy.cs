using UnityEngine;

 [System.Serializable]
public class failMissionOnDestroy : MonoBehaviour {
	

	public void Start () {

	}
	
	
	public void Update ()
	{
	

	}
	
	public void OnDestroy()
	{
		// Runs on every destroy, including scene unload, when the "Main Camera" may already be gone.
		GameObject cam = GameObject.Find("Main Camera");
		if (cam != null)
			cam.SendMessage("endGameFailedEvent");		//if this game object is destroyed, inform the camera that the player failed the mission.
	}
	
}
