/*
 * Waits frame by frame until the "CeresFind" scene is active, then clears PlayerHandler's
 * CheckPlayer and GameStarted flags and destroys this GameObject, so it runs once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StartGameScript : MonoBehaviour {

	public virtual void Main()
	{
	}

	public virtual IEnumerator Start()
	{
		while (true)
		{
			if (global::UnityEngine.Application.loadedLevelName != "CeresFind")
			{
				yield return null;
				continue;
			}
			PlayerHandler PlayerH = (PlayerHandler)(object)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
			PlayerH.CheckPlayer = false;
			PlayerH.GameStarted = false;
			Object.Destroy(gameObject);
			break;
		}
	}
}
