/*
 * Drops a torpedo under gravity, then switches it to a level run three units below the water
 * surface once it nears or hits the water. It explodes with damage on the first non-water trigger
 * it touches. Fire must be called first. Update then moves it each frame along local -z with
 * random jitter. FireMotor, reached from Update or OnCollisionEnter, sets enteredWater, which
 * keeps both callers from repeating it. Start needs a scene object named water, whose height sets
 * the surface.
 */
using UnityEngine;

[System.Serializable]
public enum FeatureType
{
	Mountains,
	Hills,
	Plateaus
}

 [System.Serializable]
public class torpedoLaunch : MonoBehaviour {
	

	public float accuracy;							//n degree offset from normal to vary shots.
	public GameObject smoke;
	public float waterSpeed;								//speed of torpedoes once in water. (to prevent the scenario where a torpedo is launched at supersonic speed and slows to 50)
	public GameObject waterEntrySplash;					//splash that is created upon the torpedo hitting the water
	public GameObject explosion;							//explosion of object hit. 
	public int damage;									//how much damage does this torpedo do?
	
	private bool fired;
	/// <summary>
	/// -1 marks that the aircraft speed has not yet been read; Update replaces it on the first
	/// fired frame, before the water switch sets waterSpeed.
	/// </summary>
	private int speed = -1;								//current speed of torpedo
	private int launchTime;
	private bool enteredWater;
	private int waterEnterTime;
	
	private float waterDepth;
	
	
	public void Start () {
		enteredWater = false;
		fired = false;
		Transform particleField = transform.FindChild("Smoke Trail");
		waterDepth = GameObject.Find("water").transform.position.y;
	}
	
	
	public void Update ()
	{
		if(fired)
		{
			if(Time.time > (launchTime + 1)) 											//time delay before the collider is activated. Only a matter of visual effect, with no purpose mechanically.
				gameObject.transform.collider.enabled = true;
			
			if(speed == -1)  //retrieve speed only once
				speed = (int)((aircraftControlOpenSeaWithThrottle)GameObject.Find("a1skyraider").GetComponent(typeof(aircraftControlOpenSeaWithThrottle))).speed;
			
		    transform.Translate(Random.Range(-accuracy, accuracy), Random.Range(-accuracy, accuracy), -speed * Time.deltaTime);
		    
	   	}
	   	
	   	if(fired == true && enteredWater == false)
	   	{
	   		// The motor starts within one unit above the surface, so a torpedo at y 10.5 over
	   		// water at y 10 switches to its underwater run.
	   		if(transform.position.y < waterDepth + 1)
	   		{
	   			FireMotor();
	   			Instantiate(waterEntrySplash, new Vector3(transform.position.x, waterDepth, transform.position.z), transform.rotation);
	   		}
	   	}
	   	
	   	if(enteredWater)
	   	{
	   		// Holds the torpedo at three units below the surface, snapping it back down and
	   		// turning the water trail on whenever it rises above that depth.
	   		if(transform.position.y > waterDepth-3)
	   		{
	   			float currentWaterDepth = waterDepth-3;
	   			Vector3 position = transform.position;
	   			position.y = currentWaterDepth;
	   			transform.position = position;
	   			transform.FindChild("WaterTrail").particleEmitter.enabled = true;
	   			transform.FindChild("WaterTrail").particleEmitter.emit = true;
	   		}
	   		
	   	}
	   	
	}
	
	
	public void Fire()
	{
		fired = true;
		gameObject.name = "torpedoLaunched";
		gameObject.transform.parent = null;
		// Stored as whole seconds: a fire at 5.7s keeps 5, so Update enables the collider after 6s
		// rather than 6.7s.
		launchTime = (int)Time.time;
		gameObject.transform.rigidbody.useGravity = true;
		gameObject.transform.rigidbody.isKinematic = false;
		
	}
	
	public void FireMotor()
	{
		enteredWater = true;
		speed = (int)waterSpeed;
		// Kinematic, so physics stops moving it and only Update's Translate carries it.
		gameObject.transform.rigidbody.isKinematic = true;
		
		Quaternion rotation = gameObject.transform.rotation;
		Vector3 newAngle = rotation.eulerAngles;
		// Zeroing pitch and roll keeps only the heading, so the underwater run is level.
		newAngle.x = 0;
		newAngle.z = 0;
		rotation.eulerAngles = newAngle;
		gameObject.transform.rotation = rotation;
		transform.position = new Vector3(transform.position.x, waterDepth-3, transform.position.z);
		Transform particleField = transform.FindChild("WaterTrail");
		particleField.particleEmitter.enabled = true;    
		gameObject.transform.rigidbody.useGravity = false;
		gameObject.name = "torpedoArmed";
		gameObject.collider.enabled = true;
		// As a trigger, later contacts arrive in OnTriggerEnter instead of OnCollisionEnter.
		gameObject.collider.isTrigger = true;
	}
	
	public void OnCollisionEnter(Collision collide)
	{
		if(collide.gameObject.layer == LayerMask.NameToLayer("Water") && enteredWater == false)
		{
			FireMotor();
			Instantiate(waterEntrySplash, transform.position, transform.rotation);
		}
	}
	
	public void OnTriggerEnter(Collider collide)
	{
		
		// Only a torpedo that has entered the water explodes, and the surface object itself is
		// ignored.
		if(collide.gameObject.name != "water" && enteredWater == true)
		{
			Debug.Log("HIT: " + collide.gameObject.name);
				//play explosion animation
				if(explosion != null)
					Instantiate(explosion, transform.position, transform.rotation);
			// Destroy takes effect after the frame, so the damage lines below still run.
			Destroy(gameObject);
			Debug.Log("HITA: " + collide.gameObject.name);
			if(collide.gameObject.GetComponent(typeof(ApplyDamageToParent)))
			{
				Debug.Log("applying damage: " + collide.gameObject.name);
				((ApplyDamageToParent)collide.gameObject.GetComponent(typeof(ApplyDamageToParent))).ApplyDamage(damage);
				// Hitting the object named m1abrams also tells the Main Camera that a friendly was
				// killed.
				if(collide.gameObject.name == "m1abrams")
					GameObject.Find("Main Camera").SendMessage("endGameKilledFriendly");
			}

			
			
			Debug.Log("HITB: " + collide.gameObject.name);
			
		}
	}
		
	
	
	
}
