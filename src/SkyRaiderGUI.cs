/*
 * Draws the in-flight weapon buttons and the pause screen, and carries out their effects. The held
 * gun button queues a four-round burst, which Update fires at a tenth of a second per round as
 * smoke and round clones at the muzzle. The missile and bomb buttons find the next mounted weapon
 * by name and send it a message. While scanning, a touch or click on a collider places a target
 * marker and passes it to the lock-on reticle and to the missile. Escape toggles pause, which
 * stops time and sound.
 */
using UnityEngine;
using System;
[System.Serializable]
public class SkyRaiderGUI : MonoBehaviour {
	public Type a10GuiSkin = typeof(GUISkin);
	public Texture avengerGunTexture;
	public Texture rocketTexture;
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

	public int gunRoundsToFire=0;
	private int shotsPerFiring=1;
	
	public int missionStartDelayInSeconds;
	
	
	private GameObject missileTarget;	
	
	public GameObject missileTargetObject;
	private RaycastHit lockOnHit;
	private float nextFire;
	
	private bool scanningForTarget;
	private bool targetAcquired;
	
	private bool paused;
	
	public virtual void Start () {
		a10=GameObject.Find("a10e");
		gunRoundsToFire=0;
		scanningForTarget=false;
		targetAcquired=false;
		// Start always unpauses, which restores the global time scale and volume that an earlier
		// pause may have left at zero.
		unpause();
	}
	
