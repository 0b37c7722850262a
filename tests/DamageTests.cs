using System.Linq;
using UnityEngine;
using Xunit;

public class DamageTests : SceneTest
{
	static MissionMessages MainCamera()
	{
		var cam = Obj("Main Camera", Vector3.zero);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		return cam.AddComponent<MissionMessages>();
	}

	/// <summary>The player's aircraft with aircraftCollision: its camera, gunsight and samLaunched
	/// banners, explosion prefabs, and a box collider.</summary>
	static GameObject PlayerAircraft(string name, MissionMessages cam)
	{
		var plane = Obj(name, new Vector3(0, 50, 0));
		plane.AddComponent<BoxCollider>().size = new Vector3(4, 2, 6);
		var crash = plane.AddComponent<aircraftCollision>();
		crash.cam = cam.camera;
		// The parent setter keeps world pose, so the camera stays at the origin while riding on
		// the plane; the crash test expects it freed, with parent null, once the plane is
		// destroyed.
		cam.transform.parent = plane.transform;
		crash.explosion = Prefab("explosion");
		crash.explosionSoundGenerator = Prefab("explosionSound");
		Obj("gunsight", Vector3.zero).AddComponent<GUITexture>();
		Obj("samLaunched", Vector3.zero).AddComponent<GUITexture>();
		return plane;
	}

	/// <summary>A flame object whose Smoke and OuterCore children carry switched-off emitters.</summary>
	static GameObject Flame(GameObject parent)
	{
		var flame = Obj("flame", parent.transform.position, parent);
		foreach (string part in new[] { "Smoke", "OuterCore" })
			Obj(part, flame.transform.position, flame).AddComponent<ParticleEmitter>().enabled = false;
		return flame;
	}

	static bool Emitting(GameObject flame, string part) { return flame.transform.FindChild(part).particleEmitter.enabled; }

	[Fact]
	public void DamageLowersTheQuotaAndAtZeroLeavesWreckAndFire()
	{
		// Targets stand at x 0, 50 and 100, so the sorted x of the fire objects shows that each
		// target left its fire where it stood.
		var targets = new[] { "bunker", "truck", "bridge" }.Select((name, i) => Obj(name, new Vector3(i * 50, 0, 0))).ToArray();
		var explode = targets[0].AddComponent<ExplodeOnExceedingDamage>();
		var aircraftDamage = targets[1].AddComponent<AircraftDamage>();
		var bosnia = targets[2].AddComponent<BosniaLevelScript>();
		explode.damageQuota = aircraftDamage.damageQuota = bosnia.damageQuota = 30;
		foreach (var c in new MonoBehaviour[] { explode, aircraftDamage, bosnia })
			foreach (string field in new[] { "explosion", "destroyedObject", "destroyedFireObject" })
				c.GetType().GetField(field).SetValue(c, Prefab(field));
		// The bridge takes its hits through a part that passes them to its parent.
		var span = Obj("span", targets[2].transform.position, targets[2]).AddComponent<ApplyDamageToParent>();
		Engine.Step(Frame);
		// The last hit comes twice in one frame, as from one blast.
		for (int hit = 1; hit <= 3; hit++)
		{
			for (int blast = hit < 3 ? 1 : 2; blast > 0; blast--)
			{
				targets[0].SendMessage("ApplyDamage", 10);
				targets[1].SendMessage("ApplyDamage", 10);
				span.SendMessage("ApplyDamage", 10);
			}
			Engine.Step(Frame);
			// Object's == treats a destroyed object as null: frames one and two need all three
			// standing, frame three needs at least one gone, and the counts below show that all
			// went.
			Assert.Equal(hit < 3, targets.All(t => t != null));
		}
		Assert.Equal(3, Count("explosion(Clone)"));
		Assert.Equal(3, Count("destroyedObject(Clone)"));
		Assert.Equal(new[] { 0f, 50f, 100f }, Engine.SceneObjects("destroyedFireObject(Clone)").Select(g => g.transform.position.x).OrderBy(x => x));

		// Direct hits have their own quota, passed up from a part.
		var tower = Obj("tower", Vector3.zero);
		var direct = tower.AddComponent<ExplodeOnExceedingDamageDirectHits>();
		direct.directHitDamageQuota = 20;
		direct.explosion = Prefab("towerBlast");
		var part = Obj("part", Vector3.zero, tower).AddComponent<PassDirectHitDamageToParent>();
		part.SendMessage("ApplyDirectHitDamage", 10);
		Engine.Step(Frame);
		Assert.True(tower != null);
		part.SendMessage("ApplyDirectHitDamage", 10);
		part.SendMessage("ApplyDirectHitDamage", 10);
		Engine.Step(Frame);
		Assert.True(tower == null);
		Assert.Equal(1, Count("towerBlast(Clone)"));
	}

