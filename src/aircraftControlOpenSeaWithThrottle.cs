using UnityEngine;
using System;

/// <summary>
/// Same flight model as the fixed-speed variant. In addition, an on-screen throttle slider eases
/// the speed toward a target, and both throttle and speed raise the engine pitch.
/// </summary>
[Serializable]
public class aircraftControlOpenSeaWithThrottle : MonoBehaviour
{
	#region private fields

	Vector3 zeroAc;
	Vector3 curAc;
	float sensH = 10.0f;
	float sensV = 10.0f;
	float smooth = 0.5f;
    float GetAxisH, GetAxisV;
    #endregion

    #region public serialized fields
    /// <summary>
    /// Indicates the manuevurability of the airplane. The higher the number, the more maneuvarable the airplane is.
    /// Default value: 4.
    /// </summary>
	public int maneuveurability = 4;
    /// <summary>
    /// Indicates the speed of the airplane. The higher the number, the faster the airplane is.
    /// Default value: 25
    /// </summary>
	public float speed = 25;
    /// <summary>
    /// The initial speed that the airplane will start off with.
    /// Default value: 25.
    /// </summary>
	public float initialSpeed = 25;
    /// <summary>
    /// The coefficient used to determine the amount of roll yawing during turns.
    /// Default value: 15
    /// </summary>
	public int bankCoefficient = 15;
    /// <summary>
    /// This coefficient is used to determine the rotation change while using simple controls and banking to the side.
    /// </summary>
	public float simpleControlsYawFactor = 10.0f;
    /// <summary>
    /// This factor is used to determine the pitch change of the airplane's audio. I.e. the higher the factor, the stronger pitch will be produced when climbing/descending.
    /// </summary>
	public float enginePitchChangeMultiplier = 0.3f;
    /// <summary>
    /// This value is used as the base value for the pitch of the airplane.
    /// </summary>
	public float enginePitchBaseValue = 1.5f;
    /// <summary>
    /// Describes the minimum z bounds that the airplane cannot pass. The airplane will stop movement upon exceeding the bounds and will stop movement. 
    /// </summary>
    public int zBoundsMin = -1385;
    /// <summary>
    /// Describes the maximum z bounds that the airplane cannot pass. The airplane will stop movement upon exceeding the bounds and will stop movement. 
    /// </summary>
	public int zBoundsMax = 15000;
    /// <summary>
    /// Describes the minimim x bounds that the airplane cannot pass. The airplane will stop movement upon exceeding the bounds and will stop movement. 
    /// </summary>
	public int xBoundsMin = -8000;
    /// <summary>
    /// Describes the maximum x bounds that the airplane cannot pass. The airplane will stop movement upon exceeding the bounds and will stop movement. 
    /// </summary>
	public int xBoundsMax = 2000;
    /// <summary>
    /// Describes the maximum y bounds that the airplane cannot pass. The airplane will stop movement upon exceeding the bounds and will stop movement. 
    /// </summary>
	public int yBoundsMax = 460;
    /// <summary>
    /// The Engine sound AudioClip to play.
    /// </summary>
	public AudioClip engineSound;
	#endregion

	#region private fields

    
    GameObject wingtip1;
	GameObject wingtip2;
    bool advancedControls = false;
	bool absoluteAccelerometer;
	float controlSensitivity;
	bool controlsEnabled;
    bool controlsCalibrated;
    bool relativeControls;

    #endregion

    #region public serialized fields

    public int controlsEnabledDelayInSeconds = 4;
    public Texture2D throttleBackground;
    public GUISkin guiSkin;
    float throttleValue = 0.5f;

    #endregion
    #region interface methods
    
    GameObject a10GuiScript;
    Quaternion initialSensorValue;
    Quaternion differenceRotation;
    Vector3 differenceEuler;

    /// <summary>
    /// Without relative controls, neutral is a fixed pose (0, -0.7, 0), whatever the current tilt.
    /// With relative controls, neutral is the current reading.
    /// </summary>
    public virtual void ResetAxes()
	{
        if (relativeControls == false)
        {
            zeroAc.x = 0;
            zeroAc.y = -0.7f;
            zeroAc.z = 0;
        }
        else
        {
            zeroAc = Input.acceleration;
        }
		
		curAc = Vector3.zero;
        controlsCalibrated = true;
	}
	