	public virtual void Update () {
		//Shoot gun
		if((gunRoundsToFire>0) && (Time.time>=nextFire)) {
			// The offset is in the gun's local space: rotated by the gun's rotation, it places the
			// spawn point ten units along the gun's negative z and one unit below.
			var muzzleOffset=new Vector3(0,-1,-10);
			
			var rotatedOffset = gun.transform.rotation * muzzleOffset;
			var position = gun.transform.position + rotatedOffset;
			Instantiate(gunSmoke,position,gun.transform.rotation);
			for(var i=0;i<shotsPerFiring;i++)
				Instantiate(avengerRound,position,gun.transform.rotation);
			gunRoundsToFire--;
			// Example: with gunRoundsToFire=4, rounds leave at about t, t+0.1, t+0.2 and t+0.3. At
			// most one fires per frame, so a low frame rate stretches the burst.
			nextFire=Time.time+0.1f;
		}	
		// Once the burst is used up, looping is turned off so the current clip plays out and
		// stops.
		if(gunRoundsToFire==0)
			gun.audio.loop=false;

		if(scanningForTarget && !targetAcquired) {
			foreach (Touch touch in Input.touches) {
		    	if (touch.phase == TouchPhase.Began) {
		       		Ray rayPosition=Camera.main.ScreenPointToRay(touch.position);
		       		// The first cast only tests for any hit. The second fills lockOnHit, and
		       		// scaling its direction does not limit its distance. The old marker is
		       		// destroyed so that only one exists.
		       		if(Physics.Raycast(rayPosition) && Physics.Raycast(rayPosition.origin, rayPosition.direction*10,out lockOnHit)) {
		       			Destroy(missileTarget);
		       			missileTarget=(GameObject)Instantiate(missileTargetObject,lockOnHit.point,lockOnHit.transform.rotation);
		       			var tempMissTargetLockOn=GameObject.Find("maverickTargetLockOnReticle");
		       			tempMissTargetLockOn.SendMessage("assignLockOn",missileTarget.transform);
		       			var tempMissTarget=GameObject.Find("maverick");
		       			tempMissTarget.SendMessage("assignTarget",missileTarget.transform);
		       			// Once a target is acquired, further touches and clicks are ignored.
		       			targetAcquired=true;
		       		}
		    	}
			}
			
			if(Input.GetButtonDown("Fire1")) {
				Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
		       		if(Physics.Raycast(ray) && Physics.Raycast(ray.origin, ray.direction*10,out lockOnHit)) {
		       			Destroy(missileTarget);
		       			missileTarget=(GameObject)Instantiate(missileTargetObject,lockOnHit.point,lockOnHit.transform.rotation);
		       			var tempMissTargetLockOn=GameObject.Find("maverickTargetLockOnReticle");
		       			tempMissTargetLockOn.SendMessage("assignLockOn",missileTarget.transform);
		       			var tempMissTarget=GameObject.Find("maverick");
		       			tempMissTarget.SendMessage("assignTarget",missileTarget.transform);
		       			targetAcquired=true;
		       		}
		     }
		}
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(paused)
				unpause();
			else
				pause();
		}	
	}

	public virtual void OnGUI () {
		// Weapon buttons appear only after missionStartDelayInSeconds of level time. The pause
		// screen below is drawn regardless.
		if(Time.timeSinceLevelLoad>missionStartDelayInSeconds) {
		// Buttons are squares one sixth of the screen height, stacked at the right edge with bombs
		// above centre, the missile at centre and the gun below. Example: at 720 pixels high, res
		// is 120 and the gun button starts at y=500.
		int res=Screen.height/6;
		// RepeatButton is true on every GUI pass while held, but a burst starts only when the gun
		// sound is not playing. Holding the button therefore refires only after the looping clip
		// has ended.
		if(GUI.RepeatButton(new Rect (Screen.width-140,Screen.height/2+res+20,res,res), avengerGunTexture)) {
			if(!gun.audio.isPlaying) {
				gun.audio.loop=true;
   				gun.audio.Play();
				gunRoundsToFire=4;
			}
		}
		// The missile button's tint shows lock state: green with a target, red while scanning,
		// black otherwise. It is set back to black before the bomb button is drawn.
		if(targetAcquired)
			GUI.backgroundColor=Color.green;
		else if(scanningForTarget)
			GUI.backgroundColor=Color.red;
		else
			GUI.backgroundColor=Color.black;
			
		if(GUI.Button(new Rect (Screen.width-140,Screen.height/2,res,res), rocketTexture)) {
			var rocket=GameObject.Find("rocket");
			// A parent means the missile is still mounted on the plane; once it is fired and
			// renamed, Find returns null and extra presses do nothing.
			if(rocket!=null && rocket.transform.parent!=null) {
				rocket.SendMessage("Fire");
			}
		}
		GUI.backgroundColor=Color.black;
		if(GUI.Button(new Rect (Screen.width-140,Screen.height/2-(res+20),res,res), mk82BombTexture)) {
			var mk82Bomb=GameObject.Find("mk82Bomb");
			// With every bomb dropped, Find returns null and the press does nothing.
			if(mk82Bomb!=null && mk82Bomb.transform.parent!=null) {
				mk82Bomb.SendMessage("detachFromParent");
				// Renaming the dropped bomb lets the next Find return another bomb that is still
				// mounted.
				mk82Bomb.name="bombDropped";
			} else {
				var bombDropped=GameObject.Find("mk82Bomb");
				if(bombDropped!=null && bombDropped.transform.parent!=null)
					bombDropped.SendMessage("detachFromParent");
			}
   		}
		}
		if(paused) {
			if(GUI.Button(new Rect (Screen.width*0.1f,Screen.height*0.75f,Screen.width*0.3f,Screen.height*0.2f), continueButton)) {
				unpause();
		   	}
			if(GUI.Button(new Rect (Screen.width*0.6f,Screen.height*0.75f,Screen.width*0.3f,Screen.height*0.2f), quitButton)) {
				Application.LoadLevel("menuScene");
		   	}
	   		GUI.DrawTexture(new Rect(Screen.width*0.2f,Screen.height*0.3f,Screen.width*0.6f,Screen.height*0.2f),pausedTexture);
		}
	}
	
	public virtual void pause() {
		paused=true;
		// A zero time scale freezes Time.time, which also stalls the gun burst timing. OnGUI keeps
		// running, so the pause buttons still respond.
		Time.timeScale=0;
		AudioListener.volume=0;
	}
	
	public virtual void unpause() {
		paused=false;
		Time.timeScale=1;
		AudioListener.volume=1;
	}
}
