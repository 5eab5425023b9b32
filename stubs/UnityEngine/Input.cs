// Stand-in for the game engine's input, screen and immediate-mode GUI: the start sets this frame's
// input, and the GUI only hit-tests the tap against each button.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Escape, Home }

	public enum TouchPhase { Began, Moved }

	public struct Touch
	{
		public int tapCount;
		public Vector2 deltaPosition;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static List<Touch> touches = new List<Touch>();
		public static List<KeyCode> keys = new List<KeyCode>();
		// This frame's tap on the screen, origin top left.
		public static Vector2? tap;

		public static int touchCount { get { return touches.Count; } }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key);
		}
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	public class GUIStyle
	{
		public int fontSize;

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			fontSize = other.fontSize;
		}
	}

	public class GUISkin
	{
		public GUIStyle button = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		// The captions drawn in the last frame.
		public static List<string> drawn = new List<string>();

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			drawn.Add(text);
			Vector2 tap = Input.tap.GetValueOrDefault(new Vector2(-1f, -1f));
			return tap.x >= position.x && tap.x < position.x + position.width && tap.y >= position.y && tap.y < position.y + position.height;
		}

		public static bool RepeatButton(Rect position, string text, GUIStyle style)
		{
			return Button(position, text, style);
		}
	}
}
