// Stand-in for the Unity engine: keyboard, touch and mouse input. The runner feeds one frame's
// input with the methods at the bottom; it is cleared after that frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		LeftArrow,
		RightArrow,
		Escape
	}

	public enum TouchPhase
	{
		Began
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		static Touch[] _touches = new Touch[0];
		static bool mouseDown;

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return up.Contains(key);
		}

		public static int touchCount
		{
			get { return _touches.Length; }
		}

		public static Touch[] touches
		{
			get { return _touches; }
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		public static Vector3 mousePosition { get; private set; }

		/// <summary>
		/// Not Unity's API: the key goes down in the next frame.
		/// </summary>
		public static void PressKey(KeyCode key)
		{
			down.Add(key);
		}

		/// <summary>
		/// Not Unity's API: the key comes up in the next frame.
		/// </summary>
		public static void ReleaseKey(KeyCode key)
		{
			up.Add(key);
		}

		/// <summary>
		/// Not Unity's API: one finger begins touching at the screen position in the next frame.
		/// </summary>
		public static void Tap(Vector2 position)
		{
			_touches = new Touch[] { new Touch { position = position, phase = TouchPhase.Began } };
		}

		/// <summary>
		/// Not Unity's API: the left mouse button goes down at the screen position in the next frame.
		/// </summary>
		public static void Click(Vector3 position)
		{
			mouseDown = true;
			mousePosition = position;
		}

		internal static void Clear()
		{
			down.Clear();
			up.Clear();
			_touches = new Touch[0];
			mouseDown = false;
		}
	}
}