	public virtual void Start ()
	{
        Input.compensateSensors = true;
        Input.gyro.enabled = true;
		// Replaces the field's 0.5, so the initial target speed is 25 + 0.75·20 = 40.
		throttleValue = 0.75f;

        gameObject.audio.loop = true;
        gameObject.audio.clip = engineSound;
        gameObject.audio.volume = 0.4f;
        gameObject.audio.Play();

        advancedControls = PlayerPrefsX.GetBool("advancedControls", true);
		controlSensitivity = PlayerPrefs.GetFloat("controlSensitivity", 1.0f);
        relativeControls = PlayerPrefsX.GetBool("relativeControls", false);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
	
	public virtual void Update ()
	{
        // Calibrates once, on the first frame after the delay. ResetAxes sets the flag that stops
        // it from running again.
        if (Time.timeSinceLevelLoad > controlsEnabledDelayInSeconds)
        {
            controlsEnabled = true;
            if (controlsCalibrated == false)
                ResetAxes();
        }
		
		//Audio adjustments.
		float newPitch = enginePitchBaseValue - gameObject.transform.localRotation.x * enginePitchChangeMultiplier + speed*0.7f/initialSpeed;
		// initialSpeed must not be zero, because it is used as a divisor here. At speed ==
		// initialSpeed in level flight, pitch is 1.5 + 0.7 = 2.2.
		gameObject.audio.pitch = newPitch;
		
		#region main
		float velocity = default(float);
		// Throttle runs 0..1, so the target speed runs 25..45 with the defaults.
		float desiredSpeed = initialSpeed + throttleValue*20;
		float speedDifference = desiredSpeed - speed;
		// Closes half the gap per second, an exponential approach that never overshoots. For
		// example, going from 25 toward 40 starts at a rate of 7.5 units per second.
		speed += speedDifference*0.5f*Time.deltaTime;
		velocity = speed*Time.deltaTime;
		
		// Same tilt smoothing, squaring and sensitivity scaling as the fixed-speed variant.
		curAc = Vector3.Lerp(curAc,Input.acceleration - zeroAc, Time.deltaTime/smooth);
		
		GetAxisH = -Mathf.Clamp(curAc.y*sensV,-1,1);
		GetAxisV = Mathf.Clamp(curAc.x*sensH,-1,1);
		
		if(GetAxisV<0)  GetAxisV = (GetAxisV*GetAxisV) * -1 * controlSensitivity;
		else GetAxisV = (GetAxisV*GetAxisV) * controlSensitivity;
		
		if(GetAxisH<0)GetAxisH = (GetAxisH*GetAxisH) * -1 * controlSensitivity;
		else GetAxisH = (GetAxisH*GetAxisH) * controlSensitivity;
		
        if(controlsEnabled == true)
		    gameObject.transform.Rotate(new Vector3(GetAxisH*maneuveurability*Time.deltaTime,0,GetAxisV*maneuveurability*Time.deltaTime));
		
		float bank = determineRotationFromBankAngle(gameObject.transform.localEulerAngles.z) * Time.deltaTime;
		
		//Yawing
		
		if(advancedControls == true)
		{
			transform.Rotate(0, bank, 0);
		}
		else if(bank > 0)
		{
			
			transform.Rotate(0, controlSensitivity * Mathf.Pow(bank * simpleControlsYawFactor, 2), 0);
		}
		else if(bank < 0)
		{
			transform.Rotate(0, controlSensitivity * -(Mathf.Pow(bank * simpleControlsYawFactor, 2)), 0);	
		}
		
		// The clamp below runs after this move.
		transform.Translate(0, 0, -velocity);
		
		checkForOutOfBounds();

        if (gameObject.audio.isPlaying == false)
            gameObject.audio.Play();
		
        if (Input.GetKey("up") && controlsEnabled == true)
            gameObject.transform.Rotate(new Vector3(-0.4f * maneuveurability * Time.deltaTime, 0, 0));
        if (Input.GetKey("down") && controlsEnabled == true)
            gameObject.transform.Rotate(new Vector3(0.6f * maneuveurability * Time.deltaTime, 0, 0));
		if(Input.GetKey("left") && controlsEnabled == true)gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x,gameObject.transform.eulerAngles.y,gameObject.transform.eulerAngles.z - maneuveurability*Time.deltaTime);
		if(Input.GetKey("right") && controlsEnabled == true)gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x,gameObject.transform.eulerAngles.y,gameObject.transform.eulerAngles.z + maneuveurability*Time.deltaTime);
		
