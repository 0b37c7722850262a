/*
 * Tests the aircraft weapons and cockpits: the A-10's gun, Maverick lock-on and bomb, the
 * Skyraider's gun bursts, rocket and bomb, the Navy Skyraider's torpedo, the guided missile types,
 * and the lock-on reticle. The helpers build each scene from parts: a tagged main camera whose
 * MissionMessages records end messages, a box-collided tank ahead, an aircraft with throttle
 * control, and child weapons that start disabled or kinematic. Cockpit tests first run 1.1 s, just
 * past the one-second missionStartDelayInSeconds set here, then press buttons with Click on rects
 * worked out from the cockpit layout, with Press for keys, or with Input touches and mouse. Shots
 * are measured by counting "(Clone)" objects; ContinueButton and QuitButton assume a 1280 by 720
 * screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : SceneTest
{
	/// <summary>
	/// The emitter starts disabled, so a test can see the weapon switch it on.
	/// </summary>
	static ParticleEmitter Trail(GameObject owner, string name)
	{
		var trail = Obj(name, owner.transform.position, owner).AddComponent<ParticleEmitter>();
		trail.enabled = false;
		return trail;
	}

	/// <summary>A camera at the origin looking along +z, and a target 100 ahead.</summary>
	static GameObject CameraAndTarget()
	{
		// The MainCamera tag lets this camera be found as the main camera; its MissionMessages
		// keeps the received list checked by the torpedo tests.
		var cam = Obj("Main Camera", Vector3.zero);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<MissionMessages>();
		var target = Obj("tank", new Vector3(0, 0, 100));
		// A 10-unit box centred 100 ahead, so a ray through the screen centre hits it.
		target.AddComponent<BoxCollider>().size = new Vector3(10, 10, 10);
		return target;
	}

	/// <summary>The player's aircraft with its throttle control, flying from height 50.</summary>
	static GameObject Aircraft(string name)
	{
		var plane = Obj(name, new Vector3(0, 50, 0));
		plane.AddComponent<AudioSource>();
		// Its speed is what a released bomb inherits.
		plane.AddComponent<aircraftControlOpenSeaWithThrottle>();
		return plane;
	}

	static GameObject Gun(GameObject plane, float soundLength)
	{
		var gun = Obj("gun", plane.transform.position, plane);
		// The clip length sets how long the gun stays busy after a press; later presses while it
		// plays fire nothing.
		gun.AddComponent<AudioSource>().clip = new AudioClip { length = soundLength };
		return gun;
	}

	static GameObject Bomb(GameObject parent, int armTime)
	{
		// Two below the aircraft, kinematic, with its collider off until it arms; armTime 1000
		// keeps it unarmed for the length of any test.
		var bomb = Obj("mk82Bomb", new Vector3(0, 48, 0), parent);
		bomb.AddComponent<DetachOnCommand>().armTime = armTime;
		bomb.AddComponent<Rigidbody>().isKinematic = true;
		bomb.AddComponent<BoxCollider>().enabled = false;
		return bomb;
	}

	static GameObject Maverick(GameObject parent, System.Type guidance = null)
	{
		// Defaults to trackTowardsTarget guidance; the disabled collider and trail let tests see
		// the missile arm.
		var missile = Obj("maverick", new Vector3(2, 48, 0), parent);
		missile.AddComponent(guidance ?? typeof(trackTowardsTarget));
		missile.AddComponent<SphereCollider>().enabled = false;
		missile.AddComponent<Rigidbody>().isKinematic = true;
		missile.AddComponent<AudioSource>().clip = new AudioClip();
		Trail(missile, "Smoke Trail");
		return missile;
	}

	static MissileLockOn Reticle()
	{
		var reticle = Obj("maverickTargetLockOnReticle", Vector3.zero).AddComponent<MissileLockOn>();
		// Hidden at first, so a lock can be seen to show it.
		reticle.guiTexture.enabled = false;
		return reticle;
	}

	static A10Gui A10Cockpit(GameObject plane, float gunSoundLength)
	{
		var gui = Obj("cockpit", Vector3.zero).AddComponent<A10Gui>();
		gui.gun = Gun(plane, gunSoundLength);
		gui.gunSmoke = Prefab("gunSmoke");
		gui.avengerRound = Prefab("avengerRound");
		gui.avengerRound.AddComponent<bulletFlight>().bulletSpeed = 100;
		gui.missileTargetObject = Prefab("targetMarker");
		gui.missionStartDelayInSeconds = 1;
		return gui;
	}

	// A10Gui's buttons: 12% of the width by 20% of the height, at 85% across, stacked about the middle.
	static Rect A10Button(int row)
	{
		// Row 0 sits at mid-height, row -1 (gun) below it and row 1 (bomb) above; at 720 high, bh
		// is 144 and row 1 starts at y 360 - 151.2 = 208.8.
		float bh = Screen.height * 0.2f;
		return new Rect(Screen.width * .85f, Screen.height / 2 - row * bh * 1.05f, Screen.width * 0.12f, bh);
	}
	/// <summary>
	/// Continue at 10% across and quit at 60%, both 75% down and 30% by 20% in size.
	/// </summary>
	static readonly Rect ContinueButton = new Rect(1280 * .1f, 720 * .75f, 1280 * .3f, 720 * .2f);
	static readonly Rect QuitButton = new Rect(1280 * .6f, 720 * .75f, 1280 * .3f, 720 * .2f);

	[Fact]
	public void A10GunMissileBombAndPause()
	{
		// The aircraft flies toward a target far ahead of the camera.
		GameObject target = CameraAndTarget();
		// Moved to z 400 with a 40-unit box, whose near face is at z 380.
		target.transform.position = new Vector3(0, 0, 400);
		target.GetComponent<BoxCollider>().size = new Vector3(40, 40, 40);
		GameObject plane = Aircraft("a10e");
		// Turning 180 degrees about y points the aircraft's local -z, its flight direction, at
		// world +z and the target.
		plane.transform.rotation = Quaternion.Euler(0, 180, 0);
		A10Gui gui = A10Cockpit(plane, 2f);
		GameObject maverick = Maverick(plane);
		MissileLockOn reticle = Reticle();
		GameObject bomb = Bomb(plane, 1000);
		Engine.Run(1.1f);

		// Gun: 20 rounds and 20 smokes, one every 0.08 s or the first frame after.
		Click(A10Button(-1));
		var fired = new System.Collections.Generic.List<float>();
		// 250 frames of 0.01 s cover 2.5 s, longer than the 2 s gun sound; a frame's time is
		// recorded whenever the round count grows.
		for (int frame = 0; frame < 250; frame++)
		{
			Engine.Step(0.01f);
			if (Count("avengerRound(Clone)") > fired.Count) fired.Add(Time.time);
		}
		Assert.Equal(20, fired.Count);
		Assert.Equal(20, Count("gunSmoke(Clone)"));
		// Twenty rounds make 19 gaps, each 0.08 s rounded up to the next 0.01 s frame, so 19 ×
		// 0.08 to 19 × 0.1.
		Assert.InRange(fired.Last() - fired.First(), 19 * 0.08f, 19 * 0.1f);

		// Missile: scan, lock by clicking the target's screen point, fire.
		Click(A10Button(0));
		// The centre ray from the origin meets the box's near face at z 380, where the marker is
		// placed.
		Click(Screen.width / 2, Screen.height / 2);
		GameObject marker = GameObject.Find("targetMarker(Clone)");
		Assert.Equal(380, marker.transform.position.z, 3);
		Assert.Same(marker.transform, reticle.target);
		Assert.True(reticle.guiTexture.enabled);
		Assert.Same(marker.transform, maverick.GetComponent<trackTowardsTarget>().target);
		// A second missile press with a lock fires: the missile is renamed and unparented.
		Click(A10Button(0));
		Assert.Equal("maverickFired", maverick.name);
		Assert.Null(maverick.transform.parent);
		float start = Vector3.Distance(maverick.transform.position, marker.transform.position);
		Engine.Run(3f);
		Assert.True(maverick.collider.enabled);
		Assert.True(maverick.transform.FindChild("Smoke Trail").particleEmitter.enabled);
		Assert.True(Vector3.Distance(maverick.transform.position, marker.transform.position) < start - 30);

		// Bomb: leaves the aircraft, renamed, and falls.
		Click(A10Button(1));
		Assert.Equal("bombDropped", bomb.name);
		Assert.Null(bomb.transform.parent);
		float height = bomb.transform.position.y;
		Engine.Run(1f);
		// In one second of fall it drops more than 3.
		Assert.True(bomb.transform.position.y < height - 3);

		// Pause, continue, pause, quit.
		Press(KeyCode.Escape);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, AudioListener.volume);
		float frozen = Time.time;
		Engine.Step(Frame);
		Assert.Equal(frozen, Time.time);
		Click(ContinueButton);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);
		Press(KeyCode.Escape);
		Click(QuitButton);
		Assert.Equal("menuScene", Application.loadedLevelName);
	}

	[Fact]
	public void StraightFlyingMaverickFromTheCockpitFliesOnAlongItsMinusZ()
	{
		CameraAndTarget();
		GameObject plane = Aircraft("a10e");
		plane.transform.rotation = Quaternion.Euler(0, 180, 0);
		A10Cockpit(plane, 2f);
		GameObject maverick = Maverick(plane, typeof(alternativeTrackTowardsTarget));
		Reticle();
		Engine.Run(1.1f);
		Click(A10Button(0));
		Click(Screen.width / 2, Screen.height / 2);
		Click(A10Button(0));
		Assert.Equal("maverickFired", maverick.name);
		// Launched at 1.1 s, its fuse burns out at 3 s; then launch and motor both push along -z.
		Engine.Run(2.5f);
		Assert.True(maverick.collider.enabled);
		Vector3 before = maverick.transform.position;
		Engine.Run(1f);
		// Over one second it covers more than 50 along its own -z.
		Assert.True(Vector3.Dot(maverick.transform.position - before, -maverick.transform.forward) > 50);
	}

	[Fact]
	public void GunPressWhileTheGunSoundPlaysFiresNothingMore()
	{
		CameraAndTarget();
		// With a 2.5 s sound, the press at 3.2 s falls inside the burst begun at 1.1 s and adds
		// nothing; the press at 3.7 s fires a second full burst of 20.
		A10Cockpit(Aircraft("a10e"), 2.5f);
		Engine.Run(1.1f);
		Click(A10Button(-1));
		Engine.Run(2.1f);
		Click(A10Button(-1));
		Engine.Run(0.5f);
		Assert.Equal(20, Count("avengerRound(Clone)"));
		Click(A10Button(-1));
		Engine.Run(2.2f);
		Assert.Equal(40, Count("avengerRound(Clone)"));
	}

	[Fact]
	public void TapsInTheRightmostSevenPercentSetNoLock()
	{
		// A huge thin box, so any tap's ray hits it and only the tap's position decides.
		CameraAndTarget().GetComponent<BoxCollider>().size = new Vector3(1000, 1000, 1);
		GameObject plane = Aircraft("a10e");
		A10Cockpit(plane, 2f);
		Maverick(plane);
		Reticle();
		Engine.Run(1.1f);
		Click(A10Button(0));
		// 95% across is inside the rightmost 7% and sets no marker; 90% is outside it and does.
		Input.SetTouches(new Touch { position = new Vector2(Screen.width * 0.95f, Screen.height * 0.1f), phase = TouchPhase.Began });
		Engine.Step(Frame);
		Assert.Null(GameObject.Find("targetMarker(Clone)"));
		Input.SetTouches(new Touch { position = new Vector2(Screen.width * 0.9f, Screen.height * 0.1f), phase = TouchPhase.Began });
		Engine.Step(Frame);
		Assert.NotNull(GameObject.Find("targetMarker(Clone)"));
	}

	[Fact]
	public void MissilePressWhileScanningWithoutALockDoesNothing()
	{
		CameraAndTarget();
		GameObject plane = Aircraft("a10e");
		A10Cockpit(plane, 2f);
		GameObject maverick = Maverick(plane);
		Engine.Run(1.1f);
		// Two presses with no tap in between: scanning starts but nothing is locked, so the
		// missile stays named and parented.
		Click(A10Button(0));
		Click(A10Button(0));
		Engine.Run(1f);
		Assert.Equal("maverick", maverick.name);
		Assert.Same(plane.transform, maverick.transform.parent);
	}

	[Fact]
	public void BombPressWhenTheBombHasNoParentDropsNothing()
	{
		CameraAndTarget();
		GameObject plane = Aircraft("a10e");
		A10Cockpit(plane, 2f);
		// No parent, so the bomb press finds no bomb under the aircraft; it stays kinematic at 48.
		GameObject bomb = Bomb(null, 1000);
		Engine.Run(1.1f);
		Click(A10Button(1));
		Engine.Run(0.5f);
		Assert.Equal("mk82Bomb", bomb.name);
		Assert.True(bomb.rigidbody.isKinematic);
		Assert.Equal(48, bomb.transform.position.y, 3);
	}

	[Fact]
	public void WeaponPressesWithNothingLeftDoNothing()
	{
		// An A-10 with no missile or bomb left: the presses and a tap on the target do nothing, and
		// the gun still fires.
		CameraAndTarget();
		// No missile or bomb here; Logged gathers the log while the presses and tap run, and it
		// must hold no exception.
		A10Cockpit(Aircraft("a10e"), 2f);
		Reticle();
		Engine.Run(1.1f);
		Assert.DoesNotContain("Exception", Logged(() =>
		{
			Click(A10Button(1));
			Click(A10Button(0));
			Click(Screen.width / 2, Screen.height / 2);
			Click(A10Button(0));
			Engine.Run(0.5f);
		}));
		Click(A10Button(-1));
		Engine.Run(2f);
		Assert.Equal(20, Count("avengerRound(Clone)"));

		// A Skyraider with no rocket or bomb left.
		FreshScene();
		CameraAndTarget();
		// The Skyraider cockpit flies the aircraft named a10e; only the cockpit type matters here.
		SkyraiderCockpit(Aircraft("a10e"));
		Engine.Run(1.1f);
		Assert.DoesNotContain("Exception", Logged(() =>
		{
			Click(SkyraiderButton(0));
			Click(SkyraiderButton(1));
		}));
	}

	static SkyRaiderGUI SkyraiderCockpit(GameObject plane)
	{
		var gui = Obj("cockpit", Vector3.zero).AddComponent<SkyRaiderGUI>();
		gui.gun = Gun(plane, 0.5f);
		gui.gunSmoke = Prefab("gunSmoke");
		gui.avengerRound = Prefab("avengerRound");
		gui.missionStartDelayInSeconds = 1;
		return gui;
	}

	// The Skyraider cockpits: a sixth of the height square, 140 in from the right edge.
	static Rect SkyraiderButton(int row)
	{
		// Buttons are a sixth of the height square, spaced res + 20 apart; at 720 high, res is 120
		// and row 1 starts at y 220.
		int res = Screen.height / 6;
		return new Rect(Screen.width - 140, Screen.height / 2 - row * (res + 20), res, res);
	}

	static void HoldGunFor(float seconds)
	{
		Rect gun = SkyraiderButton(-1);
		// GUI rects count y from the top and mouse input from the bottom, so the centre is
		// flipped; the button is then let go at the corner.
		Input.SetMouse(new Vector2(gun.center.x, Screen.height - gun.center.y), true);
		Engine.Run(seconds);
		Input.SetMouse(new Vector2(0, 0), false);
	}

	[Fact]
	public void SkyraiderGunRocketBombAndPause()
	{
		CameraAndTarget();
		GameObject plane = Aircraft("a10e");
		SkyraiderCockpit(plane);
		var rocket = Obj("rocket", new Vector3(3, 49, 0), plane);
		rocket.AddComponent<rocketFlight>().rocketSpeed = 60;
		rocket.AddComponent<AudioSource>().enabled = false;
		rocket.AddComponent<BoxCollider>().enabled = false;
		rocket.AddComponent<Rigidbody>().isKinematic = true;
		Trail(rocket, "Smoke Trail");
		GameObject bomb = Bomb(plane, 1000);
		Engine.Run(1.1f);

		// Bursts of 4 rounds 0.1 s apart, a new one once the 0.5 s gun sound has ended.
		HoldGunFor(0.45f);
		Assert.Equal(4, Count("avengerRound(Clone)"));
		HoldGunFor(0.55f);
		Assert.Equal(8, Count("avengerRound(Clone)"));
		Engine.Run(1f);
		Assert.Equal(8, Count("avengerRound(Clone)"));

		// Row 0 fires the rocket and row 1 drops the bomb.
		Click(SkyraiderButton(0));
		Assert.Equal("rocketFired", rocket.name);
		Assert.Null(rocket.transform.parent);
		Click(SkyraiderButton(1));
		Assert.Equal("bombDropped", bomb.name);

		Press(KeyCode.Escape);
		Assert.Equal(0, Time.timeScale);
		Click(ContinueButton);
		Assert.Equal(1, Time.timeScale);
		Press(KeyCode.Escape);
		Click(QuitButton);
		Assert.Equal("menuScene", Application.loadedLevelName);
	}

	/// <summary>The Navy Skyraider over water at height 0, its torpedo mounted, a ship ahead (along
	/// -z) whose hull passes damage to it.</summary>
	static (GameObject torpedo, GameObject ship, NavySkyRaiderGUI gui) TorpedoRun(string hullName)
	{
		// The aircraft flies at height 10 with the torpedo one below it, and "water" is present
		// for the torpedo to enter.
		CameraAndTarget();
		Obj("water", Vector3.zero);
		GameObject plane = Aircraft("a1skyraider");
		plane.transform.position = new Vector3(0, 10, 0);
		var gui = Obj("cockpit", Vector3.zero).AddComponent<NavySkyRaiderGUI>();
		gui.gun = Gun(plane, 0.5f);
		gui.gunSmoke = Prefab("gunSmoke");
		gui.avengerRound = Prefab("avengerRound");
		gui.missionStartDelayInSeconds = 1;
		var torpedo = Obj("torpedo", new Vector3(0, 9, 0), plane);
		var launch = torpedo.AddComponent<torpedoLaunch>();
		launch.waterSpeed = 20;
		launch.damage = 50;
		launch.waterEntrySplash = Prefab("splash");
		torpedo.AddComponent<Rigidbody>().isKinematic = true;
		torpedo.AddComponent<BoxCollider>().enabled = false;
		Trail(torpedo, "Smoke Trail");
		Trail(torpedo, "WaterTrail");
		var ship = Obj("ship", new Vector3(0, -3, -120));
		// A quota of 40 against the torpedo's damage of 50, so one hit is enough.
		ship.AddComponent<ExplodeOnExceedingDamage>().damageQuota = 40;
		var hull = Obj(hullName, new Vector3(0, -3, -120), ship);
		hull.AddComponent<ApplyDamageToParent>();
		// The hull sits at depth -3, where the torpedo runs, and passes damage up to ship; its
		// name decides whether the hit is a friendly kill.
		hull.AddComponent<BoxCollider>().size = new Vector3(20, 4, 4);
		return (torpedo, ship, gui);
	}

	[Fact]
	public void NavySkyraiderTorpedoRunsUnderWaterAndDamagesTheShip()
	{
		var (torpedo, ship, gui) = TorpedoRun("hull");
		Engine.Run(1.1f);
		// Three rounds in 0.3 s at 0.1 s apart.
		HoldGunFor(0.3f);
		Assert.Equal(3, Count("avengerRound(Clone)"));
		Click(SkyraiderButton(0));
		Assert.Equal("torpedoLaunched", torpedo.name);
		Assert.Null(torpedo.transform.parent);
		// A second torpedo press after launch must not throw.
		Assert.DoesNotContain("Exception", Logged(() => Click(SkyraiderButton(0))));
		Engine.Run(1.5f);
		Assert.Equal("torpedoArmed", torpedo.name);
		Assert.Equal(-3, torpedo.transform.position.y, 3);
		Assert.True(torpedo.transform.FindChild("WaterTrail").particleEmitter.enabled);
		Assert.NotNull(GameObject.Find("splash(Clone)"));
		float z = torpedo.transform.position.z;
		Engine.Run(1f);
		// One second at waterSpeed 20 moves it 20 along -z while it holds depth -3.
		Assert.Equal(-20, torpedo.transform.position.z - z, 0);
		Assert.Equal(-3, torpedo.transform.position.y, 3);
		// Enough time to reach the hull near z -120; hitting an ordinary hull sends no end
		// message.
		Engine.Run(5f);
		Assert.True(torpedo == null);
		Assert.True(ship == null);
		Assert.Empty(GameObject.Find("Main Camera").GetComponent<MissionMessages>().received);

		Press(KeyCode.Escape);
		Assert.Equal(0, Time.timeScale);
		Click(ContinueButton);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TorpedoOnTheM1AbramsEndsTheMissionAsAFriendlyKill()
	{
		var (torpedo, ship, gui) = TorpedoRun("m1abrams");
		Engine.Run(1.1f);
		// Fire is sent straight to the torpedo, with no cockpit press.
		torpedo.SendMessage("Fire");
		Engine.Run(8f);
		Assert.True(ship == null);
		Assert.Equal(new[] { "endGameKilledFriendly" }, GameObject.Find("Main Camera").GetComponent<MissionMessages>().received);
	}

	[Fact]
	public void GuidedMissilesLeaveTheLauncherAndCloseOnTheTarget()
	{
		foreach (var type in new[] { typeof(trackTowardsTarget), typeof(SAMTtrackTowardsTarget), typeof(alternativeTrackTowardsTarget) })
		{
			FreshScene();
			// The target lies ahead of the aircraft, which flies along its local -z.
			GameObject target = CameraAndTarget();
			// The target is 150 along -z, ahead of the unrotated aircraft.
			target.transform.position = new Vector3(0, 0, -150);
			GameObject plane = Aircraft("a10e");
			var missile = Obj("missile", new Vector3(0, 48, 0), plane);
			missile.AddComponent(type);
			missile.AddComponent<SphereCollider>().enabled = false;
			missile.AddComponent<Rigidbody>().isKinematic = true;
			missile.AddComponent<AudioSource>().clip = new AudioClip();
			ParticleEmitter smoke = Trail(missile, "Smoke Trail");
			// One frame first, so the missile is set up before it is given a target and fired.
			Engine.Step(Frame);
			missile.SendMessage("assignTarget", target.transform);
			missile.SendMessage("fire");
			Assert.Null(missile.transform.parent);
			// After 0.9 s the motor and collider are still off; two seconds later both are on.
			Engine.Run(0.9f);
			Assert.False(smoke.enabled);
			Assert.False(missile.collider.enabled);
			float start = Vector3.Distance(missile.transform.position, target.transform.position);
			Engine.Run(2f);
			Assert.True(smoke.enabled, type.Name);
			Assert.True(missile.collider.enabled);
			// An empty clip has a length below 2, so it may already have stopped playing.
			Assert.True(missile.audio.isPlaying || missile.audio.clip.length < 2);
			float end = Vector3.Distance(missile.transform.position, target.transform.position);
			if (type == typeof(alternativeTrackTowardsTarget))
				// It flies straight on along its launch heading, away from a target behind it.
				Assert.Equal(0, missile.transform.rotation.eulerAngles.y, 3);
			else
				Assert.True(end < start - 30, type.Name);
		}

		// Fired with no target, the maverick flies straight on.
		FreshScene();
		CameraAndTarget();
		GameObject unguided = Maverick(Aircraft("a10e"));
		Engine.Step(Frame);
		unguided.SendMessage("fire");
		Engine.Run(1.1f);
		float z = unguided.transform.position.z;
		Assert.DoesNotContain("Exception", Logged(() => Engine.Run(1f)));
		// Unguided, it still travels more than 45 along -z in one second.
		Assert.True(unguided.transform.position.z < z - 45);

		// A launcher clones SAMTtrackTowardsTarget and fires it before the clone's Start has run.
		FreshScene();
		GameObject goal = CameraAndTarget();
		GameObject rail = Obj("rail", new Vector3(0, 48, 0));
		// Target and fire arrive in the clone's first frame; the smoke at 1.5 s shows that the
		// fire was kept.
		var clone = (GameObject)Object.Instantiate(Engine.MakePrefab(Maverick(null, typeof(SAMTtrackTowardsTarget))), rail.transform.position, rail.transform.rotation);
		clone.transform.parent = rail.transform;
		clone.SendMessage("assignTarget", goal.transform);
		clone.SendMessage("fire");
		Engine.Run(1.5f);
		Assert.True(clone.transform.FindChild("Smoke Trail").particleEmitter.enabled);

		// The SAM's missile, handed its target as a GameObject, closes from the launch.
		FreshScene();
		GameObject aircraft = Obj("a10e", new Vector3(0, 100, 200));
		var sam = Obj("sam", Vector3.zero, Obj("launcher", Vector3.zero)).AddComponent<SAMTrackTowardsTarget>();
		var body = sam.gameObject.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		// This missile type takes its target as a GameObject; the start distance is sqrt(100² +
		// 200²) ≈ 223.6, so it must close by 30.
		sam.SendMessage("assignTarget", aircraft);
		sam.SendMessage("fire");
		Assert.Null(sam.transform.parent);
		Engine.Run(3f);
		Assert.True(Vector3.Distance(sam.transform.position, aircraft.transform.position) < 223 - 30);
		// Its target shot down, it flies on.
		Object.Destroy(aircraft);
		Engine.Step(Frame);
		Assert.DoesNotContain("Exception", Logged(() => Engine.Step(Frame)));
	}

	[Fact]
	public void LockOnReticleFollowsTheTargetClampedToTheBorder()
	{
		GameObject target = CameraAndTarget();
		MissileLockOn reticle = Reticle();
		// With no offset, a target straight ahead puts the reticle at viewport (0.5, 0.5).
		reticle.offset = Vector3.zero;
		Engine.Step(Frame);
		reticle.SendMessage("assignLockOn", target.transform);
		Engine.Step(Frame);
		Assert.True(reticle.guiTexture.enabled);
		Assert.Equal(0.5f, reticle.transform.position.x, 3);
		Assert.Equal(0.5f, reticle.transform.position.y, 3);
		// At x -500 and z 100 the target is far off the left of the screen; unclamped the reticle
		// goes below 0, clamped it stops at 0.05.
		target.transform.position = new Vector3(-500, 0, 100);
		Engine.Step(Frame);
		Assert.True(reticle.transform.position.x < 0);
		reticle.clampToScreen = true;
		Engine.Step(Frame);
		Assert.Equal(0.05f, reticle.transform.position.x, 3);
		reticle.SendMessage("clearLockOn");
		Assert.False(reticle.guiTexture.enabled);
		Assert.Null(reticle.target);
	}

	[Fact]
	public void DroppedBombLeavesAtTheAircraftSpeedFallsAndArms()
	{
		GameObject plane = Aircraft("a10e");
		GameObject bomb = Bomb(plane, 2);
		Engine.Run(1.1f);
		// The drop happens at 1.1 s, and the bomb leaves along -z at the aircraft's throttle
		// speed.
		bomb.SendMessage("detachFromParent");
		int speed = (int)plane.GetComponent<aircraftControlOpenSeaWithThrottle>().speed;
		Assert.Null(bomb.transform.parent);
		Assert.Equal(new Vector3(0, 0, -speed), bomb.rigidbody.velocity);
		Engine.Run(1f);
		// From zero vertical speed, one second of gravity gives -9.81; armTime 2 keeps the
		// collider off until 2 s after the drop.
		Assert.Equal(-9.81f, bomb.rigidbody.velocity.y, 1);
		Assert.False(bomb.collider.enabled);
		Engine.Run(2f);
		Assert.True(bomb.collider.enabled);
	}

	[Fact]
	public void RocketFiresAcceleratesAndArmsAndBulletsFlyWithJitter()
	{
		var rocket = Obj("rocket", Vector3.zero, Obj("pylon", Vector3.zero));
		var flight = rocket.AddComponent<rocketFlight>();
		flight.rocketSpeed = 100;
		flight.acceleration = 1;
		// The 1 s delay holds back the collider; acceleration makes each frame's step longer than
		// the last.
		flight.delayAfterLaunch = 1;
		flight.rocketLaunchSound = new AudioClip { length = 3 };
		rocket.AddComponent<AudioSource>().enabled = false;
		rocket.AddComponent<BoxCollider>().enabled = false;
		rocket.AddComponent<Rigidbody>().isKinematic = true;
		ParticleEmitter smoke = Trail(rocket, "Smoke Trail");
		Engine.Step(Frame);
		rocket.SendMessage("Fire");
		Assert.Equal("rocketFired", rocket.name);
		Assert.True(rocket.audio.enabled && rocket.audio.isPlaying);
		Assert.True(smoke.enabled);
		Engine.Step(Frame);
		float firstStep = -rocket.transform.position.z;
		Engine.Step(Frame);
		// The second frame's displacement must exceed the first, showing acceleration.
		Assert.True(-rocket.transform.position.z - firstStep > firstStep);
		Assert.False(rocket.collider.enabled);
		Engine.Run(1.1f);
		Assert.True(rocket.collider.enabled);

		var bullet = Obj("round", Vector3.zero).AddComponent<bulletFlight>();
		bullet.bulletSpeed = 100;
		// At speed 100 it covers 100 along -z in a second; accuracy 0.5 adds a nonzero sideways
		// drift within ±25.
		bullet.accuracy = 0.5f;
		Engine.Run(1f);
		Assert.Equal(-100, bullet.transform.position.z, 0);
		Assert.NotEqual(0, bullet.transform.position.x);
		Assert.InRange(bullet.transform.position.x, -25, 25);
	}

	[Fact]
	public void TorpedoDamageReachesTheParentOfWhatItHits()
	{
		var (torpedo, ship, gui) = TorpedoRun("hull");
		var damage = ship.GetComponent<ExplodeOnExceedingDamage>();
		// A quota of 120 survives one 50 hit and drops to 70.
		damage.damageQuota = 120;
		Engine.Run(1.1f);
		torpedo.SendMessage("Fire");
		Engine.Run(8f);
		Assert.True(torpedo == null);
		Assert.Equal(70, damage.damageQuota);
	}
}