	[Fact]
	public void PlayerAircraftExplodeThroughExplodeAircraftAndSmokeBelowTheirLevels()
	{
		// ExplodeOnExceedingDamage on a10e hands the end to ExplodeAircraft.
		MissionMessages cam = MainCamera();
		GameObject a10 = PlayerAircraft("a10e", cam);
		a10.AddComponent<ExplodeOnExceedingDamage>().damageQuota = 10;
		Engine.Step(Frame);
		a10.SendMessage("ApplyDamage", 10);
		Engine.Step(Frame);
		Assert.True(a10 == null);
		Assert.Null(cam.transform.parent);
		Assert.Equal(new[] { "endGameCrashed" }, cam.received);
		Assert.False(GameObject.Find("gunsight").guiTexture.enabled);
		Assert.False(GameObject.Find("samLaunched").guiTexture.enabled);
		Assert.Equal(1, Count("explosion(Clone)"));

		// The Skyraider smokes on a hit short of its quota.
		FreshScene();
		GameObject skyraider = PlayerAircraft("a1skyraider", MainCamera());
		var smoke = Obj("smoke", Vector3.zero, skyraider).AddComponent<ParticleEmitter>();
		smoke.enabled = smoke.emit = false;
		skyraider.GetComponent<aircraftCollision>().smokeGen = smoke.gameObject;
		skyraider.AddComponent<ExplodeOnExceedingDamage>().damageQuota = 30;
		// The hit is handled during SendMessage, so the smoke is checked with no frame; 10 of 30
		// leaves 20.
		skyraider.SendMessage("ApplyDamage", 10);
		Assert.True(smoke.enabled && smoke.emit);

		// The AA variants: smoke below smokeLevel, fire below fireLevel, ExplodeAircraft at zero.
		foreach (var type in new[] { typeof(AircraftDamageA10AA), typeof(AircraftDamageSkyRaiderAA) })
		{
			FreshScene();
			MissionMessages camera = MainCamera();
			GameObject plane = PlayerAircraft("a10e", camera);
			var damage = plane.AddComponent(type);
			GameObject flame = Flame(plane);
			type.GetField("flame").SetValue(damage, flame);
			type.GetField("damageQuota").SetValue(damage, 100);
			type.GetField("smokeLevel").SetValue(damage, 70);
			type.GetField("fireLevel").SetValue(damage, 40);
			// Quota 100, smokeLevel 70, fireLevel 40: 30 leaves 70, not below 70, so no smoke; 1
			// more leaves 69 and smoke starts, 69 still being above 40; 30 more leave 39 and the
			// outer core burns; the last 39 reach 0 and the crash is reported.
			plane.SendMessage("ApplyDamage", 30);
			Assert.False(Emitting(flame, "Smoke"));
			plane.SendMessage("ApplyDamage", 1);
			Assert.True(Emitting(flame, "Smoke"));
			Assert.False(Emitting(flame, "OuterCore"));
			plane.SendMessage("ApplyDamage", 30);
			Assert.True(Emitting(flame, "OuterCore"));
			Assert.Empty(camera.received);
			plane.SendMessage("ApplyDamage", 39);
			Engine.Step(Frame);
			Assert.True(plane == null, type.Name);
			Assert.Equal(new[] { "endGameCrashed" }, camera.received);
		}
	}

