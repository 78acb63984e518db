/*
 * Turns a wreck into a hostile ship once, after a player unit comes within range or the wreck
 * loses structure. Start hides the replacement ship, records the wreck's structure and starts two
 * repeating polls. Either poll, or an outside TriggerVal call, starts the TriggerChange coroutine,
 * and the ChangeTriggered flag makes every later start do nothing. After a five-second delay the
 * wreck's particle effects are detached, the wreck is removed, and the replacement takes its pose
 * and tag. An optional message window is drawn from OnGUI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class X5PowerUpShip : MonoBehaviour
{
	/// <summary>
	/// Structure value read at Start; any later value lower than this counts as an attack.
	/// </summary>
	public int WreckOriginalStruct;

	public GameObject ShipToReplace;

	public GameObject TargetShip;

	public string TagToSet;

	public float PowerUpDistance;

	public bool ChangeTriggered;

	public int ValueToTrigger;

	public GUISkin SkinG;

	public bool ShowGui;

	public string Message;

	public Rect windowRect;

	public X5PowerUpShip()
	{
		this.TagToSet = "RogueHydra";
		this.PowerUpDistance = 300f;
		this.ValueToTrigger = -1;
		this.Message = "That Derelict pirate Cruiser is powering up! Incomming missiles!";
		this.windowRect = new Rect(200f, 200f, 350f, 200f);
	}

	public virtual void Start()
	{
		this.ShipToReplace.SetActive(false);
		this.WreckOriginalStruct = ((ObjectStructure)this.TargetShip.GetComponent(typeof(ObjectStructure))).Structure;
		this.InvokeRepeating("CheckProximity", 1f, 2f);
		this.InvokeRepeating("CheckIfAttacked", 1f, 1f);
	}

	public virtual void CheckIfAttacked()
	{
		// With no target ship the test is false, so a removed wreck never triggers from here.
		if (!this.TargetShip ? false : (this.WreckOriginalStruct > ((ObjectStructure)this.TargetShip.GetComponent(typeof(ObjectStructure))).Structure))
		{
			this.StartCoroutine(this.TriggerChange());
		}
	}

	public virtual void CheckProximity()
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList);
		while (enumerator.MoveNext())
		{
			object entry = enumerator.Current;
			GameObject playerUnit = (GameObject)(entry as GameObject ?? RuntimeServices.Coerce(entry, typeof(GameObject)));
			// Fires when a unit is closer than PowerUpDistance (300 by default); the break stops
			// the scan once the coroutine has started.
			if (!playerUnit || !this.TargetShip ? false : !(Vector3.Distance(playerUnit.transform.position, this.TargetShip.transform.position) >= this.PowerUpDistance))
			{
				this.StartCoroutine(this.TriggerChange());
				break;
			}
		}
	}

	public virtual IEnumerator TriggerChange()
	{
		if (!this.ChangeTriggered)
		{
			this.ChangeTriggered = true;
			// The message appears only if this object's ScanAreaCode has not finished scanning.
			if (!((ScanAreaCode)transform.GetComponent(typeof(ScanAreaCode))).ScanComplete)
			{
				this.ShowGui = true;
			}
			yield return new WaitForSeconds(5f);
			if (!this.TargetShip)
			{
				this.TargetShip = GameObject.Find("PI-DD-A Rogue Wreck");
			}
			int i = 0;
			// Each particle system is unparented, set not to loop and given a
			// ParticleSystemDestroy that refers back to it, so the effects are not removed along
			// with the wreck.
			Component[] particleSystems = this.TargetShip.GetComponentsInChildren(typeof(ParticleSystem));
			int particleSystemsLength = particleSystems.Length;
			while (i < particleSystemsLength)
			{
				((ParticleSystem)particleSystems[i]).transform.parent = null;
				((ParticleSystem)particleSystems[i]).loop = false;
				ParticleSystemDestroy PSD = (ParticleSystemDestroy)((ParticleSystem)particleSystems[i]).gameObject.AddComponent(typeof(ParticleSystemDestroy));
				PSD.particleS = (ParticleSystem)particleSystems[i];
				i++;
			}
			this.TriggerHostility();
			UnitManager.GetInstance().MarkAsNotToLoad(this.TargetShip.transform);
			UnityEngine.Object.Destroy(this.TargetShip);
			this.CancelInvoke("CheckProximity");
			this.CancelInvoke("CheckIfAttacked");
			MonoBehaviour.print("Triggering change");
			this.ShipToReplace.SetActive(true);
			// Destroy takes effect at the end of the frame, so the wreck's position and rotation
			// can still be copied here.
			this.ShipToReplace.transform.position = this.TargetShip.transform.position;
			this.ShipToReplace.transform.rotation = this.TargetShip.transform.rotation;
			this.ShipToReplace.tag = this.TagToSet;
			MonoBehaviour.print("change complete");
		}
	}

	public virtual void TriggerVal(int val)
	{
		// A ValueToTrigger of -1 or lower accepts any value; otherwise only an exact match
		// triggers.
		if (this.ValueToTrigger <= -1 || this.ValueToTrigger == val)
		{
			this.StartCoroutine(this.TriggerChange());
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
