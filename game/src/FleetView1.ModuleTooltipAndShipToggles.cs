/*
 * Shows a hover tooltip for one module and parks ships in a reserve holder or brings them back
 * into play. It also draws outlined text, prices a ship from its damage, and rebuilds the reserve
 * list over several frames. The tooltip reads the components on DisplayModuleBoxTrans and keeps
 * its scroll offset in ScrollInfo. EnableShip removes ships from ShipsInReserve, and the two
 * coroutines refill that list from the children of this object's "ShipReserves" child.
 */
using UnityEngine;
using System.Collections;

public partial class FleetView1 : MonoBehaviour
{
	/// <summary>
	/// Must run inside an OnGUI pass, since it uses GUILayout. Each section appears only when its
	/// component is on the transform, so one module can show several sections, for example
	/// ModuleBase stats plus FactoryInfo. With no transform set, only an empty vertical group and
	/// an empty scroll view are drawn.
	/// </summary>
	public virtual void DisplayModuleInfoMouseOver()
	{
		GUILayout.BeginVertical();
		// Mod stays null when there is no transform or no ModuleBase on it; the description at the
		// bottom then falls back to FactoryInfo alone.
		ModuleBase Mod = null;
		if(DisplayModuleBoxTrans)
		{
			Mod = (ModuleBase)(DisplayModuleBoxTrans.GetComponent(typeof(ModuleBase)));
			if(Mod)
			{
				GUILayout.Label("Name: " + Mod.ModuleName, "ShipDetailLabel");
				// For gun and ray turrets the generic type is replaced by the concrete weapon. A
				// turret enum value not listed here prints no type line at all.
				if(Mod.ModuleType != ModuleTyp.GunTurret && Mod.ModuleType != ModuleTyp.RayTurret)
					GUILayout.Label("Type: " + Mod.ModuleType.ToString(), "ShipDetailLabel");
				else
				{
					if((RayTurret)(DisplayModuleBoxTrans.GetComponent(typeof(RayTurret))))
					{
						RayTyp tRayType = ((RayTurret)(DisplayModuleBoxTrans.GetComponent(typeof(RayTurret)))).RayType;
						if(tRayType == RayTyp.Laser)
							GUILayout.Label("Type: Laser", "ShipDetailLabel");
						if(tRayType == RayTyp.Plasma)
							GUILayout.Label("Type: Plasma", "ShipDetailLabel");
					}
					if((GunTurret)(DisplayModuleBoxTrans.GetComponent(typeof(GunTurret))))
					{
						GTType tRayType = ((GunTurret)(DisplayModuleBoxTrans.GetComponent(typeof(GunTurret)))).TurretType;
						if(tRayType == GTType.CannonT)
							GUILayout.Label("Type: Cannon");
						if(tRayType == GTType.Missile)
							GUILayout.Label("Type: Missile");
						if(tRayType == GTType.Torpedo)
							GUILayout.Label("Type: Torpedo");
					}
				}
				GUILayout.Label("Location: " + Mod.ModuleLocation);
				GUILayout.Label("Size: " + Mod.Size);
				// A negative value is a drain and is shown with its sign flipped: -3 prints
				// "Energy cost: 3", +3 prints "Energy provided: 3", and 0 prints nothing.
				if(Mod.EnergyPerInterval != 0)
					if(Mod.EnergyPerInterval < 0)
						GUILayout.Label("Energy cost: " + Mod.EnergyPerInterval * -1);
					else
						GUILayout.Label("Energy provided: " + Mod.EnergyPerInterval * 1);
				if(Mod.PowerUpTime != 0)
					GUILayout.Label("Power up time: " + Mod.PowerUpTime);
			}
			if((FactoryInfo)(DisplayModuleBoxTrans.GetComponent(typeof(FactoryInfo))))
				GUILayout.Label(((FactoryInfo)(DisplayModuleBoxTrans.GetComponent(typeof(FactoryInfo)))).Name, "ShipDetailLabel");
			// An Armor component replaces the structure and armor lines and the Repair button.
			// Each cen entry is paired with the MaxArmor entry at the same index, so MaxArmor
			// needs at least as many elements as cen.
			if((Armor)(DisplayModuleBoxTrans.GetComponent(typeof(Armor))))
			{
				for(int i = 0; i < ((Armor)(DisplayModuleBoxTrans.GetComponent(typeof(Armor)))).cen.Length; i++)
					GUILayout.Label(((Armor)(DisplayModuleBoxTrans.GetComponent(typeof(Armor)))).cen[i] + "/" + ((Armor)(DisplayModuleBoxTrans.GetComponent(typeof(Armor)))).MaxArmor[i] + string.Empty);
				
				GUILayout.Label("Resistances");
				GUILayout.Label("Kinetic    : " + ((Armor)(DisplayModuleBoxTrans.GetComponent(typeof(Armor)))).KineticResistance);
				GUILayout.Label("Explosive : " + ((Armor)(DisplayModuleBoxTrans.GetComponent(typeof(Armor)))).ExplosiveResistance);
				GUILayout.Label("Energy    : " + ((Armor)(DisplayModuleBoxTrans.GetComponent(typeof(Armor)))).EnergyResistance);
				GUILayout.Label("Corrosive : " + ((Armor)(DisplayModuleBoxTrans.GetComponent(typeof(Armor)))).CorrosiveResistance);
			}
			else if(Mod)
			{
				GUILayout.BeginHorizontal();
				GUILayout.Label("Structure: " + Mod.Structure + '/' + Mod.MaxStructure);
				GUILayout.EndHorizontal();
				
				GUILayout.BeginHorizontal();
				GUILayout.Label("Armor: " + Mod.Armor + '/' + Mod.MaxArmor, GUILayout.Width(100));
				GUILayout.EndHorizontal();
				
				// The button is offered only while armor or structure is below its maximum, and
				// the repair fires in the GUI event where the click registers.
				if(Mod.MaxArmor > Mod.Armor || Mod.Structure < Mod.MaxStructure)
					if(GUILayout.Button("Repair"))
						RepairModule(DisplayModuleBoxTrans);	
			}
			if((Repair)(DisplayModuleBoxTrans.GetComponent(typeof(Repair))))
				GUILayout.Label("Repair amount per mineral : " +((Repair)(DisplayModuleBoxTrans.GetComponent(typeof(Repair)))).RepairPerMineral);
			if((Repair)(DisplayModuleBoxTrans.GetComponent(typeof(Repair))))
				GUILayout.Label("Repair Armor Rate : " + ((Repair)(DisplayModuleBoxTrans.GetComponent(typeof(Repair)))).ArmorRegenRateSec);
			if((Repair)(DisplayModuleBoxTrans.GetComponent(typeof(Repair))))
				GUILayout.Label("Repair structure Rate : " +((Repair)(DisplayModuleBoxTrans.GetComponent(typeof(Repair)))).StructRegenRateSec);
			if((DroneModule)(DisplayModuleBoxTrans.GetComponent(typeof(DroneModule))))
				GUILayout.Label("Drone limit: "+((DroneModule)(DisplayModuleBoxTrans.GetComponent(typeof(DroneModule)))).MaxDronesNumber);
			if((DroneModule)(DisplayModuleBoxTrans.GetComponent(typeof(DroneModule))))
				GUILayout.Label("Release interval: "+((DroneModule)(DisplayModuleBoxTrans.GetComponent(typeof(DroneModule)))).ReleaseSpeedMod);
			if((Cargo)(DisplayModuleBoxTrans.GetComponent(typeof(Cargo))))
				GUILayout.Label("Cargo Space: " +((Cargo)(DisplayModuleBoxTrans.GetComponent(typeof(Cargo)))).CargoSpace);
			if((ModuleRadar)(DisplayModuleBoxTrans.GetComponent(typeof(ModuleRadar))))
				GUILayout.Label("Radar Strength: " + ((ModuleRadar)(DisplayModuleBoxTrans.GetComponent(typeof(ModuleRadar)))).RadarStrength);
			if((Engine)(DisplayModuleBoxTrans.GetComponent(typeof(Engine))))
				GUILayout.Label("Engine Power: " +((Engine)(DisplayModuleBoxTrans.GetComponent(typeof(Engine)))).Thrust);

			RayTurret TempRayCom = (RayTurret)(DisplayModuleBoxTrans.GetComponent(typeof(RayTurret)));
			GunTurret TempGunTur = (GunTurret)(DisplayModuleBoxTrans.GetComponent(typeof(GunTurret)));
			if(TempRayCom)
			{
				GUILayout.Label("Fire time : " + TempRayCom.FireTime + " sec");
				GUILayout.Label("Cooldown time: " +TempRayCom.CoolDown + " sec");	
				GUILayout.Label("Dmg Low/High : " +TempRayCom.lowDamage + "/"+TempRayCom.highDamage);
				GUILayout.Label("Cannon rotate speed : " +TempRayCom.CannonRotateSpeed);
				GUILayout.Label("Base rotate speed : " +TempRayCom.BaseRotateSpeed);
				GUILayout.Label("Range : " +TempRayCom.AttackRange);
			}
			if(TempGunTur)
			{	
				GUILayout.Label("Reload time : " +TempGunTur.reloadTime);
				GUILayout.Label("Dmg Low/High : " +TempGunTur.lowDamage + "/" + TempGunTur.highDamage);
				GUILayout.Label("Cannon rotate speed : " +TempGunTur.CannonRotateSpeed);
				GUILayout.Label("Base rotate speed : " +TempGunTur.BaseRotateSpeed);	
				GUILayout.Label("Range : " +TempGunTur.AttackRange);
			}
		}
		GUILayout.EndVertical();
		GUILayout.Space(5);
		// ScrollInfo is assigned back each frame so the description keeps its scroll position
		// between frames.
		ScrollInfo = GUILayout.BeginScrollView(ScrollInfo);
		if(Mod)
			GUILayout.Label(Mod.ModuleDescription, "ModuleDescription");
		// The transform is null-checked again because this line sits outside the earlier block.
		if(DisplayModuleBoxTrans && (FactoryInfo)(DisplayModuleBoxTrans.GetComponent(typeof(FactoryInfo))))
			GUILayout.Label(((FactoryInfo)(DisplayModuleBoxTrans.GetComponent(typeof(FactoryInfo)))).Description, "ModuleDescription");	
		GUILayout.EndScrollView();
	}

