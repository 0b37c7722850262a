// Stand-in for the game engine's built-in components and assets (UnityEngine): sound, cameras,
// renderers, particles, terrain, GUI textures, and the Application, PlayerPrefs and Debug services.
// Each holds its state and does its plain work; nothing is rendered or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Cubemap : Texture { }

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class GUITexture : Behaviour { }

	public class ParticleEmitter : Component
	{
		public bool enabled = true;
		public bool emit = true;
		public float minEmission = 50;
		public float maxEmission = 50;
	}

	public class Terrain : Behaviour
	{
		public Terrain leftNeighbor, topNeighbor, rightNeighbor, bottomNeighbor;
		public void SetNeighbors(Terrain left, Terrain top, Terrain right, Terrain bottom)
		{
			leftNeighbor = left;
			topNeighbor = top;
			rightNeighbor = right;
			bottomNeighbor = bottom;
		}
	}

	public class AudioClip : Object
	{
		/// <summary>Seconds; the host sets it.</summary>
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public float pitch = 1;
		bool playing;
		float startedAt;

		public void Play()
		{
			playing = clip != null;
			startedAt = Time.time;
		}
		public void Stop() { playing = false; }
		/// <summary>While looping, or until the clip's length has passed in game time.</summary>
		public bool isPlaying { get { return playing && (loop || Time.time - startedAt < clip.length); } }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The first enabled camera on an object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.SceneObjects())
				{
					Camera c = g.tag == "MainCamera" ? g.camera : null;
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>0..1 across the view from the bottom left; z is the distance along the view.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = transform.InverseTransformPoint(position);
			return new Vector3(0.5f + p.x / (p.z * TanHalf * Aspect) / 2, 0.5f + p.y / (p.z * TanHalf) / 2, p.z);
		}
		/// <summary>A ray from the camera through a screen point (from the bottom left).</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = position.x / Screen.width * 2 - 1, ny = position.y / Screen.height * 2 - 1;
			return new Ray(transform.position, transform.TransformDirection(new Vector3(nx * TanHalf * Aspect, ny * TanHalf, 1)));
		}
	}

	public static class Application
	{
		/// <summary>The last scene asked for; the host decides what to build next.</summary>
		public static string loadedLevelName { get; private set; }
		public static bool quitRequested { get; private set; }
		/// <summary>The last address asked for; nothing is opened or fetched.</summary>
		public static string openedURL { get; private set; }

		internal static void Reset() { loadedLevelName = null; quitRequested = false; openedURL = null; }
		public static void LoadLevel(string name) { loadedLevelName = name; }
		public static void Quit() { quitRequested = true; }
		public static void OpenURL(string url) { openedURL = url; }
	}

	/// <summary>An in-memory store of ints and floats by key.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> store = new Dictionary<string, object>();
		public static int GetInt(string key) { object v; return store.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetInt(string key, int value) { store[key] = value; }
		public static float GetFloat(string key, float defaultValue) { object v; return store.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetFloat(string key, float value) { store[key] = value; }
		public static bool HasKey(string key) { return store.ContainsKey(key); }
		public static void DeleteAll() { store.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}
