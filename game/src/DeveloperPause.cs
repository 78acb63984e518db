/*
 * Holding Q and pressing V flips SeenBool and passes the new value to AllwaysSeen on every
 * CombatLayerChanger found in the scene.
 */
using UnityEngine;

[System.Serializable]
public class DeveloperPause: MonoBehaviour
{
	public bool SeenBool;

	public virtual void Update()
	{
		if (Input.GetKey(KeyCode.Q) && Input.GetKeyDown(KeyCode.V)) {
			this.ToggleAllVisible();
		}
	}

	public virtual void ToggleAllVisible()
	{
		SeenBool = !SeenBool;
		CombatLayerChanger[] CombatLayerChangers = (CombatLayerChanger[]) FindObjectsOfType(typeof(CombatLayerChanger));
		foreach (CombatLayerChanger changer in CombatLayerChangers) {
			changer.AllwaysSeen(SeenBool);
		}
	}

	public virtual void Main()
	{
	}
}
