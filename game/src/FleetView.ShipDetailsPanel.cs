/*
 * Draws the fleet view's ship details panel inside MoreInfoBox with Unity's immediate-mode
 * GUILayout. A header row shows the selected ship's name, or a text field while renaming. Rows of
 * toggles act as exclusive tabs: a toggle being switched on calls CloseAllButtons and then sets
 * its own flag. Those flags decide which sections follow: captain and AI bonuses, ship stats, crew
 * with bridge and AI details, armor per location, or buttons for armor pieces and modules. A
 * clicked module button stores its transform in SelectedHPModule, and while that is set,
 * SelectedScript and DisplayModuleInfo draw its details at the end.
 */
using UnityEngine;
using UnityScript.Lang;

public partial class FleetView
{
	/// <summary>
	/// The tab flags are updated before any section is drawn, so a tab change takes effect in the
	/// same pass.
	/// </summary>
	public virtual  void 	MoreInfoFunc2 ()
	{
		GUILayout.BeginArea (MoreInfoBox);
		GUILayout.BeginVertical ();

		GUILayout.BeginHorizontal ();
		if (renamingship == false) {
			GUILayout.Label (SelectedShipStats.Name, "Label4");
			GUILayout.FlexibleSpace ();
			if (GUILayout.Button (Renameship_)){
				renamingship = true;
			}
		} else {
			// Carriage returns and line feeds are stripped before the name is given to the text
			// field, so the name stays on one line; the field also caps it at 16 characters.
			SelectedShipStats.Name = SelectedShipStats.Name.Replace ("\r", string.Empty).Replace ("\n", string.Empty);
			SelectedShipStats.Name = GUILayout.TextField  (SelectedShipStats.Name, 16, "TextField2");
			GUILayout.FlexibleSpace ();
			// The text field writes the edited name back on every pass, so Confirm only leaves
			// edit mode and has nothing to commit.
			if (GUILayout.Button (Confirm_))
				renamingship = false;
		}
		GUILayout.EndHorizontal ();
		
		GUILayout.BeginHorizontal ();
		// Toggle returns the new state, so this is true only when an off tab is clicked on.
		// Clicking a tab that is already on returns false and leaves its flag set, so a tab cannot
		// be closed by clicking it again.
		if (GUILayout.Toggle (ShowShipstats, Shipstats_) && !ShowShipstats) {
			CloseAllButtons ();
			ShowShipstats = true;
		}
		if (GUILayout.Toggle (ShowShipBonus, Shipbonuses_) && !ShowShipBonus) {
			CloseAllButtons ();
			ShowShipBonus = true;
		}
		if(GUILayout.Toggle (ShowCrew, CrewAI_) && !(ShowCrew)){
			CloseAllButtons ();
			ShowCrew = true;				
		}
		GUILayout.EndHorizontal ();
		
		GUILayout.BeginHorizontal ();
		// The label shows how many children ArmorSlots has. Opening this tab clears
		// SelectedHPModule, so a module picked under another tab is not shown here.
		if (GUILayout.Toggle (ShowArmor, ArmorLayers_ + ": " + SelectedShipStats.ArmorSlots.childCount) && !ShowArmor) {
			CloseAllButtons ();
			ShowArmor = true;
			SelectedHPModule = null;
		}
		if(GUILayout.Toggle (ShowArmorTotal, TotalArmor_) && !ShowArmorTotal){
			CloseAllButtons ();
			ShowArmorTotal = true;				
		}		

		GUILayout.EndHorizontal ();
		
		GUILayout.BeginHorizontal ();
		if (GUILayout.Toggle (ShowExternal, Externalmodules_+ ": " + SelectedShipStats.ExteriorModulePL.childCount) && !ShowExternal) {
			CloseAllButtons ();
			ShowExternal = true;
			SelectedHPModule = null;
		}
		if (GUILayout.Toggle (ShowInternal, Internalmodules_+ ": " + SelectedShipStats.InteriorModulePL.childCount) && !ShowInternal) {
			CloseAllButtons ();
			ShowInternal = true;
			SelectedHPModule = null;
		}
		GUILayout.EndHorizontal ();
		GUILayout.Space (5);
		


		// Bonuses are listed only when a ship object is selected and it has a child named "Ship
		// Captain".
		if (SelectedShip && ShowShipBonus && SelectedShip.transform.Find ("Ship Captain")) {
			GUILayout.Label (CrewAIandLeadershipbonus_ + " : " + (SelectedShip.GetComponent (typeof(ShipCrew)) as ShipCrew).TotalBonus.ToString ("#.00"), "ShipDetailLabel");
			GUILayout.Space (3);
			// The AI is found once here and reused by both labels in every row.
			ShipAI shipAI = SelectedShip.transform.Find ("Ship AI") ? SelectedShip.transform.Find ("Ship AI").GetComponentInChildren (typeof(ShipAI)) as ShipAI : null;
			// Every skill name gets a row except index 7.
			for (int i = 0; i < SkillNames.Length; i++)
				if (i != 7) {
				GUILayout.BeginHorizontal ();
				// Each value is the captain skill doubled as a percent, scaled up by the AI skill
				// percent. For example, captain 50 and AI 20 gives 50 * 2 / 100 = 1.0, then 1.0 *
				// 1.2 = 1.2. The AI is looked up under the selected ship; without one its skill counts as 0.
				GUILayout.Label (SkillNames [i] + ": " + 
          ((SelectedShip.transform.Find ("Ship Captain").GetComponent (typeof(Captain)) as Captain).GetSkill (i) * 2f / 100 * 
           (1f + (shipAI ? shipAI.GetSkillArray (i) : 0) * 1f / 100)), "ShipDetailLabel");
				// The second label shows the two factors before they are combined. For captain 50
				// and AI 20 it prints "( 100 / 0.2 )", where the first factor has not yet been
				// divided by 100.
				GUILayout.Label ("( " + ((SelectedShip.transform.Find ("Ship Captain").GetComponent (typeof(Captain)) as Captain).GetSkill (i) * 2f) + 
                         " / " + ((shipAI ? shipAI.GetSkillArray (i) : 0) * 1f / 100) + " )", "ShipDetailLabel");
				GUILayout.EndHorizontal ();
			}
		}		

		if (ShowShipstats) {
			GUILayout.Label (Mass_ + " : " + SelectedShipStats.ShipMass, "ShipDetailLabel");
			GUILayout.Label (Radarrange_ + " : "  + SelectedShipStats.RadarRange, "ShipDetailLabel");
			GUILayout.Label (Thrust_ + ":" + SelectedShipStats.GetSpeed (), "ShipDetailLabel");
			GUILayout.Label (SpeedMod_ + " : " + SelectedShipStats.SpeedModifer, "ShipDetailLabel");		
			GUILayout.Label (RotationMod_ + " : " + SelectedShipStats.RotationModifer, "ShipDetailLabel");	
			GUILayout.Label (HackingResistance_ + SelectedShipStats.HackingResistance, "ShipDetailLabel");
			// Structure adds the module values to the base values. For example, HitPoints 80,
			// ModStructure 20, MaxHitpoints 100 and ModMaxStructure 50 print "100/150".
			GUILayout.Label (Structure_ + ": " + (SelectedShipStats.HitPoints + SelectedShipStats.ModStructure) + "/" + (SelectedShipStats.MaxHitpoints + SelectedShipStats.ModMaxStructure), "ShipDetailLabel");
				GUILayout.Space (3);
			// Maximum energy is printed before current energy.
			GUILayout.Label (EnergyCapacity_ + " : " + SelectedShipStats.MaxEnergy + " / " + SelectedShipStats.CurrentEnergy, "ShipDetailLabel");
			GUILayout.Label (EnergyProvided_ + " : " +  SelectedShipStats.TotalEnergyProvidedPerInterval, "ShipDetailLabel");
			// Total demand and active cost are both printed multiplied by -1.
			GUILayout.Label (EnergyDemand_ + " : " +  SelectedShipStats.TotalEnergyDemand * -1 + " (" + SelectedShipStats.ActiveEnergyCost * -1 + ")", "ShipDetailLabel");

			GUILayout.Space (5);	
			// The description is drawn only when the selected ship carries a FactoryInfo.
			if (SelectedShip && (FactoryInfo)SelectedShip.GetComponent(typeof(FactoryInfo)))
				GUILayout.Label ((SelectedShip.GetComponent(typeof(FactoryInfo)) as FactoryInfo).Description, "ShipDescription", GUILayout.Width(DescriptionSize));
		}
		
		if(ShowCrew){	
			// Crew figures come from SelectedShipSpace, not SelectedShip, and are shown only if it
			// has a ShipCrew.
			if(SelectedShipSpace.GetComponent(typeof(ShipCrew))){
				GUILayout.Label (Maxcrew_ + ": " + (SelectedShipSpace.GetComponent(typeof(ShipCrew)) as ShipCrew).MaxCrew, "ShipDetailLabel");
				GUILayout.Label (Skeletoncrew_ + ": " + (SelectedShipSpace.GetComponent(typeof(ShipCrew)) as ShipCrew).SkeletonCrew, "ShipDetailLabel");
				GUILayout.Label (Totalcrew_ + ": " + (SelectedShipSpace.GetComponent(typeof(ShipCrew)) as ShipCrew).CurrentCrew, "ShipDetailLabel");
				GUILayout.Label (CrewXP_ + ": " + (SelectedShipSpace.GetComponent(typeof(ShipCrew)) as ShipCrew).AverageCrewXP , "ShipDetailLabel");
				// Uninjured crew is current minus injured; for example, 30 crew with 5 injured
				// shows 25.
				GUILayout.Label (Uninjuredcrew_ + ": " + ((SelectedShipSpace.GetComponent(typeof(ShipCrew)) as ShipCrew).CurrentCrew - (SelectedShipSpace.GetComponent(typeof(ShipCrew)) as ShipCrew).InjuredCrew), "ShipDetailLabel");
				GUILayout.Label (Injuredcrew_ + ": " + (SelectedShipSpace.GetComponent(typeof(ShipCrew)) as ShipCrew).InjuredCrew, "ShipDetailLabel");
				GUILayout.Label (Killedcrew_ + ": " + (SelectedShipSpace.GetComponent(typeof(ShipCrew)) as ShipCrew).KilledCrew, "ShipDetailLabel");
			}
			
			GUILayout.Space (5);	
			GUILayout.BeginHorizontal ();
			// The && short-circuits, so the bridge button is drawn only when a "Bridge" child
			// holds a BridgeModule. A click flips the bridge view and closes the AI view, so these
			// clicks leave at most one of the two open.
			if (SelectedShipSpace.transform.Find ("Bridge") && 
			    (SelectedShipSpace.transform.Find ("Bridge").GetComponentInChildren (typeof(BridgeModule)) as BridgeModule) && 
			    GUILayout.Button ((SelectedShipSpace.transform.Find ("Bridge").GetComponentInChildren (typeof(FactoryInfo)) as FactoryInfo).image, "ModuleImage")) {
				ShowBridgeInfo = !ShowBridgeInfo;
				ShowAIInfo = false;
			}
			if (SelectedShipSpace.transform.Find ("Ship AI") && 
			    (SelectedShipSpace.transform.Find ("Ship AI").GetComponentInChildren (typeof(ShipAI)) as ShipAI) && 
			    GUILayout.Button ((SelectedShipSpace.transform.Find ("Ship AI").GetComponentInChildren (typeof(FactoryInfo)) as FactoryInfo).image, "ModuleImage")) {
				ShowAIInfo = !ShowAIInfo;
				ShowBridgeInfo = false;
			}
			GUILayout.EndHorizontal (); 
		
			// ShowBridgeInfo is set only by the button above, and that button is drawn only while
			// the bridge lookup succeeds.
			if (ShowBridgeInfo) {
				var bridge = SelectedShipSpace.transform.Find ("Bridge").GetComponentInChildren (typeof(BridgeModule)) as BridgeModule;
				GUILayout.Label ((SelectedShipSpace.transform.Find ("Bridge").GetComponentInChildren (typeof(ModuleBase)) as ModuleBase).ModuleName, "ModuleDesc");
				GUILayout.Label (Performance_ + ": " + bridge.OperationMod, "ShipDetailLabel");
				GUILayout.Label (Maxcrewbonus_ + ": " + bridge.MaxCrewMod, "ShipDetailLabel");
				GUILayout.Label (Skeletoncrewbonus_ + ": " + bridge.SkeletonCrewMod, "ShipDetailLabel");
				GUILayout.Label (Damageresistance_	+ ": " + bridge.DamageResistance, "ShipDetailLabel");
				GUILayout.Space(5);
				GUILayout.Label ((SelectedShipSpace.transform.Find ("Bridge").GetComponentInChildren (typeof(ModuleBase)) as ModuleBase).ModuleDescription, "ShipDescription", GUILayout.Width(DescriptionSize));
			}
			
			if (ShowAIInfo) {
				var AI = SelectedShipSpace.transform.Find ("Ship AI").GetComponentInChildren (typeof(ShipAI)) as ShipAI;
				GUILayout.Label (AI.Name, "ModuleDesc");
				// The loop starts at 1 and stops before the last index, so the first and last
				// skill entries are not listed.
				for (var i = 1; i < ShipAI.SkillArray.Length - 1; i++) {
					GUILayout.BeginHorizontal ();
					GUILayout.Label (ShipAI.SkillArray [i], "SkillName");
					GUILayout.Label ("" + AI.SkillValues [i], "SkillValues");
					GUILayout.EndHorizontal ();
				}
				GUILayout.Space (3);
				GUILayout.Label (AI.AIType, "ShipDescription", GUILayout.Width(DescriptionSize));
			}
		}
		
		if (ShowArmorTotal) {
			// Each row shows a location name, the total and maximum armor at that index, and the
			// location's modifier.
			for (var i = 0; i <SelectedShipStats.ArmorLocation.length; i++) {
				GUILayout.BeginHorizontal ();			
				GUILayout.Label ((string)ArmorLocation [i], "ShipDetailLabel2");					
				GUILayout.Label (SelectedShipStats.TotalArmor [i] + "/" + SelectedShipStats.MaxArmor [i], "ShipDetailLabel2");
				GUILayout.Label (" :" + SelectedShipStats.ArmorModLoc [i], "ShipDetailLabel2");
				GUILayout.EndHorizontal ();
			}
		}
		ModuleBase thisModuleBase = null;
		// Ship types above 1 get clickable armor and module buttons; the rest get a plain list of
		// exterior child names.
		if ((int)SelectedShipStats.ShipType > 1) {
			if (ShowArmor == true) {
				// Clicking the piece that is already selected clears the selection. The break
				// stops the rest of that slot's pieces from being drawn in this pass, but the
				// outer loop goes on to the next slot.
				foreach (Transform armorSlot in SelectedShipStats.ArmorSlots) {
					if (armorSlot.childCount > 0) {
						foreach (Transform armorPiece in armorSlot) {
							if ((armorPiece.GetComponent(typeof(Armor)) as Armor) && 
							    GUILayout.Button((armorPiece.GetComponent(typeof(FactoryInfo)) as FactoryInfo).image, "ModuleImage")) {
								if (SelectedHPModule == (armorPiece.GetComponent(typeof(Armor)) as Armor).transform)
									SelectedHPModule = null;
								else
									SelectedHPModule = (armorPiece.GetComponent(typeof(Armor)) as Armor).transform;
								break;
							}
						}
					}
				}
			}
			GUILayout.BeginHorizontal ();
			if (ShowExternal) {
				thisModuleBase = null;
				var moduleIndex = 0;
				var foundModule = false;
				foreach (Transform exteriorPoint in SelectedShipStats.ExteriorModulePL) {
					if (exteriorPoint.childCount > 0  && exteriorPoint.childCount > 0) {
						foundModule = false;
						moduleIndex = 0;
						// The loop finds the first child that has a ModuleBase and counts its
						// position, so GetChild(moduleIndex) returns that same child. For example,
						// children [marker, module] give index 1.
						foreach (Transform exteriorChild in exteriorPoint) {
							if ((exteriorChild.GetComponent(typeof(ModuleBase)) as ModuleBase)) {
								foundModule = true;
								thisModuleBase = exteriorChild.GetComponent(typeof(ModuleBase)) as ModuleBase;
								break;
							}
							moduleIndex++;
						}
						if (foundModule && GUILayout.Button((thisModuleBase.GetComponent(typeof(FactoryInfo)) as FactoryInfo).image, "ModuleImage")) {
							// A second click on the selected module deselects it; a click on any
							// other module selects that one instead.
							if (SelectedHPModule == exteriorPoint.GetChild (moduleIndex))
								SelectedHPModule = null;
							else
								SelectedHPModule = exteriorPoint.GetChild (moduleIndex);
						}
					}
				}
			}
			if (ShowInternal) {
				// Works like the exterior loop, using its own found flag and index for each
				// interior point.
				foreach (Transform interiorPoint in SelectedShipStats.InteriorModulePL) {
					if (interiorPoint.childCount > 0) {
						var foundInteriorModule = false;
						var interiorIndex = 0;
						foreach (Transform interiorChild in interiorPoint) {
							if ((interiorChild.GetComponent(typeof(ModuleBase)) as ModuleBase)) {
								foundInteriorModule = true;
								thisModuleBase = interiorChild.GetComponent(typeof(ModuleBase)) as ModuleBase;
								break;
							}
							interiorIndex++;
						}
						if (foundInteriorModule && GUILayout.Button((thisModuleBase.GetComponent(typeof(FactoryInfo)) as FactoryInfo).image, "ModuleImage")) {
							if (SelectedHPModule == interiorPoint.GetChild (interiorIndex))
								SelectedHPModule = null;
							else
								SelectedHPModule = interiorPoint.GetChild (interiorIndex);
							// After an interior click the module info is drawn right after the
							// button, and it is drawn again by the check after the horizontal
							// group.
							if (SelectedHPModule) {
								SelectedScript ();
								DisplayModuleInfo ();
							}
						}
					}
				}
			}
		} else {
			GUILayout.BeginHorizontal ();
			// This shows the name of the first child of each exterior point.
			for (int i = 0; i < SelectedShipStats.ExteriorModulePL.childCount; i++)
				GUILayout.Label (Weapon_ + " : " + SelectedShipStats.ExteriorModulePL.GetChild (i).GetChild (0).transform.name, "ShipDetailLabel");
		}
		// This closes the horizontal group opened in whichever branch of the ship-type test ran.
		GUILayout.EndHorizontal ();
		
		// SelectedHPModule persists across passes until it is cleared by a tab that resets it or
		// by a second click, so the details stay visible under any tab.
		if (SelectedHPModule) {
			SelectedScript ();
			DisplayModuleInfo ();
		}
		GUILayout.EndVertical ();
		GUILayout.EndArea ();			
	}
}
