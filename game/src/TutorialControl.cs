/*
 * Keeps the player handler linked to the player ship. It looks up PlayerManager until it is found;
 * then, whenever the handler has no captain and a Player-tagged object exists, it passes that
 * object's transform to SetPlayerShip.
 */
using System.Collections;

using UnityEngine;

[System.Serializable]
public class TutorialControl : MonoBehaviour
{
	public PlayerHandler PlayerH;
	
	public virtual IEnumerator Start ()
	{
		yield return new WaitForSeconds(1);
		PlayerH = (PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
	}
	
	public virtual void  Update ()
	{
		if (!(PlayerH))
		{
			GameObject manager = GameObject.Find("PlayerManager");
			if (manager)
			{
				PlayerH = (PlayerHandler)manager.GetComponent(typeof(PlayerHandler));
			}
		}
		if (!(PlayerH))
		{
			return;
		}
		if ((!(PlayerH.PlayerCapt) && GameObject.FindGameObjectWithTag("Player")) == true)
		{
			PlayerH.SetPlayerShip(GameObject.FindGameObjectWithTag("Player").transform);
		}
	}
}
