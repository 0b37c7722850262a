/*
 * Runs the aircraft's weapons and pause menu. Once the start delay has passed, OnGUI draws three
 * buttons: the gun button queues rounds that Update fires, the missile button starts scanning, and
 * the bomb button detaches a bomb. While scanning, Update turns a touch or click into a target
 * marker and sends it by SendMessage to the reticle and missile objects it finds by name. A
 * missile press with a lock fires the missile. Escape toggles pause, which stops game time and
 * sound.
 */
using System;
using UnityEngine;

[Serializable]
public class A10Gui : MonoBehaviour
{
	public Type a10GuiSkin = typeof(GUISkin);
	public Texture avengerGunTexture;
	public Texture maverickTexture;
	public Texture mk82BombTexture;
	public Texture continueButton;
	public Texture pausedTexture;
	public Texture pauseTexture;
	public Texture quitButton;
	public GameObject gun;
	public GameObject a10;
	public AudioClip gunStart;
	public AudioClip gunMiddle;
	public AudioClip gunEnd;
	public GameObject gunSmoke;
	public GameObject avengerRound;
	public int gunRoundsToFire;

	private float speed;
	public int missionStartDelayInSeconds;
	private GameObject missileTarget;
	public GameObject missileTargetObject;
	private RaycastHit lockOnHit= new RaycastHit();
	private float nextFire;
	private int shotsPerFiring = 1;
	private bool scanningForTarget;
	private bool targetAcquired;
	private bool paused;

	public virtual void Start()
	{
		a10 = GameObject.Find("a10e");
		gunRoundsToFire = 0;
		scanningForTarget = false;
		targetAcquired = false;
        unpause();
	}

