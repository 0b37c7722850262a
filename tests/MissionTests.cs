using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : SceneTest
{
	/// <summary>A mission as a scene holds it: the four cameras, the player's aircraft, the two
	/// banners, the script on Main Camera, and its targets as that script takes them.</summary>
	sealed class Mission
	{
		public Type type;
		public MonoBehaviour script;
		public int level;
		public GameObject[] targets;
		public GameObject player;
		public Camera pass, scene, main, end;
		public GUITexture complete, failed;
		public bool Has(string message) { return type.GetMethod(message) != null; }
		public string Saved { get { return "Level" + level + "Complete"; } }
	}

	static readonly (Type type, int level)[] Scripts = {
		(typeof(AfghanistanLevel1Script), 1), (typeof(NorthKorea1LevelScript), 2), (typeof(IraqLevel3Script), 3),
		(typeof(VietnamLevel4Script), 4), (typeof(AntarcticaScript), 5), (typeof(AfghanistanLevel6Script), 6),
		(typeof(Korea1951Script), 7), (typeof(KuwaitLevel8Script), 8), (typeof(SerbiaLevel9Script), 9),
		(typeof(KosovoLevel10Script), 10) };

	/// <summary>The scripts that spawn their targets; the others watch targets the scene holds.</summary>
	static bool Spawns(Type type) { return type == typeof(AfghanistanLevel1Script) || type == typeof(IraqLevel3Script); }

	static void Set(object o, string field, object value) { o.GetType().GetField(field).SetValue(o, value); }

	static Camera CameraObject(string name)
	{
		var go = new GameObject(name);
		go.AddComponent<AudioListener>();
		return go.AddComponent<Camera>();
	}

	static Mission Build(Type type, int level, int targetCount = 2, float firstFrames = 0.02f)
	{
		FreshScene();
		var m = new Mission { type = type, level = level };
		m.scene = CameraObject("SceneCamera");
		m.pass = CameraObject("PassCamera");
		m.main = CameraObject("Main Camera");
		m.end = CameraObject("endCamera");
		m.end.enabled = m.end.GetComponent<AudioListener>().enabled = false;
		foreach (string name in new[] { "a10e", "a1skyraider" })
			Obj(name, new Vector3(0, 100, 0)).AddComponent<AudioListener>().enabled = false;
		m.player = GameObject.Find(type == typeof(Korea1951Script) ? "a1skyraider" : "a10e");
		m.complete = Obj("missionComplete", Vector3.zero).AddComponent<GUITexture>();
		m.failed = Obj("missionFailed", Vector3.zero).AddComponent<GUITexture>();
		m.complete.enabled = m.failed.enabled = false;
		m.script = (MonoBehaviour)m.main.gameObject.AddComponent(type);
		var targets = Enumerable.Range(0, targetCount).Select(i => Obj("target" + i, new Vector3(i * 30, 0, 300))).ToArray();
		if (Spawns(type))
		{
			// Two spawn points side by side and two far apart: targets must end up 12 apart.
			Set(m.script, "targetSpawnPoints", new[] { 0, 5, 100, 200 }.Select(x => Obj("spawn" + x, new Vector3(x, 0, 300))).ToArray());
			Set(m.script, "targets", targets.Select(Engine.MakePrefab).ToArray());
		}
		else
		{
			Set(m.script, "targets", targets);
			if (type.GetField("deployedTargets") != null) Set(m.script, "deployedTargets", targets);
		}
		Engine.Step(firstFrames);
		Engine.Step(firstFrames);
		m.targets = Enumerable.Range(0, targetCount).Select(i => GameObject.Find("target" + i + "(Clone)") ?? GameObject.Find("target" + i)).ToArray();
		return m;
	}

	/// <summary>Which camera is on, and that its listener (the player's in flight) is on.</summary>
	static void AssertView(Mission m, Camera on)
	{
		foreach (Camera cam in new[] { m.pass, m.scene, m.main, m.end })
			Assert.True(cam.enabled == (cam == on), m.type.Name + ": " + cam.name + " at " + Time.timeSinceLevelLoad);
		AudioListener listener = on == m.main ? m.player.GetComponent<AudioListener>()
			: on == m.pass && m.type == typeof(NorthKorea1LevelScript) ? GameObject.Find("a10e").GetComponent<AudioListener>()
			: on.GetComponent<AudioListener>();
		Assert.True(listener.enabled, m.type.Name + ": listener of " + on.name);
	}

	static void Win(Mission m)
	{
		if (m.type == typeof(SerbiaLevel9Script)) m.main.SendMessage("endGameSuccess");
		else foreach (GameObject t in m.targets) UnityEngine.Object.Destroy(t);
	}

	/// <summary>Runs until the given time since the level loaded.</summary>
	static void RunTo(float seconds) { Engine.Run(seconds - Time.timeSinceLevelLoad); }

	[Fact]
	public void EachMissionRunsItsIntroAndWinsOrFails()
	{
		foreach (var (type, level) in Scripts)
		{
			Mission m = Build(type, level);
			if (Spawns(type))
				Assert.True(Vector3.Distance(m.targets[0].transform.position, m.targets[1].transform.position) >= 12);
			RunTo(1.5f);
			AssertView(m, m.pass);
			RunTo(3f);
			AssertView(m, m.scene);
			RunTo(5.3f);
			AssertView(m, m.main);

			// The win: banner at once, the medal scene over 6 s after the whole second it happened.
			Win(m);
			Engine.Step(0.02f);
			Engine.Step(0.02f);
			Assert.True(m.complete.enabled, type.Name);
			RunTo(10.9f);
			Assert.Null(Application.loadedLevelName);
			Assert.False(PlayerPrefs.HasKey(m.Saved));
			RunTo(11.1f);
			Assert.Equal("medalLevel" + level, Application.loadedLevelName);
			Assert.True(PlayerPrefsX.GetBool(m.Saved), type.Name);

			// A second win of a completed level goes back to the missions menu.
			bool before = PlayerPrefsX.GetBool(m.Saved);
			m = Build(type, level);
			PlayerPrefsX.SetBool(m.Saved, before);
			RunTo(5.3f);
			Win(m);
			RunTo(12f);
			Assert.Equal("missionsMenu", Application.loadedLevelName);

			// Each failure: the failed banner, nothing saved, and the cameras as the script says.
			foreach (string failure in new[] { "endGameCrashed", "endGameKilledFriendly", "endGameFailedEvent" }.Where(m.Has))
			{
				m = Build(type, level);
				RunTo(5.3f);
				if (failure == "endGameCrashed") m.main.SendMessage(failure, true);
				else m.main.SendMessage(failure);
				Engine.Step(0.02f);
				Assert.True(m.failed.enabled);
				Assert.False(m.complete.enabled);
				bool endCamera = failure != "endGameCrashed" && type != typeof(AfghanistanLevel1Script)
					&& (failure == "endGameKilledFriendly" || (type != typeof(Korea1951Script) && type != typeof(VietnamLevel4Script)));
				AssertView(m, endCamera ? m.end : m.main);
				RunTo(12f);
				Assert.Equal("missionsMenu", Application.loadedLevelName);
				Assert.False(PlayerPrefs.HasKey(m.Saved), type.Name + " " + failure);
			}
		}
	}

	[Fact]
	public void AFailureInOrAfterTheFrameOfTheLastKillWinsAndLeavesForTheMenu()
	{
		foreach (var (type, level) in Scripts)
		{
			// A friendly kill in the frame of the win, or a crash 2 s after it (complete banner on).
			foreach (float after in new[] { 0f, 2f })
			{
				Mission m = Build(type, level);
				RunTo(5.3f);
				Win(m);
				if (after == 0) m.main.SendMessage("endGameKilledFriendly");
				else
				{
					RunTo(5.3f + after);
					Assert.True(m.complete.enabled, type.Name);
					m.main.SendMessage("endGameCrashed", true);
				}
				// The level leaves about six seconds after the failure's whole second.
				float failedAt = (int)Time.time;
				RunTo(failedAt + 5.9f);
				Assert.True(m.failed.enabled);
				Assert.False(m.complete.enabled);
				Assert.Null(Application.loadedLevelName);
				RunTo(failedAt + 6.1f);
				Assert.Equal("missionsMenu", Application.loadedLevelName);
				Assert.False(PlayerPrefs.HasKey(m.Saved), type.Name);
			}
		}
	}

	[Fact]
	public void TheEndTimeIsKeptFromTheFirstEndEvent()
	{
		foreach (var (type, level) in Scripts)
		{
			Mission m = Build(type, level);
			RunTo(2.5f);
			m.main.SendMessage("endGameCrashed", true);
			RunTo(5.3f);
			m.main.SendMessage("endGameKilledFriendly");
			RunTo(7.9f);
			Assert.Null(Application.loadedLevelName);
			RunTo(8.1f);
			Assert.Equal("missionsMenu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void AnEmptyTargetListNeverWins()
	{
		foreach (var (type, level) in Scripts.Where(s => s.type != typeof(SerbiaLevel9Script)))
		{
			Mission m = Build(type, level, 0);
			Engine.Run(20f);
			Assert.False(m.complete.enabled, type.Name);
			Assert.Null(Application.loadedLevelName);
		}
	}

	[Fact]
	public void AtExactlyCam2DieThePassCameraShows()
	{
		foreach (var (type, level) in Scripts)
		{
			// Quarter-second frames land exactly on 4 s, where neither the scene nor the main
			// camera's test holds.
			Mission m = Build(type, level, 2, 0.25f);
			while (Time.timeSinceLevelLoad < 3.75f) Engine.Step(0.25f);
			AssertView(m, m.scene);
			Engine.Step(0.25f);
			Assert.Equal(4f, Time.timeSinceLevelLoad);
			AssertView(m, m.pass);
			Engine.Step(0.25f);
			AssertView(m, m.main);
		}
	}

	static Transform[] Route(int points, float spacing)
	{
		return Enumerable.Range(0, points).Select(i => Obj("waypoint" + i, new Vector3(i * spacing, 0, 0)).transform).ToArray();
	}

	static GameObject Vehicle<T>(string name) where T : Component
	{
		GameObject prefab = Prefab(name);
		prefab.AddComponent<T>();
		return prefab;
	}

	/// <summary>soldier1, paveLow, and a spawner of one diverting pickup on a 20-point road; the
	/// pickup's prefab is returned.</summary>
	static GameObject DivertingConvoy(Vector3 soldier, float offRoadSpeed)
	{
		Obj("soldier1", soldier);
		Obj("paveLow", new Vector3(0, 50, 300)).AddComponent<MoveAlongPathStayLevel>().pathPoints = Route(13, 0);
		var spawner = Obj("spawner", Vector3.zero).AddComponent<SpawnWithRoute>();
		spawner.navPoints = Route(20, 10);
		spawner.spawnTimeFrequency = 100;
		spawner.spawnObject1Probability = 1;
		spawner.spawnObject1 = Vehicle<SpawnRouteReceiveWithDiversion>("pickup");
		var route = spawner.spawnObject1.GetComponent<SpawnRouteReceiveWithDiversion>();
		route.roadSpeed = 20;
		route.offRoadSpeed = offRoadSpeed;
		return spawner.spawnObject1;
	}

	[Fact]
	public void ConvoysFollowTheirRouteAndTheEvacuationWins()
	{
		// Spawns by the three probabilities, the route handed over before Start.
		Mission m = Build(typeof(SerbiaLevel9Script), 9);
		var spawner = Obj("spawner", Vector3.zero).AddComponent<SpawnWithRoute>();
		spawner.navPoints = Route(3, 1000);
		spawner.spawnTimeFrequency = 0.1f;
		spawner.spawnObject1 = Vehicle<SpawnRouteReceive>("truck");
		spawner.spawnObject2 = Vehicle<SpawnRouteReceive>("jeep");
		spawner.spawnObject3 = Vehicle<SpawnRouteReceive>("tank");
		foreach (var prefab in new[] { spawner.spawnObject1, spawner.spawnObject2, spawner.spawnObject3 })
			prefab.GetComponent<SpawnRouteReceive>().speed = 20;
		Engine.Run(10f);
		int trucks = Count("truck(Clone)"), jeeps = Count("jeep(Clone)"), tanks = Count("tank(Clone)");
		Assert.InRange(trucks + jeeps + tanks, 80, 101);
		Assert.InRange(trucks, 22, 50);
		Assert.InRange(jeeps, 12, 40);
		Assert.InRange(tanks, 12, 40);
		GameObject first = GameObject.Find("truck(Clone)");
		Assert.InRange(first.transform.position.x, 150, 200);
		Assert.False(m.failed.enabled);
		// One destroyed before the end of its route fails the mission.
		UnityEngine.Object.Destroy(first);
		Engine.Step(0.02f);
		Engine.Step(0.02f);
		Assert.True(m.failed.enabled);

		// A vehicle that reaches its last point is removed quietly.
		m = Build(typeof(SerbiaLevel9Script), 9);
		var convoy = Obj("spawner", Vector3.zero).AddComponent<SpawnWithRoute>();
		convoy.navPoints = Route(3, 10);
		convoy.spawnTimeFrequency = 100;
		convoy.spawnObject1Probability = 1;
		convoy.spawnObject1 = Vehicle<SpawnRouteReceive>("truck");
		convoy.spawnObject1.GetComponent<SpawnRouteReceive>().speed = 20;
		Engine.Run(0.5f);
		Assert.Equal(1, Count("truck(Clone)"));
		Engine.Run(1.5f);
		Assert.Equal(0, Count("truck(Clone)"));
		Assert.False(m.failed.enabled);

		// The diverting vehicle leaves the road for soldier1; a shot near it sends it back.
		m = Build(typeof(SerbiaLevel9Script), 9);
		GameObject diverting = DivertingConvoy(new Vector3(100, 0, 200), 10);
		var ears = Obj("ears", Vector3.zero, diverting);
		ears.AddComponent<checkForScare>();
		var hearing = ears.AddComponent<SphereCollider>();
		hearing.radius = 5;
		hearing.isTrigger = true;
		Engine.Step(0.02f);
		GameObject pickup = GameObject.Find("pickup(Clone)");
		for (int frame = 0; frame < 1000 && pickup.transform.position.z < 5; frame++) Engine.Step(0.02f);
		Assert.InRange(pickup.transform.position.x, 50, 150);
		var round = Obj("round", pickup.transform.position);
		round.tag = "avengerRound";
		round.AddComponent<SphereCollider>();
		Engine.Step(0.02f);
		float z = pickup.transform.position.z;
		Engine.Run(0.5f);
		Assert.True(pickup.transform.position.z < z);
		Assert.False(m.failed.enabled);

		// Left alone, it reaches soldier1 and the mission fails.
		m = Build(typeof(SerbiaLevel9Script), 9);
		DivertingConvoy(new Vector3(100, 0, 100), 20);
		Engine.Run(20f);
		Assert.True(m.failed.enabled);

		// The helicopter stops at its pick-up point, the soldier boards, and the mission is won.
		m = Build(typeof(SerbiaLevel9Script), 9);
		var heli = Obj("paveLow", new Vector3(0, 0, 0)).AddComponent<MoveAlongPathStayLevel>();
		heli.pathPoints = Route(15, 10);
		heli.speed = 20;
		var evac = Obj("soldier1", new Vector3(110, 0, 30)).AddComponent<MoveAlongPathSoldierEvac>();
		evac.target = heli.gameObject;
		evac.speed = 5;
		RunTo(6f);
		Assert.InRange(heli.transform.position.x, 109, 110);
		Assert.True(evac != null);
		Assert.True(evac.transform.position.z < 30);
		Engine.Run(6f);
		Assert.True(evac == null);
		Assert.True(m.complete.enabled);
		Assert.True(heli.transform.position.x > 115);
		RunTo(20f);
		Assert.Equal("medalLevel9", Application.loadedLevelName);

		// MoveAlongPath stays at its last point; failMissionOnDestroy fails the mission.
		m = Build(typeof(SerbiaLevel9Script), 9);
		var mover = Obj("boat", Vector3.zero).AddComponent<MoveAlongPath>();
		mover.pathPoints = Route(3, 10);
		mover.speed = 10;
		Engine.Run(4f);
		Assert.Equal(new Vector3(20, 0, 0), mover.transform.position);
		var friendly = Obj("friendly", Vector3.zero).AddComponent<failMissionOnDestroy>();
		Engine.Step(0.02f);
		UnityEngine.Object.Destroy(friendly.gameObject);
		Engine.Step(0.02f);
		Engine.Step(0.02f);
		Assert.True(m.failed.enabled);

		// A level load tears down the camera before a vehicle, a friendly and a soldier still alive.
		Build(typeof(SerbiaLevel9Script), 9);
		Obj("truck", Vector3.zero).AddComponent<SpawnRouteReceive>();
		Obj("friendly", Vector3.zero).AddComponent<failMissionOnDestroy>();
		Obj("soldier1", Vector3.zero).AddComponent<MoveAlongPathSoldierEvac>().target = Obj("paveLow", Vector3.zero);
		Engine.Step(0.02f);
		Assert.DoesNotContain("Exception", Logged(Engine.NewScene));
	}
}
