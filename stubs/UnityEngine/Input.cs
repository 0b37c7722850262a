// Stand-in for the game engine's device input, screen and system info (UnityEngine). The host sets
// what a device would report; the frame step clears the one-frame edges.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Escape = 27,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		/// <summary>From the bottom left of the screen.</summary>
		public Vector2 position;
		public TouchPhase phase;
	}

	public class Gyroscope
	{
		public bool enabled;
		public Quaternion attitude = Quaternion.identity;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static bool mouseHeld, mouseDown;
		static Touch[] touchList = new Touch[0];

		public static Vector3 acceleration;
		public static bool compensateSensors = true;
		public static Gyroscope gyro { get; private set; }
		/// <summary>From the bottom left of the screen.</summary>
		public static Vector3 mousePosition;
		public static Touch[] touches { get { return touchList; } }

		static Input() { Reset(); }

		internal static void Reset()
		{
			held.Clear();
			down.Clear();
			mouseHeld = mouseDown = false;
			touchList = new Touch[0];
			acceleration = Vector3.zero;
			compensateSensors = true;
			gyro = new Gyroscope();
			mousePosition = Vector3.zero;
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		/// <summary>The names "up", "down", "left" and "right" are the arrow keys.</summary>
		public static bool GetKey(string name)
		{
			switch (name)
			{
				case "up": return held.Contains(KeyCode.UpArrow);
				case "down": return held.Contains(KeyCode.DownArrow);
				case "left": return held.Contains(KeyCode.LeftArrow);
				case "right": return held.Contains(KeyCode.RightArrow);
			}
			return false;
		}
		/// <summary>True only on the frame the key went down.</summary>
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		/// <summary>"Fire1" is the left mouse button, true on the frame it went down.</summary>
		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && mouseDown; }

		// The host's side: what a device reports.
		public static void PressKey(KeyCode key) { if (held.Add(key)) down.Add(key); }
		public static void ReleaseKey(KeyCode key) { held.Remove(key); }
		/// <summary>Moves the mouse (from the bottom left) and sets its left button.</summary>
		public static void SetMouse(Vector2 position, bool buttonHeld)
		{
			mousePosition = position;
			if (buttonHeld && !mouseHeld) mouseDown = true;
			mouseHeld = buttonHeld;
		}
		/// <summary>Touches for the next frame only.</summary>
		public static void SetTouches(params Touch[] list) { touchList = list; }

		internal static bool MouseHeld { get { return mouseHeld; } }
		internal static bool MouseWentDown { get { return mouseDown; } }

		internal static void EndFrame()
		{
			down.Clear();
			mouseDown = false;
			touchList = new Touch[0];
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class SystemInfo
	{
		public static bool supportsGyroscope;
	}
}
