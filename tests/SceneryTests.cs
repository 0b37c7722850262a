/*
 * Exercises small scene behaviours on their own: movers and rotators, clean-up scripts, skybox
 * switching, terrain neighbour links, and preference and global-value helpers. Each test builds
 * its objects with On, advances time through SceneTest's Engine, and then checks transforms,
 * enabled flags, render settings or stored preferences. Skies gives SkyboxToggle a Material or
 * Cubemap for each of its fields, named after that field, so the key tests can check the result by
 * name or by reference.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests : SceneTest
{
	/// <summary>
	/// Makes a fresh GameObject named after T, already placed at position, then adds T to it and
	/// returns that component.
	/// </summary>
	static T On<T>(Vector3 position) where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.transform.position = position;
		return go.AddComponent<T>();
	}

	[Fact]
	public void MoversMoveAndTurnAtTheirRates()
	{
		// Rates are per second: xVel 2 and zVel -4 over the one-second run give (2, 0, -4).
		var world = On<MoveAtConstantVelocity>(Vector3.zero);
		world.xVel = 2;
		world.zVel = -4;
		var local = On<MoveAtConstantLocalVelocity>(Vector3.zero);
		// Turned 90 degrees about y before it moves, so its local zVel of 10 comes out as world
		// +x.
		local.transform.rotation = Quaternion.Euler(0, 90, 0);
		local.zVel = 10;
		var spin = On<RotateAroundYAxis>(Vector3.zero);
		spin.rateOfRotation = 45;
		var constant = On<RotateConstantly>(Vector3.zero);
		constant.rotateY = 90;
		// Pitching at 135 degrees a second takes it past straight up, where Euler angles fold
		// over, so its check measures the angle between forward vectors instead.
		var tumbler = On<RotateConstantly>(Vector3.zero);
		tumbler.rotateX = 135;
		var box = On<chamferbox>(Vector3.zero);
		// The x and z rates are zeroed so only the 30 degrees a second about y shows.
		box.xRotateSpeed = box.zRotateSpeed = 0;
		box.yRotateSpeed = 30;
		Engine.Run(1f);
		Assert.Equal(new Vector3(2, 0, -4), world.transform.position);
		// Local +z of an object turned 90 degrees about y is world +x.
		Assert.Equal(new Vector3(10, 0, 0), local.transform.position);
		Assert.Equal(45, spin.transform.eulerAngles.y, 2);
		Assert.Equal(90, constant.transform.eulerAngles.y, 2);
		// Past 90 degrees of pitch it turns on.
		Assert.Equal(135, Vector3.Angle(Vector3.forward, tumbler.transform.forward), 1);
		Assert.Equal(30, box.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void CleanUpRemovesObjectsAndStopsEmitters()
	{
		// The 2 s delay is bracketed: alive at 1.9 s, gone by 2.1 s.
		var timed = On<DestroyAfterXSeconds>(Vector3.zero);
		timed.delay = 2;
		var faller = On<DestroyIfGoesBelowY>(new Vector3(0, 10, 0));
		faller.yVal = 5;
		var smoker = On<StopEmittingIfGoesBelowY>(new Vector3(0, 10, 0));
		smoker.yVal = 5;
		// The emitter is a child of smoker, and it is the child that is switched off once smoker
		// drops below yVal.
		var trail = new GameObject("trail").AddComponent<ParticleEmitter>();
		trail.transform.parent = smoker.transform;
		Engine.Run(1.9f);
		Assert.True(timed != null && faller != null);
		Assert.True(trail.enabled);
		Engine.Run(0.2f);
		Assert.True(timed == null);
		// 4.9 is just under yVal 5, so a single frame is enough for both to react.
		faller.transform.position = new Vector3(0, 4.9f, 0);
		smoker.transform.position = new Vector3(0, 4.9f, 0);
		Engine.Step(Frame);
		Assert.True(faller == null);
		Assert.False(trail.enabled);
	}

	[Fact]
	public void DestroyIfGoesBelowYAtExactlyYValStays()
	{
		// Standing exactly at yVal for a whole second shows that the test is strictly below.
		var faller = On<DestroyIfGoesBelowY>(new Vector3(0, 5, 0));
		faller.yVal = 5;
		Engine.Run(1f);
		Assert.True(faller != null);
	}

	static SkyboxToggle Skies()
	{
		var toggle = On<SkyboxToggle>(Vector3.zero);
		// Gives the toggle a renderer, whose material's "_Cube" texture the tests read back.
		toggle.gameObject.AddComponent<Renderer>();
		// DeclaredOnly keeps only SkyboxToggle's own public fields; any field that is not a
		// Material gets a Cubemap, and each asset takes its field's name, such as summerdaySkybox.
		foreach (var f in typeof(SkyboxToggle).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))
			f.SetValue(toggle, f.FieldType == typeof(Material) ? (object)new Material { name = f.Name } : new Cubemap { name = f.Name });
		return toggle;
	}

	[Fact]
	public void SkyboxToggleSetsTheSkyAndCubemapForEachKey()
	{
		SkyboxToggle toggle = Skies();
		// With no key pressed, the first frame sets the summerday pair.
		Engine.Step(Frame);
		Assert.Same(toggle.summerdaySkybox, RenderSettings.skybox);
		Assert.Same(toggle.summerdayCubemap, toggle.renderer.material.GetTexture("_Cube"));
		string[] skies = { "summerday", "stormIsComing", "sunsetSemiCloudy", "rainyDayLondon", "semicloudy_afternoon",
			"rainyDayMiddlesbrough", "semiCloudySunset", "moonShine", "clearSky", "sunriseStarrySky" };
		for (int i = 0; i < 10; i++)
		{
			// Alpha1 to Alpha9 pick skies 0 to 8 and Alpha0 picks the tenth; for example i = 9
			// presses Alpha0 and expects sunriseStarrySky.
			KeyCode key = i == 9 ? KeyCode.Alpha0 : KeyCode.Alpha1 + i;
			Press(key);
			Assert.Equal(skies[i] + "Skybox", RenderSettings.skybox.name);
			Assert.Equal(skies[i] + "Cubemap", toggle.renderer.material.GetTexture("_Cube").name);
		}
	}

	[Fact]
	public void SkyboxToggleWithSeveralKeysHeldTakesTheLastCheck()
	{
		SkyboxToggle toggle = Skies();
		// With Alpha0 and Alpha3 both held, Alpha0's sky wins; after Alpha0 is released and Alpha5
		// is added, Alpha5's beats Alpha3's.
		Input.PressKey(KeyCode.Alpha0);
		Input.PressKey(KeyCode.Alpha3);
		Engine.Step(Frame);
		Assert.Same(toggle.sunriseStarrySkySkybox, RenderSettings.skybox);
		Input.ReleaseKey(KeyCode.Alpha0);
		Input.PressKey(KeyCode.Alpha5);
		Engine.Step(Frame);
		Assert.Same(toggle.semicloudy_afternoonSkybox, RenderSettings.skybox);
		Assert.Same(toggle.semicloudy_afternoonCubemap, toggle.renderer.material.GetTexture("_Cube"));
	}

	[Fact]
	public void TerrainScriptsSetNeighbours()
	{
		// terrain2 lies 100 below on z; the join has to link both ways, and it leaves terrain1's
		// top link empty.
		var join = On<JoinTwoTerrains>(Vector3.zero);
		join.terrain1 = On<Terrain>(Vector3.zero);
		join.terrain2 = On<Terrain>(new Vector3(0, 0, -100));
		// Only left and top are given, so right and bottom must stay null.
		var grid = On<SetNeighboursForTerrain>(Vector3.zero);
		grid.thisTerrain = On<Terrain>(Vector3.zero);
		grid.left = On<Terrain>(new Vector3(-100, 0, 0));
		grid.top = On<Terrain>(new Vector3(0, 0, 100));
		Engine.Step(Frame);
		Assert.Same(join.terrain2, join.terrain1.bottomNeighbor);
		Assert.Same(join.terrain1, join.terrain2.topNeighbor);
		Assert.Null(join.terrain1.topNeighbor);
		Assert.Same(grid.left, grid.thisTerrain.leftNeighbor);
		Assert.Same(grid.top, grid.thisTerrain.topNeighbor);
		Assert.Null(grid.thisTerrain.rightNeighbor);
		Assert.Null(grid.thisTerrain.bottomNeighbor);
	}

	[Fact]
	public void SettingsAndHoldersRun()
	{
		// SetBool keeps the flag as an int, 1 for true and 0 for false, under the same key.
		PlayerPrefsX.SetBool("flag", true);
		Assert.Equal(1, PlayerPrefs.GetInt("flag"));
		PlayerPrefsX.SetBool("flag", false);
		Assert.Equal(0, PlayerPrefs.GetInt("flag"));
		Assert.False(PlayerPrefsX.GetBool("flag"));

		var globals = On<SetGlobalValues>(Vector3.zero);
		// These components are added only so they run for half a second next to SetGlobalValues;
		// the last check shows the object has not moved.
		foreach (var type in new[] { typeof(TankbusterGUIStyle), typeof(NotToBeDestroyed), typeof(rigidbo), typeof(strobeLight), typeof(PlayerPrefsX) })
			globals.gameObject.AddComponent(type);
		Engine.Run(0.5f);
		Assert.Equal("Android", SetGlobalValues.ANDROID);
		Assert.Equal("iOS", SetGlobalValues.IOS);
		Assert.Equal("Blackberry 10", SetGlobalValues.BLACKBERRY10);
		Assert.Equal("Windows Phone", SetGlobalValues.WINDOWSPHONE8);
		Assert.Equal("Kongregate.com", SetGlobalValues.KONGREGATE);
		Assert.StartsWith("https://", SetGlobalValues.facebookShareUrl);
		Assert.StartsWith("https://", SetGlobalValues.twitterShareUrl);
		Assert.StartsWith("https://", SetGlobalValues.upgradeUrl);
		Assert.StartsWith("market://", SetGlobalValues.rateAppLink);
		Assert.Equal(new Vector3(0, 0, 0), globals.transform.position);
	}
}
