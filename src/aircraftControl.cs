/*
 * Flies the player aircraft from device tilt. After a start delay the current tilt is taken as
 * neutral, and later readings are smoothed, scaled, clamped and squared into pitch and roll, while
 * the bank angle adds yaw. Each frame the aircraft then moves forward, its position is clamped
 * into a fixed box, arrow-key input is applied for desktop testing, and in simple mode pitch and
 * bank are limited. The engine sound's pitch follows the nose attitude.
 */
using UnityEngine;

public class aircraftControl : MonoBehaviour {
    public Vector3 zeroAc;
    public Vector3 curAc;
    public float sensH = 10;
    public float sensV = 10;
    public float smooth = 0.5f;
    public float GetAxisH;
    public float GetAxisV;
    public int maneuveurability = 4;
    public int speed = 30;
    public int bankCoefficient = 15;
    public float simpleControlsYawFactor = 10f;
    public float enginePitchChangeMultiplier = 0.3f;
    public float enginePitchBaseValue = 1.5f;
    public AudioClip engineSound;

    private GameObject wingtip1;
    private GameObject wingtip2;

    private bool advancedControls;
    private float controlSensitivity;
    private bool controlsEnabled = false;
    private bool controlsCalibrated = false;

    public int controlsEnabledDelayInSeconds = 4;

    /// <summary>
    /// Takes the tilt held right now as level, so later input is measured against it.
    /// </summary>
    public void ResetAxes()
    {
        zeroAc  = Input.acceleration;
        curAc = Vector3.zero;
        controlsCalibrated = true;
    }

    // Use this for initialization
    void Start()
    {
        gameObject.audio.loop = true;
        gameObject.audio.clip = engineSound;
        gameObject.audio.volume = 0.4f;
        gameObject.audio.Play();

        advancedControls = PlayerPrefsX.GetBool("advancedControls", true);


        wingtip1 = GameObject.Find("WingtipTrail1");

        wingtip2 = GameObject.Find("WingtipTrail2");

        controlSensitivity = PlayerPrefs.GetFloat("controlSensitivity", 1f);
    }

