// The start menu's script on the object "GUI": the title, the main buttons, a new game's loading progress and the hand-over to a save being loaded.
using System;
using UnityEngine;

[Serializable]
public class StartMenuDemo : MonoBehaviour
{
	public string NewGameScene = "Solar System";
	public string TutorialScene = "TutorialScene";
	public GUISkin MenuSkin;
	// The title screen's single button; it gives way to the main buttons.
	public bool showbuttons = true;
	// The main buttons are showing; only then does Escape open the in-game menu here.
	public bool showbuttons2;
	// Set by the save game manager when a save is loaded from this menu; the menu stands aside.
	public bool loadingSaveGame;
	public bool ShowLoadingProgress;
	public AsyncOperation async;
	public Rect MenuRect = new Rect(0f, 0f, 240f, 200f);

	public virtual void Update()
	{
		if (loadingSaveGame)
		{
			showbuttons = false;
			showbuttons2 = false;
		}
	}

	public virtual void OnGUI()
	{
		if (MenuSkin)
		{
			GUI.skin = MenuSkin;
		}
		MenuRect.x = (Screen.width - MenuRect.width) / 2;
		MenuRect.y = (Screen.height - MenuRect.height) / 2;
		if (ShowLoadingProgress)
		{
			float progress = async != null ? async.progress : 0f;
			GUI.Label(MenuRect, "Loading " + (int)(progress * 100) + "%");
			return;
		}
		if (loadingSaveGame)
		{
			return;
		}
		GUILayout.BeginArea(MenuRect);
		if (showbuttons && GUILayout.Button("Start"))
		{
			showbuttons = false;
			showbuttons2 = true;
		}
		else if (showbuttons2)
		{
			if (GUILayout.Button("New Game"))
			{
				StartLoading(NewGameScene);
			}
			if (GUILayout.Button("Tutorial"))
			{
				StartLoading(TutorialScene);
			}
			if (GUILayout.Button("Load Game") && GameObject.Find("SaveGameManager"))
			{
				((SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).ShowSaveGameWindow = true;
			}
			if (GUILayout.Button("Quit"))
			{
				Application.Quit();
			}
		}
		GUILayout.EndArea();
	}

	public virtual void StartLoading(string scene)
	{
		showbuttons2 = false;
		ShowLoadingProgress = true;
		async = Application.LoadLevelAsync(scene);
	}
}
