using UnityEngine;

 [System.Serializable]
public class rocketFlight : MonoBehaviour
{
	

	public int rocketSpeed;	   //speed of rocket
	public int acceleration;		//acceleration of rocket
	public float accuracy;							//n degree offset from normal to vary shots.
	public float delayAfterLaunch;					//how long the rocket will be disabled after launching.
	public AudioClip rocketLaunchSound;
	
	private bool fired;
	/// <summary>
	/// Starts at 30 whatever rocketSpeed is.
	/// </summary>
	private int speed = 30;								//current speed of rocket
	private float launchTime;
	
	public void Start () {
		fired = false;
	}
	
	
	public void Update ()
	{
		if(fired)
		{
			// Acceleration is added per frame, not per second, so the climb rate depends on frame
			// rate and can overshoot rocketSpeed.
			if(speed < rocketSpeed)
				speed = speed + acceleration;
	       
	       		// The collider turns on delayAfterLaunch seconds after Fire.
	       		if(Time.time > (launchTime + delayAfterLaunch))
			{
				gameObject.transform.collider.enabled = true;
				gameObject.transform.rigidbody.isKinematic = false;
			}	
		    	// The offset is added in world units per frame, not as an angle, so the spread
		    	// does not shrink with speed.
		    	transform.Translate(Random.Range(-accuracy, accuracy), Random.Range(-accuracy, accuracy), -speed * Time.deltaTime);
		    	
	   	}
	}
	
	public void Fire()
	{
		fired = true;
		// The rename lets other scripts recognise a launched rocket by name.
		gameObject.name = "rocketFired";
		gameObject.transform.parent = null;
		((AudioSource)gameObject.GetComponent(typeof(AudioSource))).enabled = true;
		launchTime = Time.time;
		
		// Requires a "Smoke Trail" child with a particle emitter.
		Transform particleField = transform.FindChild("Smoke Trail");
		particleField.particleEmitter.enabled = true;
		
		
		if(rocketLaunchSound != null)
		{
			gameObject.audio.loop = false;
			gameObject.audio.clip = rocketLaunchSound;
			gameObject.audio.Play();
		}
	}
}
