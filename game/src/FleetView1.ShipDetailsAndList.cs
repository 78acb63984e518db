/*
 * Draws the fleet screen with Unity's immediate-mode GUI: a list of the player's ships and a
 * detail panel for the one that is selected. ShipList draws one row per ship in PlayerShips.
 * Clicking a ship's image stores it in SelectedShip, SelectedShipStats and SelectedShipSpace, and
 * MoreInfoFunc is then drawn just below that row. MoreInfoFunc2 reads those same three fields to
 * draw tabbed ship details. Its module and armor buttons set SelectedHPModule, which decides
 * whether SelectedScript and DisplayModuleInfo run at the end of the panel.
 */
using UnityEngine;

public partial class FleetView1 : MonoBehaviour
{
	/// <summary>
	/// Reads SelectedShip, SelectedShipStats and SelectedShipSpace without null checks, so all
	/// three must be set first, as ShipList does when a ship is clicked. Every Begin call here must
	/// be matched by its End call in the same pass.
	/// </summary>
	public virtual void MoreInfoFunc2()
	{
		GUILayout.BeginArea(MoreInfoBox);
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		// The TextField writes into Name on every pass, so an edit takes effect as it is typed.
		// Confirm only leaves edit mode.
		if (!renamingship)
		{
			GUILayout.Label(SelectedShipStats.Name, "Label4");
			GUILayout.FlexibleSpace();
			if (GUILayout.Button("Rename ship")) renamingship = true;
		}
		else
		{
			SelectedShipStats.Name = GUILayout.TextField(SelectedShipStats.Name, "TextField2");
			GUILayout.FlexibleSpace();
			if (GUILayout.Button("Confirm")) renamingship = false;
		}
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		
		// Toggle returns its new state, so "&& !flag" acts only on a click that turns an off tab
		// on. Clicking the open tab does nothing, because the flag is never assigned from the
		// toggle result, so a tab stays open. CloseAllButtons runs before the flag is set, so the
		// new flag is set after anything it resets.
		if (GUILayout.Toggle(ShowShipstats, "Ship stats") && !ShowShipstats )
		{
			CloseAllButtons();
			ShowShipstats = true;
		}
		if (GUILayout.Toggle(ShowShipBonus, "Ship bonuses") && !ShowShipBonus )
		{
			CloseAllButtons();
			ShowShipBonus = true;
		}
		if (GUILayout.Toggle(ShowCrew, "Crew / A.I") && !ShowCrew )
		{
			CloseAllButtons();
			ShowCrew = true;
		}
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		
		// The armor and module tabs also clear SelectedHPModule, so a part picked under another
		// tab stops being shown.
		if (GUILayout.Toggle(ShowArmor, "Armor Layers: "+SelectedShipStats.ArmorSlots.childCount) && !ShowArmor )
		{
			CloseAllButtons();
			ShowArmor = true;
			SelectedHPModule = null;
		}
		if (GUILayout.Toggle(ShowArmorTotal, "Total Armor") && !ShowArmorTotal )
		{
		CloseAllButtons();
		ShowArmorTotal = true;
		}
		GUILayout.EndHorizontal();
		
		
		GUILayout.BeginHorizontal();
		if (GUILayout.Toggle(ShowExternal, "External modules: "+SelectedShipStats.ExteriorModulePL.childCount) && !ShowExternal )
		{
			CloseAllButtons();
			ShowExternal = true;
			SelectedHPModule = null;
		}
		if (GUILayout.Toggle(ShowInternal, "Internal modules: "+SelectedShipStats.InteriorModulePL.childCount)  && !ShowInternal)
		{
			CloseAllButtons();
			ShowInternal = true;
			SelectedHPModule = null;
		}
		GUILayout.EndHorizontal();
		
		GUILayout.Space(5f);
		// The bonus list needs a "Ship Captain" child. Transform.Find returns null when there is
		// none, which tests false.
		if (ShowShipBonus && SelectedShip.transform.Find("Ship Captain"))
		{
			GUILayout.Label("Crew, A.I and Leadership bonus: "+((ShipCrew)SelectedShip.GetComponent(typeof(ShipCrew))).TotalBonus.ToString("#.00"), "ShipDetailLabel");
			// BonusAI is null when the ship has no "Ship AI" child, and the formulas below then
			// use 0 for the AI skill.
			ShipAI BonusAI = SelectedShip.transform.Find("Ship AI") ? (ShipAI)SelectedShip.transform.Find("Ship AI").GetComponentInChildren(typeof(ShipAI)) : null;
			GUILayout.Space(3f);
			for (int i = 0; i < SkillNames.Length; i++)
			{
				// Skips the skill at index 7 when it is named "Other Weapons". The empty block
				// just falls through to the next index.
				if (SkillNames[i] == "Other Weapons" && i == 7 ){}
				else
				{
				print("i "+i+SkillNames[i]);
				GUILayout.BeginHorizontal();
				// Captain skill s and AI skill a give s*2/100*(1+a/100). For example, s=10 and
				// a=50 gives 0.2*1.5 = 0.3. The AI is found under this ship; without one, a is 0.
				GUILayout.Label(SkillNames[i]+": "+(((Captain)SelectedShip.transform.Find("Ship Captain").GetComponent(typeof(Captain))).GetSkill(i) * 2f / 100 * (1f + (BonusAI ? BonusAI.GetSkillArray(i) * 1f : 0f) / 100)), "ShipDetailLabel");
				// Shows the two factors of the bonus. With s=10 and a=50 it reads "( 20 / 0.5 )".
				GUILayout.Label("( "+(((Captain)SelectedShip.transform.Find("Ship Captain").GetComponent(typeof(Captain))).GetSkill(i) * 2f)+" / "+((BonusAI ? BonusAI.GetSkillArray(i) * 1f : 0f) / 100)+" )", "ShipDetailLabel");
				GUILayout.EndHorizontal();
				}
			}
		}

		if (ShowShipstats)
		{
			GUILayout.Label("Mass: "+SelectedShipStats.ShipMass, "ShipDetailLabel");
			GUILayout.Label("Radar range: "+SelectedShipStats.RadarRange, "ShipDetailLabel");
			GUILayout.Label("Thrust: "+SelectedShipStats.GetSpeed(), "ShipDetailLabel");
			GUILayout.Label("Speed Mod: "+SelectedShipStats.SpeedModifer, "ShipDetailLabel");
			GUILayout.Label("Rotation Mod: "+SelectedShipStats.RotationModifer, "ShipDetailLabel");
			GUILayout.Label("Hacking Resistance: "+SelectedShipStats.HackingResistance, "ShipDetailLabel");
			GUILayout.Label("Structure: "+SelectedShipStats.HitPoints+"/"+SelectedShipStats.MaxHitpoints, "ShipDetailLabel");
			GUILayout.Space(3f);
			GUILayout.Label("Energy Capacity: "+SelectedShipStats.MaxEnergy+" / "+SelectedShipStats.CurrentEnergy, "ShipDetailLabel");
			GUILayout.Label("Energy Provided: "+SelectedShipStats.TotalEnergyProvidedPerInterval, "ShipDetailLabel");
			// Demand is multiplied by -1, so a stored -30 shows as 30.
			GUILayout.Label("Energy Demand: "+SelectedShipStats.TotalEnergyDemand*-1, "ShipDetailLabel");
			GUILayout.Space(5f);
			GUILayout.Label(((FactoryInfo)SelectedShip.GetComponent(typeof(FactoryInfo))).Description, "ShipDescription",GUILayout.Width(DescriptionSize));								
		}
		
		if (ShowCrew)
		{
			// Crew figures come from the ShipCrew component on SelectedShipSpace. The block is
			// skipped when that component is missing. Uninjured is CurrentCrew minus InjuredCrew,
			// so 40 and 6 show 34.
			if (SelectedShipSpace.GetComponent(typeof(ShipCrew)))
			{
				GUILayout.Label("Max crew: "+((ShipCrew)SelectedShipSpace.GetComponent(typeof(ShipCrew))).MaxCrew, "ShipDetailLabel");
				GUILayout.Label("Skeleton crew: "+((ShipCrew)SelectedShipSpace.GetComponent(typeof(ShipCrew))).SkeletonCrew, "ShipDetailLabel");
				GUILayout.Label("Total crew: "+((ShipCrew)SelectedShipSpace.GetComponent(typeof(ShipCrew))).CurrentCrew, "ShipDetailLabel");
				GUILayout.Label("Crew XP: "+((ShipCrew)SelectedShipSpace.GetComponent(typeof(ShipCrew))).AverageCrewXP, "ShipDetailLabel");
				GUILayout.Label("Uninjured crew: "+(((ShipCrew)SelectedShipSpace.GetComponent(typeof(ShipCrew))).CurrentCrew - ((ShipCrew)SelectedShipSpace.GetComponent(typeof(ShipCrew))).InjuredCrew), "ShipDetailLabel");
				GUILayout.Label("Injured crew: "+((ShipCrew)SelectedShipSpace.GetComponent(typeof(ShipCrew))).InjuredCrew, "ShipDetailLabel");
				GUILayout.Label("Killed crew: "+((ShipCrew)SelectedShipSpace.GetComponent(typeof(ShipCrew))).KilledCrew, "ShipDetailLabel");
			}

			GUILayout.Space(5f);
			
			GUILayout.BeginHorizontal();
			// The && chain short-circuits, so the button is drawn only when a Bridge child with a
			// BridgeModule exists. Opening one of these info views closes the other, so the Bridge
			// and AI views are never both shown.
			if (SelectedShipSpace.transform.Find("Bridge") && SelectedShipSpace.transform.Find("Bridge").GetComponentInChildren(typeof(BridgeModule)) && GUILayout.Button(((FactoryInfo)SelectedShipSpace.transform.Find("Bridge").GetComponentInChildren(typeof(FactoryInfo))).image ,"ModuleImage"))
			{
				ShowBridgeInfo = !ShowBridgeInfo;
				ShowAIInfo = false;
			}

			if (SelectedShipSpace.transform.Find("Ship AI") && SelectedShipSpace.transform.Find("Ship AI").GetComponentInChildren(typeof(ShipAI)) && GUILayout.Button(((FactoryInfo)SelectedShipSpace.transform.Find("Ship AI").GetComponentInChildren(typeof(FactoryInfo))).image ,"ModuleImage"))
			{
				ShowAIInfo = !ShowAIInfo;
				ShowBridgeInfo = false;
			}
			
			GUILayout.EndHorizontal();
			
			
			
			if (ShowBridgeInfo)
			{
				var BridgeInfo = (BridgeModule)SelectedShipSpace.transform.Find("Bridge").GetComponentInChildren(typeof(BridgeModule));
				
				GUILayout.Label(((ModuleBase)SelectedShipSpace.transform.Find("Bridge").GetComponentInChildren(typeof(ModuleBase))).ModuleName, "ModuleDesc");
				GUILayout.Label("Operations: "+BridgeInfo.OperationMod, "ShipDetailLabel");
				GUILayout.Label("Max crew bonus: "+BridgeInfo.MaxCrewMod, "ShipDetailLabel");
				GUILayout.Label("Skeleton crew bonus: "+BridgeInfo.SkeletonCrewMod, "ShipDetailLabel");
				GUILayout.Label("Damage resistance: "+BridgeInfo.DamageResistance, "ShipDetailLabel");
				GUILayout.Space(5f);
				GUILayout.Label(((ModuleBase)SelectedShipSpace.transform.Find("Bridge").GetComponentInChildren(typeof(ModuleBase))).ModuleDescription, "ShipDescription",GUILayout.Width(DescriptionSize));
			}
			
			
			if (ShowAIInfo)
			{
				var AIInfo = (ShipAI)SelectedShipSpace.transform.Find("Ship AI").GetComponentInChildren(typeof(ShipAI));
				GUILayout.Label(AIInfo.Name, "ModuleDesc");
					

				// Starts at 1 and stops before the last entry, so with six names only indices 1 to
				// 4 are shown. SkillValues must be at least as long as SkillArray.
				for (int i = 1; i < ShipAI.SkillArray.Length-1; i++)
				{
					GUILayout.BeginHorizontal();
					GUILayout.Label(ShipAI.SkillArray[i], "SkillName");
					GUILayout.Label(""+AIInfo.SkillValues[i], "SkillValues");
					GUILayout.EndHorizontal();
				}
				GUILayout.Space(3f);
				GUILayout.Label(AIInfo.AIType, "ShipDescription",GUILayout.Width(DescriptionSize));
			}
		}
		
		if (ShowArmorTotal)
		{
			// TotalArmor, MaxArmor and ArmorModLoc are read at the same index as ArmorLocation, so
			// each must be at least as long.
			for (int i = 0; i < SelectedShipStats.ArmorLocation.length; i++)
			{
				GUILayout.BeginHorizontal();
				GUILayout.Label(SelectedShipStats.ArmorLocation[i]+":"+SelectedShipStats.TotalArmor[i]+"/"+SelectedShipStats.MaxArmor[i], "ShipDetailLabel");
				GUILayout.Label("Ship Mod:"+SelectedShipStats.ArmorModLoc[i], "ShipDetailLabel");
				GUILayout.EndHorizontal();
			}
		}
		
		// Ship types whose int value is above 1 get the armor and module panels. Other types fall
		// to the plain weapon list.
		if ((int)SelectedShipStats.ShipType > 1)
		{		
			
			if (ShowArmor)
			{
				// Each child of ArmorSlots is a slot holding armor pieces, and every piece with an
				// Armor component gets a button. Clicking the selected piece again deselects it.
				foreach (Transform ArmorSlot2 in SelectedShipStats.ArmorSlots)
				{
					if (ArmorSlot2.childCount > 0)
					{
						foreach (Transform ArmorSlot3 in ArmorSlot2)
						{
							if (ArmorSlot3.GetComponent(typeof(Armor)) && GUILayout.Button(((FactoryInfo)ArmorSlot3.GetComponent(typeof(FactoryInfo))).image , "ModuleImage"))
							{
								if (SelectedHPModule == ((Armor)ArmorSlot3.GetComponent(typeof(Armor))).transform)
									SelectedHPModule = null;
								else
									SelectedHPModule = ((Armor)ArmorSlot3.GetComponent(typeof(Armor))).transform;
								// After a click the loop stops, so the rest of that slot's pieces
								// are not drawn in this pass.
								break;
							}
						}
					}
				}
			}
			
			// The external and internal module buttons share this one horizontal row.
			GUILayout.BeginHorizontal();
			if (ShowExternal)
			{
				ModuleBase Module = null;
				int SPNumber = 0;
				bool SPValid;
				
				// Within each slot, the first child that has a ModuleBase is its module. SPNumber
				// counts the children skipped before it, so GetChild(SPNumber) is that module's
				// transform. For example, slot children [mount, weapon] give SPNumber 1.
				foreach (Transform ModuleSlot in SelectedShipStats.ExteriorModulePL)
				{
					if (ModuleSlot.childCount > 0)
					{	
						if (ModuleSlot.childCount > 0)
						{	
							SPValid = false;
							SPNumber = 0;
							
							foreach (Transform ExModule in ModuleSlot)
							{
								if (ExModule.GetComponent(typeof(ModuleBase)))
								{
									SPValid = true;
									Module = (ModuleBase)ExModule.GetComponent(typeof(ModuleBase));
									break;
								}
								SPNumber++;
							}
							
							// SPValid stays false when no child in the slot has a ModuleBase, and
							// then no button is drawn. Clicking the selected module again
							// deselects it.
							if (SPValid && GUILayout.Button(((FactoryInfo)Module.GetComponent(typeof(FactoryInfo))).image , "ModuleImage"))
							{
								if(SelectedHPModule == ModuleSlot.GetChild(SPNumber))
									SelectedHPModule = null;
								else
									SelectedHPModule = ModuleSlot.GetChild(SPNumber);
							}
						}
					}
				}
			}
			
			

			if (ShowInternal)
			{
				foreach (Transform ModuleSlot in SelectedShipStats.InteriorModulePL)
				{
					if (ModuleSlot.childCount > 0)
					{
						ModuleBase Module = null;
						bool SPValid = false;
						int SPNumber = 0;
						
						foreach (Transform InModule in ModuleSlot)
						{
							if (InModule.GetComponent(typeof(ModuleBase)))
							{
								SPValid = true;
								Module = (ModuleBase)InModule.GetComponent(typeof(ModuleBase));
								break;
							}
							SPNumber++;
						}
						
						if (SPValid && GUILayout.Button(((FactoryInfo)Module.GetComponent(typeof(FactoryInfo))).image , "ModuleImage"))
						{
							if(SelectedHPModule == ModuleSlot.GetChild(SPNumber))
								SelectedHPModule = null;
							else
								SelectedHPModule = ModuleSlot.GetChild(SPNumber);
							// An internal module click runs SelectedScript and DisplayModuleInfo
							// straight away. Because SelectedHPModule stays set, the check at the
							// end of the method runs them again in the same pass.
							if (SelectedHPModule)
							{
								SelectedScript();
								DisplayModuleInfo();
							}
						}
					}
				}
			}
		
		}
		else
		{
			// Unlike the branch above, this one does not check childCount, so each exterior slot
			// needs at least one child.
			for (int i = 0; i < SelectedShipStats.ExteriorModulePL.childCount; i++)
			{
				// GetChild(i).GetChild(0) takes the first child inside each slot.
				GUILayout.Label("Weapon : "+SelectedShipStats.ExteriorModulePL.GetChild(i).GetChild(0).transform.name, "ShipDetailLabel");
			}
		}
		
		// This closes the horizontal group opened only inside the ship-type branch, so it runs
		// only for that branch.
		if ((int)SelectedShipStats.ShipType > 1) GUILayout.EndHorizontal();
		// Whatever SelectedHPModule holds (armor, external or internal part) is drawn on every
		// pass, and SelectedScript always runs before DisplayModuleInfo.
		if (SelectedHPModule)
		{
			SelectedScript();
			DisplayModuleInfo();
		}
		
		// Closes the vertical group and the area opened at the top of the method.
		GUILayout.EndVertical();
		GUILayout.EndArea();
	}