	[Fact]
	public void HitsShortOfTheQuotaLeaveTheObjectWhole()
	{
		var target = Obj("bunker", Vector3.zero);
		var damage = target.AddComponent<ExplodeOnExceedingDamage>();
		damage.damageQuota = 30;
		damage.explosion = Prefab("explosion");
		target.SendMessage("ApplyDamage", 29);
		// A float reaches no int receiver, as the engine passes it.
		target.SendMessage("ApplyDamage", 10f);
		Engine.Run(1f);
		Assert.True(target != null);
		Assert.Equal(1, damage.damageQuota);
		Assert.Equal(0, Count("explosion(Clone)"));
	}

	/// <summary>A projectile with ExplodeOnContactEnemyFire moving into what stands 10 ahead.</summary>
	static GameObject Projectile(string name, Vector3 from)
	{
		var round = Obj(name, from);
		var contact = round.AddComponent<ExplodeOnContactEnemyFire>();
		contact.damage = 10;
		contact.explosion = Prefab("blast");
		round.AddComponent<SphereCollider>().radius = 0.5f;
		var body = round.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.velocity = new Vector3(0, 0, 20);
		return round;
	}

	[Fact]
	public void ContactHitsExplodeDamageAndCrash()
	{
		MissionMessages cam = MainCamera();
		GameObject a10 = PlayerAircraft("a10e", cam);
		var damage = a10.AddComponent<AircraftDamageA10AA>();
		damage.damageQuota = 100;
		damage.flame = Flame(a10);
		// The round starts at z -10 and the plane's box reaches back to z -3, so the 0.5 sphere
		// meets it after 6.5, about 0.33 s at 20 a second; one hit of 10 leaves 90.
		GameObject round = Projectile("flakRound", new Vector3(0, 50, -10));
		Engine.Run(1f);
		Assert.True(round == null);
		Assert.Equal(1, Count("blast(Clone)"));
		Assert.Equal(90, damage.damageQuota);

		// Water: the projectile stays, nothing explodes.
		var water = Obj("water", new Vector3(0, 0, 100));
		water.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
		GameObject dud = Projectile("flakRound", new Vector3(0, 0, 30));
		Engine.Run(1.5f);
		Assert.True(dud != null);
		Assert.Equal(1, Count("blast(Clone)"));

		// The aircraft hits terrain: it explodes, the camera is told, the aircraft is gone.
		var hill = Obj("hill", new Vector3(0, 50, 20));
		hill.tag = "Terrain";
		hill.AddComponent<BoxCollider>().size = new Vector3(50, 50, 10);
		// The hill spans z 15 to 25 and the plane's box at z 14 spans 11 to 17, so they overlap on
		// this step; the one explosion is the plane's own, since rounds use blast.
		a10.transform.position = new Vector3(0, 50, 14);
		Engine.Step(Frame);
		Assert.True(a10 == null);
		Assert.Equal(new[] { "endGameCrashed" }, cam.received);
		Assert.Equal(1, Count("explosion(Clone)"));

		// A Tank-tagged object entering the trigger destroys destroyObject and fails the mission.
		var depot = Obj("depot", new Vector3(500, 0, 0));
		depot.AddComponent<ExplodeOnExceedingDamage>().damageQuota = 500;
		var gate = Obj("gate", new Vector3(400, 0, 0));
		var trigger = gate.AddComponent<DestroyObjectIfTriggered>();
		trigger.destroyObject = depot;
		trigger.finishGame = true;
		var zone = gate.AddComponent<BoxCollider>();
		zone.size = new Vector3(10, 10, 10);
		zone.isTrigger = true;
		Obj("car", new Vector3(400, 0, 0)).AddComponent<BoxCollider>();
		Engine.Step(Frame);
		Assert.True(depot != null);
		var tank = Obj("tank", new Vector3(380, 0, 0));
		tank.tag = "Tank";
		tank.AddComponent<BoxCollider>();
		// Made at x 380, outside the trigger's 395 to 405, then moved to 401 before the step, the
		// tank begins to overlap on that step; the untagged car already inside changed nothing.
		tank.transform.position = new Vector3(401, 0, 0);
		Engine.Step(Frame);
		Assert.True(depot == null);
		Assert.Equal(new[] { "endGameCrashed", "endGameFailedEvent" }, cam.received);
	}

