/*
 * Holds a public array of SaveGameID components; Main does nothing.
 */
using UnityEngine;

[System.Serializable]
public class SavegameIdManager : MonoBehaviour
{
	public SaveGameID[] AllIds;

	public virtual void Main()
	{
	}
}
