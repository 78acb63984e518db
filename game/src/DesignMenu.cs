// The design menu under "GUI/Design Menu": the save manager switches its save-id maker off before saved scripts are loaded.
using UnityEngine;

[System.Serializable]
public class DesignMenu : MonoBehaviour
{
	public bool SaveGameIdMakerEnabled = true;

	public virtual void DisableSaveGameIdMaker()
	{
		SaveGameIdMakerEnabled = false;
	}
}
