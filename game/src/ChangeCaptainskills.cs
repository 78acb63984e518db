/*
 * Sets eleven skill fields of captains to one value when the object wakes. For each direct child
 * that has a child named Ship Captain, the Captain component on that child receives
 * SetAllSkillsToValue in all eleven fields.
 */
using System;
using UnityScript.Lang;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

[Serializable]
public class ChangeCaptainskills : MonoBehaviour
{
	public  int  SetAllSkillsToValue;
	
	public ChangeCaptainskills()
	{
		// Default of 25, used unless the serialized field holds another value.
		SetAllSkillsToValue = 25;
	}
	
	public virtual void Awake()
	{
		ChangeAll();
	}
	
	public virtual void ChangeAll()
	{
		Transform child;
		Captain capt;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.transform);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			child = ((Transform)RuntimeServices.Coerce(current, typeof(Transform)));
			// Children without a Ship Captain child are skipped. If a Ship Captain lacks a Captain
			// component, the assignments throw.
			if (child.Find("Ship Captain"))
			{
				capt = ((Captain)(child.Find("Ship Captain").GetComponent(typeof(Captain))));
				UnityRuntimeServices.Update(enumerator, child);
				capt.Leadership = SetAllSkillsToValue;
				capt.Powermanagement = SetAllSkillsToValue;
				capt.Sensors = SetAllSkillsToValue;
				capt.KineticWeapons = SetAllSkillsToValue;
				capt.BeamWeapons = SetAllSkillsToValue;
				capt.GuidedWeapons = SetAllSkillsToValue;
				capt.PropulsionEngineer = SetAllSkillsToValue;
				capt.CargoOrganizer = SetAllSkillsToValue;
				capt.Hacking = SetAllSkillsToValue;
				capt.StructuralEngineer = SetAllSkillsToValue;
				capt.Trader = SetAllSkillsToValue;
			}
		}
	}

	public virtual void Main()
	{
	}
}
