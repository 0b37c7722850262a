/// <summary>
/// Flies an aircraft object forward every frame and steers it from accelerometer tilt and arrow
/// keys, while an on-screen slider sets the throttle. Start loads stored preferences and starts the
/// looping engine sound. Update waits controlsEnabledDelayInSeconds after level load and calibrates
/// once through ResetAxes. Each frame it then eases speed toward the throttle target, turns the
/// unsmoothed tilt offset into pitch and roll, adds yaw from the bank angle, moves the object,
/// clamps it to a box and, under simple controls, caps pitch and roll. OnGUI shows the throttle
/// slider on the same delay and writes throttleValue, which Update reads.
/// </summary>
[System.Serializable]
public class aircraftControlOpenSeaWithThrottleNew : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Rest tilt captured by ResetAxes in the same remapped form that Update builds; it stays zero
    /// until calibration.
    /// </summary>
    private UnityEngine.Vector3 zeroAc;
    private UnityEngine.Vector3 curAc;
    private float sensH = 10;
    private float sensV = 10;
    private float smooth = 0.5f;
    private float GetAxisH;
    private float GetAxisV;
    /// <summary>
    /// Scales the tilt and arrow-key rotation rates.
    /// </summary>
    public int maneuveurability = 4;
    /// <summary>
    /// Current forward speed, eased toward initialSpeed plus 20 times throttleValue; initialSpeed
    /// also divides the engine pitch term, so it needs to be non-zero.
    /// </summary>
    public float speed = 25;
    public float initialSpeed = 25;
    /// <summary>
    /// Peak yaw rate in degrees per second, reached at a 90 degree bank.
    /// </summary>
    public int bankCoefficient = 15;
    public float simpleControlsYawFactor = 10;
    public float enginePitchChangeMultiplier = 0.3f;
    public float enginePitchBaseValue = 1.5f;
    /// <summary>
    /// Limits of the box that checkForOutOfBounds enforces; y has only a maximum.
    /// </summary>
    public int zBoundsMin = -1385;
    public int zBoundsMax = 15000;
    public int xBoundsMin = -8000;
    public int xBoundsMax = 2000;
    public int yBoundsMax = 460;
    public UnityEngine.AudioClip engineSound;
    private UnityEngine.GameObject wingtip1;
    private UnityEngine.GameObject wingtip2;
    private bool advancedControls;
    private bool absoluteAccelerometer;
    private float controlSensitivity;
    private bool controlsEnabled;
    private bool controlsCalibrated;
    private bool gyroEnabled = false;
    /// <summary>
    /// Seconds after level load before tilt and keys steer, calibration runs and the slider shows.
    /// </summary>
    public int controlsEnabledDelayInSeconds = 4;
    public UnityEngine.Texture2D throttleBackground;
    public UnityEngine.GUISkin guiSkin;
    /// <summary>
    /// Throttle in 0..1, written by the OnGUI slider and read by Update; Start sets it to 0.75.
    /// </summary>
    private float throttleValue = 0.5f;
    private UnityEngine.GameObject a10GuiScript;

    /// <summary>
    /// Stores the present tilt as neutral. gyroEnabled is forced to false, so the accelerometer
    /// block always runs.
    /// </summary>
    public virtual void ResetAxes()
    {
        gyroEnabled = false;
        if (!gyroEnabled)
            {
                zeroAc = UnityEngine.Vector3.zero;
                // The device y reading, negated, becomes the x (pitch) term, x becomes the z
                // (roll) term, and y stays 0. A reading of x 0.3 and y -0.8 gives (0.8, 0, 0.3),
                // whose squared length of 0.73 keeps it unnormalised.
                zeroAc.x = -UnityEngine.Input.acceleration.y;
                zeroAc.z = UnityEngine.Input.acceleration.x;
                if (zeroAc.sqrMagnitude > 1)
                    {
                        zeroAc.Normalize();
                    }
            }
        curAc = UnityEngine.Vector3.zero;
        controlsCalibrated = true;
    }

    public virtual void Start()
    {
        UnityEngine.Input.compensateSensors = true;
        throttleValue = 0.75f;
        this.gameObject.audio.loop = true;
        this.gameObject.audio.clip = engineSound;
        this.gameObject.audio.volume = 0.4f;
        this.gameObject.audio.Play();
        advancedControls = PlayerPrefsX.GetBool("advancedControls", true);
        absoluteAccelerometer = PlayerPrefsX.GetBool("absoluteAccelerometer", false);
        controlSensitivity = UnityEngine.PlayerPrefs.GetFloat("controlSensitivity", 1f);
        // Keeps the screen on during tilt play.
        UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;
    }

    public virtual void Update()
    {
        // ResetAxes runs once, on the first frame after the delay, and before this frame's tilt is
        // read, so steering starts from a zero offset.
        if (UnityEngine.Time.timeSinceLevelLoad > controlsEnabledDelayInSeconds)
            {
                controlsEnabled = true;
                if (!controlsCalibrated)
                    {
                        ResetAxes();
                        controlsCalibrated = true;
                    }
            }
        // With level flight and speed equal to initialSpeed the pitch is 1.5 + 0.7 = 2.2;
        // localRotation.x is a quaternion component, not an angle.
        float pitch = enginePitchBaseValue - (this.gameObject.transform.localRotation.x * enginePitchChangeMultiplier) + ((speed * 0.7f) / initialSpeed);
        this.gameObject.audio.pitch = pitch;
        float curSpeed;
        // Throttle 0.75 targets 40 with the defaults, and speed gains half the gap per second,
        // which is 0.15 at deltaTime 0.02 starting from 25.
        float setSpeed = initialSpeed + (throttleValue * 20);
        float diffSpeed = setSpeed - speed;
        speed += diffSpeed * 0.5f * UnityEngine.Time.deltaTime;
        curSpeed = speed * UnityEngine.Time.deltaTime;
        UnityEngine.Vector3 cur;
        cur = UnityEngine.Vector3.zero;
        // Each frame's reading is remapped and length-clamped exactly like zeroAc, with no
        // smoothing, and then the neutral is subtracted.
        cur.x = -UnityEngine.Input.acceleration.y;
        cur.z = UnityEngine.Input.acceleration.x;
        if (cur.sqrMagnitude > 1)
            {
                cur.Normalize();
            }
        cur -= zeroAc;
        if (controlsEnabled)
            {
                // The offset is in g units, not degrees: an x offset of 0.5 with maneuveurability
                // 4 pitches 2 degrees per second, which is 0.04 at deltaTime 0.02.
                this.gameObject.transform.Rotate(new UnityEngine.Vector3(cur.x * maneuveurability * UnityEngine.Time.deltaTime, 0, cur.z * maneuveurability * UnityEngine.Time.deltaTime));
            }
        // Yaw is bankCoefficient * sin(bank), giving 7.5 degrees per second at a 30 degree bank
        // and -7.5 at 330, scaled here to this frame.
        float yRotFromBankAngle = determineRotationFromBankAngle(this.gameObject.transform.localEulerAngles.z) * UnityEngine.Time.deltaTime;
        if (advancedControls)
            {
                this.transform.Rotate(0, yRotFromBankAngle, 0);
            }
        else
            {
                // Simple controls square the scaled yaw and put back its sign per branch; zero yaw
                // adds nothing.
                if (yRotFromBankAngle > 0)
                    {
                        this.transform.Rotate(0, controlSensitivity * UnityEngine.Mathf.Pow(yRotFromBankAngle * simpleControlsYawFactor, 2), 0);
                    }
                else
                    {
                        if (yRotFromBankAngle < 0)
                            {
                                this.transform.Rotate(0, controlSensitivity * -UnityEngine.Mathf.Pow(yRotFromBankAngle * simpleControlsYawFactor, 2), 0);
                            }
                    }
            }
        // Moves along local -z, and the box clamp follows.
        this.transform.Translate(0, 0, -curSpeed);
        checkForOutOfBounds();
        if (!this.gameObject.audio.isPlaying)
            {
                this.gameObject.audio.Play();
            }
        // Keys add fixed rates: up pitches at 0.4 and down at 0.6 times maneuveurability degrees
        // per second. Left and right rewrite the world z Euler angle.
        if (UnityEngine.Input.GetKey("up") && controlsEnabled)
            {
                this.gameObject.transform.Rotate(new UnityEngine.Vector3(-0.4f * maneuveurability * UnityEngine.Time.deltaTime, 0, 0));
            }
        if (UnityEngine.Input.GetKey("down") && controlsEnabled)
            {
                this.gameObject.transform.Rotate(new UnityEngine.Vector3(0.6f * maneuveurability * UnityEngine.Time.deltaTime, 0, 0));
            }
        if (UnityEngine.Input.GetKey("left") && controlsEnabled)
            {
                float bank = this.gameObject.transform.eulerAngles.z - maneuveurability * UnityEngine.Time.deltaTime;
                UnityEngine.Vector3 angles = this.gameObject.transform.eulerAngles;
                angles.z = bank;
                this.gameObject.transform.eulerAngles = angles;
            }
        if (UnityEngine.Input.GetKey("right") && controlsEnabled)
            {
                float bank = this.gameObject.transform.eulerAngles.z + maneuveurability * UnityEngine.Time.deltaTime;
                UnityEngine.Vector3 angles = this.gameObject.transform.eulerAngles;
                angles.z = bank;
                this.gameObject.transform.eulerAngles = angles;
            }
        // Caps pitch at 20 degrees and roll at 30 degrees either way, using Euler values in
        // 0..360; on x, 25 becomes 20 and 300 becomes 340.
        if (!advancedControls)
            {
                if (this.transform.eulerAngles.x > 20)
                    {
                        if (this.transform.eulerAngles.x <= 180)
                            {
                                UnityEngine.Vector3 angles = this.transform.eulerAngles;
                                angles.x = 20;
                                this.transform.eulerAngles = angles;
                            }
                    }
                if (this.transform.eulerAngles.x > 180)
                    {
                        if (this.transform.eulerAngles.x < 340)
                            {
                                UnityEngine.Vector3 angles = this.transform.eulerAngles;
                                angles.x = 340;
                                this.transform.eulerAngles = angles;
                            }
                    }
                if (this.transform.eulerAngles.z > 30)
                    {
                        if (this.transform.eulerAngles.z <= 180)
                            {
                                UnityEngine.Vector3 angles = this.transform.eulerAngles;
                                angles.z = 30;
                                this.transform.eulerAngles = angles;
                            }
                    }
                if (this.transform.eulerAngles.z > 180)
                    {
                        if (this.transform.eulerAngles.z < 330)
                            {
                                UnityEngine.Vector3 angles = this.transform.eulerAngles;
                                angles.z = 330;
                                this.transform.eulerAngles = angles;
                            }
                    }
            }
    }

    public virtual void UpdateFixed()
    {
    }

    /// <summary>
    /// Converts a bank in degrees to a yaw rate of bankCoefficient times its sine, which is zero
    /// when level or inverted.
    /// </summary>
    public virtual float determineRotationFromBankAngle(float bank)
    {
        float yRotation = 0;
        bank *= UnityEngine.Mathf.Deg2Rad;
        yRotation = bankCoefficient * UnityEngine.Mathf.Sin(bank);
        return yRotation;
    }

    /// <summary>
    /// Clamps each axis to the box separately; no limit applies to low y.
    /// </summary>
    public virtual void checkForOutOfBounds()
    {
        if (this.gameObject.transform.position.z < zBoundsMin)
            {
                UnityEngine.Vector3 position = this.gameObject.transform.position;
                position.z = zBoundsMin;
                this.gameObject.transform.position = position;
            }
        if (this.gameObject.transform.position.z > zBoundsMax)
            {
                UnityEngine.Vector3 position = this.gameObject.transform.position;
                position.z = zBoundsMax;
                this.gameObject.transform.position = position;
            }
        if (this.gameObject.transform.position.y > yBoundsMax)
            {
                UnityEngine.Vector3 position = this.gameObject.transform.position;
                position.y = yBoundsMax;
                this.gameObject.transform.position = position;
            }
        if (this.gameObject.transform.position.x < xBoundsMin)
            {
                UnityEngine.Vector3 position = this.gameObject.transform.position;
                position.x = xBoundsMin;
                this.gameObject.transform.position = position;
            }
        if (this.gameObject.transform.position.x > xBoundsMax)
            {
                UnityEngine.Vector3 position = this.gameObject.transform.position;
                position.x = xBoundsMax;
                this.gameObject.transform.position = position;
            }
    }

    /// <summary>
    /// Returns r such that a * r = b, which is b relative to a.
    /// </summary>
    public virtual UnityEngine.Quaternion FromToRotation(UnityEngine.Quaternion a, UnityEngine.Quaternion b)
    {
        return UnityEngine.Quaternion.Inverse(a) * b;
    }

    /// <summary>
    /// Shows the throttle only after the control delay; the slider's top value is 1, so dragging up
    /// means more throttle.
    /// </summary>
    public virtual void OnGUI()
    {
        UnityEngine.GUI.skin = guiSkin;
        if (UnityEngine.Time.timeSinceLevelLoad > controlsEnabledDelayInSeconds)
            {
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width * 0.0225f, UnityEngine.Screen.height * 0.3f, UnityEngine.Screen.width * 0.03f, UnityEngine.Screen.height * 0.65f), throttleBackground);
                throttleValue = UnityEngine.GUI.VerticalSlider(new UnityEngine.Rect(UnityEngine.Screen.width * 0.02f, UnityEngine.Screen.height * 0.35f, UnityEngine.Screen.width * 0.1f, UnityEngine.Screen.height * 0.55f), throttleValue, 1f, 0);
            }
    }
}
