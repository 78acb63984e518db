// On the recon area's GameController: builds the scouted area from the list Recon packed (floating objects, enemies, a boss, loot) and gives the player fleet's start point.
using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;
using Random = UnityEngine.Random;

[Serializable]
public class AreaRecon : MonoBehaviour
{
	public Vector3 AreaSize;

	/// <summary>
	/// Data holds, in Recon's order: area size, floating object prefabs, max and min floating
	/// objects, max and min resources, enemy prefabs, min and max enemies, boss prefab, loot
	/// prefabs, max and min loot.
	/// </summary>
	public virtual void GenerateRandomArea(Array Data)
	{
		AreaSize = (Vector3)Data[0];
		Array FloatingObjects = (Array)Data[1];
		int MaxFloating = Convert.ToInt32(Data[2]);
		int MinFloating = Convert.ToInt32(Data[3]);
		Array Enemies = (Array)Data[6];
		int MinEnemies = Convert.ToInt32(Data[7]);
		int MaxEnemies = Convert.ToInt32(Data[8]);
		GameObject BigBoss = (GameObject)Data[9];
		Array Loot = (Array)Data[10];
		int MaxLoot = Convert.ToInt32(Data[11]);
		int MinLoot = Convert.ToInt32(Data[12]);

		// Floating objects fill the whole area; enemies, the boss and the loot keep to the far
		// half, away from the player's start.
		SpawnSome(FloatingObjects, Random.Range(MinFloating, MaxFloating + 1), false);
		SpawnSome(Enemies, Random.Range(MinEnemies, MaxEnemies + 1), true);
		if (BigBoss)
			Instantiate(BigBoss, transform.position + new Vector3(0, 0, AreaSize.z * 0.4f), Quaternion.identity);
		SpawnSome(Loot, Random.Range(MinLoot, MaxLoot + 1), true);
	}

	public virtual Vector3 GetPlayerPos()
	{
		return transform.position - new Vector3(0, 0, AreaSize.z * 0.4f);
	}

	protected virtual void SpawnSome(Array Prefabs, int Amount, bool FarHalf)
	{
		if (Prefabs == null || Prefabs.length == 0)
			return;
		for (int i = 0; i < Amount; i++)
		{
			GameObject prefab = (GameObject)Prefabs[Random.Range(0, Prefabs.length)];
			if (!prefab)
				continue;
			Vector3 pos = new Vector3(Random.Range(-0.5f, 0.5f) * AreaSize.x, Random.Range(-0.5f, 0.5f) * AreaSize.y, Random.Range(FarHalf ? 0f : -0.5f, 0.5f) * AreaSize.z);
			Instantiate(prefab, transform.position + pos, Quaternion.identity);
		}
	}
}
