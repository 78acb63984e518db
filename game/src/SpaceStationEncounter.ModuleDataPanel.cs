/*
 * Draws a read-only Unity IMGUI panel inside a given rectangle that describes one ship module
 * GameObject, with a header of image, name, type and location, then either a stats view or a
 * description view. The stats view adds labels only for the components the module carries, such as
 * repair, drone, cargo, radar, bridge, structure, AI, engine, turret and armor data. The fields
 * ShowRay, ShowGun, ModuleScriptRay and ModuleScriptGun are set in the header part of each call
 * and read later in the same call. Every GUILayout Begin call is paired with an End on every
 * branch, which Unity layout needs.
 */
using System;
using UnityEngine;

public partial class SpaceStationEncounter : MonoBehaviour
{
	/// <summary>
	/// Uses GUILayout, so it must run inside an OnGUI pass, and it draws the module as it is on
	/// that pass.
	/// </summary>
	public virtual void DisplayModuleData(Rect ModuleDataRect, GameObject moduleShow, Vector2 scroll)
	{
		// The bool test on moduleShow uses Unity's object check, so a destroyed GameObject counts
		// as missing and nothing is drawn.
		if (!moduleShow || !ShowShow){
			return;
		}
		GUILayout.BeginArea(ModuleDataRect, string.Empty, "AreaBack");
		// Keeps a separate scroll offset when the module is moduleShow2, so that panel does not
		// share its scroll position with the panel of any other module.
		if (moduleShow == moduleShow2){
			DisplayModuleDataVector2 = GUILayout.BeginScrollView(DisplayModuleDataVector2, new GUILayoutOption[0]);
		}
		else{
			DisplayModuleDataVector = GUILayout.BeginScrollView(DisplayModuleDataVector, new GUILayoutOption[0]);
		}
		GUILayout.BeginVertical(new GUILayoutOption[0]);
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		// The module must have FactoryInfo and ModuleBase components, because these casts are used
		// without a null check.
		GUILayout.Label(((FactoryInfo)moduleShow.GetComponent(typeof(FactoryInfo))).image, "ModuleImage", new GUILayoutOption[0]);
		GUILayout.BeginVertical(new GUILayoutOption[0]);
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUILayout.Label(Name_ + ": " + ((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).ModuleName, new GUILayoutOption[0]);
		GUILayout.FlexibleSpace();
		// The button flips a field rather than a local, so the choice between the stats view and
		// the description view lasts across GUI passes.
		if (GUILayout.Button(string.Empty, "ToolTipBtn", new GUILayoutOption[0])){
			ShowInfoDisplayModuleData = !ShowInfoDisplayModuleData;
		}
		GUILayout.EndHorizontal();
		// Both flags are cleared on each call so turret state from a module shown earlier cannot
		// carry over; only the turret branch below sets one of them again.
		ShowRay = false;
		ShowGun = false;
		// The turret test uses ModuleType, but the branch below checks for the actual RayTurret or
		// GunTurret component; a turret-typed module with neither gets no type label.
		bool isTurret = ((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).ModuleType == ModuleTyp.GunTurret || ((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).ModuleType == ModuleTyp.RayTurret;
		if (!isTurret){
			// AI modules add the ShipAI AIType after the type string, so they also need a ShipAI
			// component.
			if (((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).ModuleType == ModuleTyp.AI){
				GUILayout.Label(Type_ + ": " + ((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).TypeString + " - " + ((ShipAI)moduleShow.GetComponent(typeof(ShipAI))).AIType, new GUILayoutOption[0]);
			}
			else{
				GUILayout.Label(Type_ + ": " + ((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).TypeString, new GUILayoutOption[0]);
			}
		}
		else{
			// The mounting text defaults to Turret_ and becomes Fixed_ when the module is
			// FixedExternal.
			string mounting = Turret_;
			if (((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).FixedExternal){
				mounting = Fixed_;
			}
			// RayTurret is checked first, so a module with both turret components is shown as a
			// ray turret. A RayType other than Laser or Plasma prints no label, but the flags and
			// the cached script are still set.
			if (((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).GetComponent(typeof(RayTurret))){
				if (((RayTurret)((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).GetComponent(typeof(RayTurret))).RayType == RayTyp.Laser){
					GUILayout.Label(TypeLaser_ + " - " + mounting, new GUILayoutOption[]{GUILayout.Width(180f)});
				}
				if (((RayTurret)((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).GetComponent(typeof(RayTurret))).RayType == RayTyp.Plasma){
					GUILayout.Label(TypePlasma_ + " - " + mounting, new GUILayoutOption[]{GUILayout.Width(180f)});
				}
				ModuleScriptRay = (RayTurret)((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).GetComponent(typeof(RayTurret));
				ShowRay = true;
				ShowGun = false;
			}
			else if (((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).GetComponent(typeof(GunTurret))){
				// A TurretType other than CannonT, Missile or Torpedo prints no type label, but
				// the gun stats still appear later.
				GTType turretType = ((GunTurret)((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).GetComponent(typeof(GunTurret))).TurretType;
				if (turretType == GTType.CannonT){
					GUILayout.Label(TypeCannon_ + " - " + mounting, new GUILayoutOption[]{GUILayout.Width(180f)});
				}
				if (turretType == GTType.Missile){
					GUILayout.Label(TypeMissile_ + " - " + mounting, new GUILayoutOption[]{GUILayout.Width(180f)});
				}
				if (turretType == GTType.Torpedo){
					GUILayout.Label(TypeTorpedo_ + " - " + mounting, new GUILayoutOption[]{GUILayout.Width(180f)});
				}
				ModuleScriptGun = (GunTurret)((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).GetComponent(typeof(GunTurret));
				ShowRay = false;
				ShowGun = true;
			}
		}
		GUILayout.Label(Location_ + ": " + ((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).ModuleLocation.ToString(), new GUILayoutOption[]{GUILayout.Width(180f)});
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		// False shows the stats columns and true shows only the description text.
		if (!ShowInfoDisplayModuleData){
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			GUILayout.BeginVertical(new GUILayoutOption[0]);
			GUILayout.Label(Size_ + ": " + ((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).Size.ToString(), new GUILayoutOption[]{GUILayout.Width(180f)});
			// A negative EnergyPerInterval is drawn as a positive cost: -5 prints as a cost of 5,
			// and +5 prints as 5 provided. Zero prints no energy line at all.
			if (((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).EnergyPerInterval != 0){
				if (((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).EnergyPerInterval < 0){
					GUILayout.Label(Energycost_ + ": " + (((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).EnergyPerInterval * -1), new GUILayoutOption[0]);
				}
				else{
					GUILayout.Label(Energyprovided_ + ": " + ((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).EnergyPerInterval, new GUILayoutOption[0]);
				}
			}
			if (moduleShow.GetComponent(typeof(Repair))){
				GUILayout.Label(Repairamountpermineral_ + " : " + ((Repair)moduleShow.GetComponent(typeof(Repair))).RepairPerMineral, new GUILayoutOption[0]);
			}
			if (moduleShow.GetComponent(typeof(Repair))){
				GUILayout.Label(RepairArmorRate_ + " : " + ((Repair)moduleShow.GetComponent(typeof(Repair))).ArmorRegenRateSec, new GUILayoutOption[0]);
			}
			if (moduleShow.GetComponent(typeof(Repair))){
				GUILayout.Label(RepairstructureRate_ + " : " + ((Repair)moduleShow.GetComponent(typeof(Repair))).StructRegenRateSec, new GUILayoutOption[0]);
			}
			if (moduleShow.GetComponent(typeof(DroneModule))){
				GUILayout.Label(Dronelimit_ + ": " + ((DroneModule)moduleShow.GetComponent(typeof(DroneModule))).MaxDronesNumber, new GUILayoutOption[0]);
			}
			if (moduleShow.GetComponent(typeof(DroneModule))){
				GUILayout.Label(Releaseinterval_ + ": " + ((DroneModule)moduleShow.GetComponent(typeof(DroneModule))).ReleaseSpeedMod, new GUILayoutOption[0]);
			}
			if (moduleShow.GetComponent(typeof(Cargo))){
				GUILayout.Label(CargoSpace_ + ": " + ((Cargo)moduleShow.GetComponent(typeof(Cargo))).CargoSpace, new GUILayoutOption[0]);
			}
			if (moduleShow.GetComponent(typeof(ModuleRadar))){
				GUILayout.Label(RadarStrength_ + ": " + ((ModuleRadar)moduleShow.GetComponent(typeof(ModuleRadar))).RadarStrength, new GUILayoutOption[0]);
			}
			if (moduleShow.GetComponent(typeof(BridgeModule))){
				GUILayout.Label(Performance_ + " : " + ((BridgeModule)moduleShow.GetComponent(typeof(BridgeModule))).OperationMod, new GUILayoutOption[0]);
				GUILayout.Label(Maxcrew_ + ": " + ((BridgeModule)moduleShow.GetComponent(typeof(BridgeModule))).MaxCrewMod, new GUILayoutOption[0]);
				GUILayout.Label(Skeletoncrew_ + ": " + ((BridgeModule)moduleShow.GetComponent(typeof(BridgeModule))).SkeletonCrewMod, new GUILayoutOption[0]);
				GUILayout.Label(Damageresistance_ + ": " + ((BridgeModule)moduleShow.GetComponent(typeof(BridgeModule))).DamageResistance, new GUILayoutOption[0]);
			}
			if (moduleShow.GetComponent(typeof(Structure))){
				GUILayout.Label(Structure_ + " : " + ((Structure)moduleShow.GetComponent(typeof(Structure))).StructureIncrease, new GUILayoutOption[0]);
			}
			// AI modules get cyber values and a two-column skill table.
			if (moduleShow.GetComponent(typeof(ShipAI))){
				ShipAI shipAI = (ShipAI)moduleShow.GetComponent(typeof(ShipAI));
				GUILayout.BeginVertical(new GUILayoutOption[0]);
				GUILayout.Label(CyberAttackingAI_ + ": " + shipAI.CyberAttack, new GUILayoutOption[]{GUILayout.Width(180f)});
				GUILayout.Label(CyberDefendingAI_ + ": " + shipAI.CyberDefense, new GUILayoutOption[]{GUILayout.Width(180f)});
				GUILayout.EndVertical();
				GUILayout.Space(5f);
				GUILayout.Label(Skills_, "ArmorAndRes", new GUILayoutOption[0]);
				GUILayout.BeginHorizontal(new GUILayoutOption[0]);
				GUILayout.BeginVertical(new GUILayoutOption[0]);
				// Skips the first two entries and the last entry of SkillArray. With a length of
				// 10, i runs from 2 to 8. SkillValues is read with the same index, so it must be
				// at least that long.
				for (int i = 2; i < ShipAI.SkillArray.Length - 1; i++){
					GUILayout.BeginHorizontal(new GUILayoutOption[0]);
					GUILayout.Label(ShipAI.SkillArray[i], new GUILayoutOption[0]);
					GUILayout.Label("+" + shipAI.SkillValues[i], new GUILayoutOption[0]);
					GUILayout.EndHorizontal();
					// After index 6 the first column closes and a second opens, so indexes 2 to 6
					// form the left column and the rest the right.
					if (i == 6){
						GUILayout.EndVertical();
						GUILayout.BeginVertical(new GUILayoutOption[0]);
					}
				}
				GUILayout.EndVertical();
				GUILayout.EndHorizontal();
			}
			if (moduleShow.GetComponent(typeof(Engine))){
				GUILayout.Label("Engine Power: " + ((Engine)moduleShow.GetComponent(typeof(Engine))).Thrust, new GUILayoutOption[0]);
			}
			// Only one of ShowRay and ShowGun is set in the header. Clearing the other flag here
			// keeps the ray and gun blocks apart within this call.
			if (ShowRay){
				// The cached script is checked again because the flag alone does not prove a
				// component was found.
				if (ModuleScriptRay){
					GUILayout.Label(Firetime_ + " : " + ModuleScriptRay.FireTime + " sec", new GUILayoutOption[0]);
					GUILayout.Label(Cooldowntime_ + ": " + ModuleScriptRay.CoolDown + " sec", new GUILayoutOption[0]);
					GUILayout.Label(Damage_ + " : " + ModuleScriptRay.lowDamage + " - " + ModuleScriptRay.highDamage, new GUILayoutOption[0]);
					GUILayout.Label(Turretrotationspeed_ + " : " + ModuleScriptRay.BaseRotateSpeed, new GUILayoutOption[0]);
					GUILayout.Label(Cannonrotationspeed_ + " : " + ModuleScriptRay.CannonRotateSpeed, new GUILayoutOption[0]);
					GUILayout.Label(Maximumrange_ + " : " + ModuleScriptRay.AttackRange, new GUILayoutOption[0]);
				}
				ShowGun = false;
			}
			if (ShowGun){
				if (ModuleScriptGun){
					GUILayout.Label(Reloadtime_ + " : " + ModuleScriptGun.reloadTime, new GUILayoutOption[0]);
					GUILayout.BeginHorizontal(new GUILayoutOption[0]);
					// The burst count is shown only when it is positive.
					if (ModuleScriptGun.BurstNumber > 0){
						GUILayout.Label(Burst_ + ": " + ModuleScriptGun.BurstNumber, new GUILayoutOption[0]);
					}
					GUILayout.Label(Damage_ + " : " + ModuleScriptGun.lowDamage + "/" + ModuleScriptGun.highDamage, new GUILayoutOption[0]);
					// Missile and torpedo launchers are detected from the enum name, and their
					// number of Firepoints is shown as the missile count.
					if (ModuleScriptGun.TurretType.ToString().Contains("Missile") || ModuleScriptGun.TurretType.ToString().Contains("Torpedo")){
						GUILayout.Label(Missiles_ + " : " + ModuleScriptGun.Firepoints.Length, new GUILayoutOption[0]);
					}
					GUILayout.EndHorizontal();
					GUILayout.Label(Turretrotationspeed_ + " : " + ModuleScriptGun.BaseRotateSpeed, new GUILayoutOption[0]);
					GUILayout.Label(Cannonrotationspeed_ + " : " + ModuleScriptGun.CannonRotateSpeed, new GUILayoutOption[0]);
					GUILayout.Label(Maximumrange_ + " : " + ModuleScriptGun.AttackRange, new GUILayoutOption[0]);
				}
				ShowRay = false;
			}
			if (moduleShow.GetComponent(typeof(Armor))){
				GUILayout.BeginHorizontal(new GUILayoutOption[0]);
				GUILayout.BeginVertical(new GUILayoutOption[0]);
				GUILayout.Label(Armor_, "ArmorAndRes", new GUILayoutOption[0]);
				// Rows follow the length of cen. ArmorLocation and MaxArmor use the same index, so
				// both must be at least as long as cen.
				for (int i = 0; i < ((Armor)moduleShow.GetComponent(typeof(Armor))).cen.Length; i++){
					GUILayout.BeginHorizontal(new GUILayoutOption[0]);
					GUILayout.Label(ArmorLocation[i] + string.Empty, GUILayout.Width(60f));
					GUILayout.Label(((Armor)moduleShow.GetComponent(typeof(Armor))).cen[i] + "/" + ((Armor)moduleShow.GetComponent(typeof(Armor))).MaxArmor[i] + string.Empty, new GUILayoutOption[]{GUILayout.Width(120f)});
					GUILayout.EndHorizontal();
				}
				GUILayout.EndVertical();
				GUILayout.BeginVertical(new GUILayoutOption[0]);
				GUILayout.Label(Resistances_, "ArmorAndRes", new GUILayoutOption[0]);
				GUILayout.BeginHorizontal(new GUILayoutOption[0]);
				GUILayout.Label(Kinetic_, new GUILayoutOption[]{GUILayout.Width(80f)});
				GUILayout.Label(" : " + ((Armor)moduleShow.GetComponent(typeof(Armor))).KineticResistance, new GUILayoutOption[0]);
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal(new GUILayoutOption[0]);
				GUILayout.Label(Explosive_, new GUILayoutOption[]{GUILayout.Width(80f)});
				GUILayout.Label(" : " + ((Armor)moduleShow.GetComponent(typeof(Armor))).ExplosiveResistance, new GUILayoutOption[0]);
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal(new GUILayoutOption[0]);
				GUILayout.Label(Energy_, new GUILayoutOption[]{GUILayout.Width(80f)});
				GUILayout.Label(" : " + ((Armor)moduleShow.GetComponent(typeof(Armor))).EnergyResistance, new GUILayoutOption[0]);
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal(new GUILayoutOption[0]);
				GUILayout.Label(Corrosive_, new GUILayoutOption[]{GUILayout.Width(80f)});
				GUILayout.Label(" : " + ((Armor)moduleShow.GetComponent(typeof(Armor))).CorrosiveResistance, new GUILayoutOption[0]);
				GUILayout.EndHorizontal();
				GUILayout.EndVertical();
				GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
			}
			// Closes the left stats column opened just after the stats row began, so the block
			// below becomes a second column in that row.
			GUILayout.EndVertical();
			// ModuleBase structure and armor totals are shown only when the module has neither an
			// Armor component, which has its own per-location table, nor a ShipAI component.
			if (!moduleShow.GetComponent(typeof(Armor)) && !moduleShow.GetComponent(typeof(ShipAI))){
				GUILayout.BeginVertical(new GUILayoutOption[0]);
				GUILayout.Label(Structure_ + " : " + ((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).Structure + "/" + ((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).MaxStructure, new GUILayoutOption[0]);
				GUILayout.Label(Armor_ + " : " + ((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).Armor + "/" + ((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).MaxArmor, new GUILayoutOption[0]);
				GUILayout.EndVertical();
			}
			GUILayout.EndHorizontal();
		}
		else{
			// The description view replaces all the stats and shows only the ModuleBase
			// description text.
			GUILayout.Label(Description_, "Label1", new GUILayoutOption[0]);
			GUILayout.Label(((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).ModuleDescription, new GUILayoutOption[0]);
		}
		// Closes the outer vertical, then the scroll view, then the area, in the reverse of the
		// order they were opened.
		GUILayout.EndVertical();
		GUILayout.EndScrollView();
		GUILayout.EndArea();
	}
}
