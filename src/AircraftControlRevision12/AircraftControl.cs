/*
 * Flies an aircraft object forward every frame and steers it from device tilt (accelerometer or
 * gyroscope) and arrow keys, while an on-screen slider sets the throttle. Start loads stored
 * preferences and starts the looping engine sound. Update waits controlsEnabledDelayInSeconds
 * after level load and calibrates once through ResetAxes. Each frame it then eases speed toward
 * the throttle target, applies tilt rotation, adds yaw from the bank angle, moves the object,
 * clamps it inside a box and, under simple controls, caps pitch and roll. OnGUI shows the throttle
 * slider on the same delay and writes throttleValue, which Update reads.
 */
namespace AircraftControlRevision12
{
    [System.Serializable]
    public class AircraftControl : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Accelerometer reading that ResetAxes captures as the rest position; tilt is measured
        /// against it.
        /// </summary>
        private UnityEngine.Vector3 zeroAc;
        /// <summary>
        /// Smoothed offset of the accelerometer from zeroAc; it is eased each frame and reset to
        /// zero on calibration.
        /// </summary>
        private UnityEngine.Vector3 curAc;
        private float sensH = 10;
        private float sensV = 10;
        /// <summary>
        /// Easing time for curAc: the lerp factor is deltaTime divided by this, so at 50 frames per
        /// second 0.02 / 0.5 closes 4% of the gap each frame.
        /// </summary>
        private float smooth = 0.5f;
        private float GetAxisH;
        private float GetAxisV;
        public int maneuveurability = 4;
        /// <summary>
        /// Current forward speed in units per second, eased toward initialSpeed plus 20 times
        /// throttleValue; initialSpeed also divides the engine pitch term, so it needs to be
        /// non-zero.
        /// </summary>
        public float speed = 25;
        public float initialSpeed = 25;
        /// <summary>
        /// Peak yaw rate in degrees per second, which determineRotationFromBankAngle reaches at a
        /// 90 degree bank.
        /// </summary>
        public int bankCoefficient = 15;
        public float simpleControlsYawFactor = 10;
        public float enginePitchChangeMultiplier = 0.3f;
        public float enginePitchBaseValue = 1.5f;
        /// <summary>
        /// Limits of the box that checkForOutOfBounds enforces; y has only an upper limit.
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
        /// Read from preferences in Start; the gyro branch of Update runs only when both this and
        /// gyroEnabled are true.
        /// </summary>
        private bool gyroControlsSelected = false;
        /// <summary>
        /// Seconds after level load before tilt and keys steer, calibration runs and the throttle
        /// slider appears.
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
        /// Gyro attitude taken at calibration; the gyro branch measures rotation from it.
        /// </summary>
        private UnityEngine.Quaternion initialSensorValue;
        private UnityEngine.Quaternion differenceRotation;
        private UnityEngine.Vector3 differenceEuler;

        /// <summary>
        /// Takes the current sensor state as neutral. gyroEnabled is assigned only here, so Update
        /// uses the accelerometer branch until the first call. The gyro reference is captured only
        /// while controlsCalibrated is false. A later call therefore re-zeroes the accelerometer
        /// but keeps the first gyro reference. Both blocks run when a gyro is supported but not
        /// selected.
        /// </summary>
        public virtual void ResetAxes()
        {
            gyroEnabled = UnityEngine.SystemInfo.supportsGyroscope;
            if (!gyroEnabled || !gyroControlsSelected)
                {
                    zeroAc = UnityEngine.Input.acceleration;
                }
            if (gyroEnabled && !controlsCalibrated)
                {
                    UnityEngine.Input.gyro.enabled = true;
                    initialSensorValue = UnityEngine.Input.gyro.attitude;
                }
            // Dropping the smoothed offset stops tilt rotation at once after calibration instead
            // of letting it ease out.
            curAc = UnityEngine.Vector3.zero;
            controlsCalibrated = true;
        }

        /// <summary>
        /// Runs once before the first Update; the stored keys choose advanced or simple steering,
        /// yaw sensitivity and whether gyro steering is wanted.
        /// </summary>
        public virtual void Start()
        {
            UnityEngine.Input.compensateSensors = true;
            UnityEngine.Input.gyro.enabled = true;
            throttleValue = 0.75f;
            this.gameObject.audio.loop = true;
            this.gameObject.audio.clip = engineSound;
            this.gameObject.audio.volume = 0.4f;
            this.gameObject.audio.Play();
            advancedControls = PlayerPrefsX.GetBool("advancedControls", true);
            controlSensitivity = UnityEngine.PlayerPrefs.GetFloat("controlSensitivity", 1f);
            gyroControlsSelected = PlayerPrefsX.GetBool("gyroControls", false);
            // Keeps the screen on during tilt play.
            UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;
        }

