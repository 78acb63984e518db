/*
 * Polls two key combinations each frame. Holding Q and pressing O lines up every player unit from
 * UnitManager in a row starting at the Wrecks transform, then sets Encount.destnumb to 2. Holding
 * Q and pressing P asks each unit's "Ship Captain" child to level up.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class MissionJumper : MonoBehaviour
{
	public Transform Wrecks;

	public EncounterMap Encount;

	public MissionJumper()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// GetKeyDown is true only on the frame O goes down, so holding both keys fires once rather
		// than every frame.
		if (Input.GetKey(KeyCode.Q) && Input.GetKeyDown(KeyCode.O))
		{
			JumpToWrecks();
		}
		if (Input.GetKey(KeyCode.Q) && Input.GetKeyDown(KeyCode.P))
		{
			GainLevel();
		}
	}

	public virtual void JumpToWrecks()
	{
		int spacing = 30;
		int slot = 0;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is GameObject))
			{
				// Entries that are not already GameObjects are coerced so the cast below succeeds.
				current = RuntimeServices.Coerce(current, typeof(GameObject));
			}
			GameObject item = (GameObject)current;
			// Units are spaced 30 apart along world right; for example, the third unit (slot 2)
			// lands 60 to the right of Wrecks.
			item.transform.position = Wrecks.transform.position + Vector3.right * spacing * slot;
			UnityRuntimeServices.Update(enumerator, item);
			slot++;
		}
		Encount.destnumb = 2;
	}

	public virtual void GainLevel()
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is GameObject))
			{
				current = RuntimeServices.Coerce(current, typeof(GameObject));
			}
			GameObject item = (GameObject)current;
			// DontRequireReceiver keeps the call from raising an error when nothing on the captain
			// handles testLevelUp.
			item.transform.Find("Ship Captain").SendMessage("testLevelUp", SendMessageOptions.DontRequireReceiver);
			UnityRuntimeServices.Update(enumerator, item);
		}
	}

	public virtual void Main()
	{
	}
}