	[Fact]
	public void MountedMaverickAndBombTouchingTheirAircraftSpareIt()
	{
		MissionMessages cam = MainCamera();
		GameObject a10 = PlayerAircraft("a10e", cam);
		var damage = a10.AddComponent<ExplodeOnExceedingDamage>();
		damage.damageQuota = 100;
		foreach (string weapon in new[] { "maverick", "mk82Bomb" })
		{
			// Each weapon starts at z -10 and in 0.5 s at 20 a second reaches z 0, the plane's
			// centre, well inside its box.
			GameObject mounted = Projectile(weapon, new Vector3(0, 50, -10));
			Engine.Run(0.5f);
			Assert.True(mounted != null, weapon);
		}
		Assert.Equal(100, damage.damageQuota);
		Assert.Equal(0, Count("blast(Clone)"));
	}

	/// <summary>A SAM site at the origin hunting a10e, 200 ahead and 100 up, with its warnings; its
	/// sight line skips the aircraft's own collider by its layer.</summary>
	static SAMLauncher SamSite(out GameObject a10)
	{
		// At (0,100,200) the aircraft is about 223.6 from the site, inside maxRange 500 and
		// outside the 100 set later in the SAM test.
		a10 = Obj("a10e", new Vector3(0, 100, 200));
		a10.tag = "Player";
		a10.AddComponent<BoxCollider>().size = new Vector3(4, 2, 6);
		a10.layer = LayerMask.NameToLayer("Player");
		var site = Obj("samSite", Vector3.zero).AddComponent<SAMLauncher>();
		site.layerMask = ~(1 << a10.layer);
		site.searchForTarget = a10;
		site.launcherPos = Obj("launchRail", new Vector3(0, 3, 0), site.gameObject);
		site.scanTimeSeconds = 2;
		site.reloadTime = 1;
		site.maxRange = 500;
		site.missileObject = Prefab("samMissile");
		site.missileObject.tag = "SAMMissile";
		site.missileObject.AddComponent<SAMTrackTowardsTarget>();
		site.missileObject.AddComponent<Rigidbody>().useGravity = false;
		site.radarLockTexture = Obj("radarLock", Vector3.zero).AddComponent<GUITexture>();
		site.samLaunchedTexture = Obj("samLaunchWarning", Vector3.zero).AddComponent<GUITexture>();
		site.samLaunchedTexture.gameObject.AddComponent<AudioSource>().clip = new AudioClip { length = 1 };
		site.radarLockTexture.enabled = site.samLaunchedTexture.enabled = false;
		return site;
	}

	[Fact]
	public void SamSiteWarnsLocksLaunchesAndHidesWithoutAPlayer()
	{
		SAMLauncher site = SamSite(out GameObject a10);
		// The two-second scan, not the one-second reload, sets the first launch: by 1.9 s only the
		// lock warning shows, and by 2.1 s one missile exists.
		Engine.Run(1.9f);
		Assert.True(site.radarLockTexture.enabled);
		Assert.Equal(0, Count("samMissile(Clone)"));
		Engine.Run(0.2f);
		Assert.Equal(1, Count("samMissile(Clone)"));
		Engine.Step(Frame);
		Assert.True(site.samLaunchedTexture.enabled);
		Assert.False(site.radarLockTexture.enabled);
		Assert.True(site.samLaunchedTexture.audio.isPlaying);
		GameObject missile = GameObject.Find("samMissile(Clone)");
		Assert.Null(missile.transform.parent);
		site.maxRange = 100;
		float distance = Vector3.Distance(missile.transform.position, a10.transform.position);
		Engine.Run(1f);
		Assert.True(Vector3.Distance(missile.transform.position, a10.transform.position) < distance);

		// Out of range once the missile is gone: the lock warning returns and nothing launches.
		Object.Destroy(missile);
		Engine.Step(Frame);
		Engine.Step(Frame);
		Assert.False(site.samLaunchedTexture.enabled);
		Assert.False(site.samLaunchedTexture.audio.isPlaying);
		Engine.Step(Frame);
		Assert.True(site.radarLockTexture.enabled);
		Engine.Run(3f);
		Assert.Equal(0, Count("samMissile(Clone)"));

		a10.tag = "Untagged";
		Engine.Step(Frame);
		Assert.False(site.radarLockTexture.enabled);
		Assert.False(site.samLaunchedTexture.enabled);

		// The player shot down while the lock warning shows.
		a10.tag = "Player";
		Engine.Step(Frame);
		Assert.True(site.radarLockTexture.enabled);
		Object.Destroy(a10);
		Engine.Step(Frame);
		Assert.DoesNotContain("Exception", Logged(() => Engine.Step(Frame)));
		Assert.False(site.radarLockTexture.enabled);
	}