	/// <summary>
	/// Parks the ship under the active object found by the name "ShipReserves", clears its local
	/// position, then turns off scripts, physics, colliders and exterior effects before
	/// deactivating it. It needs a Rigidbody and a child named "ExteriorModules". It does not add
	/// the ship to ShipsInReserve.
	/// </summary>
	public virtual void DisableShip(GameObject ship)
	{
		print("Disabling " + ship);
		ship.transform.parent = GameObject.Find("ShipReserves").transform;
		ship.transform.localPosition = Vector3.zero;
		Component[] scripts = ship.GetComponentsInChildren(typeof(MonoBehaviour));
		foreach(MonoBehaviour script in scripts)
			script.enabled = false;
		ship.rigidbody.isKinematic = true;
		Component[] colliders = ship.GetComponentsInChildren(typeof(Collider));
		foreach(Collider col in colliders)
			col.enabled = false;
		Component[] renRay = ship.transform.Find("ExteriorModules").GetComponentsInChildren(typeof(LineRenderer));
		foreach(LineRenderer ren in renRay)
			ren.enabled = false;
		Component[] partRay = ship.transform.Find("ExteriorModules").GetComponentsInChildren(typeof(ParticleEmitter));
		foreach(ParticleEmitter partEmit in partRay)
			partEmit.enabled = false;
		Component[] lightRay = ship.transform.Find("ExteriorModules").GetComponentsInChildren(typeof(Light));
		foreach(Light lightEmit in lightRay)
			lightEmit.enabled = false;
		// The Transform search includes ExteriorModules itself. Each object named MuzzleFlash must
		// carry a renderer.
		Component[] textArray = ship.transform.Find("ExteriorModules").GetComponentsInChildren(typeof(Transform));
		foreach(Transform tran in textArray)
		{
			if(tran.name == "MuzzleFlash")
				tran.renderer.enabled = false;
		}
		ship.SetActive(false);
	}

