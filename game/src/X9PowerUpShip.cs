/*
 * Handles several wrecks at once, each paired by array index with a replacement ship. Start
 * records each wreck's structure in a parallel array and starts the same two repeating polls.
 * Damage to any wreck, a player unit in range of any wreck, or a matching TriggerVal calls
 * TriggerChange directly, with no delay. TriggerChange detaches the particle effects of the
 * wrecks, removes them, stops the polls, and places each replacement at its wreck's pose with the
 * configured tag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class X9PowerUpShip : MonoBehaviour
{
	public int[] WreckOriginalStruct;

	public GameObject[] ShipToReplace;

	public GameObject[] TargetShip;

	public string TagToSet;

	public float PowerUpDistance;

	public int ValueToTrigger;

	public GUISkin SkinG;

	public bool ShowGui;

	public string Message;

	public Rect windowRect;

	public X9PowerUpShip()
	{
		this.TagToSet = "RogueHydra";
		this.PowerUpDistance = 300f;
		this.ValueToTrigger = -1;
		this.Message = "That Derelict pirate Cruiser is powering up! Incomming missiles!";
		this.windowRect = new Rect(200f, 200f, 350f, 200f);
	}

	public virtual void Start()
	{
		int i = 0;
		// WreckOriginalStruct[k] holds the starting structure of TargetShip[k]; each entry is read
		// without a null check, so all must be present at Start.
		this.WreckOriginalStruct = new int[this.TargetShip.Length];
		GameObject[] targetShips = this.TargetShip;
		int targetShipsLength = targetShips.Length;
		for (int j = 0; j < targetShipsLength; j++)
		{
			this.WreckOriginalStruct[i] = ((ObjectStructure)targetShips[j].GetComponent(typeof(ObjectStructure))).Structure;
			i++;
		}
		this.InvokeRepeating("CheckProximity", 1f, 2f);
		this.InvokeRepeating("CheckIfAttacked", 1f, 1f);
	}

	public virtual void CheckIfAttacked()
	{
		int CurrStruct = 0;
		GameObject[] targetShips = this.TargetShip;
		int targetShipsLength = targetShips.Length;
		for (int i = 0; i < targetShipsLength; i++)
		{
			// CurrStruct advances on every entry, including missing ones, so it stays equal to i
			// and the two arrays line up.
			if (targetShips[i] && this.WreckOriginalStruct[CurrStruct] > ((ObjectStructure)targetShips[i].GetComponent(typeof(ObjectStructure))).Structure)
			{
				this.TriggerChange();
			}
			CurrStruct++;
		}
	}

	public virtual void CheckProximity()
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList);
		while (enumerator.MoveNext())
		{
			object entry = enumerator.Current;
			GameObject playerUnit = (GameObject)(entry as GameObject ?? RuntimeServices.Coerce(entry, typeof(GameObject)));
			if (playerUnit)
			{
				int i = 0;
				GameObject[] targetShips = this.TargetShip;
				int targetShipsLength = targetShips.Length;
				for (i = 0; i < targetShipsLength; i++)
				{
					// Null entries are skipped, and the return ends both loops after the first
					// unit found within PowerUpDistance.
					if (targetShips[i] && !(Vector3.Distance(playerUnit.transform.position, targetShips[i].transform.position) >= this.PowerUpDistance))
					{
						this.TriggerChange();
						return;
					}
				}
			}
		}
	}

	public virtual void TriggerChange()
	{
		// No delay and no one-time flag guard this method. The message appears only while this
		// object's ScanAreaCode scan is unfinished.
		if (!((ScanAreaCode)transform.GetComponent(typeof(ScanAreaCode))).ScanComplete)
		{
			this.ShowGui = true;
		}
		int i;
		int shipsReplaceLen;
		int particleSystemsLength;
		int targetShipsLength;
		GameObject[] targetShips = this.TargetShip;
		for (shipsReplaceLen = targetShips.Length, i = 0; i < shipsReplaceLen; i++)
		{
			if (!targetShips[i])
			{
				continue;
			}
			int j = 0;
			Component[] particleSystems = targetShips[i].GetComponentsInChildren(typeof(ParticleSystem));
			// Each particle system is unparented, set not to loop and given a
			// ParticleSystemDestroy that points back at it, so the effects are not removed with
			// their wreck.
			for (particleSystemsLength = particleSystems.Length, j = 0; j < particleSystemsLength; j++)
			{
				((ParticleSystem)particleSystems[j]).transform.parent = null;
				((ParticleSystem)particleSystems[j]).loop = false;
				ParticleSystemDestroy PSD = (ParticleSystemDestroy)((ParticleSystem)particleSystems[j]).gameObject.AddComponent(typeof(ParticleSystemDestroy));
				PSD.particleS = (ParticleSystem)particleSystems[j];
			}
		}
		this.TriggerHostility();
		int i2 = 0;
		GameObject[] targetShips2 = this.TargetShip;
		for (targetShipsLength = targetShips2.Length; i2 < targetShipsLength; i2++)
		{
			// Destroy is deferred to the end of the frame, so the poses read in the placement loop
			// below are still available.
			UnityEngine.Object.Destroy(targetShips2[i2]);
		}
		this.CancelInvoke("CheckProximity");
		this.CancelInvoke("CheckIfAttacked");
		MonoBehaviour.print("Triggering change X9");
		int ShipsReplaceCount = 0;
		int i3 = 0;
		GameObject[] targetShips3 = this.TargetShip;
		for (targetShipsLength = targetShips3.Length; i3 < targetShipsLength; i3++)
		{
			// A missing wreck still advances ShipsReplaceCount, keeping ShipToReplace[k] paired
			// with TargetShip[k]. For example, with wrecks {A, null, C}, replacements 0 and 2 are
			// placed and replacement 1 stays as it was.
			if (!targetShips3[i3])
			{
				ShipsReplaceCount++;
				continue;
			}
			this.ShipToReplace[ShipsReplaceCount].SetActive(true);
			this.ShipToReplace[ShipsReplaceCount].transform.position = targetShips3[i3].transform.position;
			this.ShipToReplace[ShipsReplaceCount].transform.rotation = targetShips3[i3].transform.rotation;
			this.ShipToReplace[ShipsReplaceCount].tag = this.TagToSet;
			ShipsReplaceCount++;
		}
		MonoBehaviour.print("change complete");
	}

	public virtual void TriggerVal(int val)
	{
		// -1 or lower accepts any value; otherwise only an exact match calls TriggerChange.
		if (this.ValueToTrigger <= -1 || this.ValueToTrigger == val)
		{
			this.TriggerChange();
		}
	}

	public virtual void TriggerHostility()
	{
		UnitManager.GetInstance().CheckForHostility("Player", "RogueHydra");
	}

	public virtual void OnGUI()
	{
		if (this.ShowGui)
		{
			GUI.skin = this.SkinG;
			this.windowRect = GUI.Window(103211, this.windowRect, new GUI.WindowFunction(this.EventGoWindow), "Event Message");
		}
	}

	public virtual void EventGoWindow(int windowID)
	{
		GUILayout.BeginVertical(new GUILayoutOption[0]);
		GUILayout.Label(this.Message, new GUILayoutOption[0]);
		GUILayout.FlexibleSpace();
		if (GUILayout.Button("Close message", new GUILayoutOption[0]))
		{
			this.ShowGui = false;
		}
		GUILayout.EndVertical();
	}

	public virtual void Main()
	{
	}
}