	[Fact]
	public void LosingSightResetsTheLockClock()
	{
		SAMLauncher site = SamSite(out _);
		Engine.Run(1.5f);
		// A line from near the origin to (0,100,200) is at height about 50 where z is 100, inside
		// the ridge box (y 25 to 75, z 97.5 to 102.5), so sight is lost.
		var cloud = Obj("ridge", new Vector3(0, 50, 100));
		cloud.AddComponent<BoxCollider>().size = new Vector3(50, 50, 5);
		Engine.Step(Frame);
		Assert.False(site.radarLockTexture.enabled);
		Object.Destroy(cloud);
		Engine.Step(Frame);
		// Without a reset, 1.5 s before plus 1.5 s after would pass the two-second scan and
		// launch; the missile instead waits for two seconds of renewed sight.
		Engine.Run(1.5f);
		Assert.Equal(0, Count("samMissile(Clone)"));
		Engine.Run(0.6f);
		Assert.Equal(1, Count("samMissile(Clone)"));
	}

	[Fact]
	public void NoLaunchBeforeTheReloadTimeHasPassed()
	{
		// With reload 5 the first launch waits until 4.9 to 5.1 s although the scan takes 2, and
		// the second until 9.9 to 10.2 s, five seconds later.
		SamSite(out _).reloadTime = 5;
		Engine.Run(4.9f);
		Assert.Equal(0, Count("samMissile(Clone)"));
		Engine.Run(0.2f);
		Assert.Equal(1, Count("samMissile(Clone)"));
		Engine.Run(4.8f);
		Assert.Equal(1, Count("samMissile(Clone)"));
		Engine.Run(0.3f);
		Assert.Equal(2, Count("samMissile(Clone)"));
	}

