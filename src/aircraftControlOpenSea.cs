using UnityEngine;
using System;

/// <summary>
/// Flies the aircraft forward every frame. Device tilt and arrow keys rotate it, the bank angle
/// turns into yaw, and the position is kept inside a box that has no lower y limit.
/// </summary>
[Serializable]
public class aircraftControlOpenSea : MonoBehaviour
{
	#region private fields

	Vector3 zeroAc;
	Vector3 curAc;
	float sensH = 10.0f;
	float sensV = 10.0f;
	/// <summary>
	/// Smoothing time in seconds used in the Lerp below. A smaller value makes the controls react
	/// faster.
	/// </summary>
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
    /// Default value: 30.
    /// </summary>
	public int speed = 30;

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
	bool gyroEnabled;

    #endregion
	#region public serialized fields

    public int controlsEnabledDelayInSeconds = 4;

	#endregion
	
	#region interface methods
	
    /// <summary>
    /// Stores the current accelerometer reading as the neutral pose, so later tilt is measured from
    /// how the device is held now. In absolute mode, x is forced to -0.5 whatever the current tilt
    /// is.
    /// </summary>
    public virtual void ResetAxes()
	{
		gyroEnabled = false;
		if(absoluteAccelerometer == false)
		{
			if(gyroEnabled == false)zeroAc = Input.acceleration;
			if(gyroEnabled == true)
			{	Input.gyro.enabled = true;
				zeroAc = Input.acceleration;
			}
		}
		else
		{
			zeroAc = Input.acceleration;
			zeroAc.x = -0.5f;
		}
		
		// Clears the smoothed reading so smoothing starts again from the new neutral pose.
		curAc = Vector3.zero;
        controlsCalibrated = true;
	}
	
