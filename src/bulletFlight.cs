using UnityEngine;

 [System.Serializable]
public class bulletFlight : MonoBehaviour {


	public int bulletSpeed;	  					//speed of bullet
	public float accuracy;							//n degree offset from normal to vary shots.
	
	public void Start () {

	}
	
	
	public void Update ()
	{
	       	  // Adds a fresh random sideways and vertical jump of up to accuracy units every
	       	  // frame, not a fixed angle, and moves the bullet along local -z.
	       	  transform.Translate(Random.Range(-accuracy, accuracy), Random.Range(-accuracy, accuracy), -bulletSpeed * Time.deltaTime);
	       
	}
}
