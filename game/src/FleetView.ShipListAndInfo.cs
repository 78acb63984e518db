/*
 * Draws the fleet screen with Unity's immediate-mode GUILayout: one row per player ship, and an
 * expandable detail panel under the selected ship. ShipList runs on every GUI pass. Clicking a
 * ship's image sets SelectedShip, SelectedShipStats and SelectedShipSpace, which MoreInfoFunc then
 * reads. MoreInfoFunc draws tabs driven by the Show* flags and lists modules. Choosing a module
 * stores its transform in SelectedHPModule, and SelectedScript turns that into the component held
 * in HPSelectedScript for DisplayModuleInfo. All of this state lives in fields of the partial
 * class, so it persists from frame to frame.
 */
using UnityEngine;

public partial class FleetView : MonoBehaviour{

	/// <summary>
	/// Runs on every GUI pass and rebuilds the whole list, so selection has to live in fields
	/// rather than in locals. Each Begin call is closed by its matching End in reverse order, which
	/// GUILayout requires.
	/// </summary>
	public virtual void  ShipList (){
		
		GUILayout.BeginHorizontal(GUILayout.Width(60));
		GUILayout.BeginVertical();
		foreach(GameObject Ship in PlayerShips){
			Captain ArgCaptain = null;
			GUILayout.BeginHorizontal(GUILayout.Width(ShipBoxWidth));
			// A ship may have no "Ship Captain" child. ArgCaptain then stays null, and the image
			// and name are left blank further down.
			if(Ship.transform.Find("Ship Captain")){
				ArgCaptain = (Captain)Ship.transform.Find("Ship Captain").GetComponent(typeof(Captain));
			}

			// ShipS is a class field that is overwritten for each ship. After the loop it holds
			// the last ship's stats, not the selected ship's.
			ShipS = (ShipStats)Ship.GetComponent(typeof(ShipStats));
			//Put the image of the captain on the left side.
			if(ArgCaptain){
				GUILayout.Label(ArgCaptain.Image,"CaptainImage");
			}
			GUILayout.BeginVertical();
			// The button works as a toggle. Clicking an unselected ship selects it and caches its
			// ShipStats and SpaceShip. Clicking the ship already selected clears MoreInfo and all
			// three selection fields.
			if (GUILayout.Button(((FactoryInfo)Ship.GetComponent(typeof(FactoryInfo))).image,"ShipImage")){
				MoreInfo = true;
				if(SelectedShip == Ship){
					MoreInfo = false;
					SelectedShip = null;
					SelectedShipStats = null;
					SelectedShipSpace = null;
				}
				else{
					SelectedShip = Ship;
					SelectedShipStats = (ShipStats)Ship.GetComponent(typeof(ShipStats));
					SelectedShipSpace = (SpaceShip)Ship.GetComponent(typeof(SpaceShip));
				}
			}

			GUILayout.Label(ShipS.ShipTypeString);
			GUILayout.Label(ShipS.Name);
			GUILayout.EndVertical();
		
			GUILayout.BeginVertical();
			// Unity objects convert to bool, so a missing captain shows an empty name after the
			// colon.
			GUILayout.Label(Cpt_+":"+(ArgCaptain ? ArgCaptain.Name : ""));
			GUILayout.Label(CargoCapacity_+":"+((ShipCargo)Ship.GetComponent(typeof(ShipCargo))).UsedCargoSpace+"/"+((ShipCargo)Ship.GetComponent(typeof(ShipCargo))).TotalCargoSpace,"ShipDetailLabel");
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
			// The detail panel is drawn inside the loop, right after the selected ship's row, so
			// it appears under that ship and not at the end of the list.
			if(MoreInfo && SelectedShip == Ship){
				MoreInfoFunc();
			}
			
		}
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		
	}

