/// <summary>
/// Runs the in-mission HUD. After missionStartDelayInSeconds it shows a gun button, which queues
/// four rounds fired 0.1 s apart with smoke and looping audio. It also shows a rocket button, which
/// sends Fire to a parented object named "torpedo". While scanning is on and no target is held,
/// Update turns a tap or click that hits a collider into a marker object. That marker is handed to
/// the lock-on reticle and to the "maverick" object. Escape toggles a pause that freezes time and
/// mutes audio, and continue and quit buttons are drawn while paused.
/// </summary>
[System.Serializable]
public class NavySkyRaiderGUI : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// With timeScale at 0, Time.time stops advancing, so the gun's 0.1 s spacing also halts until
    /// unpause.
    /// </summary>
    public virtual void pause(){
        paused = true;
        UnityEngine.Time.timeScale = 0;
        UnityEngine.AudioListener.volume = 0f;
        
    }
    
    public virtual void unpause(){
        paused = false;
        UnityEngine.Time.timeScale = 1;
        UnityEngine.AudioListener.volume = 1f;
        
    }
    
    public System.Type a10GuiSkin;
    public UnityEngine.Texture avengerGunTexture;
    public UnityEngine.Texture rocketTexture;
    public UnityEngine.Texture continueButton;
    public UnityEngine.Texture pausedTexture;
    public UnityEngine.Texture pauseTexture;
    public UnityEngine.Texture quitButton;
    public UnityEngine.GameObject gun;
    public UnityEngine.GameObject A10Aircraft;
    public UnityEngine.AudioClip gunStart;
    public UnityEngine.AudioClip gunMiddle;
    public UnityEngine.AudioClip gunEnd;
    public UnityEngine.GameObject gunSmoke;
    public UnityEngine.GameObject avengerRound;
    /// <summary>
    /// Rounds still queued. The gun button sets this to 4, and Update decrements it once per shot.
    /// </summary>
    public int gunRoundsToFire;
    public int missionStartDelayInSeconds;
    private UnityEngine.GameObject missileTarget;
    public UnityEngine.GameObject missileTargetObject;
    private UnityEngine.RaycastHit lockOnHit;
    /// <summary>
    /// The Time.time value that must be passed before the next round is fired.
    /// </summary>
    private float nextFire;
    /// <summary>
    /// Projectiles spawned per round, all at the same position and rotation. The default is 1.
    /// </summary>
    private int shotsPerFiring;
    private bool scanningForTarget;
    private bool targetAcquired;
    private bool paused;
    public NavySkyRaiderGUI()
    {
        a10GuiSkin = typeof(UnityEngine.GUISkin);
        shotsPerFiring = 1;
    }
    public virtual void Start()
    {
        A10Aircraft = UnityEngine.GameObject.Find("a10e");
        gunRoundsToFire = 0;
        scanningForTarget = false;
        targetAcquired = false;
        // Time scale and listener volume are global and survive level loads, so this resets any
        // pause left over from an earlier scene.
        unpause();
    }
    public virtual void Update()
    {
        if (gunRoundsToFire > 0)
        {
            if(nextFire < UnityEngine.Time.time)
            {
            // The spawn point is 1 unit down and 10 units back in the gun's local frame, rotated
            // with the gun so it follows its aim.
            UnityEngine.Vector3 muzzleOffset = new UnityEngine.Vector3(0.0f,-1.0f,-10.0f);
            UnityEngine.Vector3 rotatedOffset = gun.transform.rotation * muzzleOffset;
            UnityEngine.Vector3 position = gun.transform.position + rotatedOffset;
            UnityEngine.Object.Instantiate(gunSmoke, position, gun.transform.rotation);
            for (int i = 0; i < shotsPerFiring; i++){
            UnityEngine.Object.Instantiate(avengerRound, position, gun.transform.rotation);
            }
            gunRoundsToFire--;
            // With the 4 rounds queued by the button, the first fires at once and each later round
            // after 0.1 s more, so a burst spans about 0.3 s plus frame granularity.
            nextFire = UnityEngine.Time.time + 0.1f;
            }
        }
        if (gunRoundsToFire == 0)
        {
            // This only stops the looping; the current play of the clip runs out. The gun button
            // cannot start a new burst until that audio has stopped.
            gun.audio.loop = false;
        }
        // Once a target is acquired, no further taps are read.
        if (scanningForTarget && !targetAcquired)
        {
            foreach(UnityEngine.Touch touch in UnityEngine.Input.touches){
                if(touch.phase == UnityEngine.TouchPhase.Began){
            UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(touch.position);
            // The first cast tests for any hit. The second fills lockOnHit with the point where
            // the marker is placed.
            if (UnityEngine.Physics.Raycast(ray) && UnityEngine.Physics.Raycast(ray.origin, ray.direction * 10, out lockOnHit))
            {
                UnityEngine.Object.Destroy(missileTarget);
                // The marker takes the rotation of the hit object's transform, not the surface
                // normal.
                missileTarget = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(missileTargetObject, lockOnHit.point, lockOnHit.transform.rotation);
                UnityEngine.GameObject lockOn = UnityEngine.GameObject.Find("maverickTargetLockOnReticle");
                // Both the reticle and "maverick" must exist under these names, or Find returns
                // null and the SendMessage call throws.
                lockOn.SendMessage("assignLockOn", missileTarget.transform);
                UnityEngine.GameObject maverick = UnityEngine.GameObject.Find("maverick");
                maverick.SendMessage("assignTarget", missileTarget.transform);
                targetAcquired = true;
            }
                }
            }
            // Performs the same lock-on as for touches, driven by the primary fire button and the
            // mouse position.
            if (UnityEngine.Input.GetButtonDown("Fire1"))
            {
            UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
            if (UnityEngine.Physics.Raycast(ray) && UnityEngine.Physics.Raycast(ray.origin, ray.direction * 10, out lockOnHit))
            {
                UnityEngine.Object.Destroy(missileTarget);
                missileTarget = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(missileTargetObject, lockOnHit.point, lockOnHit.transform.rotation);
                UnityEngine.GameObject lockOn = UnityEngine.GameObject.Find("maverickTargetLockOnReticle");
                lockOn.SendMessage("assignLockOn", missileTarget.transform);
                UnityEngine.GameObject maverick = UnityEngine.GameObject.Find("maverick");
                maverick.SendMessage("assignTarget", missileTarget.transform);
                targetAcquired = true;
            }
            }
        }
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape)){
            if(paused==false){
                    pause();
            } else if(paused==true){
                    unpause();
            }
        }
    }
    public virtual void OnGUI()
    {
        if(UnityEngine.Time.timeSinceLevelLoad > missionStartDelayInSeconds)
        {
            // Both buttons are squares a sixth of the screen height, placed 140 px from the right
            // edge. On a 720 px-high screen the size is 120, the rocket button sits at y = 360 and
            // the gun button at y = 500.
            int buttonSize = UnityEngine.Screen.height / 6;
            // RepeatButton is true on every frame it is held, so holding it re-arms a burst
            // whenever the gun audio has stopped.
            if (UnityEngine.GUI.RepeatButton(new UnityEngine.Rect(UnityEngine.Screen.width - 140, UnityEngine.Screen.height / 2 + buttonSize + 20, buttonSize, buttonSize), avengerGunTexture))
            {
                if (!gun.audio.isPlaying )
                {
                    gun.audio.loop = true;
                    gun.audio.Play();
                    gunRoundsToFire = 4;
                }
            }
            // Tints the rocket button by lock-on state: green once a target is held, red while
            // scanning, and black otherwise. The colour is reset to black after the button is
            // drawn.
            if (targetAcquired)
            {
            UnityEngine.GUI.backgroundColor = UnityEngine.Color.green;
            } else if (scanningForTarget){
            UnityEngine.GUI.backgroundColor = UnityEngine.Color.red;
            } else {
            UnityEngine.GUI.backgroundColor = UnityEngine.Color.black;
            };
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - 140, UnityEngine.Screen.height / 2, buttonSize, buttonSize), rocketTexture))
            {
                UnityEngine.GameObject torpedo = UnityEngine.GameObject.Find("torpedo");
                // Fire is sent only while an object named "torpedo" is left with a parent; a fired
                // one is renamed.
                if (torpedo != null && torpedo.transform.parent != null)
                {
                    torpedo.SendMessage("Fire");
                }
            }
UnityEngine.GUI.backgroundColor = UnityEngine.Color.black;
        }
        
        // The pause buttons are drawn regardless of the start delay, and OnGUI still runs while
        // timeScale is 0, so they remain clickable.
        if(paused){
            if(UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.10f,UnityEngine.Screen.height * 0.75f, UnityEngine.Screen.width * 0.3f, UnityEngine.Screen.height * 0.2f), this.continueButton)){
                    this.unpause();
            }
            
            if(UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.60f,UnityEngine.Screen.height * 0.75f, UnityEngine.Screen.width * 0.3f, UnityEngine.Screen.height * 0.2f), this.quitButton)){
                    UnityEngine.Application.LoadLevel("menuScene");
            }
            
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width * 0.2f,UnityEngine.Screen.height * 0.3f,UnityEngine.Screen.width * 0.6f,UnityEngine.Screen.height * 0.2f),this.pausedTexture);
        }
    }
}
