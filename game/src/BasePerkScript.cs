/*
 * Holds a leveled perk's stats and applies its skill amounts to a Captain found above it in the
 * hierarchy. The name and description come from a per-language text file, found by the
 * GameObject's name. PerkTaken either activates the perk or raises its level. On a level-up it
 * takes the old amounts off the Captain before adding the new ones. GatherData copies the running
 * bonus totals into PerkBonusString.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class BasePerkScript : MonoBehaviour
{
	public int PerkLevelAvailability;

	public bool PerkActive;

	public string PerkName;

	public string Description;

	public int PerkLevel;

	public int MaxPerkLevel;

	/// <summary>
	/// These are per-level step sizes. IncreaseLevel adds each one to its matching Bonus field and
	/// DecreaseLevel subtracts it; CapaciatorIncrease feeds CapacatorBonus.
	/// </summary>
	public float CannonDamageIncrease;

	public float LaserDamageIncrease;

	public float MissileDamageIncrease;

	public float PlasmaDamageIncrease;

	public float EngineIncrease;

	public float EnergyIncrease;

	public float CapaciatorIncrease;

	public float RadarIncrease;

	public float ArmorIncrease;

	public float StructureIncrease;

	public float CargoIncrease;

	public float RepairIncrease;

	public float MinerIncrease;

	public float TraderIncrease;

	public int SkillBonusIncrease;

	public float SignatureBonusIncrease;

	public float[] PerkBonusString;

	/// <summary>
	/// These are running totals built from the step sizes. Of them, only SkillBonus is applied to
	/// the Captain in this class.
	/// </summary>
	public float CannonDamageBonus;

	public float LaserDamageBonus;

	public float MissileDamageBonus;

	public float PlasmaDamageBonus;

	public float EngineBonus;

	public float EnergyBonus;

	public float CapacatorBonus;

	public float RadarBonus;

	public float ArmorBonus;

	public float StructureBonus;

	public float CargoBonus;

	public float RepairBonus;

	public float ExperienceGainBonus;

	public float MinerBonus;

	public float TraderBonus;

	public float SignatureBonus;

	public int SkillBonus;

	public int Language;

	public Captain Capt;

	/// <summary>
	/// Most of these skill fields are flat amounts moved onto the Captain's field of the same name.
	/// They don't change with PerkLevel.
	/// </summary>
	public int Leadership;

	public int Powermanagement;

	public int Sensors;

	public int KineticWeapons;

	public int BeamWeapons;

	public int GuidedWeapons;

	public int OtherWeapons;

	public int PropulsionEngineer;

	public int CargoOrganizer;

	public int Hacking;

	public int StructuralEngineer;

	public int Trader;

	public BasePerkScript()
	{
		PerkLevelAvailability = 1;
		PerkName = "Generic Perk";
		Description = "Metal balls are the only way ruin a persons day";
		PerkLevel = 1;
		MaxPerkLevel = 3;
		PerkBonusString = new float[30];
	}

	/// <summary>
	/// Runs as a Unity coroutine. The bonus array is built at once, and the saved language is read
	/// a second later, falling back to the current Language field.
	/// </summary>
	public virtual IEnumerator Start()
	{
		GatherData();
		yield return new WaitForSeconds(1f);
		Language = PlayerPrefs.GetInt("Language", Language);
		SetLanguage(Language);
	}

	public virtual void SetLanguage(int val)
	{
		Language = val;
		string perkText = null;
		if (Language == 0)
		{
			perkText = ((TextAsset)Resources.Load("TextFiles/Perks", typeof(TextAsset))).text;
		}
		if (Language == 1)
		{
			perkText = ((TextAsset)Resources.Load("TextFiles/Perks1", typeof(TextAsset))).text;
		}
		if (Language == 2)
		{
			perkText = ((TextAsset)Resources.Load("TextFiles/Perks2", typeof(TextAsset))).text;
		}
		// Only languages 0, 1 and 2 pick a file. The entry starts at the marker ##Perk-<GameObject
		// name>##, so the object's name must match an entry.
		string marker = RuntimeServices.op_Addition(RuntimeServices.op_Addition("##Perk-", transform.name), "##");
		// Skips the marker plus one more character, then keeps the text up to the first ###END###
		// after it.
		perkText = perkText.Substring(perkText.IndexOf(marker) + marker.Length + 1);
		perkText = perkText.Substring(0, perkText.IndexOf("###END###"));
		// Splits on '*' and keeps, in each part, the text after its first colon. For example,
		// 'Name:Speed*Info:Fast' gives PerkName 'Speed' and Description 'Fast'. A part with no
		// colon is kept whole, since IndexOf gives -1.
		string[] parts = perkText.Split("*"[0]);
		PerkName = parts[0].Substring(parts[0].IndexOf(":") + 1);
		Description = parts[1].Substring(parts[1].IndexOf(":") + 1);
	}

	/// <summary>
	/// Removes and then re-adds the same current amounts, so the Captain's totals come out
	/// unchanged. Nothing happens while the perk is inactive.
	/// </summary>
	public virtual void ResetPerk()
	{
		if (PerkActive)
		{
			RemoveBonusesFromCaptain();
			AddBonusesToCaptain();
		}
	}

	/// <summary>
	/// The first pick only adds the amounts. Each later pick removes them, waits for IncreaseLevel
	/// and adds the raised ones. For example, with SkillBonus 1 and SkillBonusIncrease 1, the
	/// second pick takes 1 off skillpointsPerLevel and adds 2.
	/// </summary>
	public virtual IEnumerator PerkTaken()
	{
		if (!PerkActive)
		{
			PerkActive = true;
			AddBonusesToCaptain();
		}
		else
		{
			RemoveBonusesFromCaptain();
			yield return StartCoroutine_Auto(IncreaseLevel());
			AddBonusesToCaptain();
		}
	}

	public virtual IEnumerator IncreaseLevel()
	{
		// The level stops at MaxPerkLevel, and picks past the cap add no further stats.
		if (PerkLevel >= MaxPerkLevel)
		{
			yield break;
		}
		PerkLevel++;
		CannonDamageBonus += CannonDamageIncrease;
		LaserDamageBonus += LaserDamageIncrease;
		MissileDamageBonus += MissileDamageIncrease;
		PlasmaDamageBonus += PlasmaDamageIncrease;
		EngineBonus += EngineIncrease;
		EnergyBonus += EnergyIncrease;
		CapacatorBonus += CapaciatorIncrease;
		RadarBonus += RadarIncrease;
		ArmorBonus += ArmorIncrease;
		StructureBonus += StructureIncrease;
		CargoBonus += CargoIncrease;
		RepairBonus += RepairIncrease;
		SkillBonus += SkillBonusIncrease;
		MinerBonus += MinerIncrease;
		TraderBonus += TraderIncrease;
		SignatureBonus += SignatureBonusIncrease;
		GatherData();
		yield return null;
	}

	/// <summary>
	/// Lowers the level to no less than 1 and subtracts one step from each bonus. It leaves the
	/// Captain alone, so an active perk needs a remove before it and an add after it.
	/// </summary>
	public virtual void DecreaseLevel()
	{
		if (PerkLevel > 1)
		{
			PerkLevel--;
		}
		CannonDamageBonus -= CannonDamageIncrease;
		LaserDamageBonus -= LaserDamageIncrease;
		MissileDamageBonus -= MissileDamageIncrease;
		PlasmaDamageBonus -= PlasmaDamageIncrease;
		EngineBonus -= EngineIncrease;
		EnergyBonus -= EnergyIncrease;
		CapacatorBonus -= CapaciatorIncrease;
		RadarBonus -= RadarIncrease;
		ArmorBonus -= ArmorIncrease;
		StructureBonus -= StructureIncrease;
		CargoBonus -= CargoIncrease;
		RepairBonus -= RepairIncrease;
		SkillBonus -= SkillBonusIncrease;
		MinerBonus -= MinerIncrease;
		TraderBonus -= TraderIncrease;
		SignatureBonus -= SignatureBonusIncrease;
		GatherData();
	}

	public virtual void GatherData()
	{
		// Each call makes a new array. Only slots 5 to 21 are filled, and slot 18 takes the int
		// SkillBonus as a float.
		PerkBonusString = new float[30];
		PerkBonusString[5] = ExperienceGainBonus;
		PerkBonusString[6] = CannonDamageBonus;
		PerkBonusString[7] = LaserDamageBonus;
		PerkBonusString[8] = MissileDamageBonus;
		PerkBonusString[9] = PlasmaDamageBonus;
		PerkBonusString[10] = EngineBonus;
		PerkBonusString[11] = EnergyBonus;
		PerkBonusString[12] = CapacatorBonus;
		PerkBonusString[13] = RadarBonus;
		PerkBonusString[14] = ArmorBonus;
		PerkBonusString[15] = StructureBonus;
		PerkBonusString[16] = CargoBonus;
		PerkBonusString[17] = RepairBonus;
		PerkBonusString[18] = SkillBonus;
		PerkBonusString[19] = MinerBonus;
		PerkBonusString[20] = TraderBonus;
		PerkBonusString[21] = SignatureBonus;
	}

	/// <summary>
	/// Looks for the Captain on the parent, then on the grandparent, and caches it in Capt. The
	/// perk must sit at one of those two depths under a Captain.
	/// </summary>
	public virtual void AddBonusesToCaptain()
	{
		if (!Capt)
		{
			Capt = (Captain)transform.parent.GetComponent(typeof(Captain));
		}
		if (!Capt)
		{
			Capt = (Captain)transform.parent.parent.GetComponent(typeof(Captain));
		}
		Capt.Leadership += Leadership;
		Capt.Powermanagement += Powermanagement;
		Capt.Sensors += Sensors;
		Capt.KineticWeapons += KineticWeapons;
		Capt.BeamWeapons += BeamWeapons;
		Capt.GuidedWeapons += GuidedWeapons;
		Capt.PropulsionEngineer += PropulsionEngineer;
		Capt.CargoOrganizer += CargoOrganizer;
		Capt.StructuralEngineer += StructuralEngineer;
		Capt.Trader += Trader;
		Capt.skillpointsPerLevel += SkillBonus;
	}

	/// <summary>
	/// Subtracts the current values, so they must match what AddBonusesToCaptain added.
	/// </summary>
	public virtual void RemoveBonusesFromCaptain()
	{
		if (!Capt)
		{
			Capt = (Captain)transform.parent.GetComponent(typeof(Captain));
		}
		if (!Capt)
		{
			Capt = (Captain)transform.parent.parent.GetComponent(typeof(Captain));
		}
		Capt.Leadership -= Leadership;
		Capt.Powermanagement -= Powermanagement;
		Capt.Sensors -= Sensors;
		Capt.KineticWeapons -= KineticWeapons;
		Capt.BeamWeapons -= BeamWeapons;
		Capt.GuidedWeapons -= GuidedWeapons;
		Capt.PropulsionEngineer -= PropulsionEngineer;
		Capt.CargoOrganizer -= CargoOrganizer;
		Capt.StructuralEngineer -= StructuralEngineer;
		Capt.Trader -= Trader;
		Capt.skillpointsPerLevel -= SkillBonus;
	}

	public virtual void Main()
	{
	}
}
