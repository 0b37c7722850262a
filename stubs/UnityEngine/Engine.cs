// Stand-in for the game engine's loop (UnityEngine): the scene, the frame step that a host calls,
// and destruction at the end of a frame. Not the engine: no rendering, sound output or scene files.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>The host's side of the engine: a fresh scene, prefabs, and one frame at a time.</summary>
	public static class Engine
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();

		/// <summary>Starts the application anew: game time at zero and a fresh scene, with no
		/// OnDestroy for the objects left from before. PlayerPrefs outlive it, as on a device.</summary>
		public static void StartApplication()
		{
			scene.Clear();
			Time.Reset();
			NewScene();
		}

		/// <summary>Starts a fresh scene, as a level load does: the objects of the scene before are
		/// destroyed, with OnDestroy; no input; timeSinceLevelLoad at zero, while Time.time and
		/// timeScale go on. PlayerPrefs outlive it; a host that wants them empty calls
		/// PlayerPrefs.DeleteAll.</summary>
		public static void NewScene()
		{
			foreach (GameObject go in scene.ToArray()) DestroyNow(go);
			scene.Clear();
			pendingDestroys.Clear();
			Time.NewLevel();
			Input.Reset();
			Screen.width = 1280;
			Screen.height = 720;
			Screen.sleepTimeout = 0;
			SystemInfo.supportsGyroscope = false;
			Application.Reset();
			AudioListener.volume = 1;
			GUI.Reset();
			RenderSettings.skybox = null;
			Physics.Reset();
			Random.InitState(0);
		}

		/// <summary>Takes an object and its children out of the scene so that it serves only to be
		/// cloned (a prefab): Find does not see it and the frame step does not run it.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.inScene = false;
			scene.Remove(go);
			foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
			return go;
		}

		internal static void AddToScene(GameObject go)
		{
			go.inScene = true;
			scene.Add(go);
			foreach (Transform child in go.transform.children) AddToScene(child.gameObject);
		}

		internal static List<GameObject> SceneObjects() { return scene; }

		/// <summary>The live scene objects of that name.</summary>
		public static List<GameObject> SceneObjects(string name) { return scene.FindAll(g => g.name == name); }

		internal static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject g in scene.ToArray())
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		internal static void ScheduleDestroy(Object obj, float due)
		{
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, due));
		}

		/// <summary>Runs frames of the given length until the given game time has passed.</summary>
		public static void Run(float seconds, float frameLength = 0.02f)
		{
			int frames = (int)System.Math.Ceiling(seconds / frameLength - 1e-4);
			for (int i = 0; i < frames; i++) Step(frameLength);
		}

		/// <summary>One frame: time, Start, Update, physics, OnGUI, due destroys, then the one-frame
		/// input edges are cleared.</summary>
		public static void Step(float frameLength)
		{
			Time.Advance(frameLength);
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.started || !b.enabled || b.destroyed) continue;
				b.started = true;
				Messages.Call(b, "Start", null);
			}
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabled && !b.destroyed) Messages.Call(b, "Update", null);
			Physics.Step(Time.deltaTime);
			GUI.BeginFrame();
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabled && !b.destroyed) Messages.Call(b, "OnGUI", null);
			RunDueDestroys();
			Input.EndFrame();
		}

		static void RunDueDestroys()
		{
			var due = new List<Object>();
			pendingDestroys.RemoveAll(p => { if (p.Value <= Time.time + 1e-5f) { due.Add(p.Key); return true; } return false; });
			foreach (Object o in due) DestroyNow(o);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				go.transform.SetParentLocal(null);
				go.destroyed = true;
				scene.Remove(go);
				return;
			}
			Component comp = (Component)obj;
			if (comp is MonoBehaviour && comp.gameObject.inScene) Messages.Call((MonoBehaviour)comp, "OnDestroy", null);
			comp.destroyed = true;
			if (!(comp is Transform)) comp.gameObject.components.Remove(comp);
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float smoothDeltaTime { get; private set; }
		public static float timeSinceLevelLoad { get; private set; }
		public static int frameCount { get; private set; }
		/// <summary>Multiplies each frame's delta; 0 freezes game time.</summary>
		public static float timeScale = 1;

		internal static void Reset()
		{
			time = deltaTime = smoothDeltaTime = timeSinceLevelLoad = 0;
			frameCount = 0;
			timeScale = 1;
		}
		internal static void NewLevel() { timeSinceLevelLoad = 0; }
		internal static void Advance(float frameLength)
		{
			deltaTime = frameLength * timeScale;
			smoothDeltaTime = frameCount == 0 ? deltaTime : smoothDeltaTime * 0.8f + deltaTime * 0.2f;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			frameCount++;
		}
	}
}
