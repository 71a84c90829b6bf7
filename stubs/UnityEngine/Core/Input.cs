// Stand-in for Unity's Input, Touch, TouchPhase and KeyCode, written for this project: one frame of keys and one touch, fed by Host.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		Backspace = 8,
		Escape = 27,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static Touch? pendingTouch;
		static Touch[] current = new Touch[0];
		static bool mouseHeld, mouseDown;

		public static Vector3 mousePosition { get; private set; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		/// <summary>
		/// Only button 0 exists, driven by the fed touch; any other button gives false, unlike
		/// Unity, which also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }

		internal static void Press(KeyCode k) { pendingKeys.Add(k); }
		/// <summary>
		/// Keeps one touch, always finger 0, and a later Feed in the same frame replaces it, while
		/// Unity reports every active finger.
		/// </summary>
		internal static void Feed(TouchPhase phase, Vector2 pos) { pendingTouch = new Touch { fingerId = 0, phase = phase, position = pos }; }

		internal static void BeginFrame()
		{
			down.Clear();
			down.UnionWith(pendingKeys);
			pendingKeys.Clear();
			mouseDown = false;
			current = new Touch[0];
			if (pendingTouch is Touch t)
			{
				current = new[] { t };
				mousePosition = t.position;
				mouseDown = t.phase == TouchPhase.Began;
				mouseHeld = t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
			}
			pendingTouch = null;
		}

		internal static void Reset()
		{
			pendingKeys.Clear();
			down.Clear();
			pendingTouch = null;
			current = new Touch[0];
			mouseHeld = mouseDown = false;
			mousePosition = Vector3.zero;
		}
	}
}
