/*
 * Attaches a behaviour whose Start and Update do nothing.
 */
using UnityEngine;

 [System.Serializable]
public class strobeLight : MonoBehaviour
{
	

	

	public void Start () {
  	}
	
	
	public void Update ()
	{
	}
}
