using UnityEngine;

[System.Serializable]
[RequireComponent(typeof (GUITexture))]
public class SAMTtrackTowardsTarget : MonoBehaviour {
    
    public bool fired;
    public bool targetSelected;
    public Transform target;
    
    public int maxSpeed=120;
    
    private float launchTime;
    private bool rocketStarted;
    private int fuseDelay=1;
    private float currentSpeed;
    public int damping;
    public int launchSpeed=30;
    public float rocketAcceleration=0.2f;
    private Camera cam;
    
    public Vector3 offset = Vector3.up;
    public bool clampToScreen = true;
    public float clampBorderSize = 0.05f;
    private Transform thisTransform;
    private Transform camTransform;
    
    private Transform parentOrientation;

	private bool soundPlayed;
	public float diveHeight;
	public float diveDistance;
    
    /// <summary>
    /// Leaves fired as it is: a launcher may fire the missile in the frame it clones it, before
    /// Start runs.
    /// </summary>
    public virtual void Start () {
    	targetSelected=false;
    	rocketStarted=false;
    	cam=Camera.main;
		camTransform = cam.transform;
		soundPlayed=false;
    	
    }
	public virtual void Update () {
		
		bool targetIsOnScreen= true;
		// Nothing below runs until fuseDelay seconds after fire.
		if (fired && Time.time>launchTime+fuseDelay) {
		    // On ignition speed jumps straight up to launchSpeed, then grows by rocketAcceleration
		    // per second up to maxSpeed.
		    if(launchSpeed>currentSpeed) {
			    	currentSpeed=launchSpeed;
				  }
				rocketStarted=true;
		gameObject.audio.enabled=true;
		if(!soundPlayed) {
			gameObject.audio.Play();
			soundPlayed=true;
		}
		transform.collider.enabled=true;
		// Needs a child named "Smoke Trail" with a particle emitter, or this throws every frame
		// after ignition.
		var loudSmokeTrail=transform.FindChild("Smoke Trail");
		loudSmokeTrail.particleEmitter.enabled=true;

	
		transform.rigidbody.useGravity=false;
		if(currentSpeed<maxSpeed) {
			currentSpeed+=rocketAcceleration*Time.deltaTime;
		}
		
		Quaternion tempo=transform.rotation;
		// Beyond diveDistance the missile aims diveHeight above the target (subtracting a negative
		// y), then dives straight in once close. With no target it flies straight on.
		if(target!=null && Vector3.Distance(gameObject.transform.position,target.position)>diveDistance) {
				tempo=Quaternion.LookRotation(transform.position-(target.position-new Vector3(0,-diveHeight,0)));
				var tempor=tempo.eulerAngles;
				tempor.z=0;
				tempo.eulerAngles=tempor;
				transform.rotation=tempo;
		} else if(target!=null) {
				tempo=Quaternion.LookRotation(transform.position-target.position);
				var tempor=tempo.eulerAngles;
				tempor.z=0;
				tempo.eulerAngles=tempor;
				transform.rotation=tempo;
		}
        
        // Rotation was already snapped to tempo above, so damping has no effect here.
        gameObject.transform.rotation = Quaternion.RotateTowards (gameObject.transform.rotation, tempo, damping*Time.deltaTime);
		
		gameObject.transform.Translate(0, 0, -currentSpeed * Time.deltaTime);
		}
		
		
		
        // targetIsOnScreen is always true, so this branch runs whenever a target has been
        // assigned.
        if(targetSelected==targetIsOnScreen) {
            // check if we have a target
            if (target!=null) {
                if (clampToScreen) {
                    // convert target position to a local position relative to screen
                    var relativePosition = camTransform.InverseTransformPoint(target.position);
                    // make sure that we don't target something behind us
                    relativePosition.z = Mathf.Max(relativePosition.z, 1);
                }
            }
        }
	}
	
	public virtual void fire() {
		Debug.Log("fired missile");
	    fired=true;
		rocketStarted=false;
		
        gameObject.transform.rotation=gameObject.transform.parent.rotation;
		transform.parent=null;
 		gameObject.transform.parent=null;
 		// Launch velocity is built in local space: z is set to -launchSpeed, so the missile leaves
 		// along its negative local z, with gravity until ignition.
 		Vector3 temp=gameObject.transform.InverseTransformDirection(rigidbody.velocity);
		temp.z=-launchSpeed;
		transform.rigidbody.isKinematic=false;
		transform.rigidbody.velocity=gameObject.transform.TransformDirection(temp);
		transform.rigidbody.useGravity=true;
		launchTime=Time.time;
	}
	
	public virtual bool isFired() {
		return fired;
	}
	
	/// <summary>
	/// Takes a Transform, unlike SAMTrackTowardsTarget, which expects a GameObject from
	/// SendMessage.
	/// </summary>
	public virtual void assignTarget(Transform t) {
		target=t;
		Debug.Log("targetAssigned: "+target.name+" ");
		targetSelected=true;
	}
	public virtual void setParentOrientation(Transform par) {
		parentOrientation=par;
	}
}
