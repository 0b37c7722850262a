/*
 * Tells the parent to run Scare when a trigger is entered by an avengerRound-tagged object,
 * maverickFired or bombDropped.
 */
using UnityEngine;

 [System.Serializable]
public class checkForScare : MonoBehaviour {
	

	public void Start () {

	}
	
	
	public void Update ()
	{
	

	}
	
	public void OnTriggerEnter(Collider collide)
	{
		if (collide.transform.tag == "avengerRound" ||  collide.transform.name == "maverickFired" || collide.transform.name == "bombDropped")
		{
			transform.parent.SendMessage("Scare");
			Debug.Log("scareRegistered");
		}
	}
	
}