        public virtual void Update()
        {
            // This test passes every frame once the delay is over, but ResetAxes runs only the
            // first time because it sets controlsCalibrated.
            if (UnityEngine.Time.timeSinceLevelLoad > controlsEnabledDelayInSeconds)
                {
                    controlsEnabled = true;
                    if (!controlsCalibrated)
                        {
                            ResetAxes();
                        }
                }
            // localRotation.x is a quaternion component, not an angle. In level flight with speed
            // equal to initialSpeed the pitch is 1.5 + 25 * 0.7 / 25 = 2.2, and faster flight
            // raises it.
            float pitch = enginePitchBaseValue - (this.gameObject.transform.localRotation.x * enginePitchChangeMultiplier) + ((speed * 0.7f) / initialSpeed);
            this.gameObject.audio.pitch = pitch;
            float curSpeed;
            // A throttle of 0..1 gives a target of 25..45 with the default initialSpeed. Speed
            // closes half the gap per second, so going from 25 toward 40 at deltaTime 0.02 it
            // gains 15 * 0.5 * 0.02 = 0.15 this frame.
            float setSpeed = initialSpeed + (throttleValue * 20);
            float diffSpeed = setSpeed - speed;
            speed += diffSpeed * 0.5f * UnityEngine.Time.deltaTime;
            curSpeed = speed * UnityEngine.Time.deltaTime;
            if (!gyroEnabled || !gyroControlsSelected)
                {
                    // Lerp clamps its factor to 1, so a frame longer than smooth jumps straight to
                    // the new offset.
                    curAc = UnityEngine.Vector3.Lerp(curAc, UnityEngine.Input.acceleration - zeroAc, UnityEngine.Time.deltaTime / smooth);
                                        // Turns the rest vector and the smoothed reading (the rest vector plus the
                    // eased offset) into the rotation between them. Its x and z Euler angles,
                    // folded to -180..180 as in the gyro branch, drive pitch and roll.
                    UnityEngine.Quaternion quat = UnityEngine.Quaternion.FromToRotation(zeroAc, zeroAc + curAc);
                    UnityEngine.Vector3 tilt = quat.eulerAngles;
                    if (tilt.x > 180)
                        {
                            tilt.x = tilt.x - 360;
                        }
                    if (tilt.z > 180)
                        {
                            tilt.z = tilt.z - 360;
                        }
                    // A 10 degree x tilt with maneuveurability 4 at deltaTime 0.02 pitches 0.8
                    // degrees this frame; z drives roll the same way, and yaw is untouched.
                    if (controlsEnabled)
                        {
                            this.gameObject.transform.Rotate(new UnityEngine.Vector3(tilt.x * maneuveurability * UnityEngine.Time.deltaTime, 0, tilt.z * maneuveurability * UnityEngine.Time.deltaTime));
                        }
                }
            else
                {
                    // Inverse(reference) * current attitude is the device rotation since
                    // calibration, expressed in the reference frame.
                    UnityEngine.Quaternion quat = FromToRotation(initialSensorValue, UnityEngine.Input.gyro.attitude);
                    differenceEuler = quat.eulerAngles;
                    // Folds each angle from 0..360 into -180..180 so that small tilts either way
                    // stay small; 350 becomes -10.
                    if (differenceEuler.x > 180)
                        {
                            differenceEuler.x = differenceEuler.x - 360;
                        }
                    if (differenceEuler.y > 180)
                        {
                            differenceEuler.y = differenceEuler.y - 360;
                        }
                    if (differenceEuler.z > 180)
                        {
                            differenceEuler.z = differenceEuler.z - 360;
                        }
                    // Device yaw is discarded and the roll reading is applied with its sign
                    // reversed.
                    differenceEuler.y = 0;
                    differenceEuler.z = differenceEuler.z * -1;
                    UnityEngine.Debug.Log("differenceRotation: " + UnityEngine.Input.gyro.attitude.ToString());
                    UnityEngine.Debug.Log("initialSensorValue: " + initialSensorValue.ToString());
                    UnityEngine.Debug.Log("differenceEuler: " + differenceEuler.ToString());
                    if (controlsEnabled)
                        {
                            // Gyro rates are divided by 20: a 20 degree x difference with
                            // maneuveurability 4 at deltaTime 0.02 gives 20 * 0.02 * 4 / 20 = 0.08
                            // degrees this frame.
                            this.transform.Rotate(differenceEuler * UnityEngine.Time.deltaTime * maneuveurability / 20);
                        }
                }
            // localEulerAngles.z lies in 0..360, and the sine supplies the sign: 30 degrees gives
            // 15 * 0.5 = 7.5 degrees per second and 330 gives -7.5, scaled here to this frame.
            float yRotFromBankAngle = determineRotationFromBankAngle(this.gameObject.transform.localEulerAngles.z) * UnityEngine.Time.deltaTime;
            if (advancedControls)
                {
                    this.transform.Rotate(0, yRotFromBankAngle, 0);
                }
            else
                {
                    // Simple controls square the scaled yaw and put back its sign per branch,
                    // since squaring drops it. At a 30 degree bank and deltaTime 0.02 this gives
                    // (0.15 * 10)^2 = 2.25 degrees times controlSensitivity. Zero yaw adds
                    // nothing.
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
            // Forward is local -z; the bounds check follows the move, so each frame ends inside
            // the box.
            this.transform.Translate(0, 0, -curSpeed);
            checkForOutOfBounds();
            // Restarts the engine sound if it has stopped.
            if (!this.gameObject.audio.isPlaying)
                {
                    this.gameObject.audio.Play();
                }
            // Keys act on top of tilt: up pitches at 0.4 and down at 0.6 times maneuveurability
            // degrees per second, in opposite directions.
            if (UnityEngine.Input.GetKey("up") && controlsEnabled)
                {
                    this.gameObject.transform.Rotate(new UnityEngine.Vector3(-0.4f * maneuveurability * UnityEngine.Time.deltaTime, 0, 0));
                }
            if (UnityEngine.Input.GetKey("down") && controlsEnabled)
                {
                    this.gameObject.transform.Rotate(new UnityEngine.Vector3(0.6f * maneuveurability * UnityEngine.Time.deltaTime, 0, 0));
                }
            // Left and right shift the world z Euler angle by maneuveurability degrees per second
            // and write the whole Euler set back.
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
            // 0..360: an x of 25 becomes 20, an x of 300 becomes 340, and values in 0..20 or
            // 340..360 pass unchanged.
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
        /// Bank in degrees becomes bankCoefficient times its sine. The result peaks at plus or
        /// minus bankCoefficient at 90 and 270 degrees and is zero when level or inverted.
        /// </summary>
        public virtual float determineRotationFromBankAngle(float bank)
        {
            float yRotation = 0;
            bank *= UnityEngine.Mathf.Deg2Rad;
            yRotation = bankCoefficient * UnityEngine.Mathf.Sin(bank);
            return yRotation;
        }

        /// <summary>
        /// Clamps each axis separately and re-reads the position for each test; no lower y limit is
        /// applied.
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
        /// Returns r such that a * r = b, which is b relative to a; Update passes the calibration
        /// attitude as a.
        /// </summary>
        public virtual UnityEngine.Quaternion FromToRotation(UnityEngine.Quaternion a, UnityEngine.Quaternion b)
        {
            return UnityEngine.Quaternion.Inverse(a) * b;
        }

        /// <summary>
        /// Until the delay passes no slider is drawn, and throttleValue stays at the 0.75 set in
        /// Start.
        /// </summary>
        public virtual void OnGUI()
        {
            UnityEngine.GUI.skin = guiSkin;
            if (UnityEngine.Time.timeSinceLevelLoad > controlsEnabledDelayInSeconds)
                {
                    UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width * 0.0225f, UnityEngine.Screen.height * 0.3f, UnityEngine.Screen.width * 0.03f, UnityEngine.Screen.height * 0.65f), throttleBackground);
                    // The slider's top value is 1 and its bottom value is 0, so dragging up raises
                    // the throttle; the screen-fraction rectangles place it near the left edge
                    // over the background texture.
                    throttleValue = UnityEngine.GUI.VerticalSlider(new UnityEngine.Rect(UnityEngine.Screen.width * 0.02f, UnityEngine.Screen.height * 0.35f, UnityEngine.Screen.width * 0.1f, UnityEngine.Screen.height * 0.55f), throttleValue, 1f, 0);
                }
        }
    }
}