	/// <summary>
	/// The ship is activated first, so the GetComponentsInChildren calls below see its children
	/// again. The reserve entry is removed even when the object has no SpaceShip; such an object
	/// stays active but keeps its parent and its disabled scripts.
	/// </summary>
	public virtual void EnableShip(GameObject ship, Vector3 Position)
	{
		print(ship.name);
		ship.SetActive(true);
		ShipsInReserve.Remove(ship);
		if((SpaceShip)(ship.GetComponent(typeof(SpaceShip))))
		{
			ship.transform.parent = null;
			// Only scripts, colliders and physics are restored here. Line renderers, particle
			// emitters, lights and muzzle-flash renderers switched off by DisableShip stay off.
			Component[] scripts = ship.gameObject.GetComponentsInChildren(typeof(MonoBehaviour));
			foreach(MonoBehaviour script in scripts)
				script.enabled = true;
			Component[] colliders = ship.GetComponentsInChildren(typeof(Collider));
			foreach(Collider col in colliders)
				col.enabled = true;
			ship.rigidbody.isKinematic = false;
			// Start is broadcast to the ship and its children to rerun their setup. The position
			// is set afterwards.
			ship.BroadcastMessage("Start");
			ship.transform.position = Position;
		}
	}

	/// <summary>
	/// Draws the text four times in outColor, shifted one pixel left, right, up and down, then once
	/// unshifted in the style's original colour. The x and y shifts each net to zero, and position
	/// is a struct copy, so the caller's Rect is unchanged. backupStyle points to the same GUIStyle
	/// object, so only restoring textColor undoes the change.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor) 
 	{
		GUIStyle backupStyle = style;
		Color backupColor = style.normal.textColor;
		style.normal.textColor = outColor;
		position.x--;
		GUI.Label(position, text, style);
		position.x += 2;
		GUI.Label(position, text, style);
		position.x--;
		position.y--;
		GUI.Label(position, text, style);
		position.y += 2;
		GUI.Label(position, text, style);
		position.y--;
		style.normal.textColor = backupColor;
		GUI.Label (position, text, style);
		style = backupStyle;
	}

