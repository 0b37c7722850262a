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
		// Runs on every destroy, including scene unload, and needs an object named "Main Camera"
		// or it throws.
		GameObject.Find("Main Camera").SendMessage("endGameFailedEvent");		//if this game object is destroyed, inform the camera that the player failed the mission.
	}
	
}
