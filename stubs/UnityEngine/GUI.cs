// Stand-in for the game engine's immediate-mode GUI (UnityEngine.GUI), called from OnGUI during the
// frame step. Rects are from the top left; a click is the host's mouse going down in that frame.
// Nothing is rendered: what is drawn is listed for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle { }

	public class GUISkin : Object { }

	/// <summary>One thing drawn in a frame: a texture or a text, where, and in what colour.</summary>
	public struct GUIDrawn
	{
		public Texture texture;
		public string text;
		public Rect rect;
		public Color color;
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Color color = Color.white;
		public static Color backgroundColor = Color.white;
		public static int depth;
		/// <summary>What DrawTexture and Label drew in this frame.</summary>
		public static readonly List<GUIDrawn> drawn = new List<GUIDrawn>();

		internal static void Reset()
		{
			skin = new GUISkin();
			color = backgroundColor = Color.white;
			depth = 0;
			drawn.Clear();
		}
		internal static void BeginFrame() { drawn.Clear(); mouseTaken = false; }

		/// <summary>As in the engine, one click or hold goes to one control: the first drawn in the
		/// frame whose rect holds the mouse takes it, and the controls drawn after it do not see it.</summary>
		static bool mouseTaken;
		static bool Take(Rect r)
		{
			if (mouseTaken || !(Input.MouseWentDown || Input.MouseHeld) || !r.Contains(Mouse)) return false;
			return mouseTaken = true;
		}

		static Vector2 Mouse { get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); } }
		static bool Clicked(Rect r) { return Take(r) && Input.MouseWentDown; }
		static bool HeldIn(Rect r) { return Take(r) && Input.MouseHeld; }

		public static void DrawTexture(Rect position, Texture image)
		{
			drawn.Add(new GUIDrawn { texture = image, rect = position, color = color });
		}
		public static void Label(Rect position, string text) { drawn.Add(new GUIDrawn { text = text, rect = position, color = color }); }

		/// <summary>True on the frame the mouse button goes down inside the rect.</summary>
		public static bool Button(Rect position, Texture image) { return Clicked(position); }
		public static bool Button(Rect position, string text) { return Clicked(position); }
		/// <summary>True while the mouse button is held inside the rect.</summary>
		public static bool RepeatButton(Rect position, Texture image) { return HeldIn(position); }
		/// <summary>Flips the value on a click inside the rect.</summary>
		public static bool Toggle(Rect position, bool value, string text) { return Clicked(position) ? !value : value; }

		/// <summary>The value under a mouse held inside the rect, from left to right.</summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			if (!HeldIn(position)) return value;
			return leftValue + (rightValue - leftValue) * Mathf.Clamp01((Mouse.x - position.x) / position.width);
		}
		/// <summary>The value under a mouse held inside the rect, from topValue at the top.</summary>
		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue)
		{
			if (!HeldIn(position)) return value;
			return topValue + (bottomValue - topValue) * Mathf.Clamp01((Mouse.y - position.y) / position.height);
		}
	}
}