    // Update is called once per frame
    void Update()
    {
        // Until controlsEnabledDelayInSeconds (4 by default) have passed, input is computed but
        // not applied. Calibration then happens once.
        if (Time.timeSinceLevelLoad > controlsEnabledDelayInSeconds)
        {
            controlsEnabled = true;

            if (!controlsCalibrated)
            {
                ResetAxes();
                controlsCalibrated = true;
            }
        }
        
        // localRotation.x is a quaternion component between -1 and 1, not degrees. With the
        // defaults, the pitch stays between 1.2 and 1.8.
        float engineTempo = enginePitchBaseValue - transform.localRotation.x * enginePitchChangeMultiplier;
        gameObject.audio.pitch = engineTempo;

        float tempSpeed = 0;
        tempSpeed = speed * Time.deltaTime;
            
        // get rotation of aircraft and apply lerp in order to smooth motion of the aircraft

        curAc = Vector3.Lerp(curAc, Input.acceleration - zeroAc, Time.deltaTime / smooth);

        // Tilt is scaled by sensitivity and clamped, then squared with its sign kept. A curAc.y of
        // 0.05 gives -0.5, which becomes -0.25 times controlSensitivity, so small tilts are
        // damped.
        GetAxisV = -Mathf.Clamp(curAc.y * sensV, -1, 1);
        GetAxisH = -Mathf.Clamp(curAc.x * sensH, -1, 1);

        // introduce non linear control to smoothe control input
        if (GetAxisV >= 0)
            GetAxisV = GetAxisV * GetAxisV * controlSensitivity;
        else
            GetAxisV = GetAxisV * GetAxisV * -1 * controlSensitivity;


        if (GetAxisH >= 0)
            GetAxisH = GetAxisH * GetAxisH * controlSensitivity;
        else
            GetAxisH = GetAxisH * GetAxisH * -1 * controlSensitivity;

        if(controlsEnabled)
            gameObject.transform.Rotate(new Vector3(GetAxisH * maneuveurability * Time.deltaTime, 0, (GetAxisV ) * maneuveurability * Time.deltaTime));
        // localEulerAngles.z runs from 0 to 360, and the sine makes 350 act like -10 degrees, so
        // the aircraft yaws the other way.
        float tempYRot = determineRotationFromBankAngle(gameObject.transform.localEulerAngles.z) * Time.deltaTime;

        // check for simple controls and apply y rotation based on bank angle.
        if (advancedControls == true)
        {
            transform.Rotate(0, tempYRot, 0);
        } else
        { 
            // Simple mode squares the yaw after scaling and restores its sign. A frame value of
            // 0.05 with factor 10 gives 0.25 degrees.
            if (tempYRot > 0 )
                transform.Rotate(0, controlSensitivity * Mathf.Pow(tempYRot * simpleControlsYawFactor, 2) , 0);
            else if(tempYRot < 0)
                transform.Rotate(0, controlSensitivity * -Mathf.Pow(tempYRot * simpleControlsYawFactor, 2), 0);
        }

        // Forward travel is along local -z at speed units per second.
        transform.Translate(0, 0, -tempSpeed);

        
        

        //Check for out of bounds
        checkForOutOfBounds();

        //If audio is stopped, play it.
        if (!this.gameObject.audio.isPlaying)
            this.gameObject.audio.Play();


        //up and down arrow for testing on a non-iOS machine.
        if (Input.GetKey("up") && controlsEnabled == true)
            gameObject.transform.Rotate(new Vector3(-0.4f * maneuveurability * Time.deltaTime, 0, 0));
        // Down pitches faster than up, at 0.6 against 0.4 times maneuveurability per second.
        if (Input.GetKey("down") && controlsEnabled == true)
            gameObject.transform.Rotate(new Vector3(0.6f * maneuveurability * Time.deltaTime, 0, 0));

        
        // Left and right change the bank by writing the world z Euler angle directly.
        if (Input.GetKey("right") && controlsEnabled == true)
        {
            float tempZRot = gameObject.transform.eulerAngles.z + (maneuveurability * Time.deltaTime);
            Vector3 fix = gameObject.transform.eulerAngles;
            fix.z = tempZRot;
            gameObject.transform.eulerAngles = fix;

        }
        if (Input.GetKey("left") && controlsEnabled == true)
        {
            float tempZRot = gameObject.transform.eulerAngles.z - (maneuveurability * Time.deltaTime);
            Vector3 fix = gameObject.transform.eulerAngles;
            fix.z = tempZRot;
            gameObject.transform.eulerAngles = fix;

        }
        if (advancedControls == false)
        {
            // Euler angles run from 0 to 360, so values above 180 are negative tilts. Simple mode
            // keeps pitch within 20 degrees either way and bank within 30.
            if (transform.eulerAngles.x >20 && transform.eulerAngles.x <= 180)
            {
                int tempXRot = 20;
                Vector3 fix = transform.eulerAngles;
                fix.x = tempXRot;
                transform.eulerAngles = fix;
            }
            if (transform.eulerAngles.x > 180 && transform.eulerAngles.x <340)
            {
                int tempXRot = 340;
                Vector3 fix = transform.eulerAngles;
                fix.x = tempXRot;
                transform.eulerAngles = fix;
            }
            if (transform.eulerAngles.z >30 && transform.eulerAngles.z <= 180)
            {
                int tempXRot = 30;
                Vector3 fix = transform.eulerAngles;
                fix.z = tempXRot;
                transform.eulerAngles = fix;
            }
            if (transform.eulerAngles.z > 180 && transform.eulerAngles.z < 330)
            {
                int tempXRot = 330;
                Vector3 fix = transform.eulerAngles;
                fix.z = tempXRot;
                transform.eulerAngles = fix;
            }
        }
	}

    void UpdateFixed()
    {
        

    }

    /// <summary>
    /// Yaw per second is bankCoefficient times the sine of the bank. A 30 degree bank gives 15 ×
    /// 0.5 = 7.5 with the default.
    /// </summary>
    public float determineRotationFromBankAngle(float bank)
    {
        float yaw = 0;
        bank = bank * Mathf.Deg2Rad;
        yaw = bankCoefficient * Mathf.Sin(bank);
        return yaw;
    }

    /// <summary>
    /// Clamps the position into x -940 to 910, z -1385 to 480, and y at most 460. No lower y bound
    /// is applied.
    /// </summary>
    public void checkForOutOfBounds()
    {
        if(gameObject.transform.position.z < -1385)
        {
           int tempLocation = -1385;
           Vector3 fix = gameObject.transform.position;
           fix.z = tempLocation;
           gameObject.transform.position = fix;
        }
        if(gameObject.transform.position.z > 480)
        {
             int tempLocation = 480;
           Vector3 fix = gameObject.transform.position;
           fix.z = tempLocation;
           gameObject.transform.position = fix;
        }

        if (gameObject.transform.position.y > 460)
        {
            int tempLocation = 460;
            Vector3 fix = gameObject.transform.position;
            fix.y = tempLocation;
            gameObject.transform.position = fix;
        }

        if (gameObject.transform.position.x < -940)
        {
               int tempLocation = -940;
            Vector3 fix = gameObject.transform.position;
            fix.x = tempLocation;
            gameObject.transform.position = fix;

        }
        if (gameObject.transform.position.x > 910 )
        {
             int tempLocation = 910;
            Vector3 fix = gameObject.transform.position;
            fix.x = tempLocation;
            gameObject.transform.position = fix;

        }
    }
}
