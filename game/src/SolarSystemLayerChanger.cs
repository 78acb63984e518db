/*
 * Moves a ship object and all its children onto a given layer, leaving any child named
 * ShipEnergySignal unchanged, and adds or removes that signal effect. LightUp creates at most one
 * signal as a child on layer 0, Update keeps it at the ship's position, and LightDown destroys it.
 */
using System;
using UnityEngine;

[Serializable]
public class SolarSystemLayerChanger : MonoBehaviour
{
	protected GameObject LightSignal;

	public virtual void ChangeLayer(int newLayer)
	{
		gameObject.layer = newLayer;
		Component[] componentsInChildren = transform.GetComponentsInChildren(typeof(Transform));
		int i = 0;
		int length = componentsInChildren.Length;
		for (; i < length; i++)
		{
			Transform child = (Transform)componentsInChildren[i];
			if (child.name != "ShipEnergySignal")
			{
				child.gameObject.layer = newLayer;
			}
		}
	}

	public virtual void Update()
	{
		if ((bool)LightSignal)
		{
			LightSignal.transform.position = transform.position;
		}
	}

	public virtual void LightUp()
	{
		if (!LightSignal)
		{
			LightSignal = (GameObject)Instantiate(Resources.Load("Effects/ShipEnergySignal"), transform.position, transform.rotation);
			LightSignal.transform.parent = transform;
			LightSignal.name = "ShipEnergySignal";
			LightSignal.layer = 0;
		}
	}

	public virtual void LightDown()
	{
		if ((bool)LightSignal)
		{
			Destroy(LightSignal);
		}
	}

	public virtual void Main()
	{
	}
}