	/// <summary>
	/// Same four-way outline, but the centre is drawn in inColor. The shared style is left with
	/// inColor as its text colour afterwards.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor) 
 	{
		GUIStyle backupStyle = style;
		style.normal.textColor = outColor;
		position.x--;
		GUI.Label(position, text, style);
		position.x += 2;
		GUI.Label(position, text, style);
		position.x--;
		position.y--;
		GUI.Label(position, text, style);
		position.y += 2;
		GUI.Label(position, text, style);
		position.y--;
		style.normal.textColor = inColor;
		GUI.Label (position, text, style);
		style = backupStyle;
	}

	/// <summary>
	/// Prices the hull at BaseBuyCost times the ship's hit-point share, then adds each child
	/// module's BaseBuyCost times its structure share, truncating each term to int. If
	/// GetPercentHitpoints returns 0.5 for a hull cost of 1000, the hull adds 500. Inactive
	/// children are included. The root's own FactoryInfo is in the list too and is added again only
	/// if the root also has a ModuleBase.
	/// </summary>
	public virtual int GatherShipValue( GameObject Ship )
	{
		int value = (int)(((FactoryInfo)Ship.GetComponent(typeof(FactoryInfo))).BaseBuyCost  * ((ShipStats)Ship.GetComponent(typeof(ShipStats))).GetPercentHitpoints());

        foreach(FactoryInfo fac in Ship.GetComponentsInChildren(typeof(FactoryInfo), true))
        {
            if((ModuleBase)(fac.GetComponent(typeof(ModuleBase))))
                value += (int)(fac.BaseBuyCost  * ((ModuleBase)(fac.GetComponent(typeof(ModuleBase)))).GetStructurePerc());
        }
		
		return value;
	}

	public virtual void Main () {
	
	}

	/// <summary>
	/// Rebuilds ShipsInReserve from scratch out of the children of this object's "ShipReserves"
	/// child. Each child is deactivated and removed from every UnitManager list.
	/// </summary>
	public virtual IEnumerator ClearShipReserves()
	{
		print("Checking Ship reserves");
		ShipsInReserve = new UnityScript.Lang.Array();
		foreach(Transform ship in transform.Find("ShipReserves").transform)
		{
			UnitManager.GetInstance().ClearUnitFromListALL(ship.gameObject);
			ship.gameObject.SetActive(false);
			ShipsInReserve.Add(ship.gameObject);
			// Yielding handles one ship per frame, so ShipsInReserve is only partly filled until
			// the loop ends.
			yield return null;
		}
	}

	/// <summary>
	/// Same rebuild as ClearShipReserves, except each ship is removed only from the selected player
	/// units.
	/// </summary>
	public virtual IEnumerator ClearShipFactory()
	{
		//clear the ship factory list of ships.
		ShipsInReserve = new UnityScript.Lang.Array();
		foreach(Transform ship in transform.Find("ShipReserves").transform)
		{
			UnitManager.GetInstance().RemoveSelectedPlayerUnit(ship.gameObject);
			ship.gameObject.SetActive(false);
			ShipsInReserve.Add(ship.gameObject);
			yield return null;
		}
	}
}