	[Fact]
	public void FlakBulletsAndArtilleryFireAtTheirCadence()
	{
		// Flak: a blast every intensity seconds near the target, in range and above yCutoff only.
		var a10 = Obj("a10e", new Vector3(0, 100, 100));
		var flak = Obj("flakGun", Vector3.zero).AddComponent<AASource>();
		flak.target = a10;
		flak.roundDetonationBlast = Prefab("flak");
		flak.intensity = 0.5f;
		flak.yCutoff = 50;
		flak.maxRange = 1000;
		flak.accuracyMultiplier = 0.01f;
		Engine.Run(2.05f);
		var near = Engine.SceneObjects("flak(Clone)");
		Assert.InRange(near.Count, 4, 5);
		float nearSpread = near.Max(b => Vector3.Distance(b.transform.position, a10.transform.position));
		// 1.42 and 9.06 are the distances, about 141.4 here and 905.5 below, times
		// accuracyMultiplier 0.01, and 1.74 is just above √3 ≈ 1.732; farSpread above 2.5 shows
		// the scatter grew with distance.
		Assert.True(nearSpread <= 1.42f * 1.74f);
		a10.transform.position = new Vector3(0, 100, 900);
		Engine.Run(10f);
		float farSpread = Engine.SceneObjects("flak(Clone)").Skip(near.Count).Max(b => Vector3.Distance(b.transform.position, a10.transform.position));
		Assert.True(farSpread > 2.5f && farSpread <= 9.06f * 1.74f);
		int before = Count("flak(Clone)");
		// At y 20 the aircraft is below yCutoff 50, and at z 1200 it is about 1204 away, past
		// maxRange 1000, so these 4 s bring no blast.
		a10.transform.position = new Vector3(0, 20, 100);
		Engine.Run(2f);
		a10.transform.position = new Vector3(0, 100, 1200);
		Engine.Run(2f);
		Assert.Equal(before, Count("flak(Clone)"));
		// Back in range after 2 s out of it: the next round waits for its slot.
		a10.transform.position = new Vector3(0, 100, 100);
		Engine.Run(0.2f);
		Assert.InRange(Count("flak(Clone)") - before, 0, 1);

		// Aimed bullets: one per cooldown while in range, looking at the target.
		FreshScene();
		var plane = Obj("a10e", new Vector3(0, 100, 100));
		var aa = Obj("aaGun", Vector3.zero).AddComponent<aaBulletSource>();
		aa.target = plane;
		aa.bulletPrefab = Prefab("bullet");
		aa.bulletFrequency = 0.5f;
		aa.maxRange = 300;
		aa.accuracy = 2;
		Engine.Run(2f);
		// One bullet per 0.5 s over 2 s gives 3, with the plane about 141 away; at z 400 it is
		// about 412 away, past maxRange 300, and none follow.
		Assert.Equal(3, Count("bullet(Clone)"));
		Vector3 aim = GameObject.Find("bullet(Clone)").transform.forward;
		Assert.True(Vector3.Angle(aim, plane.transform.position) < 2);
		plane.transform.position = new Vector3(0, 100, 400);
		Engine.Run(2f);
		Assert.Equal(3, Count("bullet(Clone)"));

		// Artillery: a barrage around its object every intensity seconds, ChangeIntensity divides it.
		FreshScene();
		var barrage = Obj("barrage", new Vector3(10, 5, 10)).AddComponent<ArtilleryTarget>();
		barrage.roundDetonationBlast = Prefab("shell");
		barrage.intensity = 1;
		barrage.accuracy = 3;
		// Intensity 1 over 2.9 s gives 3 shells, at the object's height 5 and within accuracy 3 of
		// its x 10.
		Engine.Run(2.9f);
		var shells = Engine.SceneObjects("shell(Clone)");
		Assert.Equal(3, shells.Count);
		Assert.All(shells, s => Assert.Equal(5, s.transform.position.y, 3));
		Assert.All(shells, s => Assert.InRange(s.transform.position.x, 7, 13));
		// SendMessage does no number conversion, so the value goes as a float; a shell every 0.25
		// s adds 3 to 5 in the next second, 6 to 8 in all.
		barrage.SendMessage("ChangeIntensity", 4f);
		Engine.Run(1f);
		Assert.InRange(Count("shell(Clone)"), 6, 8);

		// A blast parented to its object, its emission dropping after 5 s.
		FreshScene();
		GameObject blast = Prefab("blastFx");
		blast.AddComponent<ParticleEmitter>();
		var regular = Obj("battery", new Vector3(1, 2, 3)).AddComponent<RegularArtilleryBlast>();
		regular.blastObject = blast;
		regular.offsetPositionOfBlast = new Vector3(0, 1, 0);
		Engine.Run(4.9f);
		ParticleEmitter emitter = regular.transform.GetChild(0).particleEmitter;
		// The battery at (1,2,3) plus offset (0,1,0) puts the blast, its first child, at (1,3,3);
		// maxEmission is 0.7 until 5 s, then min and max drop to 0.1 and 0.15.
		Assert.Equal(new Vector3(1, 3, 3), emitter.transform.position);
		Assert.Equal(0.7f, emitter.maxEmission);
		Engine.Run(0.2f);
		Assert.Equal(0.1f, emitter.minEmission);
		Assert.Equal(0.15f, emitter.maxEmission);
	}

	[Fact]
	public void ChangeIntensityOfZeroOrLessHaltsTheBarrage()
	{
		foreach (float stop in new[] { 0f, -1f })
		{
			FreshScene();
			var barrage = Obj("barrage", Vector3.zero).AddComponent<ArtilleryTarget>();
			barrage.roundDetonationBlast = Prefab("shell");
			barrage.intensity = 1;
			// As 2.9 s gave 3 shells above, 1.05 s gives 2 with the next already scheduled;
			// stopping then leaves 3, for zero and for a negative value alike.
			Engine.Run(1.05f);
			barrage.ChangeIntensity(stop);
			// The round already scheduled still lands; none after it.
			Engine.Run(10f);
			Assert.Equal(3, Count("shell(Clone)"));
		}
	}
}
