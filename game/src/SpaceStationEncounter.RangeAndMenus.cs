/*
 * Runs the space station's trading side: it lays out the trade and menu windows relative to screen
 * width, and polls once a second to see whether player ships are close enough to trade or be
 * modified. It also turns the range-radar visual on and off, hides the ships and modules held for
 * sale, and switches between the menu panes. Those panes are mutually exclusive bool flags, which
 * the Open/Show methods set and CloseWindows clears. TickTock must be started as a coroutine for
 * the range flags, ShipsInRange and TradeResources to stay current.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

public partial class SpaceStationEncounter : MonoBehaviour {

	/// <summary>
	/// Centres or side-aligns each window around the screen's midline, so it must be re-run
	/// whenever Screen.width changes. Example: with a width of 1024 and a ModulePTwindowRect width
	/// of 400, that window's x becomes 512 - 400 - 2 = 110, so it sits just left of centre.
	/// </summary>
	public virtual void SetScreens()
	{
		ModulePTwindowRect.x = Screen.width/2 - ModulePTwindowRect.width - 2;
		ModuleDataRect.x = Screen.width/2 - ModuleDataRect.width/2;
		TradeMPwindowRect.x = Screen.width/2 - TradeMPwindowRect.width;
		TradeMercPShipListRect.x = Screen.width/2 - TradeMercPShipListRect.width/2;
		
		TradeShipPwindowRect.x = Screen.width/2 - TradeShipPwindowRect.width;
		TradeDronePwindowRect.x = (Screen.width/2 - TradeDronePwindowRect.width/2);
		
		ModuleSTwindowRect.x = Screen.width/2 + 2;
		ModuleSListTwindowRect.x = Screen.width/2 - ModuleSListTwindowRect.width/2;
		TradeMSSwindowRect.x = Screen.width/2;
		TradeShipSwindowRect.x = Screen.width/2;
		// Stacks the station data window 3 pixels under the station ship window, so this must
		// follow any change to that window's y or height.
		TradeShipStaDatawindowRect.y = TradeShipSwindowRect.y + TradeShipSwindowRect.height + 3;
		TradeShipStaDatawindowRect.x = Screen.width/2  - TradeShipStaDatawindowRect.width/2;
		TradeDroneStawindowRect.x = Screen.width/2;
		MissionWindowRect.x = Screen.width/2 - MissionWindowRect.width/2;
		CaptainWindowRect.x = Screen.width/2 - CaptainWindowRect.width/2;
		
		ModuleDataRect.width = 465;
		
		if (Screen.height > 768)
			ModuleDataRect.height = 250;
		else
			ModuleDataRect.height = 220;
		
		// The y placement depends on the final height chosen just above, so the height has to be
		// set first.
		ModuleDataRect.y = ModulePTwindowRect.y + ModulePTwindowRect.height + 5;
		
		// Rect is a struct, so this copies the size and y position; the two rects are then given
		// different x offsets, one per side panel.
		ModuleDataRect2 = ModuleDataRect;
		
		// Overrides the centred x set earlier, so the centring at the top of the method has no
		// lasting effect on ModuleDataRect.
		ModuleDataRect.x = (ModuleSTwindowRect.x + 15);
		ModuleDataRect2.x = (ModulePTwindowRect.x + 15);
		
	}
	
	/// <summary>
	/// Records the active state and adds or removes a child "ModRange" radar object that shows the
	/// modding range. The Find guard keeps repeated activation from creating a second copy.
	/// </summary>
	public virtual void ActivateStation(bool bol)
	{
		StationActive = bol;
		if (bol)
		{
			if(!MyTransform.Find("ModRange"))
			{
				GameObject Obj = Instantiate(Resources.Load("other/RangeRadar",typeof(GameObject)),transform.position,Quaternion.identity) as GameObject;
				Obj.transform.parent = transform;
				Obj.name = "ModRange";
				Obj.transform.renderer.enabled = true;
				// The radar prefab is scaled 100×100 in X and Y and left at 1 in Z.
				Obj.transform.localScale = new Vector3(100,100,1);
				print("Need to checks this mod range thingy");
			}
		}
		else
		{
			if(transform.Find("ModRange"))Destroy(transform.Find("ModRange").gameObject);
		}
	}
	
	
	/// <summary>
	/// Runs forever at one pass per second. The moddable-ship scan uses PlayerWithinRangeBool from
	/// the previous pass, because PlayerWithinRange runs after it in each loop.
	/// </summary>
	public virtual IEnumerator TickTock()
	{
		//alright, rather than having taxing things be on the update
		//things will run on a timer.
		while (true)
		{
			if (StationActive)
			{
				if (PlayerWithinRangeBool)
					ModdableShipsWithinRange();
				// TradeResources is copied from this station's ShipCargo only while the station is
				// active.
				TradeResources = ((ShipCargo)transform.GetComponent(typeof(ShipCargo))).TradeAmount;
			}
			PlayerWithinRange();
			yield return new WaitForSeconds(1);
		}
	}
	
	//dumb stupid player exclusion bs
	public virtual void PlayerWithinRange()
	{
		// Updates PlayerWithinRangeBool and tells the GUI when a qualifying player ship is inside
		// ModRange.
		if (!WillTrade)
			return;
		// During combat the station menu is forced shut. The GUI is re-enabled, input is handed
		// back to the combat camera, inventories and windows are closed, and the station is
		// deactivated, so trading can't continue mid-fight.
		if (UnitManager.GetInstance().CombatInProgress())
		{
			if (ShowStationMenu)
			{
				GameObject.Find ("Gui").SendMessage("EnableGUI");
				GameObject.Find ("CombatCamera").SendMessage("ShopClosed");
				ShowStationMenu = false;
				if(GameObject.Find ("StationAmbience")) GameObject.Find ("StationAmbience").SendMessage("StopAudio",SendMessageOptions.DontRequireReceiver);
				setStationBackground(ShowStationMenu);
				GameObject.Find ("CombatCamera").SendMessage("ToggleInput", true);
				transform.SendMessage("CloseAllInventory",SendMessageOptions.DontRequireReceiver);
				CloseWindows();
				//reset the tutorial bools
				if (GameObject.Find("GameStartTutorial"))
					GameObject.Find("GameStartTutorial").BroadcastMessage("ResetShowFirst",SendMessageOptions.DontRequireReceiver);
				ActivateStation(false);
			}
			PlayerWithinRangeBool = false;
			return;
		}
			
		GameObject Obj;
		// Stops at the first unit in range whose ShipType is 3 or higher, and leaves the flag
		// true. Otherwise the flag ends false. If the list is empty or holds only destroyed units,
		// the flag keeps its old value.
		foreach(GameObject tempObj in UnitManager.GetInstance().PlayerUnitsList)
		{
			Obj = tempObj;
			if (Obj)
			{
				if (Vector3.Distance(Obj.transform.position,transform.position) < ModRange
				&& (int)((ShipStats)Obj.GetComponent(typeof(ShipStats))).ShipType >= 3)//player is hardcoded in as not able to use it
				{
					PlayerWithinRangeBool = true;
					GameObject.FindWithTag("GUI").SendMessage("StationWithinRangeNotify",transform);
					break;
				}
				else
					PlayerWithinRangeBool = false;
			}
		}
	}
	
	/// <summary>
	/// Hides the station's stock so that ships for sale don't act as live units. Each one is
	/// untagged, its proximity checks and child colliders are turned off, it is stopped, and it is
	/// deactivated. Its ShipStats TypeName is then set to the localized name found through its
	/// FactoryInfo LocalizationID.
	/// </summary>
	public virtual void DisableShipsAndModuleForSale()
	{
		if (transform.Find("TradeShips"))
		{
			foreach ( Transform Obj in transform.Find("TradeShips").transform)
			{
				Obj.SendMessage("SetTag","Untagged",SendMessageOptions.DontRequireReceiver);
				((SpaceShip)Obj.GetComponent(typeof(SpaceShip))).CheckForProximity = false;
				foreach(Transform Child in Obj)
				{
					if (Child.gameObject.collider)
					{
						Child.gameObject.collider.enabled = false;
					}
				}
				Obj.rigidbody.velocity = Vector3.zero;
				Obj.gameObject.SetActive(false);
				
				int LocalizationID;
				LocalizationID = ((FactoryInfo)Obj.transform.GetComponent("FactoryInfo")).LocalizationID;
				
				Array nameAndDescription = SetLanguageForShips(LocalizationID);
				
				((ShipStats)Obj.transform.GetComponent(typeof(ShipStats))).TypeName = (string)nameAndDescription[0];
			}
		}
		
		if (transform.Find("TradeModules"))
		{
			foreach ( Transform Obj in transform.Find("TradeModules"))
			{
				Obj.gameObject.SetActive(false);
			}
		}
	}
	
	
	/// <summary>
	/// Makes sure one empty "ModFleet" child exists under the station, and does nothing if one is
	/// already there.
	/// </summary>
	public virtual void CreateModFleet()
	{
		if (MyTransform.Find("ModFleet"))
			return;
			
		GameObject Fleet = new GameObject("ModFleet");
		Fleet.transform.parent = MyTransform;
	}
	
	/// <summary>
	/// Rebuilds ShipsInRange from the player units plus the children of "ShipReserves". Qualifying
	/// ships in range are packed at the front of the array, and the tail stays null.
	/// </summary>
	public virtual void ModdableShipsWithinRange()
	{
		var i = 0;

		GameObject Obj;
		// Despite its name, this tracks the nearest qualifying ship's distance. It starts at 1000,
		// so if no ship qualifies it stays 1000.
		float Fartherst = 1000;//yeah it would be nice to use a high value from a tweaker
		
		Array ArrList = new Array();
		
		
		foreach(GameObject tempObj in UnitManager.GetInstance().PlayerUnitsList)
		{
			Obj = tempObj;
			ArrList.Push(Obj);
		}
		
		if (GameObject.Find("ShipReserves"))
		{
			foreach(Transform tempTransform in GameObject.Find("ShipReserves").transform)
			{
				ArrList.Push(tempTransform.gameObject);
			}
		}
		ShipsInRange = new GameObject[ArrList.length];
		
		foreach(GameObject tempObj in ArrList)
		{
			Obj = tempObj;
			if (Obj)
			{
				float dist = Vector3.Distance(Obj.transform.position,MyTransform.position);
				if (dist < ModRange)
				{
					// A ship qualifies only if it has ShipStats, no TemporaryTagChanger, and a
					// ShipType above 0.
					if (Obj.GetComponent(typeof(ShipStats)) && !Obj.GetComponent(typeof(TemporaryTagChanger)))
					{
						//that dang surveillance ship was sometimes going into the ship list
						var ShipID = (int)((ShipStats)Obj.GetComponent(typeof(ShipStats))).ShipType;
						if (ShipID > 0)
						{
							ShipsInRange[i] = Obj;
							i++;
							
							
							Obj.SendMessage("ModdableToggle",true,SendMessageOptions.DontRequireReceiver);
							if (dist < Fartherst)//do this during the only run through the ilst
								Fartherst = dist;
						}
					}
				}
				else
				{
					//look through the old list
					if (!FindInList(Obj))
					{
						Obj.SendMessage("ModdableToggle",false,SendMessageOptions.DontRequireReceiver);
						
						ShipsInRange[i] = null;
					}
				}
			}
		}
		
		// The trade menu shows when the nearest qualifying ship is inside ModRange and the station
		// trades. Example: with ModRange 300 and the nearest ship at 250, the menu shows; at 320,
		// it closes.
		if (Fartherst >= ModRange || WillTrade == false)
		{
			ShowTradeMenu = false;
			CloseWindows();
		}
		else
			ShowTradeMenu = true;	
		
		// When no object tagged "Player" exists, the menu is forced on no matter how far away the
		// ships are.
		if (!GameObject.FindGameObjectWithTag("Player"))
			ShowTradeMenu = true;
	}
	
	/// <summary>
	/// Does a linear identity search of the current ShipsInRange array, returning false for null or
	/// for any object not stored there.
	/// </summary>
	public virtual bool FindInList(GameObject go)
	{
		for ( var i = 0; i < ShipsInRange.Length; i ++ )
		{
			if (go == ShipsInRange[i])
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// Clears every pane flag. The Open methods below each set one flag and clear the others, so
	/// only one pane draws at a time.
	/// </summary>
	public virtual void CloseWindows()
	{
		TradeOptions = false;
		TradeModules = false;
		TradeMinerals = false;
		RepairShips = false;	
		TradeShips = false;
		TradeDrones = false;
		MissionsList = false;	
		ShowStationShipDetail = false;
		CaptainList = false;
	}
	
	public virtual void ShowMissions()
	{
		TradeModules = false;
		RepairShips = false;	
		TradeMinerals = false;
		TradeShips = false;
		TradeDrones = false;
		ShowStationShipDetail = false;
		
		MissionsList = true;
		CaptainList = false;
		
	}
	
	/// <summary>
	/// Draws the station's mineral pane and the player's mineral pane only while the mineral trade
	/// pane is selected.
	/// </summary>
	public virtual void TradeMenu()
	{
		if (TradeMinerals)
		{
			MineralSpaceStationTrade();
			MineralPlayerTrade();
		}
	}
	
	public virtual void OpenCaptainMenu()
	{
		CaptainList = true;
		TradeModules = false;
		TradeMinerals = false;
		RepairShips = false;
		TradeShips = false;
		TradeDrones = false;
		MissionsList = false;
		ShowStationShipDetail = false;
	}
	
	/// <summary>
	/// Localization of module names runs only on the frame the pane changes from closed to open,
	/// not on every call.
	/// </summary>
	public virtual void OpenTradeModules()
	{
		if (!TradeModules)
		{
			// Throws if the station has no "TradeModules" child, because Find returns null and
			// .transform is then read from it.
			Transform ModuleList = transform.Find("TradeModules").transform;
			Array ModList = new Array();
			
			foreach ( Transform Obj in ModuleList)
			{
				
				ModList.push(Obj.gameObject);
			}
			
			for (var i = 0; i < ModList.length; i ++)
			{
				if ((GameObject)ModList[i])
				{
					GameObject GObj = (GameObject)ModList[i];
					ModuleBase Mod = (ModuleBase)GObj.GetComponent(typeof(ModuleBase));
					Mod.SetLanguage(Language);
				}
			}
		}
		
		TradeModules = true;
		TradeMinerals = false;
		RepairShips = false;	
		TradeShips = false;
		TradeDrones = false;
		MissionsList = false;
		ShowStationShipDetail = false;
		CaptainList = false;
	}
	
	/// <summary>
	/// When the pane first opens, each ship for sale starts its FactoryInfo language coroutine and
	/// asks its ShipStats for a one-time language check.
	/// </summary>
	public virtual void OpenTradeShips()
	{
		
		if (!TradeShips)
		{
			Transform ShipList = transform.Find("TradeShips").transform;
			Array ShipLi = new Array();
			
			foreach ( Transform Obj in ShipList)
			{
				ShipLi.push(Obj.gameObject);
			}
			
			for (var i = 0; i < ShipLi.length; i ++)
			{
				if ((GameObject)ShipLi[i])
				{
					GameObject GObj = (GameObject)ShipLi[i];
					
					FactoryInfo Fac = (FactoryInfo)GObj.GetComponent(typeof(FactoryInfo));
					StartCoroutine(Fac.SetLanguage(Language));
					((ShipStats)GObj.GetComponent(typeof(ShipStats))).CheckLanguageOnce();
				}
			}
		}
		
		TradeModules = false;
		TradeMinerals = false;
		RepairShips = false;
		TradeDrones = false;
		MissionsList = false;
		TradeShips = true;
		CaptainList = false;
	}
	
	public virtual void OpenTradeDrones()
	{
		TradeModules = false;
		TradeMinerals = false;
		RepairShips = false;
		TradeShips = false;
		MissionsList = false;
		TradeDrones = true;
		CaptainList = false;
	}
	
	public virtual void OpenTrade()
	{
		TradeModules = false;
		RepairShips = false;		
		TradeMinerals = true;
		TradeOptions = true;
		TradeShips = false;	
		TradeDrones = false;
		MissionsList = false;
		ShowStationShipDetail = false;
		CaptainList = false;
	}
	
	public virtual void OpenRepair()
	{
		TradeModules = false;
		TradeMinerals = false;
		RepairShips = true;		
		TradeShips = false;
		TradeDrones = false;
		MissionsList = false;
		CaptainList = false;
	}
	
	/// <summary>
	/// Draws the hiring window with tabs for ships, captains and crew. Toggle returns true while a
	/// tab is on, so the inner check acts only on the frame a tab is first chosen, and the
	/// ships-for-hire list is gathered once per switch.
	/// </summary>
	public virtual void CaptainsAvailableMenu()
	{
		GUILayout.BeginArea(CaptainWindowRect,"","AreaBack");
		GameObject Obj = Station;
		GUILayout.BeginHorizontal(); 
		GUILayout.FlexibleSpace(); 
		if (GUILayout.Toggle(ShowShipsForHire, Shipsforhire_, "CaptainButtons"))
			if (!ShowShipsForHire)
			{
				ShowShipsForHire = true;
				GatherShipsForHire();
				ShowAIForHire = false;
				ShowCaptainsForHire = false;
				ShowCrewForHire = false;
			}
		GUILayout.FlexibleSpace(); 
		if (GUILayout.Toggle(ShowCaptainsForHire,Captains_ ,"CaptainButtons"))
			if (!ShowCaptainsForHire)
			{
				ShowAIForHire = false;
				ShowCaptainsForHire = true;
				ShowCrewForHire = false;
				ShowShipsForHire = false;
			}
		GUILayout.FlexibleSpace(); 
		if (GUILayout.Toggle(ShowCrewForHire, ShipCrew_ ,"CaptainButtons"))
			if (!ShowCrewForHire)
			{
				ShowAIForHire = false;
				ShowCaptainsForHire = false;
				ShowCrewForHire = true;
				ShowShipsForHire = false;
			}
		GUILayout.FlexibleSpace(); 
		GUILayout.EndHorizontal();
		
		if (ShowShipsForHire)
			ShowShipsForeHireData(Obj);
		
		if (ShowCaptainsForHire)
			ShowCaptData(Obj);
		
		if (ShowAIForHire)
			ShowAIData(Obj);
		
		if (ShowCrewForHire)
			ShowCrewData(Obj);
			
		
		GUILayout.EndArea();
		
		// The mercantile ship list is drawn after EndArea, so it is placed by its own rect rather
		// than inside the captain window.
		if (ShowCrewForHire)//I want this to appear not as a part of its parent window for aesthetic purposes
			MercantileShipList();
	}
	
	/// <summary>
	/// Lists the AIs under the station's "AIsForHire" child with a buy button for each, plus a
	/// detail column for the AI clicked most recently.
	/// </summary>
	public virtual void ShowAIData(GameObject Obj)
	{
		var AIs = Obj.transform.Find("AIsForHire");
		// Money is read once per draw, so the check and deduction use this snapshot rather than
		// the live value.
		int PlayerMoney = ((FleetInventory)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory))).Money;
		if (!AIs)
		{
			GUILayout.Label(NoAIsavailable_); 
		}
		else
			if (AIs.childCount == 0)//no ais for hire
			{
				GUILayout.Label(NoAIsavailable_); 
			}
			else			
			{
				GUILayout.BeginHorizontal();
				GUILayout.BeginVertical(); 
				
				
				foreach (Transform AI in AIs)
				{
					ShipAIScript = (ShipAI)AI.GetComponent(typeof(ShipAI));
					GUILayout.BeginHorizontal();
					if (GUILayout.Button(ShipAIScript.Image,"AIImage"))
						SelectedShipAI = ShipAIScript;
					GUILayout.BeginVertical();
	
					GUILayout.Label(ShipAIScript.Name);
					// A purchase needs money at least equal to AttributeValues[6], the value shown
					// as the cost. The AI is then moved under the fleet's "PlayerModules", which
					// removes it from this list on later draws.
					if (GUILayout.Button(Buy_))
						if (PlayerMoney >= ShipAIScript.AttributeValues[6])
						{
							//Buy the ai, get the money, attach the AI
							((FleetInventory)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory))).Money = PlayerMoney - ShipAIScript.AttributeValues[6];
							AI.parent = GameObject.FindGameObjectWithTag("PlayerFleet").transform.Find("PlayerModules").transform;
							AI.localPosition = Vector3.zero;
						}
					
					GUILayout.EndVertical();
					GUILayout.EndHorizontal();
				}
				
				GUILayout.EndVertical();
			
				if (SelectedShipAI)
				{
					GUILayout.BeginVertical();
					GUILayout.Label(SelectedShipAI.AIType);
					GUILayout.Label(Cost_ + ": " + SelectedShipAI.AttributeValues[6]);
					GUILayout.Label(SKILLSMODIFIER_);
					
					// The skill rows start at index 2, so the first two entries of SkillArray are
					// never shown.
					for (var i = 2;i < ShipAI.SkillArray.Length;i++)
					{
						GUILayout.BeginHorizontal();
						GUILayout.Label(ShipAI.SkillArray[i]);
						GUILayout.Label("+" + SelectedShipAI.SkillValues[i]);
						GUILayout.EndHorizontal();
					}
					
	
					GUILayout.EndVertical();
				}
				
				GUILayout.EndHorizontal();
				
			}
	}
}
