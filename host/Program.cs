// The start: the host that plays the engine's part. It registers the resources, loads the first scene and steps
// the frame loop as the lines on standard input say.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		return Run(Console.In, Console.Out);
	}

	// Commands, one a line: click <control text>, key <KeyCode>, frames <n>, screen, load <scene>, quit.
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
			line = line.Trim();
			int cut = line.IndexOf(' ');
			string command = cut < 0 ? line : line.Substring(0, cut);
			string rest = cut < 0 ? "" : line.Substring(cut + 1).Trim();
			switch (command)
			{
				case "":
					break;
				case "click":
					// A left click: the button goes down and up in this frame, on the control named; on a label,
					// the mouse is moved onto it first (screen coordinates count from the bottom).
					Rect place;
					if (GUI.LastFramePlaces.TryGetValue(rest, out place))
					{
						Input.SetMousePosition(new Vector3(place.x + place.width / 2, Screen.height - (place.y + place.height / 2), 0f));
					}
					Input.PressMouseButton(0);
					Input.ReleaseMouseButton(0);
					GUI.Click = rest;
					UnityEngine.Engine.Step();
					break;
				case "key":
					KeyCode key;
					if (!Enum.TryParse(rest, true, out key))
					{
						output.WriteLine("no such key: " + rest);
						break;
					}
					Input.PressKey(key);
					UnityEngine.Engine.Step();
					Input.ReleaseKey(key);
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
		return 0;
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
