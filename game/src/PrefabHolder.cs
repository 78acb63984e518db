// The prefabs kept on "PersistantObjects": the save manager spawns the solar map's player fleet from SolarPlayerFleetPrefab.
using UnityEngine;

[System.Serializable]
public class PrefabHolder : MonoBehaviour
{
	public Transform SolarPlayerFleetPrefab;
}