		if(advancedControls == false)
		{
			//Prevent player from doing tailflips. Important for any form of simple controls.
			if(transform.eulerAngles.x > 20)
			{if(transform.eulerAngles.x <= 180)
				{transform.eulerAngles = new Vector3(20, transform.eulerAngles.y, transform.eulerAngles.z);}}
			// Holds pitch within -20..+20° and roll within -30..+30°, but only under simple
			// controls.
			if(transform.eulerAngles.x > 180 && transform.eulerAngles.x < 340)
			{transform.eulerAngles = new Vector3(340, transform.eulerAngles.y, transform.eulerAngles.z);}
			if(transform.eulerAngles.z > 30)
			{if(transform.eulerAngles.z <= 180)
				{transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 30);}}
			if(transform.eulerAngles.z > 180 && transform.eulerAngles.z < 330)
			{transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 330);}
		}
		#endregion
    }
	
	public virtual void UpdateFixed()
	{
		
    }
	
	#region planelogic methods
	public virtual float determineRotationFromBankAngle(float bank)
	{
		float output = 0.0f;
		
		bank *= (2*Mathf.PI)/360;//Converts degrees to radians
		
		output = bankCoefficient*Mathf.Sin(bank);
		
		//Most crucial variable here: Depending on the angle, this variable will represent the speed of change.
		//This value changes the plane's yaw my multiplying a certain amount by thebanking coefficient and the angle.
		//This basically means that it shows how much the plane yaws, depending on the banking coefficient and the angle of banking.
		return output;	
	} 
	
	public virtual void checkForOutOfBounds()
	{
		#region z axis
        
		if (gameObject.transform.position.z < zBoundsMin)
		{
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, zBoundsMin);
		}
		
		if(gameObject.transform.position.z > zBoundsMax)
		{
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, zBoundsMax);
		}
		#endregion	
		#region	y axis
		if(gameObject.transform.position.y > yBoundsMax)
		{
			gameObject.transform.position = new Vector3(gameObject.transform.position.x, yBoundsMax, gameObject.transform.position.z);	
		}
		
		#endregion
		#region x axis
		
		if(gameObject.transform.position.x < xBoundsMin)
		{
			gameObject.transform.position = new Vector3(xBoundsMin,gameObject.transform.position.y,gameObject.transform.position.z);	
		}
		if(gameObject.transform.position.x > xBoundsMax)
		{
			gameObject.transform.position = new Vector3(xBoundsMax,gameObject.transform.position.y,gameObject.transform.position.z);	
		}
		#endregion
	}
	
    /// <summary>
    /// Returns the rotation r for which a·r == b, expressed in a's local frame.
    /// </summary>
    public virtual Quaternion FromToRotation(Quaternion a, Quaternion b)
    {
        return Quaternion.Inverse(a) * b;
    }
	

    /// <summary>
    /// The slider appears only after the same delay that enables the controls, so the throttle
    /// stays at 0.75 until then.
    /// </summary>
    public virtual void OnGUI()
    {
        GUI.skin = guiSkin;

        if (Time.timeSinceLevelLoad > controlsEnabledDelayInSeconds)
        {
            GUI.DrawTexture(new Rect(Screen.width * 0.0225f, Screen.height * 0.3f, Screen.width * 0.03f, Screen.height * 0.65f), throttleBackground);
            // The top value is 1 and the bottom value is 0, so sliding up opens the throttle. The
            // rectangles are screen fractions, so they scale with resolution.
            throttleValue = GUI.VerticalSlider(new Rect(Screen.width * 0.02f, Screen.height * 0.35f, Screen.width * 0.1f, Screen.height * 0.55f), throttleValue, 1.0f, 0.0f);
        }
    }
	#endregion
	
	#endregion
}