	/// <summary>
	/// Expects SelectedShip, SelectedShipStats and SelectedShipSpace to be set, as ShipList does on
	/// selection. The MoreInfo check skips everything once the selection has been cleared.
	/// </summary>
	public virtual void  MoreInfoFunc ( ){
		
		if(MoreInfo){ //Check it does this only on more info


			GUILayout.BeginVertical();
			
			//Where player can select ship stats and bonus.
			GUILayout.Label(SelectedShipStats.Name,"Label4");
			
			GUILayout.BeginHorizontal();
			// Toggle returns its new state, so "&& !ShowShipstats" acts only when the tab goes
			// from off to on. Clicking a tab that is already on changes nothing, because no code
			// here sets its flag back to false.
			if(GUILayout.Toggle( ShowShipstats,Shipstats_,"ModuleButton") && !ShowShipstats ){
				SelectedHPModule = null;
				CloseAllButtons();
				ShowShipstats = true;
			}
			if(GUILayout.Toggle( ShowShipBonus,Shipbonuses_,"ModuleButton") && !ShowShipBonus){
				SelectedHPModule = null;
				CloseAllButtons();
				ShowShipBonus = true;
			}
			if(GUILayout.Toggle(ShowCrew,"Crew","ModuleButton") && !ShowCrew){
				CloseAllButtons();
				ShowCrew = true;
			}
			// Unlike the other tabs, this body runs on every frame while the tab is on. That
			// clears SelectedHPModule each frame, and only the first click calls CloseAllButtons.
			if(GUILayout.Toggle( ShowArmorTotal,TotalArmor_,"ModuleButton" )){

				SelectedHPModule = null;
				if(!ShowArmorTotal){
					CloseAllButtons();
					ShowArmorTotal = true;
				}
			}
			
			GUILayout.EndHorizontal();
			
			
			GUILayout.BeginHorizontal();
			
			// The tab labels show how many slots each module parent holds (its child count),
			// whether or not the slots are filled.
			if(GUILayout.Toggle(ShowExternal,"External modules: "+SelectedShipStats.ExteriorModulePL.childCount) && !ShowExternal){
				CloseAllButtons();
				ShowExternal = true;
			}
			if(GUILayout.Toggle(ShowInternal,"Internal modules: "+SelectedShipStats.InteriorModulePL.childCount) && !ShowInternal){
				CloseAllButtons();
				ShowInternal = true;
			}
			
			if(GUILayout.Toggle(ShowArmor,"Armor Layers: "+ SelectedShipStats.ArmorSlots.childCount ) && !ShowArmor){
				CloseAllButtons();
				ShowArmor= true;
			}
			
			GUILayout.EndHorizontal();
			
			
			if(ShowShipBonus){
				var i = 1;
				// Starts at 1 and skips 7, so SkillNames entries 0 and 7 are never listed.
				for(;i < SkillNames.Length; i++){
					if(i != 7){
						// Bonus per skill is the captain's skill times 2 percent plus the Ship AI
						// skill times 1 percent, so captain 10 and AI 5 shows 0.25. A ship with no
						// "Ship Captain" child counts the captain part as 0, as the list above
						// allows a ship with no captain; the AI is this ship's own, 0 without one.
						GUILayout.Label(SkillNames[i]+": ("+((SelectedShip.transform.Find("Ship Captain") ? ((Captain)SelectedShip.transform.Find("Ship Captain").GetComponent(typeof(Captain))).GetSkill(i) * 2f / 100 : 0f) + (SelectedShip.transform.Find("Ship AI") ? ((ShipAI)SelectedShip.transform.Find("Ship AI").GetComponentInChildren(typeof(ShipAI))).GetSkillArray(i) * 1f / 100 : 0f))+")","ShipDetailLabel");
					}
				}
				
			}
			
			if(ShowShipstats){
				GUILayout.Label(ShipInfo_);
				GUILayout.Label(Mass_+": "+ SelectedShipStats.ShipMass,"ShipDetailLabel");
				GUILayout.Label(Radarrange_+": "+SelectedShipStats.RadarRange,"ShipDetailLabel");
				GUILayout.Label(Thrust_+": "+ SelectedShipStats.GetSpeed(),"ShipDetailLabel");
				GUILayout.Label(SpeedMod_+": "+ SelectedShipStats.SpeedModifer,"ShipDetailLabel");
				GUILayout.Label(RotationMod_+": "+ SelectedShipStats.RotationModifer,"ShipDetailLabel");
				GUILayout.Label(HackingResistance_+": "+ SelectedShipStats.HackingResistance,"ShipDetailLabel");
				GUILayout.Label(Structure_ +": "+ SelectedShipStats.HitPoints+"/"+SelectedShipStats.MaxHitpoints,"ShipDetailLabel");
			}
			
			// The cast yields null when the SpaceShip's object has no ShipCrew. Unity's bool
			// conversion then hides the crew tab's content.
			if(ShowCrew && (ShipCrew)SelectedShipSpace.GetComponent(typeof(ShipCrew))){
				GUILayout.Label(Maxcrew_+": "+((ShipCrew)SelectedShipSpace.GetComponent(typeof(ShipCrew))).MaxCrew,"ShipDetailLabel");
				GUILayout.Label(Skeletoncrew_+": "+ ((ShipCrew)SelectedShipSpace.GetComponent(typeof(ShipCrew))).SkeletonCrew,"ShipDetailLabel");
				GUILayout.Label(Totalcrew_+": "+ ((ShipCrew)SelectedShipSpace.GetComponent(typeof(ShipCrew))).CurrentCrew,"ShipDetailLabel");
				GUILayout.Label(CrewXP_+": "+ ((ShipCrew)SelectedShipSpace.GetComponent(typeof(ShipCrew))).AverageCrewXP,"ShipDetailLabel");
				// Uninjured is derived as current minus injured, so 12 current with 3 injured
				// shows 9.
				GUILayout.Label(Uninjuredcrew_+": "+ (((ShipCrew)SelectedShipSpace.GetComponent(typeof(ShipCrew))).CurrentCrew - ((ShipCrew)SelectedShipSpace.GetComponent(typeof(ShipCrew))).InjuredCrew),"ShipDetailLabel");
				GUILayout.Label(Injuredcrew_+": "+ ((ShipCrew)SelectedShipSpace.GetComponent(typeof(ShipCrew))).InjuredCrew,"ShipDetailLabel");
				GUILayout.Label(Killedcrew_+": "+ ((ShipCrew)SelectedShipSpace.GetComponent(typeof(ShipCrew))).KilledCrew,"ShipDetailLabel");
			}
			
			if(ShowArmorTotal){
				// Index j pairs the ArmorLocation name with the same entry of TotalArmor, MaxArmor
				// and ArmorModLoc.
				for(var j = 0; j < SelectedShipStats.ArmorLocation.length; j++){
					GUILayout.Label(ArmorLocation[j]+":"+SelectedShipStats.TotalArmor[j]+"/"+SelectedShipStats.MaxArmor[j]+". Ship Mod:" + SelectedShipStats.ArmorModLoc[j]);
				}
			}
			
			
			// Only ships whose ShipType converts to more than 1 get the clickable module lists.
			// Types 0 and 1 get the plain weapon list in the else branch.
			if((int)SelectedShipStats.ShipType > 1)  //If this isn't a frigate :)  AKA Less then Capital ships
			{
				

				if(ShowArmor)
				{

					// Each armor slot may hold several layers. Every child carrying an Armor
					// component gets its own button, and clicking a selected one deselects it.
					// This list never calls DisplayModuleInfo.
					foreach(Transform Armors in SelectedShipStats.ArmorSlots){
						if(Armors.childCount > 0){
							foreach(Transform Armorlocs in Armors){
								if(Armorlocs.GetComponent(typeof(Armor))){
									if(GUILayout.Button(((ModuleBase)Armorlocs.GetComponent(typeof(ModuleBase))).ModuleName)){
										if(SelectedHPModule == Armorlocs.GetComponent(typeof(Armor)).transform ){
											SelectedHPModule = null;
										}
										else{
											SelectedHPModule = Armorlocs.GetComponent(typeof(Armor)).transform;
										}
									}
								}
							}
						}
					}
				}
				if(ShowExternal){ //for weapons.
					ModuleBase ModuleBaseScript = null;
					var fake = 0;
					var fakeTF = false;
					foreach(Transform ExternalModules in SelectedShipStats.ExteriorModulePL){
						if(ExternalModules.childCount > 0){
							
							if(ExternalModules.childCount > 0){
								fakeTF = false;
								fake = 0;
								// Looks for the first child in the slot that has a ModuleBase.
								// fake ends as that child's index, so GetChild(fake) below returns
								// the module itself; fakeTF stays false if no child qualifies.
								foreach(Transform ExternalModulesLocs in ExternalModules){
									if(ExternalModulesLocs.GetComponent(typeof(ModuleBase))){
										
										
										fakeTF = true;
										ModuleBaseScript = (ModuleBase)ExternalModulesLocs.GetComponent(typeof(ModuleBase));
										break;
									}
									fake++;
								}
								if(fakeTF){
									if(GUILayout.Button(ModuleBaseScript.ModuleName ,"ModuleButton") ){
										if(SelectedHPModule == ExternalModules.GetChild(fake) ){
											SelectedHPModule = null;
										}
										else{
											SelectedHPModule = ExternalModules.GetChild(fake);
										}
									}	
									
									// Runs on every frame while this module is selected, so
									// SelectedScript refreshes HPSelectedScript before
									// DisplayModuleInfo draws beneath the button.
									if(SelectedHPModule == ExternalModules.GetChild(fake) ){
										SelectedScript();
										DisplayModuleInfo();
									}
									
								}
							}
						}
					}
				}
				if(ShowInternal){
					ModuleBase ModuleBaseScript2 = null;
					foreach(Transform InternalModules in SelectedShipStats.InteriorModulePL){

						if(InternalModules.childCount > 0){
							
							var fakeTF = false;
							var fake = 0;
							// Same first-ModuleBase search as the external list, with fake as the
							// index of the match.
							foreach(Transform InternalModulesLocs in InternalModules){
								if(InternalModulesLocs.GetComponent(typeof(ModuleBase))){
									
									
									fakeTF = true;
									ModuleBaseScript2 = (ModuleBase)InternalModulesLocs.GetComponent(typeof(ModuleBase));
									break;
								}
								fake++;
							}
							if(fakeTF){
								if(GUILayout.Button(ModuleBaseScript2.ModuleName)){
									if(SelectedHPModule == InternalModules.GetChild(fake) ){
										SelectedHPModule = null;
									}
									else{
										SelectedHPModule = InternalModules.GetChild(fake);
									}
									// Here SelectedScript runs only on the click that selects a
									// module. HPSelectedScript then keeps that value across later
									// frames.
									if(SelectedHPModule != null ){
										SelectedScript();
										DisplayModuleInfo();
									}
								}
								// Keeps the info drawn on later frames. On the click frame it
								// draws a second time after the call above.
								if(SelectedHPModule == InternalModules.GetChild(fake)) {
									DisplayModuleInfo();
								}
								
							}
						}
					}
				}
				
				
				
			}
			else
			{
				// Expects every exterior slot to have at least one child, because GetChild(0) is
				// read without a count check.
				for(var i = 0; i < SelectedShipStats.ExteriorModulePL.childCount; i++){
					// The index i picks the slot, and the weapon is the first child within that slot.
					GUILayout.Label(Weapon_+" : "+SelectedShipStats.ExteriorModulePL.GetChild(i).GetChild(0).transform.name,"ShipDetailLabel");
				}
			}
			
			GUILayout.EndVertical();
		}
	}
	
	
	/// <summary>
	/// Requires SelectedHPModule to be non-null. The chain checks component types in a fixed order,
	/// so if an object carries several of them, the first match wins. If none match,
	/// HPSelectedScript keeps its previous value.
	/// </summary>
	public virtual void SelectedScript(){
		
		if(SelectedHPModule.GetComponent(typeof(GunTurret))){
			HPSelectedScript = (GunTurret)SelectedHPModule.GetComponent(typeof(GunTurret));
		}
		else if(SelectedHPModule.GetComponent(typeof(RayTurret))){
			HPSelectedScript = (RayTurret)SelectedHPModule.GetComponent(typeof(RayTurret));
		}
		else if(SelectedHPModule.GetComponent(typeof(Armor))){
			HPSelectedScript = (Armor)SelectedHPModule.GetComponent(typeof(Armor));
		}
		else if(SelectedHPModule.GetComponent(typeof(Cargo))){
			HPSelectedScript = (Cargo)SelectedHPModule.GetComponent(typeof(Cargo));
		}else if(SelectedHPModule.GetComponent(typeof(ModuleRadar))){
			HPSelectedScript = (ModuleRadar)SelectedHPModule.GetComponent(typeof(ModuleRadar));
		}
		else if(SelectedHPModule.GetComponent(typeof(Engine))){
			HPSelectedScript = (Engine)SelectedHPModule.GetComponent(typeof(Engine));
		}else if(SelectedHPModule.GetComponent(typeof(EnergyPlant))){
			HPSelectedScript = (EnergyPlant)SelectedHPModule.GetComponent(typeof(EnergyPlant));
		}else if(SelectedHPModule.GetComponent(typeof(Repair))){
			HPSelectedScript = (Repair)SelectedHPModule.GetComponent(typeof(Repair));
		}else if(SelectedHPModule.GetComponent(typeof(DroneModule))){
			HPSelectedScript = (DroneModule)SelectedHPModule.GetComponent(typeof(DroneModule));
		}
	}

}
