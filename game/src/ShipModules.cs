// Fits a ship's default modules into the slots under one module root (ExteriorModules, InteriorModules, ArmorSlots) and lists the slots (Mods) and what each holds (ModPresent).
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ShipModules : MonoBehaviour
{
	// One prefab a slot, in the order of the slots; an empty entry leaves its slot as it is.
	public GameObject[] DefaultModules = new GameObject[0];
	public UnityScript.Lang.Array Mods = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array ModPresent = new UnityScript.Lang.Array();

	public virtual void Start()
	{
		Mods = new UnityScript.Lang.Array();
		ModPresent = new UnityScript.Lang.Array();
		int i = 0;
		foreach (Transform slot in transform)
		{
			GameObject present = null;
			ModuleBase fitted = (ModuleBase)slot.GetComponentInChildren(typeof(ModuleBase));
			if (fitted)
			{
				present = fitted.gameObject;
			}
			else if (i < DefaultModules.Length && DefaultModules[i])
			{
				present = (GameObject)Instantiate(DefaultModules[i], slot.position, slot.rotation);
				present.name = DefaultModules[i].name;
				present.transform.parent = slot;
				present.transform.localRotation = Quaternion.identity;
			}
			Mods.Add(slot);
			ModPresent.Add(present);
			i++;
		}
	}
}
