// The start: the host that plays the engine's part. It registers the resources, loads the first scene and steps
// the frame loop as the lines on standard input say.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		return Run(Console.In, Console.Out);
	}

	// Commands, one a line: click <control text>[ after <control text>], key <KeyCode>[+<KeyCode>], type [<text>],
	// slide <value> <label>, clickat left|right <object name>|<x> <y> <z>, drag <picture> > <picture>,
	// dragat <camera> <object name> > <x> <y> <z>, frames <n>, screen, load <scene>, quit (README.md says what each does).
	public static int Run(TextReader input, TextWriter output)
	{
		UnityEngine.Engine.Reset();
		RegisterResources(Path.Combine(AppContext.BaseDirectory, "Resources"));
		UnityEngine.Engine.Levels = Scenes.Levels;
		UnityEngine.Engine.SceneSetup = Scenes.Setup;
		UnityEngine.Engine.LoadLevel(Scenes.First);
		UnityEngine.Engine.Step();
		string line;
		while (!UnityEngine.Engine.QuitRequested && (line = input.ReadLine()) != null)
		{
			Command(line, output);
		}
		return 0;
	}

	// Plays one input line.
	public static void Command(string line, TextWriter output)
	{
		line = line.Trim();
		int cut = line.IndexOf(' ');
		string command = cut < 0 ? line : line.Substring(0, cut);
		string rest = cut < 0 ? "" : line.Substring(cut + 1).Trim();
		switch (command)
		{
			case "":
				break;
			case "click":
				// A left click: the button goes down and up in this frame, on the control named. On a label the mouse is
				// moved onto it in the same frame (a map body's label moves with the body); on a button laid out with
				// GUILayout, where the mouse is not already, it moves onto it and a frame passes first, as a hand rests
				// on a button before pressing it (screen coordinates count from the bottom).
				// "click <text> after <text>": the first control with the text drawn after the one with the other text.
				Rect place;
				cut = rest.IndexOf(" after ");
				string after = cut < 0 ? null : rest.Substring(cut + 7).Trim();
				rest = cut < 0 ? rest : rest.Substring(0, cut).Trim();
				// A control whose text has spaces about it (the refit's " - ") is named without them, as the line is trimmed.
				rest = GUI.LastFrameText.Contains(rest) ? rest : GUI.LastFrameText.Find(text => text.Trim() == rest) ?? rest;
				int at = after == null ? -1 : GUI.LastFrameText.IndexOf(after);
				at = at < 0 ? -1 : GUI.LastFrameText.IndexOf(rest, at + 1);
				if (after == null && GUI.LastFramePlaces.TryGetValue(rest, out place))
				{
					MouseOnto(place);
				}
				else if ((after == null ? GUILayout.LastFramePlaces.TryGetValue(rest, out place) : GUILayout.LastFrameDrawnAt.TryGetValue(at, out place))
					&& !place.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
				{
					MouseOnto(place);
					UnityEngine.Engine.Step();
				}
				// A repeat button answers while the button is held on it (the refit's + and - refuse the frame it comes up
				// in): the button comes up after that frame, and a frame passes.
				bool held = GUILayout.LastFrameRepeatButtons.Contains(rest);
				Input.PressMouseButton(0);
				if (!held)
				{
					Input.ReleaseMouseButton(0);
				}
				GUI.Click = rest;
				GUI.ClickAfter = after;
				UnityEngine.Engine.Step();
				if (held)
				{
					Input.ReleaseMouseButton(0);
					UnityEngine.Engine.Step();
				}
				break;
			case "key":
				// The keys before the last are held (modifiers) while the last goes down for a frame and comes up
				// in the next; then they are released.
				string[] names = rest.Split('+');
				KeyCode[] keys = new KeyCode[names.Length];
				for (int i = 0; i < names.Length; i++)
				{
					if (!Enum.TryParse(names[i].Trim(), true, out keys[i]))
					{
						output.WriteLine("no such key: " + names[i]);
						return;
					}
				}
				foreach (KeyCode key in keys)
				{
					Input.PressKey(key);
				}
				UnityEngine.Engine.Step();
				Input.ReleaseKey(keys[keys.Length - 1]);
				if (keys.Length > 1)
				{
					UnityEngine.Engine.Step();
					foreach (KeyCode key in keys)
					{
						Input.ReleaseKey(key);
					}
				}
				break;
			case "type":
				GUI.Typed = rest;
				UnityEngine.Engine.Step();
				break;
			case "slide":
				float value;
				cut = rest.IndexOf(' ');
				if (cut < 0 || !float.TryParse(rest.Substring(0, cut), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				{
					output.WriteLine("slide <value> <label>: " + rest);
					return;
				}
				GUI.SlideValue = value;
				GUI.SlideAfter = rest.Substring(cut + 1).Trim();
				UnityEngine.Engine.Step();
				break;
			case "clickat":
				ClickAt(rest, output);
				break;
			case "drag":
				Drag(rest, output);
				break;
			case "dragat":
				DragAt(rest, output);
				break;
			case "frames":
				int n;
				int.TryParse(rest, out n);
				for (int i = 0; i < n && !UnityEngine.Engine.QuitRequested; i++)
				{
					UnityEngine.Engine.Step();
				}
				break;
			case "screen":
				foreach (string text in GUI.LastFrameText)
				{
					output.WriteLine(text);
				}
				break;
			case "load":
				Application.LoadLevel(rest);
				UnityEngine.Engine.Step();
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				output.WriteLine("unknown command: " + line);
				break;
		}
	}

	// A drag with the left button from one picture drawn in the GUI to another (their names, " > " between): the mouse
	// moves onto the first, a frame passes; the button goes down, a frame; the mouse moves onto the second, a frame; the
	// button comes up, a frame.
	static void Drag(string rest, TextWriter output)
	{
		int cut = rest.IndexOf(" > ");
		Rect from, to;
		if (cut < 0 || !GUILayout.LastFramePictures.TryGetValue(rest.Substring(0, cut).Trim(), out from))
		{
			output.WriteLine("drag <picture> > <picture> (drawn in the last frame): " + rest);
			return;
		}
		string target = rest.Substring(cut + 3).Trim();
		MouseOnto(from);
		UnityEngine.Engine.Step();
		Input.PressMouseButton(0);
		UnityEngine.Engine.Step();
		if (GUILayout.LastFramePictures.TryGetValue(target, out to))
		{
			MouseOnto(to);
		}
		UnityEngine.Engine.Step();
		Input.ReleaseMouseButton(0);
		UnityEngine.Engine.Step();
	}

	// A drag with the left button in a camera's view ("<camera> <object name> > <x> <y> <z>"): the mouse moves to where the
	// named camera sees the object, a frame passes; the button goes down, a frame; the mouse moves to where the camera
	// sees the point, a frame; the button comes up, a frame.
	static void DragAt(string rest, TextWriter output)
	{
		int cut = rest.IndexOf(' ');
		int to = rest.IndexOf(" > ");
		GameObject viewer = cut < 0 ? null : GameObject.Find(rest.Substring(0, cut));
		GameObject named = cut < 0 || to < cut ? null : GameObject.Find(rest.Substring(cut + 1, to - cut - 1).Trim());
		string[] xyz = to < 0 ? new string[0] : rest.Substring(to + 3).Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float x = 0f, y = 0f, z = 0f;
		if (viewer == null || viewer.camera == null || named == null || xyz.Length != 3
			|| !float.TryParse(xyz[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			|| !float.TryParse(xyz[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)
			|| !float.TryParse(xyz[2], NumberStyles.Float, CultureInfo.InvariantCulture, out z))
		{
			output.WriteLine("dragat <camera> <object name> > <x> <y> <z>: " + rest);
			return;
		}
		Vector3 from = viewer.camera.WorldToScreenPoint(named.transform.position);
		Vector3 onto = viewer.camera.WorldToScreenPoint(new Vector3(x, y, z));
		Input.SetMousePosition(new Vector3(from.x, from.y, 0f));
		UnityEngine.Engine.Step();
		Input.PressMouseButton(0);
		UnityEngine.Engine.Step();
		Input.SetMousePosition(new Vector3(onto.x, onto.y, 0f));
		UnityEngine.Engine.Step();
		Input.ReleaseMouseButton(0);
		UnityEngine.Engine.Step();
	}

	// The mouse onto the middle of a control's place (screen coordinates count from the bottom).
	static void MouseOnto(Rect place)
	{
		Input.SetMousePosition(new Vector3(place.x + place.width / 2, Screen.height - (place.y + place.height / 2), 0f));
	}

	// A click in the 3D view: the mouse moves to where the main camera sees the named object (or the point), a frame
	// passes, then the left or right button goes down and up in the next frame.
	static void ClickAt(string rest, TextWriter output)
	{
		int cut = rest.IndexOf(' ');
		int button = cut < 0 ? -1 : Array.IndexOf(new[] { "left", "right" }, rest.Substring(0, cut));
		string target = cut < 0 ? "" : rest.Substring(cut + 1).Trim();
		string[] xyz = target.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float x = 0f, y = 0f, z = 0f;
		GameObject named = GameObject.Find(target);
		bool atPoint = xyz.Length == 3 && float.TryParse(xyz[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			&& float.TryParse(xyz[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)
			&& float.TryParse(xyz[2], NumberStyles.Float, CultureInfo.InvariantCulture, out z);
		if (button < 0 || !atPoint && named == null || Camera.main == null)
		{
			output.WriteLine("clickat left|right <object name>|<x> <y> <z> (with a main camera): " + rest);
			return;
		}
		Vector3 screen = Camera.main.WorldToScreenPoint(atPoint ? new Vector3(x, y, z) : named.transform.position);
		// A point behind the camera is not in its view: no click there (its projection, mirrored, would put the mouse
		// where no ray meets what the line names).
		if (screen.z <= 0f)
		{
			output.WriteLine("clickat: behind the camera: " + rest);
			return;
		}
		Input.SetMousePosition(new Vector3(screen.x, screen.y, 0f));
		UnityEngine.Engine.Step();
		Input.PressMouseButton(button);
		Input.ReleaseMouseButton(button);
		UnityEngine.Engine.Step();
	}

	// Every file under the folder becomes a TextAsset at its path without extension: "TextFiles/Buttons & Labels".
	static void RegisterResources(string folder)
	{
		if (!Directory.Exists(folder))
		{
			return;
		}
		foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
		{
			string path = Path.GetRelativePath(folder, file).Replace('\\', '/');
			path = path.Substring(0, path.Length - Path.GetExtension(path).Length);
			UnityEngine.Engine.RegisterResource(path, new TextAsset(File.ReadAllText(file)));
		}
	}
}
