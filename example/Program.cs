// The host's part: builds two small scenes from the real scripts and runs frames through the
// engine stand-in (stubs/UnityEngine), printing what the scripts computed.
using System;
using UnityEngine;

static class Program
{
	static void Main()
	{
		// The main menu: click its top button where MainMenu draws it.
		Engine.NewScene();
		var menu = new GameObject("menu").AddComponent<MainMenu>();
		menu.backgroundTex = new Texture2D();
		menu.option1 = menu.option2 = menu.option3 = menu.option4 = new Texture2D();
		Engine.Step(0.02f);
		// The top button's rect: x from width/2 - (width/3)/2, y from 25% of the height (top left).
		float x = Screen.width / 2 - (Screen.width / 3) / 2 + 10, yFromTop = Screen.height * 0.25f + 10;
		Input.SetMouse(new Vector2(x, Screen.height - yFromTop), true);
		Engine.Step(0.02f);
		Input.SetMouse(new Vector2(x, Screen.height - yFromTop), false);
		Console.WriteLine("Main menu, top button asks for: " + Application.loadedLevelName);

		// A mission: IraqLevel3Script with the objects it looks up.
		Engine.NewScene();
		foreach (string name in new[] { "SceneCamera", "PassCamera", "Main Camera", "endCamera" })
		{
			var cam = new GameObject(name);
			cam.AddComponent<Camera>();
			cam.AddComponent<AudioListener>();
		}
		new GameObject("a10e").AddComponent<AudioListener>();
		new GameObject("missionComplete").AddComponent<GUITexture>().enabled = false;
		new GameObject("missionFailed").AddComponent<GUITexture>().enabled = false;
		var level = GameObject.Find("Main Camera").AddComponent<IraqLevel3Script>();
		var spawnA = new GameObject("spawnA");
		var spawnB = new GameObject("spawnB");
		spawnB.transform.position = new Vector3(100, 0, 0);
		level.targetSpawnPoints = new[] { spawnA, spawnB };
		level.targets = new[] { Target("tank"), Target("truck") };

		Engine.Run(1.5f);
		foreach (GameObject target in new[] { GameObject.Find("tank(Clone)"), GameObject.Find("truck(Clone)") })
		{
			Console.WriteLine("Spawned " + target.name + " at " + target.transform.position);
			target.SendMessage("ApplyDamage", 100);
		}
		for (int frame = 0; frame < 1000 && Application.loadedLevelName == null; frame++) Engine.Step(0.02f);
		Console.WriteLine("Mission asks for: " + Application.loadedLevelName + " at " + Time.time.ToString("F2") + " s");
		Console.WriteLine("Level3Complete saved: " + PlayerPrefsX.GetBool("Level3Complete", false));
	}

	static GameObject Target(string name)
	{
		var target = new GameObject(name);
		target.AddComponent<ExplodeOnExceedingDamage>().damageQuota = 50;
		target.AddComponent<BoxCollider>();
		return Engine.MakePrefab(target);
	}
}