    public virtual void Start()
    {
        Input.compensateSensors = true;
        gameObject.audio.loop = true;
        gameObject.audio.clip = engineSound;
        gameObject.audio.volume = 0.4f;
        gameObject.audio.Play();

        advancedControls = PlayerPrefsX.GetBool("advancedControls", true);
		absoluteAccelerometer = PlayerPrefsX.GetBool ("absoluteAccelerometer", false);
        wingtip1 = GameObject.Find("WingtipTrail1");
        wingtip2 = GameObject.Find("WingtipTrail2");
		controlSensitivity = PlayerPrefs.GetFloat("controlSensitivity", 1.0f);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
	
    public virtual void Update()
    {
        // Until the delay has passed, tilt and keys are ignored, but the plane still moves and
        // yaws from its bank. On the first frame after the delay, the controls are calibrated from
        // the device pose at that moment.
        if (Time.timeSinceLevelLoad > controlsEnabledDelayInSeconds)
        {
            controlsEnabled = true;
            if(controlsCalibrated == false)
            {
                ResetAxes();
                controlsCalibrated = true;
            }
        }

        //Audio adjustments.
		float newPitch = enginePitchBaseValue - gameObject.transform.localRotation.x * enginePitchChangeMultiplier;
		// localRotation.x is a quaternion component in the range -1..1, not degrees. With the
		// defaults, pitch stays between 1.5 - 0.3 = 1.2 and 1.5 + 0.3 = 1.8.
		gameObject.audio.pitch = newPitch;

		#region main
		float velocity = default(float);
		velocity = speed*Time.deltaTime;
		
		// Lerp factor deltaTime/smooth is about 0.033 at 60 fps, so the reading moves about 3%
		// toward the raw value each frame. Lerp clamps factors above 1, so a frame longer than 0.5
		// s jumps straight to the raw value.
		curAc = Vector3.Lerp(curAc,Input.acceleration - zeroAc, Time.deltaTime/smooth);
		
		// Device y tilt drives rotation about x, and device x tilt drives rotation about z. With
		// sensitivity 10, a deviation of 0.1 already reaches the ±1 clamp.
		GetAxisH = -Mathf.Clamp(curAc.y*sensV,-1,1);
		GetAxisV = Mathf.Clamp(curAc.x*sensH,-1,1);
		
		// Squaring keeps the sign but softens small tilts: 0.5 becomes 0.25 while 1 stays 1. The
		// result then lies within ±controlSensitivity.
		if(GetAxisV<0)GetAxisV = (GetAxisV*GetAxisV) * -1 * controlSensitivity;
		else GetAxisV = (GetAxisV*GetAxisV) * controlSensitivity;
		
		if(GetAxisH<0)GetAxisH = (GetAxisH*GetAxisH) * -1 * controlSensitivity;
		else GetAxisH = (GetAxisH*GetAxisH) * controlSensitivity;
		
        if(controlsEnabled)
		    gameObject.transform.Rotate(new Vector3(GetAxisH*maneuveurability*Time.deltaTime,0,GetAxisV*maneuveurability*Time.deltaTime));
		// localEulerAngles.z reads 0..360, and the sine makes 350° act like -10°. For example, z =
		// 30° gives 15·0.5 = 7.5 degrees of yaw per second.
		float bank = determineRotationFromBankAngle(gameObject.transform.localEulerAngles.z) * Time.deltaTime;
		
		//Yawing
		
		if(advancedControls == true)
		{
			transform.Rotate(0, bank, 0);
		}
		else if(bank > 0)
		{
			// Worked example at 60 fps and z = 30°: bank = 7.5/60 = 0.125, times 10 is 1.25,
			// squared is about 1.56° of yaw this frame. The sign is restored in the branch below.
			transform.Rotate(0, controlSensitivity * Mathf.Pow(bank * simpleControlsYawFactor, 2), 0);
		}
		else if(bank < 0)
		{
			transform.Rotate(0, controlSensitivity * -(Mathf.Pow(bank * simpleControlsYawFactor, 2)), 0);	
		}
		
		// The aircraft flies along its local -z axis.
		transform.Translate(0, 0, -velocity);
		
		// Runs after the move, so a frame never ends outside the box.
		checkForOutOfBounds();

        if (gameObject.audio.isPlaying == false)
            gameObject.audio.Play();
	
        // Pitching down is 0.6/0.4 = 1.5 times faster than pitching up. Left and right write the z
        // Euler angle directly.
        if (Input.GetKey("up") && controlsEnabled)
            gameObject.transform.Rotate(new Vector3(-0.4f * maneuveurability * Time.deltaTime, 0, 0));
        if (Input.GetKey("down") && controlsEnabled)
            gameObject.transform.Rotate(new Vector3(0.6f * maneuveurability * Time.deltaTime, 0, 0));
		if(Input.GetKey("left") && controlsEnabled)gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x,gameObject.transform.eulerAngles.y,gameObject.transform.eulerAngles.z - maneuveurability*Time.deltaTime);
		if(Input.GetKey("right") && controlsEnabled)gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x,gameObject.transform.eulerAngles.y,gameObject.transform.eulerAngles.z + maneuveurability*Time.deltaTime);
		
		// Euler angles read 0..360, so values above 180 are negative angles. Pitch is held within
		// -20..+20° (340..20) and roll within -30..+30° (330..30).
		if(advancedControls == false)
		{
			//Prevent player from doing tailflips. Important for any form of simple controls.
			if(transform.eulerAngles.x > 20)
			{if(transform.eulerAngles.x <= 180)
				{transform.eulerAngles = new Vector3(20, transform.eulerAngles.y, transform.eulerAngles.z);}}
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
	/// <summary>
	/// Returns yaw in degrees per second, bankCoefficient·sin(angle), which is always within
	/// ±bankCoefficient. For example, 90° gives 15, and 0° or 180° gives 0.
	/// </summary>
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
	
	/// <summary>
	/// Clamps each axis separately and writes the position only when it is out of range.
	/// </summary>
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
	
	#endregion
	
	#endregion
}
