using UnityEngine;

[RequireComponent(typeof(GUITexture))]

[System.Serializable]
public class alternativeTrackTowardsTarget : MonoBehaviour
{
	/// <summary>
	/// Set only by fire(), never cleared, so after launch Update moves the missile every frame
	/// while the component lives.
	/// </summary>
	private bool fired;
	private bool targetSelected;
	
	public Transform target;		//target that the missile seeks.
	public int maxSpeed = 120;			//how fast the missile can go.
	private float launchTime;
	private bool rocketStarted;
	public int fuseDelay = 2;			//how long the missile will wait until it activates the collider, which allows it to destroy the missile.
	private float currentSpeed = 0.0f;//current speed of missile.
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
	public float diveHeight = 0.0f;
	public float diveDistance = 0.0f;
	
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
		// The motor starts fuseDelay seconds after fire(); with fuseDelay 2 and a fire at 5.7s it
		// starts after 7.7s.
		if(fired && Time.time > (launchTime + fuseDelay))
		{
			// Raises the speed to at least launchSpeed once the motor lights; a speed already
			// above it is left alone.
			if(launchSpeed > currentSpeed)
				currentSpeed = launchSpeed;
			
			rocketStarted = true;
			gameObject.audio.enabled = true;
			// Audio is enabled every frame but played only on the first motor frame, so the clip
			// is not restarted each frame.
			if(soundPlayed == false)
			{
				gameObject.audio.Play();
				soundPlayed = true;
			}
			
			gameObject.transform.collider.enabled = true;
			
			
			// Requires a child named "Smoke Trail" with a particle emitter, or this line throws
			// once the fuse expires.
			Transform particleField = transform.FindChild("Smoke Trail");
			particleField.particleEmitter.enabled = true;
			gameObject.transform.rigidbody.useGravity = false;
			
			// Acceleration is per second; at 0.2 it takes 450 seconds to climb from 30 to 120, and
			// the last step can overshoot maxSpeed.
			if(currentSpeed < maxSpeed)
				currentSpeed = currentSpeed + rocketAcceleration*Time.deltaTime;
			
			// Flies along local -z, its launch heading, with no steering toward target.
			gameObject.transform.Translate(0, 0, -currentSpeed * Time.deltaTime);
	
		}
		
		if(targetSelected && target != null && clampToScreen)
		{
			Vector3 relativePosition = camTransform.InverseTransformPoint(target.position);
			// The clamped camera-space point is only computed locally and has no effect on
			// anything.
			relativePosition.z = Mathf.Max(relativePosition.z, 1);
		}
	
	}
	
	
	public void fire()
	{	
		Debug.Log("fired missile");
		
		fired = true;
		rocketStarted = false;
		
		
		
		// Must run before unparenting, since it copies the launcher's rotation and the parent
		// reference is gone afterwards; a missile with no parent throws here.
		transform.rotation = gameObject.transform.parent.rotation;

	    gameObject.transform.parent = null;
		gameObject.transform.parent = null;
		
		Vector3 localVelocity = transform.InverseTransformDirection(rigidbody.velocity);
		// Keeps the inherited sideways and vertical velocity but sets the forward part to
		// -launchSpeed in local space.
		localVelocity.z = -launchSpeed;
		
		transform.rigidbody.isKinematic = false;
		gameObject.transform.rigidbody.velocity = transform.TransformDirection(localVelocity);
		
		// Gravity pulls the missile down until the fuse expires and Update switches gravity off.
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
		Debug.Log("targetAssigned: " + target.name + " ");
		targetSelected = true;
		
	}
	
	public void setParentOrientation(Transform par)
	{
		parentOrientation = par;
	}
	
}