	/// <summary>
	/// Draws every ship in PlayerShips as a row holding the captain image, the ship button, type
	/// and name, and cargo use. The selected ship's details are drawn under its own row.
	/// </summary>
	public virtual void ShipList()
	{
		GUILayout.BeginHorizontal(GUILayout.Width(60));
		GUILayout.BeginVertical();
		foreach (GameObject ship in PlayerShips)
		{
			GUILayout.BeginHorizontal(GUILayout.Width(ShipBoxWidth));
			Captain Captain = null;
			// A captain is optional. Without a "Ship Captain" child, Captain stays null and its
			// image and name are skipped.
			if (ship.transform.Find("Ship Captain"))
			{
				Captain = (Captain)ship.transform.Find("Ship Captain").GetComponent(typeof(Captain));
			}
			// ShipS is a field that is overwritten for each ship, so after the loop it holds the
			// last ship's stats.
			ShipS = (ShipStats)ship.GetComponent(typeof(ShipStats));
			
			if (Captain)
			{
				GUILayout.Label(Captain.Image, "CaptainImage");
			}
			
			GUILayout.BeginVertical();
			// MoreInfo is set first. Clicking the ship that is already selected then clears it and
			// the cached components, which hides the details. Clicking any other ship selects it
			// and caches its ShipStats and SpaceShip.
			if (GUILayout.Button(((FactoryInfo)ship.GetComponent(typeof(FactoryInfo))).image, "ShipImage" ))
			{
				MoreInfo = true;
				if (SelectedShip == ship)
				{
					MoreInfo = false;
					SelectedShip = null;
					SelectedShipStats = null;
					SelectedShipSpace = null;
				}
				else
				{
					SelectedShip = ship;
					SelectedShipStats = (ShipStats)ship.GetComponent(typeof(ShipStats));
					SelectedShipSpace = (SpaceShip)ship.GetComponent(typeof(SpaceShip));
				}
			}
			
			
			GUILayout.BeginHorizontal(GUILayout.Width(ShipImageWidth));
			GUILayout.Label(ShipS.ShipType.ToString());
			GUILayout.FlexibleSpace();
			GUILayout.Label(ShipS.Name);
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
			
			
			GUILayout.BeginVertical();
			if  (Captain) GUILayout.Label("Cpt:"+Captain.Name);
			// Every ship in the list needs a ShipCargo component for this label.
			GUILayout.Label("Cargo Capacity:"+((ShipCargo)ship.GetComponent(typeof(ShipCargo))).UsedCargoSpace+"/"+((ShipCargo)ship.GetComponent(typeof(ShipCargo))).TotalCargoSpace, "ShipDetailLabel");
			
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
		
			// Drawn inside the list's vertical group right after this ship's row, so the details
			// appear directly below the selected ship.
			if (MoreInfo && SelectedShip == ship)
			{
			MoreInfoFunc();
			}
		}
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
	}
}
