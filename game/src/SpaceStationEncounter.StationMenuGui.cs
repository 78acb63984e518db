/*
 * Draws and runs a space station's trading window with Unity's immediate-mode GUI. OnGUI shows an
 * open-for-trade button while the player is in range, and StationTradeToggle flips
 * ShowStationMenu, reloads the language and messages the camera and main GUI objects. While the
 * menu is shown, StationMenu runs on every GUI event and draws only the panels whose boolean flags
 * (TradeModules, TradeMinerals, TradeShips, TradeDrones, MissionsList, CaptainList,
 * ShipModifyBool) are set; each tab button calls CloseWindows before setting its own flag.
 * ExtractData fills DataBaseHeader and DataBaseBody, which WindowHelp reads by fixed panel
 * position, so it must have finished before help is shown.
 */
using UnityEngine;
using System.Collections;

public partial class SpaceStationEncounter : MonoBehaviour { 

	public virtual void StationMenu(int  windowID) {
		
		// The player's money is read from the object tagged PlayerFleet on every GUI event, so a
		// fleet without FleetInventory fails here. The station's own Money and niceTime go in the
		// second label.
		GUI.Label( SolarisRect, Solaris_ + " " + ((FleetInventory)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory))).Money, "Solaris");
		GUI.Label( SolarisRectShip, StationSolaris_ + " " + Money + "  " + niceTime, "SolarisStation");
		
		// One click toggles the inventory's tooltip flag, when that component exists, and this
		// window's help panel. The two flip together, so they only agree if they started equal.
		if (GUI.Button( ToolTipRect, string.Empty, "ToolTipBtn")) {
			if (GetComponent<InventoryAndMod2>()) GetComponent<InventoryAndMod2>().ShowToolTips =!GetComponent<InventoryAndMod2>().ShowToolTips;
			
	 		
			ShowWindowHelp =! ShowWindowHelp;
		}
		
		// The header is centred by the flexible spaces on both sides. It needs CombatLayerChanger
		// and ShipStats on this object.
		GUILayout.BeginHorizontal(); 	
			GUILayout.FlexibleSpace();
			GUILayout.Label(GetComponent<CombatLayerChanger>().FactionImage, "StationFactionImg");
			GUILayout.Space(5f);
			GUILayout.Label(GetComponent<ShipStats>().Name, "StationName");
			GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal(); 
		
		GUILayout.Space(FirstSpace);
		
		// ShowTradeMenu gates every market button; without it only the out-of-range label is
		// drawn.
		if (ShowTradeMenu)  {

			GUILayout.BeginHorizontal();  GUILayout.FlexibleSpace();
				// The commander button appears only if a child named "Ship Captain" exists and its
				// Captain has DialogOptions. Opening the dialog also leaves refit mode.
				if (transform.Find("Ship Captain") && ((Captain)transform.Find("Ship Captain").GetComponent(typeof(Captain))).DialogOptions && GUILayout.Button(StationCommander_)) {
					((Captain)transform.Find("Ship Captain").GetComponent(typeof(Captain))).SendMessage("OpenDialog");

					ShipModifyBool = false;
				}
				// GUILayout.Toggle returns the toggle's new state, so the added !TradeOptions
				// makes the branch run only on the click that turns the tab on. Clicking an active
				// tab does nothing. The feature flag comes first, so a disabled tab's toggle is
				// never drawn.
				if (canTrade && GUILayout.Toggle(TradeOptions, GoodsMarket_) && !TradeOptions) { 
					ShipModifyBool = false;  CloseWindows(); 
					if (((InventoryAndMod2)GetComponent(typeof(InventoryAndMod2)))) ((InventoryAndMod2)GetComponent(typeof(InventoryAndMod2))).ExitInventory();
					OpenTrade();
				}
 				if (CanGiveMissions && GUILayout.Toggle(MissionsList, Missionmarket_) && !MissionsList) { ShipModifyBool = false;  CloseWindows();  MissionsList = true; if (((InventoryAndMod2)GetComponent(typeof(InventoryAndMod2)))) ((InventoryAndMod2)GetComponent(typeof(InventoryAndMod2))).ExitInventory(); }
				if (CanBuyShips && GUILayout.Toggle(TradeShips, Shipmarket_) && !TradeShips) { ShipModifyBool = false;  CloseWindows();  TradeShips = true; if (((InventoryAndMod2)GetComponent(typeof(InventoryAndMod2)))) ((InventoryAndMod2)GetComponent(typeof(InventoryAndMod2))).ExitInventory(); }
				// The hire list is rebuilt by GatherShipsForHire at the moment the tab opens, not
				// on every frame.
				if (HasCaptainsForHire && GUILayout.Toggle(CaptainList, CrewCaptains_) && !CaptainList) { ShipModifyBool = false; CloseWindows();  CaptainList = true; GatherShipsForHire(); if (((InventoryAndMod2)GetComponent(typeof(InventoryAndMod2)))) ((InventoryAndMod2)GetComponent(typeof(InventoryAndMod2))).ExitInventory(); }
				// The refit button is drawn in the default style when off and in "OnButton" style
				// when on. Each click flips ShipModifyBool: turning it on starts the
				// OpenUpInventory coroutine, and turning it off calls ExitInventory.
				if (CanModShips) if (!ShipModifyBool)  { if (GUILayout.Button(Refitship_))  { CloseWindows(); ShipModifyBool =! ShipModifyBool; if (ShipModifyBool && ((InventoryAndMod2)GetComponent(typeof(InventoryAndMod2)))) StartCoroutine(((InventoryAndMod2)GetComponent(typeof(InventoryAndMod2))).OpenUpInventory()); else ((InventoryAndMod2)GetComponent(typeof(InventoryAndMod2))).ExitInventory(); } } else if (GUILayout.Button(Refitship_, "OnButton")) { CloseWindows(); ShipModifyBool =! ShipModifyBool; if (ShipModifyBool && ((InventoryAndMod2)GetComponent(typeof(InventoryAndMod2)))) StartCoroutine(((InventoryAndMod2)GetComponent(typeof(InventoryAndMod2))).OpenUpInventory()); else ((InventoryAndMod2)GetComponent(typeof(InventoryAndMod2))).ExitInventory(); }
					

			GUILayout.FlexibleSpace(); GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal(); 	GUILayout.FlexibleSpace();
			// These sub-tabs show only under the goods market. A Toggle returns true for as long
			// as it is on, so the matching Open method runs on every GUI event while that sub-tab
			// is selected. Mercantile and drones both depend on CanTradeDrones.
			if (TradeOptions) {
				if (CanTradeDrones && GUILayout.Toggle(TradeMinerals, Mercantile_)) OpenTrade(); 
				if (CanTradeDrones && GUILayout.Toggle(TradeDrones, DronesAmmo_)) OpenTradeDrones();  
				if (CanBuyModules && GUILayout.Toggle(TradeModules, Modulemarket_)) OpenTradeModules();  
			}
			GUILayout.FlexibleSpace(); 	GUILayout.EndHorizontal();
			
		} else GUILayout.Label(NoShipwithinrange_);
		
		//Modify Ship
		if (ShipModifyBool) ((InventoryAndMod2)GetComponent(typeof(InventoryAndMod2))).DisplayMenu();
		
 		// In refit mode the module and mineral panels are hidden because the refit menu takes
 		// their place. Ships, drones, missions and captains are not hidden by it.
 		if (!ShipModifyBool) { //Trade Modules
			if (TradeModules) {
				ToolBarWindow();  
				ModulesPlayerTrade();
				ModulesSpaceStationTrade();
				
				// ShowShow draws two module data panels, each with its own rect, module and
				// vector, for side-by-side comparison.
				if (ShowShow) {
					DisplayModuleData(ModuleDataRect, moduleShow, DisplayModuleDataVector);
	 				DisplayModuleData(ModuleDataRect2, moduleShow2, DisplayModuleDataVector2);
				}
				
 			}
			
			//TradeResources
 			if (TradeMinerals) {
				MercantileShipList();
				MineralPlayerTrade();
				MineralSpaceStationTrade();
			}
		}
		
		// The ship panels and the panels below are drawn in this order, so panels drawn later sit
		// over earlier ones where they overlap.
		if (TradeShips)  {
			ShipPlayerTrade();
			SpaceShipSpaceStationTrade();
		}
		
		if (ShowStationShipDetail) DisplayTradeShipData();
		
		//Drones and Ammo
		if (TradeDrones)  DroneStationTrade();
  
		//Missions
		if (MissionsList) MissionStationWindow();
		
		// Ships for Hire List
		if (CaptainList)  CaptainsAvailableMenu();
		
		//Space
		GUILayout.FlexibleSpace();	
		//Close Trade
		GUILayout.BeginHorizontal(); 	
			GUILayout.FlexibleSpace();
			// Closing undoes what StationTradeToggle did on opening: the main GUI comes back,
			// camera input is re-enabled, ambience stops and the background is hidden.
			// Inventories, sub-windows, the tutorial hint and the station's active state are then
			// reset.
			if (GUILayout.Button(Close_)) {
	 		
				GameObject.Find("Gui").SendMessage("EnableGUI");
				GameObject.Find("CombatCamera").SendMessage("ShopClosed");
				ShowStationMenu = false;
	
				if (GameObject.Find("StationAmbience")) GameObject.Find("StationAmbience").SendMessage("StopAudio", SendMessageOptions.DontRequireReceiver);
				// ShowStationMenu is already false here, so this hides the background.
				setStationBackground(ShowStationMenu);
				GameObject.Find("CombatCamera").SendMessage("ToggleInput", true);
	
				transform.SendMessage("CloseAllInventory", SendMessageOptions.DontRequireReceiver);
				
				CloseWindows();
				
				if (GameObject.Find("GameStartTutorial")) GameObject.Find("GameStartTutorial").BroadcastMessage("ResetShowFirst",SendMessageOptions.DontRequireReceiver);
				
				ActivateStation(false);				
			}
		GUILayout.EndHorizontal(); 
		
		
		if (ShowWindowHelp && !ShipModifyBool) WindowHelp();

		// The click sound is considered only when some control used the event; PlayClickSound then
		// also requires a left-button release.
		if (Event.current.type == EventType.Used)  PlayClickSound();
		
		
	}
	
	/// <summary>
	/// Each panel flag maps to a fixed index, from modules at 0 to captains at 5. TextNumber
	/// increases whether or not the flag is set, so entries keep their index, and the arrays need
	/// at least six entries. If several flags are set, several entries are listed.
	/// </summary>
	public virtual void WindowHelp() {

		GUILayout.BeginArea(WindowHelpRect, string.Empty, "InfoWindow");
		
		int TextNumber = 0;
		if (TradeModules) {	
			GUILayout.Label(DataBaseHeader[TextNumber], "InfoTitle");	GUILayout.Space(5f);	GUILayout.Label(DataBaseBody[TextNumber], "InfoContent");
		}TextNumber++;
		if (TradeMinerals) {		
			GUILayout.Label(DataBaseHeader[TextNumber], "InfoTitle");	GUILayout.Space(5f);	GUILayout.Label(DataBaseBody[TextNumber], "InfoContent");
		}TextNumber++;
		if (TradeShips) {
			GUILayout.Label(DataBaseHeader[TextNumber], "InfoTitle");	GUILayout.Space(5f);	GUILayout.Label(DataBaseBody[TextNumber], "InfoContent");
		}TextNumber++;
		if (TradeDrones) {
			GUILayout.Label(DataBaseHeader[TextNumber], "InfoTitle");	GUILayout.Space(5f);	GUILayout.Label(DataBaseBody[TextNumber], "InfoContent");
		}TextNumber++;
		if(MissionsList) {
			GUILayout.Label(DataBaseHeader[TextNumber], "InfoTitle");	GUILayout.Space(5f);	GUILayout.Label(DataBaseBody[TextNumber], "InfoContent");
		}TextNumber++;
		if (CaptainList) {
			GUILayout.Label(DataBaseHeader[TextNumber], "InfoTitle");	GUILayout.Space(5f);	GUILayout.Label(DataBaseBody[TextNumber], "InfoContent");
		}

		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();  GUILayout.FlexibleSpace();
		
		if (GUILayout.Button(Close_)) ShowWindowHelp = false;
		
		GUILayout.EndHorizontal();

		GUILayout.EndArea();

		if (Event.current.type == EventType.Used)  PlayClickSound();
	} 
	
	/// <summary>
	/// Runs as a coroutine and yields one frame per entry. The file for the current Language is
	/// loaded, falling back to the default file when none exists for it. Entries sit between the
	/// StationInfo marker and ###EOF###, each shaped as "Header*" on one line, then body text
	/// ending in "#".
	/// </summary>
	public virtual IEnumerator ExtractData() {
		
		TextAsset DataBaseText = null;
		if (Language == 0)  DataBaseText = (TextAsset)Resources.Load("TextFiles/Various files", typeof(TextAsset));
		if (Language == 1)  DataBaseText = (TextAsset)Resources.Load("TextFiles/Various files1", typeof(TextAsset));
		if (Language == 2)  DataBaseText = (TextAsset)Resources.Load("TextFiles/Various files2", typeof(TextAsset));
		if (!DataBaseText) DataBaseText = (TextAsset)Resources.Load("TextFiles/Various files", typeof(TextAsset));
		string fileContents =  DataBaseText.text; 
		string StringToLoad = "*****StationInfo.txt*****";
        // The +1 skips the character that follows the marker.
        fileContents = fileContents.Substring(fileContents.IndexOf(StringToLoad) + StringToLoad.Length + 1);
		
		fileContents = fileContents.Substring(0, fileContents.IndexOf("###EOF###"));
		
		// The array size is the count of '*' characters: "A*\nx#B*\ny#" splits into 3 parts,
		// giving 2 entries.
		int HeaderNumbers = fileContents.Split("*"[0]).Length - 1;
		
		DataBaseHeader = new string[HeaderNumbers];
		DataBaseBody = new string[HeaderNumbers];
		
		int i = 0;
		while (true) {
			
			DataBaseHeader[i] = fileContents.Substring(0, fileContents.IndexOf("*"[0]));	DataBaseHeader[i] = DataBaseHeader[i].Trim(); 
      		fileContents = fileContents.Substring(fileContents.IndexOf("*"[0]));
		 	// Worked example: fileContents is "*\nBody#", so the first Substring gives "\nBody".
		 	// The newline sits at index 1 of fileContents, so the second Substring gives "Body",
		 	// which drops the rest of the header line.
		 	DataBaseBody[i] = fileContents.Substring(fileContents.IndexOf("*"[0]) + 1, fileContents.IndexOf("#") - 1);	DataBaseBody[i] = DataBaseBody[i].Substring(fileContents.IndexOf("\n"));
			fileContents = fileContents.Substring(fileContents.IndexOf("#") + 1);
			
			i++;
			// The loop ends when no further '#' remains after the entry just read.
			if (fileContents.IndexOf("#") == -1) {
				break;
			}
			yield return null;
		}	
	} 
	
	/// <summary>
	/// Does nothing without a StationBackground. When showing, it moves the texture to the origin
	/// and sets its pixel inset to the window rect so it sits behind the menu.
	/// </summary>
	public virtual void setStationBackground(bool  @bool) {
		
		if (StationBackground) {
            StationBackground.guiTexture.enabled = @bool;
			if (@bool) { //move 	
				StationBackground.position = Vector3.zero;
            	StationBackground.guiTexture.pixelInset = StationMenuWindow;
			}	
		}
	}
	
	/// <summary>
	/// The skin and depth are set before the WillTrade check on every call; depth -1 draws this GUI
	/// above GUI at the default depth 0. The menu window uses the fixed id 56.
	/// </summary>
	public virtual void OnGUI()  {

		GUI.skin = SpaceStationSkin;
		GUI.depth = -1; 
		
		if (!WillTrade) return;
		
		if (ShowStationMenu) GUI.Window(56, StationMenuWindow, StationMenu, string.Empty );

		// The open button is tried last, so it is drawn only when the player is in range, the menu
		// is closed, the global GUI is neither hidden nor disabled, and the station lies in front
		// of the current camera (positive local z).
		if (PlayerWithinRangeBool
			&& !ShowStationMenu
			&& !GUITest.GetInstance().HideObjectGui
			&& !GUITest.GetInstance().GuiDisabled
			&& CCam.currentCam.transform.InverseTransformPoint(MyTransform.position).z > 0
			&& GUI.Button(TradeOpenRect, new GUIContent(string.Empty, string.Empty), "OpenForTrade")
			
			) { //TradeWindow Open, but is Not activated
				StationTradeToggle();
		}
		
		
	}
	
	/// <summary>
	/// StationActive always mirrors ShowStationMenu. The language comes from PlayerPrefs, falling
	/// back to the current value. Every child of "TradeShips" must carry ShipStats so it can
	/// refresh its localized text.
	/// </summary>
	public virtual void StationTradeToggle() {
		const bool d = true;
		
		ShowStationMenu = ! ShowStationMenu;
		StationActive = ShowStationMenu;
		Language = PlayerPrefs.GetInt("Language",Language);
		SetLanguage(Language);
		
			 
		Transform child;
			foreach (Transform child_ in transform.Find("TradeShips").transform)  
			{	
			child = child_;
				((ShipStats)child.GetComponent(typeof(ShipStats))).CheckLanguageOnce(); 
		}
		 
		// Opening starts the ambience, blocks camera input and hides the main GUI; closing only
		// stops the ambience.
		if (ShowStationMenu==d){ 
			
			if (GameObject.Find("StationAmbience")) GameObject.Find("StationAmbience").SendMessage("PlayAudio", SendMessageOptions.DontRequireReceiver);
  
			GameObject.Find("CombatCamera").SendMessage("ToggleInput", false); 
			
			GameObject.Find("Gui").SendMessage("DisableGUI");
			GameObject.Find("CombatCamera").SendMessage("ShopOpenbool");
			
		} else {if (GameObject.Find("StationAmbience")) GameObject.Find("StationAmbience").SendMessage("StopAudio", SendMessageOptions.DontRequireReceiver);}
  
		SetWindows();
		setStationBackground(true);
	}
	
	/// <summary>
	/// Returns the nearest object that is within ModRange, has ShipStats and has a ShipType above
	/// 1, or null if there is none. The starting best distance of 1000 also caps the result. For
	/// example, with ModRange 50, a type 2 ship at 30 beats a type 1 ship at 20.
	/// </summary>
	public virtual GameObject GetCLosestFromList(UnityScript.Lang.Array list){
		
		float CenterDistanceToPlayer = 1000;
		GameObject ClosestObjectByCenter = null;
		
		foreach (GameObject Obj in list)  {
			float Distance = Vector3.Distance(Obj.transform.position, MyTransform.position);
			
			if(Distance < ModRange) 
			if (((ShipStats)Obj.GetComponent(typeof(ShipStats)))) {
				int ShipType = UnityScript.Lang.UnityBuiltins.parseInt((int)((ShipStats)Obj.GetComponent(typeof(ShipStats))).ShipType);
				if (ShipType > 1) //Fleet
				if(Distance < CenterDistanceToPlayer) {
					CenterDistanceToPlayer = Distance;
					ClosestObjectByCenter = Obj;
				}
			}
		}
		
		return ClosestObjectByCenter;
	}
	
	/// <summary>
	/// Forwards OpenDialog to the captain child if there is one; no receiver is required.
	/// </summary>
	public virtual void ShowStationInfo() {
 		if (transform.Find("Ship Captain"))  transform.Find("Ship Captain").SendMessage("OpenDialog", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void MissionStationWindow()  {
		GameObject Station = this.Station;
		// Without a MissionHandler object nothing is drawn, not even the area.
		if (!GameObject.Find("MissionHandler")) return;

 		GUILayout.BeginArea(MissionWindowRect, string.Empty,  "AreaBack");
	
	 
		UnityScript.Lang.Array MissionList = ((MissionHandler)GameObject.Find("MissionHandler").GetComponent(typeof(MissionHandler))).MissionList;
		int i = 0;
		
		scrollViewVectorSpaceShipMissionList = GUILayout.BeginScrollView(scrollViewVectorSpaceShipMissionList);

	 	GUILayout.Label(Availablemissions_);
		GUILayout.Space(20);
		
	  	// i counts every mission in the handler's list, so Missiontoggles is indexed by list
	  	// position and must be at least that long.
	  	foreach (Transform tran in MissionList)  {

			MissionScript MissionScriptA = (MissionScript)tran.GetComponent(typeof(MissionScript));
			
			// Only missions from this station that are still available get a row. The take button
			// appears until the player accepts the mission.
			if (MissionScriptA.MissionOrigin == gameObject && MissionScriptA.MissionAvailable) { 
				GUILayout.BeginHorizontal();
				Missiontoggles[i,0] = GUILayout.Toggle(Missiontoggles[i,0], MissionScriptA.MissionName);
				if (!MissionScriptA.MissionAcceptedByPlayer && GUILayout.Button(TakeMission_, "ButtonMission")) 
					if (!MissionScriptA.MissionAcceptedByPlayer) StartCoroutine(MissionScriptA.ActivateMission(MissionScriptA.MissionID));
					else MissionScriptA.MissionActive=true;
 				GUILayout.EndHorizontal();
			}
			
			// The details depend only on the stored toggle and on completion, not on origin or
			// availability.
			if (Missiontoggles[i,0] && !MissionScriptA.MissionCompleted) { 
				
    			GUILayout.Label(Difficultylevel_+ ": " + MissionScriptA.GetRating(), "DifficultyText"); 
				GUILayout.Label(MissionScriptA.MissionText, "MissionDescriptText");
				
				GUILayout.Space(5);
 				GUILayout.Label(Solaris_ + " " + MissionScriptA.MoneyReward,"OtherAwardsTop");
				if (MissionScriptA.ObjectAward.Length > 0) {
    				GUILayout.Label(OtherAwards_, "OtherAwardsTop");  
					GUILayout.Label(MissionScriptA.AwardText, "OtherAwards");
				}
			}
			i++;
	     }
		GUILayout.Space(20);
		GUILayout.EndScrollView();
 
		GUILayout.EndArea();
	}
	
	/// <summary>
	/// A negative amount subtracts, and no lower bound is enforced.
	/// </summary>
	public virtual void ChangeMoney(int amount)  {
		Money += amount;
	}
	
	/// <summary>
	/// Returns the array itself, so callers that change it change the station's stock.
	/// </summary>
	public virtual int[] GetTradeResources() {
		return TradeResources;
	} 
	
	/// <summary>
	/// The wire sphere shows ModRange, the radius GetCLosestFromList uses.
	/// </summary>
	public virtual void OnDrawGizmos() {
		Gizmos.color =  LightColor;
		Gizmos.DrawWireSphere(this.transform.position, ModRange);
	}
	
	/// <summary>
	/// The file is chosen by the Language field, not by LocalizationID. It finds the first line
	/// containing "TraName : " plus the id. The next line, minus its first 7 characters, is the
	/// name. The line after that, minus 14 characters, begins the description. Following lines are
	/// appended with no separator until one contains "****" or "Type:". Returns two empty strings
	/// if no line matches.
	/// </summary>
	public virtual UnityScript.Lang.Array SetLanguageForShips(int  LocalizationID)  {
		  
		string Name;
  		string Description; 
		string fileContents; 
 		string filetName;
		
		// Please refer to StringToLoad in the text File this script is loading from!!!!!
		string StringToLoad;
		StringToLoad = "TraName : " + LocalizationID;
		
		filetName = "TextFiles/Ships";
		
		TextAsset DataBaseText = null;
		if (Language == 0) DataBaseText = (TextAsset)Resources.Load(filetName, typeof(TextAsset));
		if (Language == 1) DataBaseText = (TextAsset)Resources.Load(filetName + "1", typeof(TextAsset));
		if (Language == 2) DataBaseText = (TextAsset)Resources.Load(filetName + "2", typeof(TextAsset));
		if(!DataBaseText) DataBaseText = (TextAsset)Resources.Load(filetName, typeof(TextAsset));
		
		fileContents =  DataBaseText.text;
		
		string[] words = null;
		words = fileContents.Split("\n"[0]);
		// i starts at 1 so that words[i] is always the line after the current word.
		int i = 1;
		
		foreach (string word in words){
			if (word.Contains(StringToLoad)) {
				Name = words[i].Substring(7);
				Description = string.Empty; 
				Description = words[i+1].Substring(14);
				 
				while (true) {
					if (words[i+2].Contains("****") || words[i+2].Contains("Type:")) {
						break;
					}
 					Description = Description + words[i+2];
					
					
					i++;
				}
				return new UnityScript.Lang.Array(new object[]{Name,Description});
			}
			i++;
		}
		return new UnityScript.Lang.Array(new object[]{string.Empty,string.Empty});
	}
	
	/// <summary>
	/// The click source is looked up once and cached. It plays only on a left-button release, at
	/// the EffectVolume preference, which is 0 when the preference is unset.
	/// </summary>
	public virtual void PlayClickSound() {
		if (!AudioClick) AudioClick = (AudioSource)GameObject.Find("NormalClickSound").GetComponent(typeof(AudioSource));
		if (Input.GetMouseButtonUp(0)) {
			AudioClick.audio.volume = PlayerPrefs.GetFloat("EffectVolume");
 			AudioClick.audio.Play();
		}
	}
}
