// Stand-in for Unity's Input (UnityEngine), KeyCode, Touch and TouchPhase. The host sets keys, mouse buttons,
// the mouse position and touches; "down"/"up" flags and a touch's Began phase last for the next frame run.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Escape = 27, A = 97, D = 100, RightArrow = 275, LeftArrow = 276 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), downs = new HashSet<KeyCode>();
		static readonly bool[] mouse = new bool[3], mouseDowns = new bool[3], mouseUps = new bool[3];

		/// <summary>Settable by the host.</summary>
		public static Vector3 mousePosition { get; set; }
		/// <summary>Set by the host (default none); kept until it sets others.</summary>
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return downs.Contains(key); }
		public static bool GetMouseButton(int button) { return mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseDowns[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUps[button]; }

		/// <summary>Host side: holds or releases a key.</summary>
		public static void SetKey(KeyCode key, bool down)
		{
			if (!down) keys.Remove(key);
			else if (keys.Add(key)) downs.Add(key);
		}
		/// <summary>Host side: holds or releases a mouse button (0 left, 1 right, 2 middle).</summary>
		public static void SetMouseButton(int button, bool down)
		{
			if (mouse[button] == down) return;
			mouse[button] = down;
			(down ? mouseDowns : mouseUps)[button] = true;
		}

		/// <summary>Down/up flags last one frame; a touch that began is stationary from the next frame on.</summary>
		internal static void EndFrame()
		{
			for (int i = 0; i < touches.Length; i++) if (touches[i].phase == TouchPhase.Began) touches[i].phase = TouchPhase.Stationary;
			downs.Clear();
			Array.Clear(mouseDowns);
			Array.Clear(mouseUps);
		}

		internal static void Reset()
		{
			EndFrame();
			keys.Clear();
			Array.Clear(mouse);
			mousePosition = default;
			touches = new Touch[0];
		}
	}
}
