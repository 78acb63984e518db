/*
 * Runs the ship-fitting screen for the player's fleet. It picks a hardpoint or module under the
 * mouse by raycasting from a render camera, and reads the picked object's name suffix into a size
 * and a mount type. It draws the category toggles and the construction list with immediate-mode
 * GUI. It moves the selected ship's module transforms onto layer 21 and back to layer 11 as
 * categories change. The Show* flags, the HPSelected* fields and SelectedShip are the shared
 * state. CloseAllButtons resets the flags and the layers before a toggle sets up a new category,
 * and ExitInventory tears the whole screen down.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using Boo.Lang;

public partial class InventoryAndMod2
	:	MonoBehaviour
{
	/// <summary>
	/// Acts only on the frame the left button goes down while a ship is selected. It casts two rays
	/// through the mouse position from RenderCam2's camera. The first ray is limited to RenderLayer
	/// and takes the hit collider's parent. The second ray takes the parent only when the collider
	/// carries a ModuleBase. When both rays hit, the second result overwrites HPSelected.
	/// </summary>
	public virtual   void  SelectHarpointFromShip (){
        if(Input.GetMouseButtonDown(0) && (SelectedShip))
        {
            RaycastHit hit = new RaycastHit();
            if(Physics.Raycast(RenderCam2.camera.ScreenPointToRay(Input.mousePosition),out hit , RenderCam2.camera.farClipPlane , RenderLayer)){
			        if(hit.collider)
				    {
						            MonoBehaviour.print(hit.collider.transform.parent.name);
						            if(hit.collider.transform.parent)
						            {
						                 HPSelected = hit.collider.transform.parent;
						                 DoPlacementData(HPSelected);
						                 ArmorLoc = false;
						            }
					
			        }
        
			}

			// 1<<20 is the bit for layer 20, so the inverted mask lets the second ray hit every
			// layer except 20.
			int RayGS = 1<<20 ;
			if(Physics.Raycast(RenderCam2.camera.ScreenPointToRay(Input.mousePosition),out hit , RenderCam2.camera.farClipPlane , ~RayGS)){
					    if(hit.collider)
					    {
						            MonoBehaviour.print(hit.collider.transform.name);
						            if(hit.collider.GetComponent(typeof( ModuleBase)))
						            {
						                 HPSelected = hit.collider.transform.parent;
						                 DoPlacementData(HPSelected);
						                 ArmorLoc = false;
						            }
					
					    }
        		}


        }
    	
	}
	
	/// <summary>
	/// Clears the outputs, then climbs parents until it finds a name containing an underscore;
	/// every recursive level clears them again, so the level that parses wins. If no ancestor has
	/// an underscore, the strings stay empty and the type stays false. HPSelectedSizeValue is never
	/// cleared, so it keeps its old value when the size letter is unknown.
	/// </summary>
	public virtual   void  DoPlacementData ( Transform HPSelected  ){
		HPSelectedString = string.Empty;
		HPSelectedSize = string.Empty;
		HPSelectedType = false;
		if(HPSelected.name.IndexOf("_")==-1)
		{
			if(HPSelected.parent)
				DoPlacementData(HPSelected.parent );
		}
		else
		{
				// The suffix starts at the first underscore and keeps it. For example, "HP_MF"
				// gives "_MF".
				if(!string.IsNullOrEmpty((HPSelected).name.Substring((HPSelected.name.IndexOf("_"))) ))
				HPSelectedString = HPSelectedString = (HPSelected.name.Substring((HPSelected.name.IndexOf("_"))) );
			if((HPSelectedString).Length > 0)
			{
 					// The character right after the underscore is the size code. In "_MF" it is
 					// "M", which maps to Medium with value 1; S, L and H map to 0, 2 and 3.
 					HPSelectedSize = HPSelectedString.Substring(1, 1);
 					if(HPSelectedSize == "S")
 				    {
 					    HPSelectedSizeValue = 0;
 					    HPSelectedSize = "Small";
 				    }
 				    if(HPSelectedSize == "M")
 				    {
 					    HPSelectedSizeValue = 1;
 					    HPSelectedSize = "Medium";
 				    }
 				    if(HPSelectedSize == "L")
 				    {
 					    HPSelectedSizeValue = 2;
 					    HPSelectedSize = "Large";
 				    }
 				    if(HPSelectedSize == "H")
 				    {
 					    HPSelectedSizeValue = 3;
 					    HPSelectedSize = "VeryLarge";
 				    }
			}
			// The whole suffix is searched, so T or F can sit anywhere after the underscore. F is
			// tested last, so a suffix holding both letters ends up true; "_MF" gives true.
			if(HPSelectedString.Length> 1)
			{
					    if(HPSelectedString.Contains("T"))
					    	HPSelectedType = false;
					     if(HPSelectedString.Contains("F"))
					    	HPSelectedType = true;
			}
		}
	}
	
	/// <summary>
	/// SendMessage with DontRequireReceiver does not raise an error when nothing on the fleet
	/// handles UpdateSpace. Opening always starts in the exterior view.
	/// </summary>
	public virtual   void  ShowInventorybool ( bool   bol  ){
        PlayerFleet.SendMessage("UpdateSpace", SendMessageOptions.DontRequireReceiver);
        ShowInventory = bol;
        ShowExternal = true;
        ShowInternal = false;	
	}
	
	/// <summary>
	/// GUILayout.Toggle returns the control's current on-state, and each flag is passed in as that
	/// state. So a block runs on every call while its flag is true, and the inner !flag guard
	/// limits setup to the call that switches it on. Nothing here switches a flag off; each toggle
	/// clears the others through CloseAllButtons.
	/// </summary>
	public virtual   void  InventoryOptions (){
        GUILayout.BeginArea(InventoryOptRect);
        GUILayout.BeginHorizontal();
        
		    if(GUILayout.Toggle(ShowStructArmor, this.  StructureArmor_, "ButtonMenu"))
		    {
			    ArmorLoc = false;
			    if(!ShowStructArmor)
				    {
					    // ModType and HPInterior may be set before CloseAllButtons, because that
					    // method never touches either field.
					    ModType = ModuleTyp.Armor;
					    HPInterior = ModuleLoc.Armor;
					    CloseAllButtons();
					    showShipModules = true;
					    ShowStructArmor = true;
				    }
			
		    }
		    if(GUILayout.Toggle(ShowBridge,  this.AIBridge_, "ButtonMenu"))
		    {
			    ArmorLoc = false;
			    if(!ShowBridge)
				    {
					    CloseAllButtons();
					    ModType = ModuleTyp.Bridge;
					    showShipModules = true;
					    ShowBridge = true;
					    ShowSpecific = true;
					     HPInterior = ModuleLoc.Interior;
				    }	
		    }
		    if(GUILayout.Toggle(ShowPower, this. Power_, "ButtonMenu"))
		    {
			    ArmorLoc = false;
			    if(!ShowPower)
				    {
					    ModType = ModuleTyp.EnergyPlant;
					    CloseAllButtons();
					    showShipModules = true;
					    ShowPower = true;
					    ShowSpecific = true;
					     HPInterior = ModuleLoc.Interior;
				    }			
		    }
		    if(GUILayout.Toggle(ShowPropulsion, this.Propulsion_, "ButtonMenu"))
		    {
			    ArmorLoc = false;
			    if(!ShowPropulsion)
				    {
					    ModType = ModuleTyp.Engine;
					    CloseAllButtons();
					    showShipModules = true;
					    ShowPropulsion = true;
					    ShowSpecific = true;	
					     HPInterior = ModuleLoc.Interior;		    
				    }
			
		    }
		   
		    // The Exterior toggle also does nothing while ResetExternal is set.
		    if(GUILayout.Toggle(ShowExternal,  this.  Externalmounts_, "ButtonMenu") && !ResetExternal)
		    {
			    ArmorLoc = false;
			    if(!ShowExternal)
			    {
				    CloseAllButtons();
				    SetToExternal();
				    ShowExternal = true;
				    showShipModules = true;
				     HPInterior = ModuleLoc.Exterior;
			    }
			
		    }
		        // GetLastRect is relative to the layout area, so the area's offset is added to get
		        // screen GUI coordinates. Mouse y is flipped because Input.mousePosition counts
		        // from the bottom and GUI counts from the top. While the button is held over the
		        // Exterior toggle, the exterior setup is reapplied on every call, whatever the
		        // toggle state.
		        Rect lastRect = GUILayoutUtility.GetLastRect();
                  lastRect.x += InventoryOptRect.x;
                lastRect.y += InventoryOptRect.y;
                
                    if(lastRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y  )) && Input.GetMouseButton(0))
                	{
							    	CloseAllButtons();
							    SetToExternal();
							    ShowExternal = true;
							    showShipModules = true;
							     HPInterior = ModuleLoc.Exterior;
				}	
				if(GUILayout.Toggle(ShowInternal,  this.  Internalmodules_, "ButtonMenu"))
			    {
				    ArmorLoc = false;
				    if(!ShowInternal)
				    {
					    // Exterior modules get SetTransparent so that the interior slots behind
					    // them can be seen.
					    SelectedShip.transform.Find("ExteriorModules").BroadcastMessage("SetTransparent", SendMessageOptions.DontRequireReceiver);
					    CloseAllButtons();
					     HPInterior = ModuleLoc.Interior;
					    ShowInternal = true;
					    showShipModules = true;
				    }
				
			    }
			    // This is the same held-button hit test, now for the Interior toggle, which was
			    // the last control drawn.
			    lastRect = GUILayoutUtility.GetLastRect();
                lastRect.x += InventoryOptRect.x;
                lastRect.y += InventoryOptRect.y;
                if(lastRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y  )) && Input.GetMouseButton(0))
                	{
							SelectedShip.transform.Find("ExteriorModules").BroadcastMessage("SetTransparent", SendMessageOptions.DontRequireReceiver);
							CloseAllButtons();
							 HPInterior = ModuleLoc.Interior;
							ShowInternal = true;
							showShipModules = true;
				}
				
		    if(GUILayout.Toggle(ShowDrones, this.Drones_, "ButtonMenu"))
		    {
			    ArmorLoc = false;
			    if(!ShowDrones)
				    {
					    ModType = ModuleTyp.Drone;
					     HPInterior = ModuleLoc.Interior;
					    CloseAllButtons();
					   
					    showShipModules = true;
					    ShowDrones = true;
					    ShowSpecific = true;
				    }
			
		    }
		    GUILayout.EndHorizontal();
		    // The second row holds the sub-categories of the interior or exterior view, centred
		    // between two flexible spaces.
		    GUILayout.BeginHorizontal();
		    GUILayout.FlexibleSpace();
		    if(ShowInternal)
		    {
				        ArmorLoc = false;
				        // Sensors has no !ShowSensors guard. While it is on, CloseAllButtons and
				        // this setup run again on every call.
				        if(GUILayout.Toggle(ShowSensors, this. Sensors_, "ButtonMenu"))
					    {
				        		 ModType = ModuleTyp.Radar;
						        ArmorLoc = false;
							    CloseAllButtons();
							    showShipModules = true;
							    ShowExternal = false;
							    ShowSensors = true;
							    ShowSpecific = true;
					    }
						        if(GUILayout.Toggle(ShowCargo, this. CargoAmmo_, "ButtonMenu"))
							    {
								    ArmorLoc = false;
								    if(!ShowCargo)
									    {
						 					HPInterior = ModuleLoc.Interior;
						 					ModType = ModuleTyp.Cargo;
											CloseAllButtons();
											showShipModules = true;
											ShowCargo = true;
											ShowSpecific = true;
									    }
								
							    }
				        // The toggles above call CloseAllButtons, which clears ShowInternal.
				        // Setting it back keeps this second row visible.
				        ShowInternal = true;
		    }
		    if(ShowExternal)
		    {
			    // Offensive and Defence have no guard either. While one is on, CloseAllButtons,
			    // and with it the layer reset on the selected ship, runs on every call.
			    if(GUILayout.Toggle(ShowOffensive, this.Offensive_, "ButtonMenu"))
				    {
					    ArmorLoc = false;
					    	CloseAllButtons();
						    showShipModules = true;
						    HPInterior = ModuleLoc.Exterior;
						    ShowOffensive = true;
						     ShowSpecific = true;
				    }
			    if(GUILayout.Toggle(ShowDefence, this.Defense_, "ButtonMenu"))
				    {
						    	ArmorLoc = false;
						    	CloseAllButtons();
						    	showShipModules = true;
						    	 HPInterior = ModuleLoc.Exterior;
						    	ShowDefence = true;
						    	ShowSpecific = true;
				    }
				  
				
				// This restores ShowExternal after CloseAllButtons cleared it, for the same reason
				// as the interior row.
				ShowExternal = true;
			}
				    
        GUILayout.FlexibleSpace();		    
		 GUILayout.EndHorizontal();
       GUILayout.EndArea();
       
       
    }
    
	/// <summary>
	/// Puts the selected ship's modules back on layer 11 first, then clears every category flag.
	/// ModType and HPInterior are left unchanged.
	/// </summary>
	public virtual   void  CloseAllButtons (){
		RemoveHardpointFromSelected();
		showShipModules = false;
	    ShowDefence = false;
	    ShowCounter = false;
	    ShowTracking = false;
	    ShowOffensive = false;
	    ShowThrusters = false;
	    ShowCargo = false;
	    ShowFleetCargo = false;
	    ShowMisc = false;
		ShowInternal = false;
	    ShowExternal = false;
	    ShowInternal = false;
	    ShowPropulsion = false;
	    ShowBridge = false;
	    ShowPower = false;
	    ShowDrones = false;
	    ShowStructArmor = false;
	    ShowSpecific = false; 
	    ShowSensors = false;
	    ShowAllPlayerInventory = false;  
	}
	
	/// <summary>
	/// SelectedShip is cleared before CloseAllButtons, so the layer reset inside it finds no ship.
	/// ExitInventory then resets the layers across the fleet. A module still being dragged is
	/// removed from the ship last.
	/// </summary>
	public virtual   void  CloseAllInventory (){
		ShowInventory = false; 
    	ShowModules = false;
		ShowExternal = false;
        ShowInternal = false;
        	SelectedShip = null;
	    CloseAllButtons();
		if(RenderCam)
	    	RenderCam.gameObject.SetActive(false);
	    ExitInventory();
	    // StopCoroutine by name only stops a coroutine that was started by that same string name.
	    StopCoroutine("Looper");
        if(DragItem)RemoveModuleFromShip(DragItem.transform);
	}
	
	/// <summary>
	/// Turns every main inventory panel, ship modification and the render camera on or off
	/// together.
	/// </summary>
	public virtual   void  ToggleAll ( bool   bol  ){
		ShowMinerals = bol;
		ShowModules = bol;
		showShipModules = bol;
		ShowConstruction = bol;
		ModifyShip = bol;
		ShowAllInventory = bol;
		ShowShow = bol;
		if(RenderCam)RenderCam.gameObject.SetActive(bol);
	}
	
	/// <summary>
	/// Teardown order matters here. The flags and selection are cleared first, so
	/// RemoveHardPointsReps skips no fleet ship. SetMaterialsToNormalForAllShips still sees
	/// Moddable set, because Moddable is cleared only near the end.
	/// </summary>
	public virtual   void  ExitInventory (){
		ToggleAll(false);
		CloseAllButtons();
        if(RenderCam)RenderCam.gameObject.SetActive(false);
        HPSelected = null;
		SelectedShip = null;
		SelectedHPModule = null;
		HPSelectedScript = null;
		RemoveHardPointsReps();
		SetMaterialsToNormalForAllShips();
		if(RenderCam)
        {
        	// The render camera is parented back under the scene object named "Cameras".
        	RenderCam.parent = GameObject.Find("Cameras").transform;
        	RenderCam.gameObject.SetActive(false);
        }
       // In the FleetControl scene, leaving starts loading the solar view; in other scenes it
       // re-enables the GUITest behaviour on "Gui" when that exists.
       if(Application.loadedLevelName == "FleetControl") 
			    StartCoroutine_Auto(GameControlSolarM.GetInstance().LoadSolarFromFleetControl());
			    else
			        if(GameObject.Find("Gui") && GameObject.Find("Gui").GetComponent(typeof(GUITest)) )
			            (GameObject.Find("Gui").GetComponent(typeof(GUITest)) as Behaviour).enabled = true;
        // Puts the bridge and every interior module transform of each player unit back on layer
        // 11; exterior modules are not handled in this loop.
        foreach (GameObject item in (UnitManager.GetInstance().PlayerUnitsList as System.Collections.IEnumerable))
        {
            if(item)
            {
	                if(item.transform.Find("Bridge"))
	                	foreach(Transform getChild in item.transform.Find("Bridge").GetComponentsInChildren(typeof(Transform)))
            			    getChild.gameObject.layer = 11;
	                var Interior = item.transform.Find("InteriorModules");
	                foreach (Transform child in (Interior as System.Collections.IEnumerable))
	                {
	                    foreach(Transform getChild in child.GetComponentsInChildren(typeof(Transform)))
	            			getChild.gameObject.layer = 11;
	                }

            }
        }
        // Fleet ships are locked against modification again, the fleet collider is re-enabled and
        // the fleet is told to display its first ship.
        if(PlayerFleet)
        {
	        foreach (Transform item in PlayerFleet.transform)
	        {
	        	if(item.GetComponent(typeof(SpaceShip)))
	        	{
	        	(item.GetComponent(typeof(SpaceShip)) as SpaceShip).Moddable = false;	 
	        		
	        	}
	      	}	
	      	
	      	
	      	if(PlayerFleet.collider)
	      		PlayerFleet.collider.enabled = true;
	      		PlayerFleet.SendMessage("DisplayFirstShip", SendMessageOptions.DontRequireReceiver);
        }
	}
	
	/// <summary>
	/// Only ships whose SpaceShip component has Moddable set receive SetNormal. A null entry is
	/// skipped, but a live entry must carry a SpaceShip component.
	/// </summary>
	public virtual   void  SetMaterialsToNormalForAllShips (){
		foreach (Transform item in (ShipsInList as System.Collections.IEnumerable)){
			if(item)
			{
				if((item.GetComponent(typeof(SpaceShip)) as SpaceShip).  Moddable )
				{
					item.BroadcastMessage("SetNormal", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	
	/// <summary>
	/// Moves the selected ship's module transforms onto layer 21, the layer that
	/// RemoveHardpointFromSelected turns back into 11. The exterior view reaches one level below
	/// each mount, not deeper. The interior view takes every transform under Bridge and under each
	/// interior slot. With neither view on, only the bridge and the interior slots that contain a
	/// ModuleBase are moved.
	/// </summary>
	public virtual   void  ShipModules (){
		if(!SelectedShip)return;

			if(ShowExternal || ShowInternal)
			{
				if(ShowExternal)
			    {
					foreach (Transform child in (SelectedShip.transform.Find("ExteriorModules") as System.Collections.IEnumerable))
					foreach (Transform getChild in (child as System.Collections.IEnumerable))
					{
						getChild.gameObject.layer = 21;
					}
				}
		    	if(ShowInternal)
			    {
					if(SelectedShip.transform.Find("Bridge"))
					foreach(Transform getChild in SelectedShip.transform.Find("Bridge").GetComponentsInChildren(typeof(Transform)))
					getChild.gameObject.layer = 21;
					var Interior = SelectedShip.transform.Find("InteriorModules");
			        foreach (Transform getChild in (Interior as System.Collections.IEnumerable))
				    {
							foreach(Transform getChild2 in getChild.GetComponentsInChildren(typeof(Transform)))
							getChild2.gameObject.layer = 21;
					}
			 }
		    }
		    else
		    {	                				    
		    	if(SelectedShip.transform.Find("Bridge"))
				foreach(Transform getChild in SelectedShip.transform.Find("Bridge").GetComponentsInChildren(typeof(Transform)))
				getChild.gameObject.layer = 21;
				var Interior = SelectedShip.transform.Find("InteriorModules");
			        foreach (Transform getChild in (Interior as System.Collections.IEnumerable))
				    {
				    	if(getChild.GetComponentInChildren(typeof(ModuleBase)))
				    	{
							foreach(Transform getChild2 in getChild.GetComponentsInChildren(typeof(Transform)))
							getChild2.gameObject.layer = 21;
						}
					}											      
		    }
	}
	
	/// <summary>
	/// This reverses ShipModules for the selected ship by setting layer 11. It covers the same
	/// depth: grandchildren for exterior mounts and full subtrees for the bridge and interior
	/// slots.
	/// </summary>
	public virtual   void  RemoveHardpointFromSelected (){
		if(SelectedShip)
		{
			if(SelectedShip.transform.Find("Bridge"))
				foreach(Transform getChild in SelectedShip.transform.Find("Bridge").GetComponentsInChildren(typeof(Transform)))
					getChild.gameObject.layer = 11;
			var External = SelectedShip.transform.Find("ExteriorModules");
			foreach (Transform child in (External as System.Collections.IEnumerable)){
				if(child)
				     foreach (Transform getChild in (child.transform as System.Collections.IEnumerable))
				     	getChild.gameObject.layer = 11;
			}
			var Interior = SelectedShip.transform.Find("InteriorModules");
			foreach (Transform child in (Interior as System.Collections.IEnumerable)){
					if(child)
						foreach(Transform getChild in child.GetComponentsInChildren(typeof(Transform)))
							getChild.gameObject.layer = 11;
			}
		}
	}
	
	/// <summary>
	/// Resets layers to 11 on every fleet child with ShipStats except the selected ship. Unlike the
	/// other methods, the Bridge loop here visits only the direct children of Bridge.
	/// </summary>
	public virtual   void  RemoveHardPointsReps (){
		if(!PlayerFleet)return;
	  if(PlayerFleet.transform.childCount > 0)
	  {
		foreach (Transform child in (PlayerFleet.transform as System.Collections.IEnumerable))
		{
			if(child.gameObject != SelectedShip && child.GetComponent(typeof(ShipStats))){
				if(child.transform.Find("Bridge"))
				foreach(Transform getChild in child.transform.Find("Bridge"))
				getChild.gameObject.layer = 11;
			Transform External = child.transform.Find("ExteriorModules");
			foreach (Transform extChild in (External as System.Collections.IEnumerable)){
				if(extChild){
					foreach (Transform getChild in (extChild.transform as System.Collections.IEnumerable))
				     	getChild.gameObject.layer = 11;
				}
				
			}
			Transform Interior = child.transform.Find("InteriorModules");
			foreach (Transform Modules in (Interior as System.Collections.IEnumerable)){
				if(Modules)
						foreach(Transform getChild in Modules.GetComponentsInChildren(typeof(Transform)))
							getChild.gameObject.layer = 11;
			}
			}
		}
	  }
	}
	
	/// <summary>
	/// Returns early, before any GUI is drawn, when the fleet has no FleetInventory. Each non-null
	/// FactoryObject entry shows its name and the cost and time from its FactoryInfo, which must be
	/// present.
	/// </summary>
	public virtual   void  ShipConstruction (){
		if(!(PlayerFleet.GetComponent(typeof( FleetInventory )) as FleetInventory))return;
		
			GameObject[] FactoryObject = (PlayerFleet.GetComponent(typeof( FleetInventory )) as FleetInventory).FactoryObject;
	        GUI.Box(ShipConstructRect,string.Empty);
			GUILayout.BeginArea(ShipConstructRect, string.Empty, "AreaBox");
	          // The scroll position is stored in a field so that it persists between GUI calls.
	          scrollViewVectorSC = GUILayout.BeginScrollView(scrollViewVectorSC, new GUILayoutOption[]{});
	             	GUILayout.BeginVertical();
					          for(int i= 0; i < FactoryObject.Length; i++){
					          	if(FactoryObject[i])
					          	{
					          		GameObject item = FactoryObject[i];
								     	GUILayout.BeginHorizontal(GUILayout.Width(280));
						          	GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(item.name, string.Empty) , GUILayout.Width(MineralSize));
						          	
						          	GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Cost_,": "), (item.GetComponent(typeof(FactoryInfo)) as FactoryInfo).MineralCost ) , GUILayout.Width(MineralSize));
						          	GUILayout.Label(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.  time_,": "), (item.GetComponent(typeof(FactoryInfo)) as FactoryInfo).TimeToCreate ) , GUILayout.Width(MineralSize));
						          	GUILayout.EndHorizontal();
						         	if(GUILayout.Button(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.Construct_, " "), item.name ) , GUILayout.Width(280)))
						         	{
						         		 MonoBehaviour.print( Boo.Lang.Runtime.RuntimeServices.op_Addition("create" , item.name));
						         		 // The found flag makes sure that only the first fleet
						         		 // child with a Construction component receives
						         		 // AddToBuildQueue, even when several have one.
						         		 var found = false;
						         		foreach (Transform child in (PlayerFleet.transform as System.Collections.IEnumerable))
						         		{
						         			if(!found && child.GetComponent(typeof(Construction)))
						         			{
						         				child.SendMessage("AddToBuildQueue", item);
											 	found = true;
										    }
						         		}
						         	}
					         	}
					         }
				   			 GUILayout.EndVertical();
				  GUILayout.EndScrollView();
				GUILayout.EndArea();
	}
}
