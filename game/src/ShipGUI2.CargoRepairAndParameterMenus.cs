/*
 * Draws the ship's side menus with Unity's immediate-mode GUI, so each method runs on every GUI
 * event and rebuilds its controls from the current ship state. The rotation presets write an
 * orientation triple on SpaceS. The cargo list drops stock through Carg, and the repair list walks
 * ShipSt's module slots and starts repair coroutines. The energy sliders and the combat parameter
 * editor write their values straight back to fields. Scroll offsets, UpClicked and AmountToDrop
 * are kept on the class between frames. Several menus finish by playing a click sound when a
 * control has consumed the current event.
 */
using UnityEngine;
using UnityScript.Lang;

public partial class ShipGUI2 : MonoBehaviour {

/// <summary>
/// Each button writes all three of side1, up1 and back1 together, so no value from an earlier
/// choice is left behind. Front is all zeros, and Back is marked by up1 = -2 rather than by back1.
/// </summary>
public virtual void RotationMenuAttached (int windowID) {
		GUILayout.BeginVertical ();
		if (GUILayout.Button("Above","Button2",GUILayout.Width (30))) {
			SpaceS.side1 = 0;
			SpaceS.up1 = 1;
			SpaceS.back1 = 0;
		}
		if (GUILayout.Button("Bottom","Button2",GUILayout.Width (30))) {
			SpaceS.side1 = 0;
			SpaceS.up1 = -1;
			SpaceS.back1 = 0;
		}
		if (GUILayout.Button("Back","Button2",GUILayout.Width (30))) {
			SpaceS.side1 = 0;
			SpaceS.up1 = -2;
			SpaceS.back1 = 0;
		}
		if (GUILayout.Button("Front","Button2",GUILayout.Width (30))) {
			SpaceS.side1 = 0;
			SpaceS.up1 = 0;
			SpaceS.back1 = 0;
		}
		if (GUILayout.Button("Right","Button2",GUILayout.Width (30))) {
			SpaceS.side1 = 1;
			SpaceS.up1 = 0;
			SpaceS.back1 = 0;
		}
		if (GUILayout.Button("Left","Button2",GUILayout.Width (30))) {
			SpaceS.side1 = -1;
			SpaceS.up1 = 0;
			SpaceS.back1 = 0;
		}
		// Controls call Event.Use on input they handle, which turns the event type into Used, so
		// the check below fires once after any button here was clicked.
		GUILayout.EndVertical ();
		
		// Sound when entering menu
		if(Event.current.type == EventType.Used) PlayClickSound();
	}


public virtual void CargoMenu() {
    // Carg is a Unity object, so a missing or destroyed cargo component tests false and nothing is
    // drawn.
    if(!Carg) return; // SystemImage/SpaceStation dont have ship cargo
	GUILayout.BeginArea (ExtraMenuWindowRect,string.Empty);
	GUILayout.Label (CargoSpace_ + " :" + Carg.UsedCargoSpace + " / " + Carg.TotalCargoSpace);
    DrawOutline(GUILayoutUtility.GetLastRect(), CargoSpace_ + " :" + Carg.UsedCargoSpace + " / " + Carg.TotalCargoSpace, GUI.skin.GetStyle("Label"), new Color(0, 0, 0));
	GUILayout.BeginHorizontal();
	GUILayout.Label(DropAmount_ + " :",GUILayout.Width(90));
    DrawOutline (GUILayoutUtility.GetLastRect(), DropAmount_ + " :", GUI.skin.GetStyle("Label"), new Color(0,0,0));
	int parsedAmount;
	// The field allows three characters, so amounts run up to 999. While the text does not parse,
	// for example when it is empty, AmountToDrop keeps its old value and the field shows that
	// number again on the next frame.
	if (int.TryParse(GUILayout.TextField(AmountToDrop + "",3, GUILayout.Width(30)), out parsedAmount)) AmountToDrop = parsedAmount;
	GUILayout.EndHorizontal();
	GUILayout.Space(2);
	GUILayout.BeginVertical();
	CargoScrollVect = GUILayout.BeginScrollView (CargoScrollVect);
	
	GUILayout.BeginHorizontal();
	GUILayout.Label(Nukes_+":",GUILayout.Width(110));
    DrawOutline(GUILayoutUtility.GetLastRect(), Nukes_ +":", GUI.skin.GetStyle("Label"), new Color(0,0,0));
	GUILayout.Label( Carg.NukeAmmo+"",GUILayout.Width(45));
    DrawOutline(GUILayoutUtility.GetLastRect(), Carg.NukeAmmo + "", GUI.skin.GetStyle("Label"), new Color(0,0,0));
	// int.Parse of AmountToDrop + "" gives back the same integer. The string key chooses which
	// stock DropAmmo reduces.
	if (GUILayout.Button(new GUIContent("","Drop cargo"),"CargoDrop"))Carg.DropAmmo("NukeAmmo",int.Parse(AmountToDrop + ""));
	GUILayout.EndHorizontal();
	
	GUILayout.BeginHorizontal();
	GUILayout.Label(Torpedoes_+":",GUILayout.Width(110));
    DrawOutline(GUILayoutUtility.GetLastRect(), Torpedoes_ +":", GUI.skin.GetStyle("Label"), new Color(0,0,0));
	GUILayout.Label( Carg.Torpedoes+"",GUILayout.Width(45));
    DrawOutline(GUILayoutUtility.GetLastRect(), Carg.Torpedoes + "", GUI.skin.GetStyle("Label"), new Color(0,0,0));
	if (GUILayout.Button(new GUIContent("","Drop cargo"),"CargoDrop")) Carg.DropAmmo("Torpedoes",int.Parse(AmountToDrop + ""));
	GUILayout.EndHorizontal();
	
	GUILayout.BeginHorizontal ();
	GUILayout.Label(Missiles_+":",GUILayout.Width(110));
    DrawOutline(GUILayoutUtility.GetLastRect(), Missiles_ + ":", GUI.skin.GetStyle("Label"), new Color(0, 0, 0));
	GUILayout.Label( Carg.Missiles+"",GUILayout.Width(45));
    DrawOutline(GUILayoutUtility.GetLastRect(), Carg.Missiles + "", GUI.skin.GetStyle("Label"), new Color(0, 0, 0));
	if (GUILayout.Button(new GUIContent("","Drop cargo"),"CargoDrop"))Carg.DropAmmo("Missiles",int.Parse(AmountToDrop + ""));
	GUILayout.EndHorizontal();
	
	
	GUILayout.BeginHorizontal();
	GUILayout.Label(Slugs_+":",GUILayout.Width(110));
    DrawOutline(GUILayoutUtility.GetLastRect(), Slugs_ + ":", GUI.skin.GetStyle("Label"), new Color(0, 0, 0));
	GUILayout.Label( Carg.CannonAmmo+"",GUILayout.Width(45));
    DrawOutline(GUILayoutUtility.GetLastRect(), Carg.CannonAmmo + "", GUI.skin.GetStyle("Label"), new Color(0, 0, 0));
	if (GUILayout.Button(new GUIContent("","Drop cargo"),"CargoDrop"))Carg.DropAmmo("Slugs"+"",int.Parse(AmountToDrop + ""));
	GUILayout.EndHorizontal();
	
	// Only goods with a positive amount get a row. The index i is passed to ReleaseCargoAmount, so
	// TradeName and TradeAmount must line up by index.
	for(int i = 0; i < TradeName.length; i++){
		if(TradeAmount[i] > 0){
			GUILayout.BeginHorizontal();
			GUILayout.Label((string)TradeName[i],GUILayout.Width(110));
            DrawOutline(GUILayoutUtility.GetLastRect(), (string)TradeName[i], GUI.skin.GetStyle("Label"), new Color(0, 0, 0));
			GUILayout.Label( TradeAmount[i]+"",GUILayout.Width(45));
            DrawOutline(GUILayoutUtility.GetLastRect(), TradeAmount[i] + "", GUI.skin.GetStyle("Label"), new Color(0, 0, 0));
			if (GUILayout.Button(new GUIContent("","Drop cargo"),"CargoDrop"))Carg.ReleaseCargoAmount(i,int.Parse(AmountToDrop + ""));
			GUILayout.EndHorizontal();
		}
	}
	GUILayout.EndScrollView ();
	GUILayout.EndVertical ();
	
	// Sound when entering menu
	if(Event.current.type == EventType.Used) PlayClickSound();
	GUILayout.EndArea ();
}

/// <summary>
/// The list shows interior slots first, then exterior slots, and hides the first UpClicked of them.
/// The arrow buttons at the top and bottom change UpClicked to scroll.
/// </summary>
public virtual void RepairModules () {
		Array slots = new Array();
		foreach (Transform Module_Child in ShipSt.InteriorModulePL) {
			slots.Add (Module_Child);
		}
		foreach (Transform Module_Child in ShipSt.ExteriorModulePL) {
			slots.Add (Module_Child);
		}
		
		int totals = 0;
		Rect arrowRect = RepairModuleRect;
		arrowRect.width = 20;
		arrowRect.height = 20;
		// Centres the arrow horizontally inside the box, because controls in a GUILayout area use
		// coordinates relative to that area.
		arrowRect.x = ((RepairModuleRect.width/2) - (arrowRect.width/2));
		GUI.Box(RepairModuleRect, string.Empty);
		GUILayout.BeginArea(RepairModuleRect, string.Empty);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// The top arrow scrolls back one slot and stops at zero.
		if(GUI.Button(arrowRect,string.Empty,"MiniArrow") && UpClicked > 0) {
					print("Down");
					UpClicked = UpClicked - 1;
				}	
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		// The list area starts 10 pixels below the top arrow, and RepairModuleRectInside is placed
		// inside it to clip the rows.
		Rect listRect = RepairModuleRect;
		listRect.y = 10;
		listRect.height = listRect.height - 10;
		listRect.x = 0;
		GUILayout.BeginArea(listRect,string.Empty);
        GUILayout.BeginArea(RepairModuleRectInside,string.Empty);
		
		
		ModuleBase module = null;
		int i = 0;
		bool moduleFound = false;
		Color normalColor = GUI.color;
		int count = 0;
		foreach (Transform slot in slots) {
			// count goes up for every slot, including empty ones, so the scroll offset counts
			// slots, not drawn rows.
			if(count >= UpClicked && slot.childCount > 0 && slot.childCount > 0) {
				moduleFound = false;
				i = 0;
				// i ends as the child index of the first child with a ModuleBase, and GetChild(i)
				// hands that same child to the repair order.
				foreach (Transform child in slot) {
					if(child.GetComponent(typeof(ModuleBase))) {
						moduleFound = true;
						module = (ModuleBase)child.GetComponent(typeof(ModuleBase));
						break;
					}
					i++;
				} // enforeach	
				if(moduleFound){
					totals++;
					GUILayout.BeginHorizontal ();               
					// The repair toggle appears only while armour or structure is below its
					// maximum. Its icon shows whether the module is already repairing.
					if(module.MaxArmor > module.Armor || module.Structure < module.MaxStructure){
							if(module.Repairing) {
								if(GUILayout.Button(new GUIContent(RepairOn),"RepairModules")) RepairModuleOrd(slot.GetChild(i));
							} else {
								if(GUILayout.Button(new GUIContent(RepairOff),"RepairModules")) RepairModuleOrd(slot.GetChild(i));
							}							
						}             
					// Lerp clamps t to 0..1. For example, Armor 10, Structure 30 and MaxStructure
					// 60 give 40/70 ≈ 0.57, a colour just past halfway from ColorZero to ColorMax.
					GUI.color = Color.Lerp(ColorZero,ColorMax,(((module.Armor + module.Structure) *1.0f) / ((module.Armor + module.MaxStructure) *1.0f)));
					GUILayout.Label(module.ModuleName,"RepairModulesText");
					GUI.color = normalColor;
					GUILayout.EndHorizontal();
				} // moduleFound
			} // UpClicked
			
			count++;
		}
		
				// Puts back the colour saved before the loop, so tinted labels do not affect later
				// GUI.
				GUI.color = normalColor;
				// Sound when entering menu
				if(Event.current.type == EventType.Used) PlayClickSound();
		// Closes the two inner list areas. The outer area opened on RepairModuleRect stays open
		// for the bottom arrow and closes last.
		GUILayout.EndArea();
        GUILayout.EndArea();
        GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();		
		
          // Moves the same arrow rect to the bottom edge of the box.
          arrowRect.y = RepairModuleRect.height - arrowRect.height;
          Vector2 pivot = new Vector2(arrowRect.x + arrowRect.width * 0.5f, arrowRect.y + arrowRect.height * 0.5f);
          Matrix4x4 oldMatrix = GUI.matrix;
          GUIUtility.RotateAroundPivot(180, pivot);
	      // This arrow is drawn rotated 180 degrees about its own centre, so the same "MiniArrow"
	      // style points down. It moves the list forward one entry, up to slots.length -
	      // ModuleCMod.
	      if (GUI.Button(arrowRect,string.Empty,"MiniArrow") && UpClicked < (slots.length - ModuleCMod)) {
			      UpClicked = UpClicked + 1;
			      print("Up");
		      }	
          // Without this restore, everything drawn after this point would also be rotated 180
          // degrees.
          GUI.matrix = oldMatrix;
		      
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	
	}
    
