// A stand-in for the Unity engine: Application.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		internal static string levelName = "";
		internal static string pendingLevel;
		internal static bool quitRequested;
		static string dataFolder;

		public static string loadedLevelName
		{
			get { return levelName; }
		}

		// The level's index in the host's Engine.Levels list, or -1.
		public static int loadedLevel
		{
			get { return Engine.Levels == null ? -1 : Array.IndexOf(Engine.Levels, levelName); }
		}

		/// <summary>
		/// Only records the name, unlike Unity, which loads the level.
		/// </summary>
		public static void LoadLevel(string name)
		{
			pendingLevel = name;
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			pendingLevel = levelName;
			return new AsyncOperation();
		}

		public static void Quit()
		{
			quitRequested = true;
		}

		public static bool isEditor
		{
			get { return false; }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		public static string persistentDataPath
		{
			get { return DataFolder(); }
		}

		/// <summary>
		/// The same folder as persistentDataPath, unlike Unity, where they differ.
		/// </summary>
		public static string dataPath
		{
			get { return DataFolder(); }
		}

		// GAME_DATA_PATH, else "gamedata" under the current directory; made if missing.
		static string DataFolder()
		{
			if (dataFolder == null)
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Directory.GetCurrentDirectory(), "gamedata");
				}
				dataFolder = Path.GetFullPath(path);
				Directory.CreateDirectory(dataFolder);
			}
			return dataFolder;
		}
	}
}
