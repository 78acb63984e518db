/*
 * Starts the escort part of an encounter: after a one second wait it sends CarthagoShip toward
 * DestPos, orders the AreaProtect ships to attack and starts Looper. Looper checks once a second
 * and calls the attack off whenever no torpedoes remain. It ends after adding a camera view on the
 * ship once the ship has been seen.
 */
using System;
using System.Collections;
using UnityEngine;

///// <summary>
///// The encounter controller called for 'The Slumbering Beast'
///// </summary>

[Serializable]
public class SlumberingBeast : MonoBehaviour
{
	public EncounterMap Enc;
	public GameObject CarthagoShip;
	public Vector3 CamEuler;
	public Transform DestPos;
	public Transform Torpedoes;
	public Transform AreaProtect;

	public SlumberingBeast()
	{
		CamEuler = new Vector3(15, 0, 0);
	}

	public virtual IEnumerator Start()
	{
		// With the event already completed the torpedoes are removed, so Looper calls off the
		// attack on its first check.
		if (Enc.EventCompleted)
		{
			print("Destroying Torpedoes");
			Destroy(Torpedoes.gameObject);
		}
		yield return new WaitForSeconds(1f);
		if (CarthagoShip)
		{
			CarthagoShip.SendMessage("SetTargetDirection", DestPos.position);
			AreaProtect.SendMessage("SetAllShipsToAttack");
			StartCoroutine_Auto(Looper());
		}
	}

	public virtual IEnumerator Looper()
	{
		while (true)
		{
			if (!Torpedoes || Torpedoes.childCount == 0)
				AreaProtect.SendMessage("SetAllAttackToFalse");
			if (((CombatLayerChanger) CarthagoShip.GetComponent(typeof (CombatLayerChanger))).Seen)
			{
				((SwitchCamera) GameObject.Find("Gui").GetComponent(typeof (SwitchCamera))).AddNewView(CarthagoShip.transform, 75, CamEuler);
				yield break;
			}
			yield return new WaitForSeconds(1f);
		}
	}
}
