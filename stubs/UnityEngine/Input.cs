// A stand-in for the Unity engine: Input.
using System.Collections.Generic;

namespace UnityEngine
{
	// Answers with the keys, mouse buttons and mouse position that the host feeds it.
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		static readonly HashSet<int> mouseHeld = new HashSet<int>();
		static readonly HashSet<int> mouseDown = new HashSet<int>();
		static readonly HashSet<int> mouseUp = new HashSet<int>();

		static Vector3 mouse;

		public static Vector3 mousePosition
		{
			get { return mouse; }
		}

		// Host side: the key goes down this frame and stays held until released.
		public static void PressKey(KeyCode key)
		{
			if (held.Add(key))
			{
				down.Add(key);
			}
		}

		public static void ReleaseKey(KeyCode key)
		{
			if (held.Remove(key))
			{
				up.Add(key);
			}
		}

		public static void SetMousePosition(Vector3 p)
		{
			mouse = p;
		}

		public static void PressMouseButton(int b)
		{
			if (mouseHeld.Add(b))
			{
				mouseDown.Add(b);
			}
		}

		public static void ReleaseMouseButton(int b)
		{
			if (mouseHeld.Remove(b))
			{
				mouseUp.Add(b);
			}
		}

		// Game side.
		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKey(string name)
		{
			return held.Contains(KeyFromName(name));
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetKeyDown(string name)
		{
			return down.Contains(KeyFromName(name));
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return up.Contains(key);
		}

		public static bool GetKeyUp(string name)
		{
			return up.Contains(KeyFromName(name));
		}

		public static bool GetMouseButton(int button)
		{
			return mouseHeld.Contains(button);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return mouseDown.Contains(button);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return mouseUp.Contains(button);
		}

		// Unity's default buttons: Fire1 = left ctrl or mouse 0, Fire2 = left alt or mouse 1, Jump = space; and the
		// game's own: "Ctrl" = either control key, the drones' "GatherLoot", "DockOrder" and "ReturnOrder" = G, D and R
		// (the keys InGameGui binds cInput's actions of those names to). Its other own buttons are not set up here and
		// never answer.
		public static bool GetButton(string name)
		{
			return Button(name, held, mouseHeld);
		}

		public static bool GetButtonDown(string name)
		{
			return Button(name, down, mouseDown);
		}

		public static bool GetButtonUp(string name)
		{
			return Button(name, up, mouseUp);
		}

		// Unity's default axes: Horizontal and Vertical from the arrows and WASD; the mouse axes stay 0.
		public static float GetAxis(string name)
		{
			switch (name)
			{
				case "Horizontal":
					return Axis(KeyCode.RightArrow, KeyCode.D, KeyCode.LeftArrow, KeyCode.A);
				case "Vertical":
					return Axis(KeyCode.UpArrow, KeyCode.W, KeyCode.DownArrow, KeyCode.S);
				default:
					return 0f;
			}
		}

		public static void ResetInputAxes()
		{
			held.Clear();
			down.Clear();
			up.Clear();
			mouseHeld.Clear();
			mouseDown.Clear();
			mouseUp.Clear();
		}

		// The first key that went down this frame, for Event.current.
		internal static KeyCode FirstKeyDown()
		{
			foreach (KeyCode key in down)
			{
				return key;
			}
			return KeyCode.None;
		}

		internal static bool AnyMouseUp()
		{
			return mouseUp.Count > 0;
		}

		// Called by the frame loop at the end of each frame: what was pressed this frame is no longer new.
		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			mouseDown.Clear();
			mouseUp.Clear();
		}

		static float Axis(KeyCode plus, KeyCode plus2, KeyCode minus, KeyCode minus2)
		{
			float v = 0f;
			if (held.Contains(plus) || held.Contains(plus2))
			{
				v += 1f;
			}
			if (held.Contains(minus) || held.Contains(minus2))
			{
				v -= 1f;
			}
			return v;
		}

		static bool Button(string name, HashSet<KeyCode> keys, HashSet<int> mouse)
		{
			switch (name)
			{
				case "Fire1":
					return keys.Contains(KeyCode.LeftControl) || mouse.Contains(0);
				case "Fire2":
					return keys.Contains(KeyCode.LeftAlt) || mouse.Contains(1);
				case "Jump":
					return keys.Contains(KeyCode.Space);
				case "Ctrl":
					return keys.Contains(KeyCode.LeftControl) || keys.Contains(KeyCode.RightControl);
				case "GatherLoot":
					return keys.Contains(KeyCode.G);
				case "DockOrder":
					return keys.Contains(KeyCode.D);
				case "ReturnOrder":
					return keys.Contains(KeyCode.R);
				default:
					return false;
			}
		}

		// Unity's key names: "a".."z", "0".."9", "f1".."f15", "escape", "space", "return", "up"...
		static KeyCode KeyFromName(string name)
		{
			if (name.Length == 1 && name[0] >= 'a' && name[0] <= 'z')
			{
				return (KeyCode)name[0];
			}
			if (name.Length == 1 && name[0] >= '0' && name[0] <= '9')
			{
				return (KeyCode)name[0];
			}
			if (name.Length > 1 && name[0] == 'f' && int.TryParse(name.Substring(1), out int n) && n >= 1 && n <= 15)
			{
				return (KeyCode)((int)KeyCode.F1 + n - 1);
			}
			switch (name)
			{
				case "escape":
					return KeyCode.Escape;
				case "space":
					return KeyCode.Space;
				case "return":
					return KeyCode.Return;
				case "up":
					return KeyCode.UpArrow;
				case "down":
					return KeyCode.DownArrow;
				case "left":
					return KeyCode.LeftArrow;
				case "right":
					return KeyCode.RightArrow;
				default:
					throw new System.ArgumentException("Input Key named: " + name + " is unknown");
			}
		}
	}
}
