/*
 * Keeps a ship's perk objects in step with the perk prefabs under Resources/Perks and turns the
 * active ones into flags and bonus totals. On the player's ship, Awake adds any missing prefabs as
 * children of the "Perks" child, and Start refreshes their text from the prefabs and checks again.
 * Start then, on every ship, broadcasts the ship's ShipStats to the perks and, one second later,
 * calls CheckForSpecialPerks. That method rebuilds this handler's flags and, for the player's ship
 * only, the static PerkBonusString totals that every handler shares. SetPerksFromPerkHandler works
 * the other way, pushing the flags into the perks before recomputing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PerkHandler : MonoBehaviour {
	/// <summary>
	/// The "Perks" child whose children are the perk objects; Start finds it, and
	/// CheckForSpecialPerks and SetPerksFromPerkHandler look it up again if it is still unset.
	/// </summary>
	public Transform perklist;
	public float EngineBonus=1;
	public float EnergyBonus=1;
	public float CapacatorBonus=1;
	public float RadarBonus=1;
	public float ArmorBonus=1;
	public float StructureBonus=1;
	public float CargoBonus=1;
	/// <summary>
	/// Each flag is cleared and then set again from active perks by CheckForSpecialPerks, and read
	/// back by SetPerksFromPerkHandler to set the matching perk's PerkActive.
	/// </summary>
	public bool NuclearCodesBool;
	public bool LaserOverloadBool;
	public bool SpeedDemonBool;
	public bool PlasmaBurnerBool;
	public bool DataAnalystBool;
	public bool TargetPracticeBool;
	public bool LooterBool;
	public bool BountyHunterBool;
	public bool AIExpertBool;
	public bool RaiderBool;
	public bool TraderBool;
	public bool MinerBool;
	public bool ExplorerBool;
	public bool MaterialExpertBool;
	public bool ComprehensionBool;
	public bool SwiftLernerBool;
	public bool CannonCrazy;
	public bool LaserIlluminator;
	public bool MissileSavant;
	public bool PlasmaMaster;
	public bool DroneExpert;
	public bool MissileBarrage;
	public bool CannonFrenzy;
	public bool MonsterHunterBool;
	/// <summary>
	/// One 30-slot array shared by every PerkHandler instance; each perk's own PerkBonusString is
	/// added into it slot by slot, so both use the same slot meanings.
	/// </summary>
	[System.NonSerialized]
	public static float[] PerkBonusString = new float[30];
	// The PerkBonusString slots that BasePerkScript.GatherData fills from RadarBonus and SignatureBonus.
	public enum PerkBonusStringEnum { RadarRange = 13, StealthDetection = 21 }
	
	public void  Awake (){
		// GetComponentInParent also searches this object, and the test is on the SpaceShip's tag,
		// while CheckForSpecialPerks instead tests this object's direct parent.
		if (gameObject.GetComponentInParent<SpaceShip>() && gameObject.GetComponentInParent<SpaceShip>().transform.tag == "Player")
			CheckIfThereAreMissingPerks();
	}
	 
	public IEnumerator  Start (){
		perklist = transform.Find("Perks");
		if (gameObject.GetComponentInParent<SpaceShip>() && gameObject.GetComponentInParent<SpaceShip>().transform.tag == "Player"){
			// UpdatePerkData ends with a single yield null, so Start resumes one frame after the
			// perk text has been copied.
			yield return StartCoroutine(UpdatePerkData());

			// Runs after the refresh as well: perks Awake already added are matched by name and
			// only get their name and description copied again, so no duplicates are created.
			CheckIfThereAreMissingPerks();
		}
		// Runs for every ship, not only the player's, so each perk gets the ShipStats of the ship
		// it sits on.
		SetShipStatsForPerks();
		yield return new WaitForSeconds(1f);
		// Until this runs, a second after Start, the flags keep their serialized values and the
		// shared totals hold whatever the last call left.
		CheckForSpecialPerks();
	}
	 
	public void  CheckIfThereAreMissingPerks (){
		if(transform.Find("Perks")){
			Transform normalPerks = transform.Find("Perks");
			object[]  perks = Resources.LoadAll("Perks");
			bool notPerkFound = false;
			for (int j = 0; j < perks.Length; j++) {
				// notPerkFound is true when a child with the prefab's name was found, and reset
				// for each prefab.
				notPerkFound = false;
                foreach (Transform perk in normalPerks)
                {
                    // TrimEnd on both names means trailing spaces are ignored, so a child named
                    // "Miner " matches a prefab named "Miner"; with duplicate children only the
                    // first match is updated.
                    if (perk.name.TrimEnd() == ((GameObject)perks[j]).name.TrimEnd()) {
						notPerkFound = true;
						((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkName = ((BasePerkScript)((GameObject)perks[j]).transform.GetComponent(typeof(BasePerkScript))).PerkName;
						((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).Description = ((BasePerkScript)((GameObject)perks[j]).transform.GetComponent(typeof(BasePerkScript))).Description;
						break;
					}
				}
				if (!notPerkFound) {
					// Instantiate names the copy with a "(Clone)" suffix, so the name is reset to
					// the prefab's for later name matches; after reparenting, the local position
					// is zeroed to sit on the "Perks" object.
					var thingy = (GameObject)Instantiate((GameObject)perks[j],transform.position,Quaternion.identity);
					thingy.name = ((GameObject)perks[j]).name;
					thingy.transform.parent = normalPerks.transform;
					thingy.transform.localPosition = Vector3.zero;
				}
			}
		}
	}
	 
	/// <summary>
	/// Unlike CheckIfThereAreMissingPerks, this walks the existing children, needs an exact name
	/// match with no trimming, and also copies PerkLevelAvailability; children with no matching
	/// prefab are left unchanged.
	/// </summary>
	public IEnumerator  UpdatePerkData (){
		Transform perkTrans = transform.Find("Perks");
		object[]  perks = Resources.LoadAll("Perks");
		BasePerkScript perkBPS = null;
		BasePerkScript ExperkBPS = null;
		
		if(!perkTrans)
			yield break;
        foreach (Transform perk in perkTrans)
        {
            for (int j = 0; j < perks.Length; j++)
            {
                if (((GameObject)perks[j]).name == perk.name)
                {
                    perkBPS = (BasePerkScript)perk.GetComponent(typeof(BasePerkScript));
                    ExperkBPS = (BasePerkScript)((GameObject)perks[j]).GetComponent(typeof(BasePerkScript));
                    perkBPS.Description = ExperkBPS.Description;
                    perkBPS.PerkName = ExperkBPS.PerkName;
                    perkBPS.PerkLevelAvailability = ExperkBPS.PerkLevelAvailability;
                    break;
                }
            }
        }
		yield return null;
	}
	 
	public void  SetShipStatsForPerks (){
		// BroadcastMessage calls SetShipStats on every script of the perk list and all of its
		// descendants, passing the ship's ShipStats; the warning branch reads
		// transform.parent.name.
		if (gameObject.GetComponentInParent<ShipStats>() && perklist)
            perklist.BroadcastMessage("SetShipStats",gameObject.GetComponentInParent<ShipStats>());
		else
            Debug.LogWarning("PerkList " + transform.parent.name + " SetShipStats error");
	}
	 
	public void  CheckForSpecialPerks (){

		NuclearCodesBool = false;
		LaserOverloadBool = false;
		SpeedDemonBool = false;
		PlasmaBurnerBool = false;
		DataAnalystBool = false;
		TargetPracticeBool = false;
		LooterBool = false;
		BountyHunterBool = false;
		AIExpertBool = false;
		RaiderBool = false;
		TraderBool = false;
		MinerBool = false;
		ExplorerBool = false;
		MaterialExpertBool = false;
		ComprehensionBool = false;
		SwiftLernerBool = false;
		CannonCrazy = false;
		LaserIlluminator = false;
		MissileSavant = false;
		PlasmaMaster = false;
		DroneExpert = false;
		MissileBarrage = false;
		CannonFrenzy = false;
		MonsterHunterBool = false;
		
		// The shared totals are the player's ship's perks: only its handler writes them, other ships'
		// handlers set their own flags only. They are zeroed first so the sum below holds only perks
		// active right now. Without this, totals would keep growing with each call.
		bool playersShip = transform.parent && transform.parent.tag == "Player";
		if (playersShip)
		for(var i = 0; i < PerkBonusString.Length; i++)
			PerkBonusString[i] = 0;
		
		if(!perklist)
			perklist = transform.Find("Perks");
		
		BasePerkScript bps=null;
        foreach (Transform perk in perklist)
        {
            bps = (BasePerkScript)perk.GetComponent(typeof(BasePerkScript));
			if (bps && bps.PerkActive && playersShip) {
				// Adds slot by slot up to the shared array's length of 30. A perk array with 20
				// slots throws at slots 20 to 29; each exception is printed and that slot skipped,
				// so the perk adds only the slots it has.
				for (var j = 0; j < PerkBonusString.Length; j++) {
					try{
						PerkBonusString[j] = PerkBonusString[j] + bps.PerkBonusString[j];
					}catch(System.Exception e){
						print (e);
					}
				}
			}
		}
        // A second pass over the same children, run after the sums so the direct assignments below
        // replace summed values in their slots.
        foreach (Transform perk in perklist)
        {
            // Drone Expert, Armorer and Packing Expert act on other components of the ship: the
            // drone level is passed to the DroneHandler, armor max is recalculated in a coroutine,
            // and cargo space is checked again.
            if(perk.name.TrimEnd() == "Drone Expert" && ((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive) {
				DroneExpert = true;
				((DroneHandler)transform.GetComponentInParent(typeof(DroneHandler))).SetDroneExpertLevel(((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkLevel);
			}
			if(perk.name.TrimEnd() == "Armorer" && ((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive) {
				StartCoroutine(((ShipStats)transform.GetComponentInParent(typeof(ShipStats))).RecalucateArmorMax(0.1f));
			}
			if(perk.name.TrimEnd() == "Packing Expert" && ((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive)
			    transform.GetComponentInParent<ShipCargo>().CheckAllowedCargoSpace();
			if(perk.name.TrimEnd() == "Miner" && ((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive)
				MinerBool = true;
			if(perk.name.TrimEnd() == "Comprehension" && ((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive)
				ComprehensionBool = true;
			if(perk.name.TrimEnd() == "Swift learner" && ((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive)
				SwiftLernerBool = true;
			if(perk.name.TrimEnd() == "Cannon Crazy" && ((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive)
				CannonCrazy = true;
			if(perk.name.TrimEnd() == "Laser Illuminator" && ((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive)
				LaserIlluminator = true;
			if(perk.name.TrimEnd() == "Missile Savant" && ((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive)
				MissileSavant = true;
			if(perk.name.TrimEnd() == "Plasma Master" && ((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive)
				PlasmaMaster = true;
			// CannonFrenzy and MissileBarrage are found by component name string, the rest from
			// NuclearCodes on by type; names with "TrimEnd" are matched by object name instead.
			if(perk.GetComponent("CannonFrenzy") && ((CannonFrenzy)perk.GetComponent("CannonFrenzy")).PerkActive)
				CannonFrenzy = true;
			if(perk.GetComponent("MissileBarrage") && ((MissileBarrage)perk.GetComponent("MissileBarrage")).PerkActive)
				MissileBarrage = true;
			
			if(perk.GetComponent(typeof(NuclearCodes)) && ((NuclearCodes)perk.GetComponent(typeof(NuclearCodes))).PerkActive)
				NuclearCodesBool = true;
			if(perk.GetComponent(typeof(SpeedDemon)) && ((SpeedDemon)perk.GetComponent(typeof(SpeedDemon))).PerkActive)
				SpeedDemonBool = true;
			if(perk.GetComponent(typeof(PlasmaBurner)) && ((PlasmaBurner)perk.GetComponent(typeof(PlasmaBurner))).PerkActive)
				PlasmaBurnerBool = true;
			if(perk.GetComponent(typeof(LaserOverload)) && ((LaserOverload)perk.GetComponent(typeof(LaserOverload))).PerkActive)
				LaserOverloadBool = true;
			if(perk.GetComponent(typeof(DataAnalyst)) && ((DataAnalyst)perk.GetComponent(typeof(DataAnalyst))).PerkActive)
				DataAnalystBool = true;
			if(perk.GetComponent(typeof(Looter)) && ((Looter)perk.GetComponent(typeof(Looter))).PerkActive)
				LooterBool = true;
			if(perk.GetComponent(typeof(BountyHunter)) && ((BountyHunter)perk.GetComponent(typeof(BountyHunter))).PerkActive) {
				BountyHunterBool = true;
				// Assignment, not addition: with DamageBonus 0.05 and PerkLevel 3, slot 1 becomes
				// 0.15 whatever the first pass summed there. Slots 3, 2 and 0 below follow the
				// same rule.
				if (playersShip) PerkBonusString[1] = ((BountyHunter)perk.GetComponent(typeof(BountyHunter))).DamageBonus * ((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkLevel;
			}
			if(perk.GetComponent(typeof(AIExpert)) && ((AIExpert)perk.GetComponent(typeof(AIExpert))).PerkActive) {
				AIExpertBool = true;
				if (playersShip) PerkBonusString[3] = ((AIExpert)perk.GetComponent(typeof(AIExpert))).DamageBonus * ((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkLevel;
			}
			if(perk.GetComponent(typeof(Raider)) && ((Raider)perk.GetComponent(typeof(Raider))).PerkActive) {
				RaiderBool = true;
				if (playersShip) PerkBonusString[2] = ((Raider)perk.GetComponent(typeof(Raider))).DamageBonus * ((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkLevel;
			}
			if(perk.GetComponent(typeof(Trader)) && ((Trader)perk.GetComponent(typeof(Trader))).PerkActive)
				TraderBool = true;
			if(perk.GetComponent(typeof(Explorer)) && ((Explorer)perk.GetComponent(typeof(Explorer))).PerkActive)
				ExplorerBool = true;
			if(perk.GetComponent(typeof(MaterialExpert)) && ((MaterialExpert)perk.GetComponent(typeof(MaterialExpert))).PerkActive){
				MaterialExpertBool = true;
				// MaterialResistance is read as a static member of MaterialExpert, not from this
				// perk's instance, so only PerkLevel differs per ship.
				if (playersShip) PerkBonusString[0] = MaterialExpert.MaterialResistance * ((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkLevel;
			}
		}
	}
	 
	/// <summary>
	/// Copies the handler's flags into each perk's PerkActive (a special perk's own script and its
	/// BasePerkScript, which the perk list reads), then recomputes the flags and bonuses.
	/// </summary>
	public void  SetPerksFromPerkHandler (){
        print("Setting Perks for " + transform.parent.name);
		if(!perklist)
			perklist = transform.Find("Perks");
		Transform perk;
        foreach (Transform perkTrans in perklist)
        {
            perk = perkTrans;
            // Perks matched by trimmed name have only a BasePerkScript to set; those matched by
            // component type below also have their own script's PerkActive set.
            if(perk.name.TrimEnd() == "Miner") {
				((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive = MinerBool;
			}
			if(perk.name.TrimEnd() == "Comprehension") {
				((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive = ComprehensionBool;
			}
			if(perk.name.TrimEnd() == "Swift learner") {
				((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive = SwiftLernerBool;
			}
			if(perk.name.TrimEnd() == "Cannon Crazy") {
				((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive = CannonCrazy;
			}
			if(perk.name.TrimEnd() == "Laser Illuminator") {
				((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive = LaserIlluminator;
			}
			if(perk.name.TrimEnd() == "Missile Savant") {
				((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive = MissileSavant;
			}
			if(perk.name.TrimEnd() == "Plasma Master") {
 				((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive = PlasmaMaster;
			}
			
			// Each type check is independent, so a perk object carrying several of these scripts
			// gets every matching flag written in turn, the last one winning for BasePerkScript.
			if(perk.GetComponent(typeof(NuclearCodes))) {
				((NuclearCodes)perk.GetComponent(typeof(NuclearCodes))).PerkActive = NuclearCodesBool;
				((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive = NuclearCodesBool;
			}
			if(perk.GetComponent(typeof(SpeedDemon))) {
				((SpeedDemon)perk.GetComponent(typeof(SpeedDemon))).PerkActive = SpeedDemonBool;
				((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive = SpeedDemonBool;
			}
			if(perk.GetComponent(typeof(PlasmaBurner))) {
				((PlasmaBurner)perk.GetComponent(typeof(PlasmaBurner))).PerkActive = PlasmaBurnerBool;
				((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive = PlasmaBurnerBool;
			}
			if(perk.GetComponent(typeof(LaserOverload))) {
				((LaserOverload)perk.GetComponent(typeof(LaserOverload))).PerkActive = LaserOverloadBool;
				((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive = LaserOverloadBool;
			}
			if(perk.GetComponent(typeof(DataAnalyst))) {
				((DataAnalyst)perk.GetComponent(typeof(DataAnalyst))).PerkActive = DataAnalystBool;
				((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive = DataAnalystBool;
			}
			if(perk.GetComponent(typeof(Looter))) {
				((Looter)perk.GetComponent(typeof(Looter))).PerkActive = LooterBool;
				((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive = LooterBool;
			}
			if(perk.GetComponent(typeof(BountyHunter))) {
				((BountyHunter)perk.GetComponent(typeof(BountyHunter))).PerkActive = BountyHunterBool;
				((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive = BountyHunterBool;
			}
			if(perk.GetComponent(typeof(AIExpert))) {
				((AIExpert)perk.GetComponent(typeof(AIExpert))).PerkActive = AIExpertBool;
				((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive = AIExpertBool;
			}
			if(perk.GetComponent(typeof(Raider))) {
				((Raider)perk.GetComponent(typeof(Raider))).PerkActive = RaiderBool;
				((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive = RaiderBool;
			}
			if(perk.GetComponent(typeof(Trader))) {
				((Trader)perk.GetComponent(typeof(Trader))).PerkActive = TraderBool;
				((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive = TraderBool;
			}
			if(perk.GetComponent(typeof(Explorer))) {
				((Explorer)perk.GetComponent(typeof(Explorer))).PerkActive = ExplorerBool;
				((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive = ExplorerBool;
			}
			if(perk.GetComponent(typeof(MaterialExpert))) {
				((MaterialExpert)perk.GetComponent(typeof(MaterialExpert))).PerkActive = MaterialExpertBool;
				((BasePerkScript)perk.GetComponent(typeof(BasePerkScript))).PerkActive = MaterialExpertBool;
			}
		}
		if(!perklist)
			print("NO PERKLIST for " + transform.parent.name);
		// Recomputing here rebuilds the shared bonus array (on the player's ship) from the states just written.
		CheckForSpecialPerks();
	}

	public float[] GetPerkBonuses()
	{
		// Returns the shared static array itself. Callers see later resets and changes made
		// through the player's ship's handler.
		return PerkBonusString;
	}

}
