/*
 * Steers a launched missile toward its target. Each frame it raises its speed by a fixed step up
 * to maxSpeed, faces away from the target with roll cleared, and moves along its own negative z
 * axis. A launcher calls assignTarget and then fire, which takes the parent's rotation, detaches
 * the missile and turns on its physics.
 */
using UnityEngine;

[System.Serializable]
public class SAMTrackTowardsTarget : MonoBehaviour {
    
    private bool fired;
    public Transform target;
    
    public int maxSpeed=120;
    
    private int launchTime;
    private bool rocketStarted;
    private int fuseDelay=1;
    private float currentSpeed;
    public float damping=10;
    public int launchSpeed=30;
    public float rocketAcceleration=0.2f;
    private Camera cam;
    
    public Vector3 offset = Vector3.up;
    public bool clampToScreen = true;
    public float clampBorderSize = 0.05f;
    private Transform thisTransform;
    
    private Transform parentOrientation;
    
    public virtual void Start () {
    	
    }
	public virtual void Update () {
		
	   // The step is per frame, not per second. With rocketAcceleration=0.2 and maxSpeed=120, full
	   // speed takes 600 frames.
	   increaseSpeed();
       // The look direction points away from the target because the missile moves along its
       // negative local z. With its target gone it flies straight on.
       var desiredRotation=target!=null ? Quaternion.LookRotation(transform.position-target.transform.position) : transform.rotation;
       var tempAngles=desiredRotation.eulerAngles;
       tempAngles.z=0;
       desiredRotation.eulerAngles=tempAngles;
       transform.rotation=desiredRotation;
       Debug.Log("desiredRotation: "+desiredRotation);
       Debug.Log("rRotation: "+transform.rotation);
       // The rotation was already set to desiredRotation above, so this turn is zero and the
       // missile points straight at its aim each frame.
       gameObject.transform.rotation = Quaternion.RotateTowards (transform.rotation, desiredRotation, damping*Time.smoothDeltaTime);
       		
	    gameObject.transform.Translate(0, 0, -currentSpeed * Time.deltaTime);
	}
	
	public virtual void increaseSpeed() {
		if(currentSpeed<maxSpeed)
			currentSpeed+=rocketAcceleration;
	}
	
	
	
	
	public virtual void fire() {
		Debug.Log("fired missile");
	    fired=true;
		rocketStarted=false;
		
        // The parent is read before detaching, so fire must arrive while the missile is still
        // parented.
        gameObject.transform.rotation=gameObject.transform.parent.rotation;
		transform.parent=null;
 		gameObject.transform.parent=null;
		transform.rigidbody.isKinematic=false;
		launchTime=(int)Time.time;
	}
	
	public virtual bool isFired() {
		return fired;
	}
	
	public virtual void assignTarget(GameObject t) {
		target=t.transform;
	}
	public virtual void setParentOrientation(Transform par) {
		parentOrientation=par;
	}
}
