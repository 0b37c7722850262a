/*
 * Moves this object forward every frame and steers it from device tilt, from the arrow keys and
 * from a yaw turn that follows the current bank angle. Start loads the saved preferences and
 * starts the looping engine audio. Update leaves tilt inactive until controlsEnabledDelayInSeconds
 * has passed, then calls ResetAxes once to capture the tilt reference. Speed eases toward a target
 * that the OnGUI throttle slider sets, and checkForOutOfBounds clamps the position after each
 * move; simple mode also clamps pitch and bank.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class aircraftControlRevision12 : MonoBehaviour
{
	/// <summary>
	/// Accelerometer reading captured by ResetAxes; accelerometer tilt is measured relative to it.
	/// </summary>
	private Vector3 zeroAc;

	private Vector3 curAc;

	private float sensH = 10f;

	private float sensV = 10f;

	private float smooth = 0.5f;

	private float GetAxisH;

	private float GetAxisV;

	public int maneuveurability = 4;

	public float speed = 25f;

	public float initialSpeed = 25f;

	public int bankCoefficient = 15;

	public float simpleControlsYawFactor = 10f;

	public float enginePitchChangeMultiplier = 0.3f;

	public float enginePitchBaseValue = 1.5f;

	/// <summary>
	/// World-space limits used by checkForOutOfBounds; y has only an upper limit.
	/// </summary>
	public int zBoundsMin = -1385;

	public int zBoundsMax = 15000;

	public int xBoundsMin = -8000;

	public int xBoundsMax = 2000;

	public int yBoundsMax = 460;

	public AudioClip engineSound;

	private GameObject wingtip1;

	private GameObject wingtip2;

	private bool advancedControls;

	private bool absoluteAccelerometer;

	private float controlSensitivity;

	private bool controlsEnabled;

	private bool controlsCalibrated;

	private bool gyroEnabled;

	private bool gyroControlsSelected;

	public int controlsEnabledDelayInSeconds = 4;

	public Texture2D throttleBackground;

	public GUISkin guiSkin;

	/// <summary>
	/// Ranges from 0 to 1 and is written by the OnGUI slider; Start sets it to 0.75 before the
	/// first frame.
	/// </summary>
	private float throttleValue = 0.5f;

	private GameObject a10GuiScript;

	/// <summary>
	/// Gyroscope attitude captured at the first calibration; gyro steering is the rotation away
	/// from it.
	/// </summary>
	private Quaternion initialSensorValue;

	private Quaternion differenceRotation;

	private Vector3 differenceEuler;

	/// <summary>
	/// Captures the neutral pose. The gyro reference is taken only while uncalibrated, so a later
	/// call refreshes only the accelerometer zero.
	/// </summary>
	public virtual void ResetAxes()
	{
		gyroEnabled = SystemInfo.supportsGyroscope;
		if (!gyroEnabled || !gyroControlsSelected)
		{
			zeroAc = Input.acceleration;
		}
		if (gyroEnabled && !controlsCalibrated)
		{
			Input.gyro.enabled = true;
			initialSensorValue = Input.gyro.attitude;
		}
		curAc = Vector3.zero;
		controlsCalibrated = true;
	}

	public virtual void Start()
	{
		Input.compensateSensors = true;
		Input.gyro.enabled = true;
		throttleValue = 0.75f;
		base.gameObject.audio.loop = true;
		base.gameObject.audio.clip = engineSound;
		base.gameObject.audio.volume = 0.4f;
		base.gameObject.audio.Play();
		// Without saved values: advanced controls on, sensitivity 1, gyro steering off.
		advancedControls = PlayerPrefsX.GetBool("advancedControls", true);
		controlSensitivity = PlayerPrefs.GetFloat("controlSensitivity", 1f);
		gyroControlsSelected = PlayerPrefsX.GetBool("gyroControls", false);
		// Keeps the screen from sleeping while the player only tilts the device.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public virtual void Update()
	{
		// controlsCalibrated stays true after the first call, so calibration happens once. Until
		// then gyroEnabled is false, so the accelerometer branch runs but applies no rotation.
		if (Time.timeSinceLevelLoad > controlsEnabledDelayInSeconds)
		{
			controlsEnabled = true;
			if (!controlsCalibrated)
			{
				ResetAxes();
			}
		}
		// localRotation.x is a quaternion component, not an angle. Level flight at speed 25 with
		// the defaults gives 1.5 + 25 * 0.7 / 25 = 2.2.
		float enginePitch = enginePitchBaseValue - base.gameObject.transform.localRotation.x * enginePitchChangeMultiplier + speed * 0.7f / initialSpeed;
		base.gameObject.audio.pitch = enginePitch;
		float distance;
		// Throttle 0.75 gives a target of 25 + 15 = 40. Half the gap closes per second: from 25
		// with a 0.02 s frame, speed becomes 25.15.
		float targetSpeed = initialSpeed + throttleValue * 20f;
		float speedDifference = targetSpeed - speed;
		speed += speedDifference * 0.5f * Time.deltaTime;
		distance = speed * Time.deltaTime;
		Quaternion quaternion;
		Vector3 eulerAngles;
		if (!gyroEnabled || !gyroControlsSelected)
		{
			curAc = Input.acceleration;
			quaternion = Quaternion.FromToRotation(zeroAc, curAc);
			eulerAngles = quaternion.eulerAngles;
			// Wraps each angle into -180..180 so a small tilt one way gives a small negative value
			// instead of one near 360.
			if (eulerAngles.x > 180f)
			{
				eulerAngles.x -= 360f;
			}
			if (eulerAngles.y > 180f)
			{
				eulerAngles.y -= 360f;
			}
			if (eulerAngles.z > 180f)
			{
				eulerAngles.z -= 360f;
			}
			eulerAngles.x *= -1f;
			if (controlsEnabled)
			{
				// The rate is tilt degrees times maneuveurability / 20 per second; a 10 degree
				// tilt with maneuveurability 4 turns 2 degrees per second.
				base.transform.Rotate(eulerAngles * Time.deltaTime * maneuveurability / 20f);
			}
		}
		else
		{
			// Rotation from the reference attitude to the current one. Yaw is then dropped and
			// roll inverted before use.
			quaternion = FromToRotation(initialSensorValue, Input.gyro.attitude);
			eulerAngles = quaternion.eulerAngles;
			if (eulerAngles.x > 180f)
			{
				eulerAngles.x -= 360f;
			}
			if (eulerAngles.y > 180f)
			{
				eulerAngles.y -= 360f;
			}
			if (eulerAngles.z > 180f)
			{
				eulerAngles.z -= 360f;
			}
			eulerAngles.y = 0f;
			eulerAngles.z *= -1f;
			Debug.Log(RuntimeServices.op_Addition("differenceRotation: ", Input.gyro.attitude.ToString()));
			Debug.Log(RuntimeServices.op_Addition("initialSensorValue: ", initialSensorValue.ToString()));
			Debug.Log(RuntimeServices.op_Addition("differenceEuler: ", eulerAngles.ToString()));
			if (controlsEnabled)
			{
				base.transform.Rotate(eulerAngles * Time.deltaTime * maneuveurability / 20f);
			}
		}
		// A 30 degree bank gives 15 * sin(30) = 7.5 degrees per second. Banks past 180 have a
		// negative sine and turn the other way.
		float yawRate = determineRotationFromBankAngle(base.gameObject.transform.localEulerAngles.z) * Time.deltaTime;
		if (advancedControls)
		{
			base.transform.Rotate(0f, yawRate, 0f);
		}
		else if (yawRate <= 0f)
		{
			if (yawRate < 0f)
			{
				base.transform.Rotate(0f, controlSensitivity * -Mathf.Pow(yawRate * simpleControlsYawFactor, 2f), 0f);
			}
		}
		else
		{
			base.transform.Rotate(0f, controlSensitivity * Mathf.Pow(yawRate * simpleControlsYawFactor, 2f), 0f);
		}
		// The nose points along local -z, so forward motion is a negative z translation.
		base.transform.Translate(0f, 0f, -distance);
		checkForOutOfBounds();
		if (!base.gameObject.audio.isPlaying)
		{
			base.gameObject.audio.Play();
		}
		// The arrow keys pitch at -0.4 or 0.6 times maneuveurability degrees per second.
		if (Input.GetKey("up") && controlsEnabled)
		{
			base.gameObject.transform.Rotate(new Vector3(-0.4f * maneuveurability * Time.deltaTime, 0f, 0f));
		}
		if (Input.GetKey("down") && controlsEnabled)
		{
			base.gameObject.transform.Rotate(new Vector3(0.6f * maneuveurability * Time.deltaTime, 0f, 0f));
		}
		float bankLeft;
		Vector3 localEulerAngles;
		float bankRight;
		Vector3 localEulerAngles2;
		int pitchLimitLow;
		Vector3 eulerAngles2;
		int pitchLimitHigh;
		Vector3 eulerAngles3;
		int bankLimitLow;
		Vector3 eulerAngles4;
		int bankLimitHigh;
		Vector3 eulerAngles5;
		// The left and right keys change the world-space bank angle directly.
		if (Input.GetKey("left") && controlsEnabled)
		{
			bankLeft = base.gameObject.transform.eulerAngles.z - maneuveurability * Time.deltaTime;
			localEulerAngles = base.gameObject.transform.eulerAngles;
			localEulerAngles.z = bankLeft;
			base.gameObject.transform.eulerAngles = localEulerAngles;
		}
		if (Input.GetKey("right") && controlsEnabled)
		{
			bankRight = base.gameObject.transform.eulerAngles.z + maneuveurability * Time.deltaTime;
			localEulerAngles2 = base.gameObject.transform.eulerAngles;
			localEulerAngles2.z = bankRight;
			base.gameObject.transform.eulerAngles = localEulerAngles2;
		}
		// Euler angles read back in 0..360, so pitch is held within 340..20 and bank within
		// 330..30. A pitch of 90 snaps to 20, and 200 snaps to 340.
		if (!advancedControls)
		{
			if (base.transform.eulerAngles.x > 20f && base.transform.eulerAngles.x <= 180f)
			{
				pitchLimitLow = 20;
				eulerAngles2 = base.transform.eulerAngles;
				eulerAngles2.x = pitchLimitLow;
				base.transform.eulerAngles = eulerAngles2;
			}
			if (base.transform.eulerAngles.x > 180f && base.transform.eulerAngles.x < 340f)
			{
				pitchLimitHigh = 340;
				eulerAngles3 = base.transform.eulerAngles;
				eulerAngles3.x = pitchLimitHigh;
				base.transform.eulerAngles = eulerAngles3;
			}
			if (base.transform.eulerAngles.z > 30f && base.transform.eulerAngles.z <= 180f)
			{
				bankLimitLow = 30;
				eulerAngles4 = base.transform.eulerAngles;
				eulerAngles4.z = bankLimitLow;
				base.transform.eulerAngles = eulerAngles4;
			}
			if (base.transform.eulerAngles.z > 180f && base.transform.eulerAngles.z < 330f)
			{
				bankLimitHigh = 330;
				eulerAngles5 = base.transform.eulerAngles;
				eulerAngles5.z = bankLimitHigh;
				base.transform.eulerAngles = eulerAngles5;
			}
		}
	}

	public virtual void UpdateFixed()
	{
	}

	/// <summary>
	/// Converts the bank from degrees to radians and returns bankCoefficient times its sine; it is
	/// zero at 0 and 180 degrees.
	/// </summary>
	public virtual float determineRotationFromBankAngle(float bank)
	{
		float result = 0f;
		bank *= Mathf.Deg2Rad;
		result = bankCoefficient * Mathf.Sin(bank);
		return result;
	}

	/// <summary>
	/// Clamps each axis on its own; only the position snaps, and the heading is left unchanged.
	/// </summary>
	public virtual void checkForOutOfBounds()
	{
		int minZ;
		Vector3 position;
		int maxZ;
		Vector3 position2;
		int maxY;
		Vector3 position3;
		int minX;
		Vector3 position4;
		int maxX;
		Vector3 position5;
		if (base.gameObject.transform.position.z < zBoundsMin)
		{
			minZ = zBoundsMin;
			position = base.gameObject.transform.position;
			position.z = minZ;
			base.gameObject.transform.position = position;
		}
		if (base.gameObject.transform.position.z > zBoundsMax)
		{
			maxZ = zBoundsMax;
			position2 = base.gameObject.transform.position;
			position2.z = maxZ;
			base.gameObject.transform.position = position2;
		}
		if (base.gameObject.transform.position.y > yBoundsMax)
		{
			maxY = yBoundsMax;
			position3 = base.gameObject.transform.position;
			position3.y = maxY;
			base.gameObject.transform.position = position3;
		}
		if (base.gameObject.transform.position.x < xBoundsMin)
		{
			minX = xBoundsMin;
			position4 = base.gameObject.transform.position;
			position4.x = minX;
			base.gameObject.transform.position = position4;
		}
		if (base.gameObject.transform.position.x > xBoundsMax)
		{
			maxX = xBoundsMax;
			position5 = base.gameObject.transform.position;
			position5.x = maxX;
			base.gameObject.transform.position = position5;
		}
	}

	/// <summary>
	/// Returns the rotation r with a * r = b, which is identity when both are equal.
	/// </summary>
	public virtual Quaternion FromToRotation(Quaternion a, Quaternion b)
	{
		return Quaternion.Inverse(a) * b;
	}

	/// <summary>
	/// The slider's top value is 1, so dragging up raises the throttle. Both controls appear only
	/// after the startup delay.
	/// </summary>
	public virtual void OnGUI()
	{
		GUI.skin = guiSkin;
		if (Time.timeSinceLevelLoad > controlsEnabledDelayInSeconds)
		{
			GUI.DrawTexture(new Rect(Screen.width * 0.0225f, Screen.height * 0.3f, Screen.width * 0.03f, Screen.height * 0.65f), throttleBackground);
			throttleValue = GUI.VerticalSlider(new Rect(Screen.width * 0.02f, Screen.height * 0.35f, Screen.width * 0.1f, Screen.height * 0.55f), throttleValue, 1f, 0f);
		}
	}
}
