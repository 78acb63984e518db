// The design menu under "GUI/Design Menu": the save manager switches its save-id maker off before saved scripts are loaded.
using UnityEngine;

[System.Serializable]
public class DesignMenu : MonoBehaviour
{
	// Called before saved scripts are loaded; no script reads a save-id maker's state, so none is kept.
	public virtual void DisableSaveGameIdMaker()
	{
	}
}