	public virtual void Update()
	{
		// A round fires only once Time.time passes nextFire, and at most one fires per frame. So
		// 20 queued rounds take at least about 1.5 s (19 gaps of 0.08 s). While paused Time.time
		// stands still, so a burst halts.
		if (gunRoundsToFire > 0 && (!(nextFire >= Time.time)))
		{
			// The muzzle point is an offset in the gun's local axes, turned by the gun's rotation
			// and added to its position.
			Vector3 muzzleOffset = new Vector3(0,-1,-10);
			Vector3 rotatedOffset = gun.transform.rotation * muzzleOffset;
			Vector3 position = gun.transform.position + rotatedOffset;
			int shot = 0;
			Instantiate(gunSmoke, position, gun.transform.rotation);
			for (shot = 0; shot < shotsPerFiring; shot++)
			{
				Instantiate(avengerRound, position, gun.transform.rotation);
			}
			gunRoundsToFire--;
			nextFire = Time.time + 0.08f;	
		    
		}
		RaycastHit raycastHit = new RaycastHit();
	    if (scanningForTarget)
	    {
			Touch[] tsA = Input.touches;
			foreach (Touch t in tsA)
			{
				if (t.phase == TouchPhase.Began)
				{
					// Touches in the rightmost 7% of the screen are ignored: at 1000 px wide, only
					// x below 930 can set a target.
					if (t.position.x < Screen.width - Screen.width*.07f)
					{
						Ray rayA = Camera.main.ScreenPointToRay(t.position);
						// The marker goes where the second cast hits; the first cast only checks
						// that something lies under the touch.
						if (Physics.Raycast(rayA) && Physics.Raycast(rayA.origin, rayA.direction * 10,
				                                        out lockOnHit))
						{
						Destroy(missileTarget);
						missileTarget = (GameObject)Instantiate(missileTargetObject, lockOnHit.point, lockOnHit.transform.rotation);
						
						GameObject reticle = GameObject.Find("maverickTargetLockOnReticle");
                        reticle.SendMessage ("assignLockOn", missileTarget.transform);
						
						// The missile is found by name. A fired missile is renamed by the missile
						// button, so this call reaches the next missile still named maverick.
						GameObject maverick = GameObject.Find("maverick");
                        maverick.SendMessage
                             ("assignTarget", missileTarget.transform);
						
						
						targetAcquired = true;
						}
					}
				}
			}
			
			// Places a target from a mouse click, with the same 7% edge check as the touch path.
			if (Input.GetButtonDown("Fire1"))
	            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition)))
				{ 
	                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					if (Input.mousePosition.x < Screen.width - Screen.width*.07f)
					{
						if (Physics.Raycast(ray.origin, ray.direction * 10,
				                                        out lockOnHit))
						{
						Destroy(missileTarget);
						missileTarget = (GameObject)Instantiate(missileTargetObject, lockOnHit.point, lockOnHit.transform.rotation);
						
						GameObject reticle = GameObject.Find("maverickTargetLockOnReticle");
                        reticle.SendMessage ("assignLockOn", missileTarget.transform);
						
						GameObject maverick = GameObject.Find("maverick");
                        maverick.SendMessage
                             ("assignTarget", missileTarget.transform);
						
						
						targetAcquired = true;
						}
					}
	            }
	        
	    }
		if (Input.GetKeyDown(KeyCode.Escape))
		{
            if (paused)
                unpause();
            else
                pause();
		}
	}

	public virtual void OnGUI()
	{
		
	    
		if (Time.timeSinceLevelLoad > missionStartDelayInSeconds)
		{	
			
			float buttonWidth = Screen.width * 0.12f;
			float buttonHeight = Screen.height * 0.2f;
			// GUI.Button runs first, so the button is always drawn. A press while the gun audio
			// still plays is ignored, so a new burst waits for the clip to end.
			if (GUI.Button( new Rect( Screen.width * .85f, Screen.height/2 + buttonHeight*1.05f, buttonWidth, buttonHeight ), avengerGunTexture ) && !gun.audio.isPlaying) 
			{
				gun.audio.loop = false;
				gun.audio.Play();
				gunRoundsToFire = 20;
			}
			// The missile button's colour shows its state: green with a lock, red while scanning,
			// black when idle. It is reset to black below so the bomb button stays black.
			if (targetAcquired)
				GUI.backgroundColor = Color.green;
			else if (scanningForTarget)
				GUI.backgroundColor = Color.red;
			else
				GUI.backgroundColor = Color.black;
			
			if(GUI.Button( new Rect( Screen.width * .85f, Screen.height/2, buttonWidth, buttonHeight ), maverickTexture ))
			{
				GameObject missileObject = GameObject.Find("maverick");
				// First press starts scanning, while a missile is left. A press with a lock fires. A
				// press while scanning without a lock does nothing.
				if (scanningForTarget && targetAcquired)
				{
					// A parent means the missile still hangs on the aircraft; without one, the
					// press keeps the lock and does nothing.
					if (missileObject.transform.parent != null) 
					{
						missileObject.SendMessage ("fire");
						scanningForTarget = false;
						targetAcquired = false;
						// Renaming takes the missile out of Find("maverick"), so the next press
						// and the next lock reach another missile.
						missileObject.name = "maverickFired";
					}
				
				} else if (!scanningForTarget && !targetAcquired && missileObject != null)
					scanningForTarget = true;	

			}
			
			GUI.backgroundColor = Color.black;
			
			if(GUI.Button( new Rect( Screen.width * .85f, Screen.height/2 - buttonHeight*1.05f, buttonWidth, buttonHeight ), mk82BombTexture ))
			{
				GameObject bombObject = GameObject.Find("mk82Bomb");
				// With every bomb dropped, Find returns null and the press does nothing.
				if (bombObject != null && bombObject.transform.parent != null)
				{
					bombObject.SendMessage ("detachFromParent");
					bombObject.name = "bombDropped";
				} else {
					GameObject bombObject2 = GameObject.Find("mk82Bomb");
					if (bombObject2 != null && bombObject2.transform.parent != null) 
					{
					bombObject2.SendMessage ("detachFromParent");
					}
				}
			}
			
		}

        if (paused == true)
        {
            if(GUI.Button( new Rect( Screen.width * .1f, Screen.height * .75f, Screen.width * .3f, Screen.height * .2f ), continueButton ))
                unpause();
        
            if (GUI.Button( new Rect( Screen.width * .6f, Screen.height * .75f, Screen.width * .3f, Screen.height * .2f ), quitButton ))
            Application.LoadLevel("menuScene");
        
            GUI.DrawTexture(new Rect(Screen.width*.2f, Screen.height*.3f, Screen.width*.6f, Screen.height*.2f),pausedTexture);
        }
	}
	/// <summary>
	/// With timeScale at 0 Time.time stops, so queued gun rounds wait until unpause.
	/// </summary>
	public virtual void pause () {
		paused = true;
		Time.timeScale = 0;
		AudioListener.volume = 0;
	}
	/// <summary>
	/// Also called from Start, so the level begins with normal time and full volume.
	/// </summary>
	public virtual void unpause () {
		paused = false;
		Time.timeScale = 1.0f;
		AudioListener.volume = 1.0f;
	}
}
