using UnityEngine;

[RequireComponent(typeof(GUITexture))]

[System.Serializable]
public class trackTowardsTarget : MonoBehaviour
{
	public bool fired;
	public bool targetSelected;
	
	public Transform target;		//target that the missile seeks.
	public int maxSpeed = 120;			//how fast the missile can go.
	private float launchTime;
	private bool rocketStarted;
	/// <summary>
	/// Private, so the inspector cannot change the one-second fuse.
	/// </summary>
	private int fuseDelay = 1;			//how long the missile will wait until it activates the collider, which allows it to destroy the missile.
	private float currentSpeed = 0;//current speed of missile.
	public int damping = 0;			//how quickly the missile can change direction.
	public int launchSpeed = 30;		//The forward speed when launched.
	public float rocketAcceleration = 0.2f;	//The acceleration of the rocket over time, meant to make the rocket look like it is being propelled by force.
	
	private Camera cam;
	public Vector3 offset = Vector3.up;
	
	public bool clampToScreen = true;
	public float clampBorderSize = 0.05f;
	
	
	private Transform thisTransform;
	private Transform camTransform;
	
	private Transform parentOrientation;
	private bool soundPlayed;
	public float diveHeight = 0;
	public float diveDistance = 0;
	
	public void Start()
	{
		fired = false;
		targetSelected = false;
		rocketStarted = false;
		cam = Camera.main;
		camTransform = cam.transform;
		soundPlayed = false;
	}
		
	
	public void Update()
	{
		if(fired == true && Time.time > (launchTime + fuseDelay))
		{
			if(launchSpeed > currentSpeed)
				currentSpeed = launchSpeed;
			
			rocketStarted = true;
			gameObject.audio.enabled = true;
			if(soundPlayed == false)
			{
				gameObject.audio.Play();
				soundPlayed = true;
			}
			
			gameObject.transform.collider.enabled = true;
			
			
			Transform particleField = transform.FindChild("Smoke Trail");
			particleField.particleEmitter.enabled = true;
			gameObject.transform.rigidbody.useGravity = false;
			
			if(currentSpeed < maxSpeed)
				currentSpeed = currentSpeed + rocketAcceleration*Time.deltaTime;
			Quaternion rotation = transform.rotation;
			
			// With no target, or its marker gone, it flies straight on. While farther than
			// diveDistance it aims at a point diveHeight above the target.
			if(target != null && Vector3.Distance(gameObject.transform.position, target.transform.position) > diveDistance)//only head nose down while far away from target.
			{
				Vector3 diveOffset = new Vector3(0, -diveHeight, 0);
				// LookRotation is built from the missile minus the target, so local +z faces away;
				// the -z Translate below moves it toward the target.
				rotation = Quaternion.LookRotation(transform.position - (target.transform.position - diveOffset));
				Vector3 rotationAngles = rotation.eulerAngles;
				rotationAngles.z = 0;
				// Roll is zeroed so the missile stays upright.
				rotation.eulerAngles = rotationAngles;
				// Setting rotation directly makes the turn instant, so the RotateTowards below has
				// nothing left to turn and damping has no effect.
				transform.rotation = rotation;
				
			}
			else if(target != null)// target acquired, go directly into a chase.
			{
				rotation = Quaternion.LookRotation(transform.position - target.transform.position);
				Vector3 rotationAngles = rotation.eulerAngles;
				rotationAngles.z = 0;
				rotation.eulerAngles = rotationAngles;
				transform.rotation = rotation;
			}
			
			gameObject.transform.rotation = Quaternion.RotateTowards(gameObject.transform.rotation, rotation, damping * Time.deltaTime);
			
				
			// Moves along local -z, which points at the aim point given the reversed LookRotation.
			gameObject.transform.Translate(0, 0, -currentSpeed * Time.deltaTime);
	
		}
		
		if(targetSelected && target != null && clampToScreen)
		{
			Vector3 relativePosition = camTransform.InverseTransformPoint(target.position);
			relativePosition.z = Mathf.Max(relativePosition.z, 1);
		}
	
	}
	
	
	public void fire()
	{	
		Debug.Log("fired missile");
		// Needs an object named "a10e" carrying aircraftControlOpenSeaWithThrottle; the launch
		// speed is its speed truncated to an integer.
		launchSpeed = (int)((aircraftControlOpenSeaWithThrottle)GameObject.Find("a10e").GetComponent(typeof(aircraftControlOpenSeaWithThrottle))).speed;
		
		fired = true;
		rocketStarted = false;
		
		
		
		// Must precede unparenting, which clears the parent reference used here.
		transform.rotation = gameObject.transform.parent.rotation;

	    gameObject.transform.parent = null;
		gameObject.transform.parent = null;
		
		Vector3 localVelocity = transform.InverseTransformDirection(rigidbody.velocity);
		// Local -z is forward for this missile, so the launch velocity matches the flight
		// direction.
		localVelocity.z = -launchSpeed;
		
		
		transform.rigidbody.isKinematic = false;
		gameObject.transform.rigidbody.velocity = transform.TransformDirection(localVelocity);
		
		// Gravity stays on until the fuse expires and Update turns it off.
		gameObject.transform.rigidbody.useGravity = true;
		
		
		launchTime = Time.time;
		
	}
	
	public bool isFired()
	{
		return fired;
	}
	
	public void assignTarget(Transform t)
	{
		target = t;
		// Throws if t is null, since target.name is read before targetSelected is set.
		Debug.Log("targetAssigned: " + target.name + " ");
		targetSelected = true;
		
	}
	
	public void setParentOrientation(Transform par)
	{
		parentOrientation = par;
	}
	
}
