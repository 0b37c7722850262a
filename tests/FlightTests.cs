/*
 * Puts each aircraft control type through simulated flight and checks what it does: it flies
 * straight until a start delay, turns by keys, tilt or gyroscope, sets engine pitch, clamps to
 * bounds, follows a throttle slider and limits attitude in simple mode. Every case builds its
 * aircraft through Fly, which starts a fresh scene, so PlayerPrefs, input and time do not carry
 * over from one type to the next. The types share no base type in this code, so fields are read
 * and written by name through reflection. The throttle and gyro subsets are chosen the same way,
 * by which members a type declares.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class FlightTests : SceneTest
{
	static readonly Type[] Aircraft = { typeof(aircraftControl), typeof(aircraftControlOpenSea), typeof(aircraftControlOpenSeaWithThrottle),
		typeof(aircraftControlOpenSeaWithThrottleNew), typeof(aircraftControlRevision12), typeof(aircraftControlRevision2),
		typeof(AircraftControlRevision12.AircraftControl) };
	/// <summary>
	/// Types that declare a public field named initialSpeed, because Type.GetField(string) searches
	/// public members only; the throttle test expects exactly five.
	/// </summary>
	static readonly Type[] Throttled = Aircraft.Where(t => t.GetField("initialSpeed") != null).ToArray();
	/// <summary>
	/// Types with a public FromToRotation method and a gyroControlsSelected instance field of any
	/// visibility; the gyro test expects exactly three.
	/// </summary>
	static readonly Type[] Gyro = Aircraft.Where(t => t.GetMethod("FromToRotation") != null && t.GetField("gyroControlsSelected", Flags) != null).ToArray();

	/// <summary>
	/// Instance fields, public or private, so Get and Set reach a component's private state; static
	/// fields are not matched.
	/// </summary>
	const System.Reflection.BindingFlags Flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
	/// <summary>A device held in landscape, at rest, and the same tilted sideways and forward.</summary>
	static readonly Vector3 Level = new Vector3(0, -0.7f, -0.7f), Tilted = new Vector3(0.15f, -0.55f, -0.7f);

	/// <summary>
	/// Converts any numeric field to float; a field name the type lacks makes GetField return null
	/// and the call throw.
	/// </summary>
	static float Get(object o, string field) { return Convert.ToSingle(o.GetType().GetField(field, Flags).GetValue(o)); }
	static void Set(object o, string field, object value) { o.GetType().GetField(field, Flags).SetValue(o, value); }

	/// <summary>The player's aircraft as a scene holds it, at height 200, the device held level.</summary>
	static MonoBehaviour Fly(Type type)
	{
		FreshScene();
		var a10 = new GameObject("a10e");
		a10.AddComponent<AudioSource>();
		var control = (MonoBehaviour)a10.AddComponent(type);
		// Gives the component a clip to play; EnginePitchFollowsNoseAndSpeed later checks that the
		// audio source is playing.
		Set(control, "engineSound", new AudioClip { length = 2 });
		a10.transform.position = new Vector3(0, 200, 0);
		// Holds the device at the level pose from the start, so tilt steering has no offset before
		// a test changes it.
		Input.acceleration = Level;
		return control;
	}

	/// <summary>
	/// Angle in degrees from the identity rotation. Any pitch, roll or yaw counts, and the check
	/// depends on a new aircraft starting at identity.
	/// </summary>
	static float Turned(Transform t) { return Quaternion.Angle(Quaternion.identity, t.rotation); }

	[Fact]
	public void EachAircraftFliesTurnsOnlyAfterTheDelayAndBanksIntoYaw()
	{
		foreach (Type type in Aircraft)
		{
			Transform t = Fly(type).transform;
			Input.acceleration = Tilted;
			Input.PressKey(KeyCode.UpArrow);
			Input.PressKey(KeyCode.RightArrow);
			// 3.9 s is still inside the start delay: despite tilt and keys the aircraft must not
			// turn. It must fly along -z at 25 to 40 units a second, so the distance lies between
			// 3.9 × 25 − 1 = 96.5 and 3.9 × 40 = 156, at unchanged x and height.
			Engine.Run(3.9f);
			Assert.True(Turned(t) < 1e-3f, type.Name);
			Assert.InRange(-t.position.z, 3.9f * 25 - 1, 3.9f * 40);
			Assert.Equal(0, t.position.x, 3);
			Assert.Equal(200, t.position.y, 3);

			// The keys turn it once the controls are on, calibrated on the level device.
			Input.acceleration = Level;
			// At 4.2 s in total the delay is over, and the held keys must have turned it by more
			// than half a degree.
			Engine.Run(0.3f);
			Assert.True(Turned(t) > 0.5f, type.Name + " keys");
			Input.ReleaseKey(KeyCode.UpArrow);
			Input.ReleaseKey(KeyCode.RightArrow);

			// Tilt alone turns it.
			t.rotation = Quaternion.identity;
			// Keys are released and the rotation reset, so only the accelerometer can account for
			// the turn checked next.
			Input.acceleration = Tilted;
			Engine.Run(0.5f);
			Assert.True(Turned(t) > 0.1f, type.Name + " tilt");

			// A 30 degree bank yaws at 15 x sin 30 = 7.5 degrees a second about the banked up axis,
			// about 6.5 of them in the horizontal.
			var banked = Fly(type).transform;
			banked.rotation = Quaternion.Euler(0, 0, 30);
			Engine.Run(1f);
			// Zeroing y projects the nose onto the ground plane, so the angle measures heading
			// change alone.
			Vector3 heading = banked.forward;
			heading.y = 0;
			Assert.InRange(Vector3.Angle(Vector3.forward, heading), 6f, 7f);
		}
	}

	[Fact]
	public void EnginePitchFollowsNoseAndSpeed()
	{
		foreach (Type type in Aircraft)
		{
			var control = Fly(type);
			control.transform.rotation = Quaternion.Euler(20, 0, 0);
			Engine.Step(Frame);
			// The pitch is checked against the speed read between the two frames, as the formula
			// needs.
			float speedBefore = Get(control, "speed");
			Engine.Step(Frame);
			// Expected pitch is 1.5 − 0.3 × sin 10° ≈ 1.448. Throttled types add 0.7/25 of the
			// speed, so a speed of 25 adds 0.7.
			float expected = 1.5f - Mathf.Sin(10 * Mathf.Deg2Rad) * 0.3f;
			if (Throttled.Contains(type)) expected += speedBefore * 0.7f / 25;
			Assert.Equal(expected, control.audio.pitch, 3);
			Assert.True(control.audio.isPlaying);
		}
	}

	[Fact]
	public void CalibrationTakesThePoseAtTheDelayAsLevel()
	{
		foreach (Type type in Aircraft)
		{
			Transform t = Fly(type).transform;
			// With relative controls on, the tilted pose held through the delay becomes neutral.
			// Returning the device to level then reads as a tilt and turns the aircraft.
			PlayerPrefsX.SetBool("relativeControls", true);
			Input.acceleration = Tilted;
			Engine.Run(5f);
			Assert.True(Turned(t) < 1e-3f, type.Name);
			Input.acceleration = Level;
			Engine.Run(0.5f);
			Assert.True(Turned(t) > 0.1f, type.Name);
		}
	}

	[Fact]
	public void SimpleControlsHoldPitchAndRollOnBothSides()
	{
		foreach (Type type in Aircraft)
		{
			foreach (int sign in new[] { 1, -1 })
			{
				Transform t = Fly(type).transform;
				// Simple controls are chosen by storing false after Fly and before the first
				// frame.
				PlayerPrefsX.SetBool("advancedControls", false);
				Engine.Step(Frame);
				t.eulerAngles = new Vector3(40 * sign, 0, 50 * sign);
				Engine.Step(Frame);
				// Pitch 40 is held at 20 and roll 50 at 30. For the negative side, eulerAngles
				// reports −40 as 320 and expects 340 (−20), and reports −50 as 310 and expects 330
				// (−30).
				Assert.Equal(sign > 0 ? 20 : 340, t.eulerAngles.x, 1);
				Assert.Equal(sign > 0 ? 30 : 330, t.eulerAngles.z, 1);
			}
			// Advanced controls leave the same pose alone.
			Transform free = Fly(type).transform;
			free.eulerAngles = new Vector3(40, 0, 0);
			Engine.Step(Frame);
			Assert.Equal(40, free.eulerAngles.x, 1);
		}
	}

	[Fact]
	public void APositionPastABoundIsPutBackOnIt()
	{
		foreach (Type type in Aircraft)
		{
			var control = Fly(type);
			// aircraftControl is checked against fixed numbers; every other type's bounds are read
			// from its fields.
			bool fixedBounds = type == typeof(aircraftControl);
			float xMin = fixedBounds ? -940 : Get(control, "xBoundsMin"), xMax = fixedBounds ? 910 : Get(control, "xBoundsMax");
			float zMin = fixedBounds ? -1385 : Get(control, "zBoundsMin"), zMax = fixedBounds ? 480 : Get(control, "zBoundsMax");
			float yMax = fixedBounds ? 460 : Get(control, "yBoundsMax");
			control.transform.position = new Vector3(xMax + 100, yMax + 100, zMax + 100);
			Engine.Step(Frame);
			Assert.Equal(new Vector3(xMax, yMax, zMax), control.transform.position);
			// A height of −500 must be kept, because only an upper height bound is checked.
			control.transform.position = new Vector3(xMin - 100, -500, zMin - 100);
			Engine.Step(Frame);
			Assert.Equal(new Vector3(xMin, -500, zMin), control.transform.position);
		}
	}

	[Fact]
	public void ThrottleSliderSetsTheTargetSpeed()
	{
		Assert.Equal(5, Throttled.Length);
		foreach (Type type in Throttled)
		{
			var control = Fly(type);
			Engine.Run(4.1f);
			// Hold the mouse at the slider's top (throttle 1, target 45) in its rect from the top left.
			Rect slider = new Rect(Screen.width * 0.02f, Screen.height * 0.35f, Screen.width * 0.1f, Screen.height * 0.55f);
			// GUI rects are measured from the top and the mouse from the bottom, so this y puts
			// the pointer one pixel inside the slider's top edge.
			Input.SetMouse(new Vector2(slider.center.x, Screen.height - slider.y - 1), true);
			Engine.Step(Frame);
			float before = Get(control, "speed");
			Engine.Step(Frame);
			// Speed moves toward the target at half the gap per second. Starting at 25 one frame
			// gives 25 + 20 × 0.5 × 0.02 = 25.2.
			Assert.Equal(before + (45 - before) * 0.5f * Frame, Get(control, "speed"), 2);
			// Bottom of the slider: the speed falls toward 25.
			Input.SetMouse(new Vector2(slider.center.x, Screen.height - slider.yMax + 1), true);
			// Twenty seconds at the bottom of the slider lets the speed settle to 25 within the
			// zero-decimal tolerance.
			Engine.Run(20f);
			Assert.Equal(25, Get(control, "speed"), 0);
		}
	}

	[Fact]
	public void GyroSteersOnlyWhenSupportedAndChosen()
	{
		Assert.Equal(3, Gyro.Length);
		foreach (Type type in Gyro)
		{
			foreach (bool supported in new[] { true, false })
			{
				Transform t = Fly(type).transform;
				// The fresh scene from Fly sets up the device; the support flag is then set before
				// any frame runs.
				SystemInfo.supportsGyroscope = supported;
				PlayerPrefsX.SetBool("gyroControls", true);
				Engine.Run(4.1f);
				Input.gyro.attitude = Quaternion.Euler(15, 0, 10);
				Engine.Run(0.5f);
				// The gyro attitude is changed only after the delay, so a turn appears exactly
				// when support is present.
				Assert.Equal(supported, Turned(t) > 0.1f);
			}
			// Supported but not chosen: the gyro does nothing, the accelerometer steers.
			Transform acc = Fly(type).transform;
			SystemInfo.supportsGyroscope = true;
			Engine.Run(4.1f);
			Input.gyro.attitude = Quaternion.Euler(15, 0, 10);
			Engine.Run(0.5f);
			Assert.True(Turned(acc) < 1e-3f, type.Name);
			Input.acceleration = Tilted;
			Engine.Run(0.5f);
			Assert.True(Turned(acc) > 0.1f, type.Name);
		}
	}

	/// <summary>
	/// Maps eulerAngles from 0 to 360 into −180 to 180, so 350 becomes −10 and signs can be
	/// compared.
	/// </summary>
	static float Signed(float angle) { return angle > 180 ? angle - 360 : angle; }

	[Fact]
	public void ASmallTiltEachWayTurnsAircraftControlALittleEachWay()
	{
		var turns = new System.Collections.Generic.List<Vector3>();
		foreach (int sign in new[] { 1, -1 })
		{
			Transform t = Fly(typeof(AircraftControlRevision12.AircraftControl)).transform;
			Engine.Run(4.1f);
			// Held as at calibration, nothing turns.
			Engine.Run(0.5f);
			Assert.True(Turned(t) < 1e-3f);
			// Small offsets of ±0.06 on each axis from the calibrated level pose, opposite for the
			// two runs.
			Input.acceleration = Level + sign * new Vector3(0.06f, 0.06f, -0.06f);
			Engine.Run(0.5f);
			turns.Add(new Vector3(Signed(t.eulerAngles.x), 0, Signed(t.eulerAngles.z)));
		}
		// Each run must turn between 0.5 and 15 degrees of pitch and roll combined: enough to
		// register, not a full deflection.
		foreach (Vector3 turn in turns) Assert.InRange(Math.Abs(turn.x) + Math.Abs(turn.z), 0.5f, 15f);
		// Opposite tilts must give pitch and roll of opposite sign.
		Assert.True(turns[0].x * turns[1].x < 0 && turns[0].z * turns[1].z < 0);
	}

	[Fact]
	public void GyroTiltedEachWayPitchesEachWay()
	{
		foreach (Type type in Gyro)
		{
			var pitch = new System.Collections.Generic.List<float>();
			foreach (float tilt in new[] { 10f, -10f })
			{
				Transform t = Fly(type).transform;
				SystemInfo.supportsGyroscope = true;
				PlayerPrefsX.SetBool("gyroControls", true);
				Engine.Run(4.1f);
				Input.gyro.attitude = Quaternion.Euler(tilt, 0, 0);
				Engine.Run(2f);
				pitch.Add(Signed(t.eulerAngles.x));
			}
			// After 2 s, a gyro pitch of +10 must give more than 1 degree of nose angle and −10
			// less than −1.
			Assert.True(pitch[0] > 1 && pitch[1] < -1, type.Name);
		}
	}

	[Fact]
	public void SidewaysTiltRollsTheThrottleNewAircraft()
	{
		Transform t = Fly(typeof(aircraftControlOpenSeaWithThrottleNew)).transform;
		Engine.Run(4.1f);
		// A purely sideways offset of 0.2 from level, with no forward part.
		Input.acceleration = Level + new Vector3(0.2f, 0, 0);
		Engine.Run(1f);
		// 0.2 x maneuveurability 4 = 0.8 degrees of roll a second, plus a little yaw from it.
		Assert.InRange(t.eulerAngles.z, 0.7f, 0.9f);
	}
}
