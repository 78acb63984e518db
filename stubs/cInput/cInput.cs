// A working replacement of the cInput input manager that the game calls: named actions bound to keys (primary and secondary), kept in PlayerPrefs.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class cInput
{
	static readonly List<string> names = new List<string>();
	static readonly List<KeyCode> defaults = new List<KeyCode>();
	// Column 1 is the primary key, column 2 the secondary; column 0 is the action's name.
	static readonly List<KeyCode[]> keys = new List<KeyCode[]>();
	static readonly HashSet<KeyCode> forbidden = new HashSet<KeyCode>();
	static int waitingAction = -1;
	static int waitingColumn;
	static int waitingSince;

	// A new start of the engine defines the actions again, from nothing.
	static cInput()
	{
		UnityEngine.Engine.Resetting += () =>
		{
			names.Clear();
			defaults.Clear();
			keys.Clear();
			forbidden.Clear();
			waitingAction = -1;
		};
	}

	// How many actions are defined.
	public static int length
	{
		get { return names.Count; }
	}

	// Defines an action with its default key; a binding the player saved earlier wins over the default.
	public static void SetKey(string action, string primary)
	{
		int i = names.IndexOf(action);
		if (i < 0)
		{
			names.Add(action);
			defaults.Add(KeyCode.None);
			keys.Add(new KeyCode[3]);
			i = names.Count - 1;
		}
		defaults[i] = KeyFromName(primary);
		keys[i][1] = Stored(action, 1, defaults[i]);
		keys[i][2] = Stored(action, 2, KeyCode.None);
	}

	// A forbidden key cannot be taken when the player rebinds an action.
	public static void ForbidKey(string key)
	{
		forbidden.Add(KeyFromName(key));
	}

	// Waits for the next key the player presses, from the next frame on, and binds it to the action's column.
	public static void ChangeKey(int action, int column)
	{
		waitingAction = action;
		waitingColumn = column;
		waitingSince = Time.frameCount;
	}

	// Binds the named key as the action's primary key.
	public static void ChangeKey(string action, string key)
	{
		int i = names.IndexOf(action);
		if (i >= 0)
		{
			Bind(i, 1, KeyFromName(key));
		}
	}

	// Forgets every saved binding: the actions stay, on their default keys.
	public static void Clear()
	{
		waitingAction = -1;
		ResetInputs();
	}

	// Puts every action back on its default key.
	public static void ResetInputs()
	{
		for (int i = 0; i < names.Count; i++)
		{
			Bind(i, 1, defaults[i]);
			Bind(i, 2, KeyCode.None);
		}
	}

	public static bool GetButtonDown(string action)
	{
		Poll();
		int i = names.IndexOf(action);
		return i >= 0 && (KeyDown(keys[i][1]) || KeyDown(keys[i][2]));
	}

	public static bool GetButtonUp(string action)
	{
		Poll();
		int i = names.IndexOf(action);
		return i >= 0 && (KeyUp(keys[i][1]) || KeyUp(keys[i][2]));
	}

	// The name of the action's primary key.
	public static string GetText(string action)
	{
		int i = names.IndexOf(action);
		return i >= 0 ? GetText(i, 1) : string.Empty;
	}

	// Column 0 gives the action's name, 1 its primary key, 2 its secondary key.
	public static string GetText(int action, int column)
	{
		Poll();
		if (column == 0)
		{
			return names[action];
		}
		if (waitingAction == action && waitingColumn == column)
		{
			return "...";
		}
		return keys[action][column].ToString();
	}

	// While a rebind waits, the first allowed key pressed is taken.
	static void Poll()
	{
		if (waitingAction < 0 || Time.frameCount <= waitingSince)
		{
			return;
		}
		foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
		{
			if (key != KeyCode.None && !forbidden.Contains(key) && KeyDown(key))
			{
				Bind(waitingAction, waitingColumn, key);
				waitingAction = -1;
				return;
			}
		}
	}

	static void Bind(int action, int column, KeyCode key)
	{
		keys[action][column] = key;
		PlayerPrefs.SetInt(PrefKey(names[action], column), (int)key);
	}

	// A stored 0 (KeyCode.None) means no binding was saved.
	static KeyCode Stored(string action, int column, KeyCode fallback)
	{
		int stored = PlayerPrefs.GetInt(PrefKey(action, column), 0);
		return stored != 0 ? (KeyCode)stored : fallback;
	}

	static string PrefKey(string action, int column)
	{
		return "cInput." + action + "." + column;
	}

	static KeyCode KeyFromName(string name)
	{
		KeyCode key;
		return Enum.TryParse(name, out key) ? key : KeyCode.None;
	}

	static bool IsMouse(KeyCode key)
	{
		return key >= KeyCode.Mouse0 && key <= KeyCode.Mouse0 + 6;
	}

	static bool KeyDown(KeyCode key)
	{
		if (key == KeyCode.None)
		{
			return false;
		}
		return IsMouse(key) ? Input.GetMouseButtonDown(key - KeyCode.Mouse0) : Input.GetKeyDown(key);
	}

	static bool KeyUp(KeyCode key)
	{
		if (key == KeyCode.None)
		{
			return false;
		}
		return IsMouse(key) ? Input.GetMouseButtonUp(key - KeyCode.Mouse0) : Input.GetKeyUp(key);
	}
}
