using System;
using UnityEngine;

[Serializable]
public class SolarSystemLayerChanger : MonoBehaviour
{
	protected GameObject LightSignal;

	public virtual void ChangeLayer(int newLayer)
	{
		// GetComponentsInChildren also returns this object's own transform.
		gameObject.layer = newLayer;
		Component[] componentsInChildren = transform.GetComponentsInChildren(typeof(Transform));
		int num = 0;
		int i = componentsInChildren.Length;
		for (; num < i; num++)
		{
			Transform transform = (Transform)componentsInChildren[num];
			// The energy signal is skipped so it stays on layer 0 and remains visible whatever
			// layer the ship uses.
			if (transform.name != "ShipEnergySignal")
			{
				transform.gameObject.layer = newLayer;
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
		// Only one signal exists at a time. After Destroy, Unity's null check makes this test pass
		// again.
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
