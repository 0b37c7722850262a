// Test helpers that play the host's part: a fresh scene for each test, and clicks, taps and keys
// fed through Input and the frame step.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	protected SceneTest() { FreshScene(); }

	/// <summary>A new application with an empty PlayerPrefs store, which a new scene alone keeps.</summary>
	protected static void FreshScene()
	{
		Engine.StartApplication();
		PlayerPrefs.DeleteAll();
	}

	protected const float Frame = 0.02f;

	/// <summary>Clicks at a point given from the top left, as the GUI measures it.</summary>
	protected static void Click(float x, float yFromTop)
	{
		Input.SetMouse(new Vector2(x, Screen.height - yFromTop), true);
		Engine.Step(Frame);
		Input.SetMouse(new Vector2(x, Screen.height - yFromTop), false);
	}

	/// <summary>Clicks in the middle of a rect that a class draws.</summary>
	protected static void Click(Rect r) { Click(r.x + r.width / 2, r.y + r.height / 2); }

	protected static void Press(KeyCode key)
	{
		Input.PressKey(key);
		Engine.Step(Frame);
		Input.ReleaseKey(key);
	}

	protected static GameObject Obj(string name, Vector3 position, GameObject parent = null)
	{
		var go = new GameObject(name);
		go.transform.position = position;
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>An object built only to be cloned.</summary>
	protected static GameObject Prefab(string name) { return Engine.MakePrefab(new GameObject(name)); }

	protected static int Count(string name) { return Engine.SceneObjects(name).Count; }

	/// <summary>What the console got while an action ran; the stand-in writes a script's exceptions
	/// there.</summary>
	protected static string Logged(Action run)
	{
		var console = Console.Out;
		var log = new System.IO.StringWriter();
		Console.SetOut(log);
		try { run(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	protected static T Attach<T>(string objectName = "host") where T : Component
	{
		return new GameObject(objectName).AddComponent<T>();
	}

	/// <summary>Sets every Texture2D field of a component to a blank placeholder.</summary>
	protected static T WithTextures<T>(T component) where T : Component
	{
		foreach (var f in typeof(T).GetFields())
			if (f.FieldType == typeof(Texture2D)) f.SetValue(component, new Texture2D());
		return component;
	}
}

/// <summary>Stands in for a mission script on the Main Camera: records the end messages it gets.</summary>
public class MissionMessages : MonoBehaviour
{
	public readonly System.Collections.Generic.List<string> received = new System.Collections.Generic.List<string>();
	void endGameKilledFriendly() { received.Add("endGameKilledFriendly"); }
	void endGameCrashed(bool crashed) { received.Add("endGameCrashed"); }
	void endGameFailedEvent() { received.Add("endGameFailedEvent"); }
	void endGameSuccess() { received.Add("endGameSuccess"); }
}