 /// <summary>
 /// The coroutine runs on this component, so it stops if this MonoBehaviour is disabled or
 /// destroyed.
 /// </summary>
 public virtual void RepairModuleOrd(Transform SHPM) {
        StartCoroutine(ShipSt.RepairModuleBy(SHPM));
	}

public virtual void ManageShipEnergyWindow () {
 // SpaceS tests false when there is no spaceship component, and then no sliders are drawn.
 if(!SpaceS) return; //spacestations and shipimages dont have spaceship
    GUILayout.BeginArea(ExtraMenuWindowRect, string.Empty);
    GUILayout.Space(5);
    GUILayout.BeginHorizontal();
    GUILayout.Space(5);
    if (GUILayout.Button(new GUIContent(string.Empty, "All to 100"), "100EnergyTexture")) allTo100();
    GUILayout.EndHorizontal();
    GUILayout.Space(3);
    GUILayout.BeginHorizontal(GUILayout.Width(200));
    GUILayout.Label(new GUIContent(string.Empty, "Energy to Weapons"), "WeaponsTexture");
    // The slider works in tenths. The stored value divided by 10 is shown on a 0–20 track, and the
    // result times 10 is cut to an int. So stored values run 0 to 200, and a slider at 7.46 stores
    // 74.
    WeaponPower = (int)((GUILayout.HorizontalSlider(WeaponPower / 10, 0, 20, GUILayout.Width(SliderLengthEnergy))) * 10);
    GUILayout.Label(WeaponPower + "%", "EnergyPerc");
    GUILayout.EndHorizontal();

    GUILayout.BeginHorizontal(GUILayout.Width(200));
    GUILayout.Label(new GUIContent(string.Empty, "Energy to Engine"), "EngineTexture");
    EnginePower = (int)((GUILayout.HorizontalSlider(EnginePower / 10, 0, 20, GUILayout.Width(SliderLengthEnergy))) * 10);
    GUILayout.Label(EnginePower + "%", "EnergyPerc");
    GUILayout.EndHorizontal();

    GUILayout.BeginHorizontal(GUILayout.Width(200));
    GUILayout.Label(new GUIContent(string.Empty, "Energy to Systems"), "SystemsTexture");
    RepairPower = (int)((GUILayout.HorizontalSlider(RepairPower / 10, 0, 20, GUILayout.Width(SliderLengthEnergy))) * 10);
    GUILayout.Label(RepairPower + "%", "EnergyPerc");
    GUILayout.EndHorizontal();
    GUILayout.EndArea();
	
}

	
	/// <summary>
	/// Clears all seven menu visibility flags, so that one menu can be opened alone afterwards.
	/// </summary>
	public virtual void AllMenusOff() {
		ShowDroneMenu = false;
		ShowConstructionMenu = false;
		ShowCombatParameters = false;
		ShowRotateMenu = false;
		ShowCargoMenu = false;
		ShowRepairArmorL = false;
		ShowEnergyShipMenu = false;
	}

public virtual void CparamMenu () {
        GUILayout.BeginArea(CParameterWindowRect,string.Empty);
		scrollViewVectorCPara = GUILayout.BeginScrollView (scrollViewVectorCPara);
		GUILayout.BeginHorizontal();
		GUILayout.Label("Attack Range",GUILayout.Width(120));
			int parsedRange;
			// Because the field is rebuilt from SpaceS.AttackRange each frame and failed parses
			// are ignored, the field cannot stay empty; it snaps back to the last valid number.
			if (int.TryParse(GUILayout.TextField(SpaceS.AttackRange + "",5), out parsedRange)) SpaceS.AttackRange = parsedRange;
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label("Seek Enemy Range",GUILayout.Width(120));
			int parsedSeek;
			if (int.TryParse(GUILayout.TextField(SpaceS.SeekTargetDistance + "",5), out parsedSeek)) SpaceS.SeekTargetDistance = parsedSeek;
		GUILayout.EndHorizontal();
		
		GUILayout.Label("Priority Targets");
		GUILayout.BeginHorizontal();
		if(GUILayout.Button("First",GUILayout.Width(60))){
			// Each click moves the priority on by one and wraps from 9 back to 0. For example, 9
			// becomes 10, which is reset to 0.
			SpaceS.PriorityTargets[0] = SpaceS.PriorityTargets[0] + 1;
			if(SpaceS.PriorityTargets[0] == 10) SpaceS.PriorityTargets[0] = 0;
		}
		
			// The int is cast to the Type enum only for its label text. A value with no named
			// member prints as its number.
			Priorty1 = (Type)SpaceS.PriorityTargets[0];
		GUILayout.Label(Priorty1 + "");
		
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		if(GUILayout.Button("Second",GUILayout.Width(60))){
			SpaceS.PriorityTargets[1] = SpaceS.PriorityTargets[1] + 1;
			if(SpaceS.PriorityTargets[1] == 10) SpaceS.PriorityTargets[1] = 0;
		}
			Priorty2 = (Type)SpaceS.PriorityTargets[1];
		GUILayout.Label(Priorty2 + "");
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		if(GUILayout.Button("Third",GUILayout.Width(60))){
			SpaceS.PriorityTargets[2] = SpaceS.PriorityTargets[2] + 1;
			if(SpaceS.PriorityTargets[2] == 10) SpaceS.PriorityTargets[2] = 0;
		}
			Priorty3 = (Type)SpaceS.PriorityTargets[2];
		GUILayout.Label(Priorty3 + "");
		GUILayout.EndHorizontal();
		
		
		GUILayout.EndScrollView();		
		if(GUILayout.Button("Close Menu")){
			ShowCombatParameters = false;
		}
		// The strip is 20 pixels high and 10000 wide, so the whole top edge acts as the drag
		// handle at any window width.
		GUI.DragWindow(new Rect(0,0, 10000, 20));
		
		// Sound when entering menu
		if(Event.current.type == EventType.Used) PlayClickSound();
        GUILayout.EndArea();
	}

}
