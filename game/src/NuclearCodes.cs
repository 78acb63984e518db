/*
 * Gives a ship a nuke that recharges after use. SetShipStats finds the SpaceShip beside the given
 * ShipStats and copies CanFireRocket onto its CanFireNuke. PerkTaken copies it too, so SpaceSh
 * must be set before that call.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class NuclearCodes : MonoBehaviour
{
	public bool PerkActive;

	public string Description;

	public bool OnlyForPlayer;

	public SpaceShip SpaceSh;

	public bool CanFireRocket;

	public float RechargeTime;

	public float ticker;

	public NuclearCodes()
	{
		Description = "Nuclear codes give access to a whole lot of destruction!";
		CanFireRocket = true;
		RechargeTime = 60f;
	}

	public virtual void Start()
	{
	}

	public virtual void PerkTaken()
	{
		PerkActive = true;
		SpaceSh.CanFireNuke = CanFireRocket;
	}

	public virtual void SetShipStats(ShipStats ShipS)
	{
		SpaceSh = (SpaceShip)ShipS.transform.GetComponent(typeof(SpaceShip));
		// Every captain holds every perk (Captain.Awake), a station's too, whose ShipStats has no SpaceShip to fire nukes.
		if (SpaceSh)
			SpaceSh.CanFireNuke = CanFireRocket;
	}

	public virtual IEnumerator NuclearCodesPerkActivated()
	{
		if (!CanFireRocket)
		{
			yield break;
		}
		CanFireRocket = false;
		// Counts RechargeTime down in waits of 0.1 s. The default of 60 takes about 600 waits, a
		// little over a minute once frame timing is added.
		ticker = RechargeTime;
		while (ticker >= 0f)
		{
			ticker -= 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
		CanFireRocket = true;
		SpaceSh.CanFireNuke = CanFireRocket;
	}

	public virtual void Main()
	{
	}
}
