// The settings of the running game on the object "Game": area names, the save id counter, difficulty and the global modifiers.
using System;
using UnityEngine;

[Serializable]
public class GameSettings : MonoBehaviour
{
	private static GameSettings instance;
	public string AreaName = string.Empty;
	public string SolarMapName = string.Empty;
	public int SceneNumber;
	public int HighestId;
	public int DifficultyLevel = 3;
	public int MaxPlayerShipNumber = 10;
	public bool ExitSceneAllowed = true;
	public string ExitSceneNotAllowedText = string.Empty;
	public float GlobalDamageMod = 1f;
	public float GlobalShipSpeedMod = 1f;
	public float GlobalRadarRangeMod = 1f;
	public float GlobalRepairMod = 1f;

	public static GameSettings GetInstance()
	{
		if (instance == null)
		{
			instance = (GameSettings)FindObjectOfType(typeof(GameSettings));
		}
		return instance;
	}

	/// <summary>
	/// Keeps the counter at or above every save id in use.
	/// </summary>
	public virtual void SetHighest(int id)
	{
		if (id > HighestId)
		{
			HighestId = id;
		}
	}

	/// <summary>
	/// The next number that no object holds: the objects kept from the scene before (the missions) hold numbers of that
	/// scene's count, and this scene's count starts again at 0.
	/// </summary>
	public virtual int IncrementHighest()
	{
		HighestId++;
		foreach (SaveGameID held in (SaveGameID[])FindObjectsOfType(typeof(SaveGameID)))
		{
			if (held.SaveGID == HighestId)
			{
				return IncrementHighest();
			}
		}
		return HighestId;
	}

	/// <summary>
	/// Level 1 (very easy) to 5 (very hard): the damage the player's ships take goes from half to one and a half.
	/// </summary>
	public virtual void SetDifficulty(int level)
	{
		DifficultyLevel = level;
		GlobalDamageMod = 0.5f + 0.25f * (level - 1);
	}

	/// <summary>
	/// Told of the player's share of a destroyed ship (XPAward); no script reads a tally of it, so none is kept.
	/// </summary>
	public virtual void CheckIfAward(int shipType, string tag, float share)
	{
	}
}
