/*
 * Runs a surface-to-air launcher that checks line of sight to one target object each frame. It
 * holds a radar lock for scanTimeSeconds, then launches a cloned missile once reloadTime has
 * passed and the target is within maxRange. While locked but not firing it shows the radar-lock
 * texture. Whenever any object tagged SAMMissile exists, it shows the launch texture and plays its
 * sound instead. Both warnings are hidden once no object tagged Player remains or this launcher is
 * destroyed.
 */
using UnityEngine;
[System.Serializable]
public class SAMLauncher : MonoBehaviour {

	public GameObject missileObject;
	
	public GameObject searchForTarget;
	public float fov=60;
	public float scanTimeSeconds;
	public GameObject launcherPos;
	public float reloadTime;
	
	private float timeOfLastLaunch;	
	private RaycastHit hit ;
	private float timeOfRadarLock;
	private float radarLockTime;
	
	public LayerMask layerMask;
	private GameObject missile;
	public float maxRange;
	
	public GUITexture radarLockTexture;
	public GUITexture samLaunchedTexture;
	
	
	public virtual void Start () {
		
	}
	
	public virtual void Update () {
		// A destroyed target is not scanned, so checkForA10 still hides the warnings.
		if(searchForTarget!=null)
			scanTarget();
		checkForA10();
	}
	public virtual void checkForA10() {
		if(GameObject.FindWithTag("Player")==null)
			hideWarnings();
	}
	public virtual void scanTarget() {
		Debug.Log("Scanning");
		Debug.DrawLine(transform.position,searchForTarget.transform.position,Color.red);
		if(LineOfSight(searchForTarget.transform)) {
			// Zero means no lock, so the lock start is stamped only on the first frame of sight
			// and cleared when sight is lost.
			if(timeOfRadarLock==0) {
				timeOfRadarLock=Time.time;
			}
			// Example: with scanTimeSeconds=3, reloadTime=5 and a lock starting at t=10, the first
			// launch comes just after t=13. The lock is not reset by a launch, so while sight
			// holds the next one waits until five seconds after that launch.
			if(Time.time>(timeOfRadarLock+scanTimeSeconds) && Time.time>timeOfLastLaunch+reloadTime && Vector3.Distance(searchForTarget.transform.position,transform.position)<maxRange) {
				launchRocket(searchForTarget);
			}
			else {
				displaySAMWarning();
			}
		} else {
			timeOfRadarLock=0;
			hideRadarLockTexture();
		}
		// Only the tag is checked, so a missile from any launcher raises this launcher's launch
		// warning.
		if(GameObject.FindWithTag("SAMMissile"))
				displaySAMLaunchWarning();
			else 
				hideSAMLaunched();
		
	}
	
	public virtual void displaySAMLaunchWarning() {
		samLaunchedTexture.guiTexture.enabled=true;
		radarLockTexture.guiTexture.enabled=false;
		if(!samLaunchedTexture.audio.isPlaying)
			samLaunchedTexture.audio.Play();
	}
	
	public virtual void hideRadarLockTexture() {
		radarLockTexture.guiTexture.enabled=false;
	}
	public virtual void hideSAMLaunched() {
		samLaunchedTexture.guiTexture.enabled=false;
		if(samLaunchedTexture.audio.isPlaying)
			samLaunchedTexture.audio.Stop();
	}
	public virtual void displaySAMWarning() {
		// The launch warning takes precedence: the lock texture is turned on only while the launch
		// texture is off.
		if(!samLaunchedTexture.guiTexture.enabled)
			radarLockTexture.guiTexture.enabled=true;
	}
	public virtual void hideWarnings() {
		samLaunchedTexture.guiTexture.enabled=false;
		radarLockTexture.guiTexture.enabled=false;
		if(samLaunchedTexture.audio.isPlaying)
			samLaunchedTexture.audio.Stop();
	}
	
	/// <summary>
	/// Any collider on a layerMask layer between a point two units above the launcher and the
	/// target's position counts as blocking.
	/// </summary>
	public virtual bool LineOfSight(Transform target) {
     	RaycastHit hit;
     	// Does the ray intersect any objects on the layers of layerMask
     	if(Physics.Linecast(transform.position+new Vector3(0,2,0), target.position, out hit, layerMask))  {
			return false;
		}
		return true;
	}
	
	public virtual void launchRocket(GameObject target) {
		missile=(GameObject)Instantiate( missileObject, launcherPos.transform.position, launcherPos.transform.rotation );
		timeOfLastLaunch=Time.time;
		missile.transform.SendMessage("assignTarget",target);
		// Parenting must come before fire, because the missile's fire handler copies its parent's
		// rotation and then detaches.
		missile.transform.parent=gameObject.transform;
		missile.transform.SendMessage("fire");
	}
	
	public virtual void OnDestroy() {
		hideWarnings();
	}
}
