/*
 * Draws the selected ship's immediate-mode GUI panels and pushes the player's power settings to
 * the ship's modules. Loopy runs only while the ship menu is open and ShipSt is set: it applies
 * any changed weapon, engine, repair or radar power level to matching modules that are switched
 * on, remembers the levels it applied, then refreshes repair flags, button captions and cached
 * attack ranges. The window methods read the shared references ShipSt, ShipSelected, SpaceS, Carg
 * and DroneSc. Each method issues orders by SendMessage, through UnitManager or through named
 * camera objects, and keeps every GUILayout Begin call paired with its End call.
 */
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class ShipGUI2 : MonoBehaviour
{
	public virtual void Loopy()
	{
		// Exits when the menu is hidden or ShipSt is missing, so the rest of the method can use
		// ShipSt without a check.
		if ((!ShowShipMenu || (!(ShipSt)))) return;
		// Cleared on every pass and set again below only while ShipSt.HasRepairM holds, so
		// removing the repair module turns the flag off.
		RepairModule = false;
		modules = ShipSt.ModulesBaseList;
		if (ShowEnergyShipMenu)
		{
			avg = 0;
			count = 0;
			{
				var i = 0;
				var moduleCount = modules.length;
				while (i < moduleCount)
				{
					{
						// Modules are reached by member name at run time (GetModuleType, ModuleOn,
						// PowerPercentage), so a renamed member fails only when this code runs. A
						// level is pushed only when it differs from the one last applied. Example:
						// WeaponPower 50 against TempWeaponPower 100 sends 50 to every switched-on
						// GunTurret and RayTurret. Once TempWeaponPower becomes 50, later passes
						// send nothing until the slider moves.
						if ((TempWeaponPower != WeaponPower))
						{
							if (RuntimeServices.EqualityOperator(UnityRuntimeServices.Invoke(modules[i], "GetModuleType", new object[]
								{
								}, typeof(MonoBehaviour)), "GunTurret") || RuntimeServices.EqualityOperator(UnityRuntimeServices.Invoke(modules[i], "GetModuleType", new object[]
								{
								}, typeof(MonoBehaviour)), "RayTurret"))
							{
								// Switched-off modules are skipped. Because the Temp values are
								// updated after the loop, this code does not revisit those modules
								// until the level changes again.
								if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(modules[i], "ModuleOn")))
								{
									RuntimeServices.SetProperty(modules[i], "PowerPercentage", WeaponPower);
								}
							}
						}
						if (((TempEnginePower != EnginePower)&&RuntimeServices.EqualityOperator(UnityRuntimeServices.Invoke(modules[i], "GetModuleType", new object[]
							{
							}, typeof(MonoBehaviour)), "Engine")))
						{
							if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(modules[i], "ModuleOn")))
							{
								RuntimeServices.SetProperty(modules[i], "PowerPercentage", EnginePower);
							}
						}
						if (((TempRepairPower != RepairPower)&&RuntimeServices.EqualityOperator(UnityRuntimeServices.Invoke(modules[i], "GetModuleType", new object[]
							{
							}, typeof(MonoBehaviour)), "Repair")))
						{
							if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(modules[i], "ModuleOn")))
							{
								RuntimeServices.SetProperty(modules[i], "PowerPercentage", RepairPower);
							}
						}
						if (((TempRadarPower != RadarPower)&&RuntimeServices.EqualityOperator(UnityRuntimeServices.Invoke(modules[i], "GetModuleType", new object[]
							{
							}, typeof(MonoBehaviour)), "Radar")))
						{
							if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(modules[i], "ModuleOn")))
							{
								RuntimeServices.SetProperty(modules[i], "PowerPercentage", RadarPower);
							}
						}
					}
					++i;
				}
			}
			// Must follow the loop: recording the levels earlier would make every comparison above
			// equal, and nothing would ever be pushed.
			TempRadarPower = RadarPower;
			TempRepairPower = RepairPower;
			TempWeaponPower = WeaponPower;
			TempEnginePower = EnginePower;
		}
		if ((ShipSt.HasRepairM))
		{
			RepairModule = true;
		}
		if ((RepairAllArmor))
		{
			RepairAllArmorText = "Repairing all Armor";
		}
		else
		{
			RepairAllArmorText = "Repair all Armor";
		}
		if ((RepairStructure))
		{
			RepairStructureText = "Repairing Structure";
		}
		else
		{
			RepairStructureText = "Repair Structure";
		}
		// Copied on each pass so the menu shows SpaceS's current targeting ranges.
		SpAttackRange = SpaceS.AttackRange;
		SpSeekTargetDistance = SpaceS.SeekTargetDistance;
	}

	public virtual void SetupGui()
	{
		CrewColor = Color.white;
		// Resources.Load returns null for a path that doesn't exist, and the `as` cast then leaves
		// the skin null.
		ShipMenuSkin = Resources.Load("GUI/ShipMenuSkin") as GUISkin;
		OtherMenuSkin = Resources.Load("GUI/OtherMenuSkin") as GUISkin;
		string BasePath = "Textures/Symbols";
		// All three textures load the same asset.
		ScuttleImage = Resources.Load((BasePath + "/glass")) as Texture;
		backgroundImage = Resources.Load((BasePath + "/glass")) as Texture;
		AreaImage = Resources.Load((BasePath + "/glass")) as Texture;
		return;
	}

	public virtual void ConstrQueueWindow(int windowID)
	{
		Construction constrScript;
		constrScript = (Construction)ShipSelected.GetComponent(typeof(Construction));
		// The ETA is BuildTime minus timetowait, rounded to two decimals. Example: 12.3456 - 2 =
		// 10.3456, times 100 gives 1034.56, which rounds to 1035 and divides to 10.35.
		if ((constrScript.BuildQueue.length > 0)&&constrScript.BuildObj)
		{
			float totalBTime;
			totalBTime = constrScript.BuildTime;
			float timeToWait;
			timeToWait = constrScript.timetowait;
			GUILayout.Label(("Building: " + constrScript.BuildObj.name + " ETA: " + Mathf.Round(((totalBTime - timeToWait) * 100)) / 100), new GUILayoutOption[]
				{
				});
		}
		else
		{
			GUILayout.Label("Queue Empty", new GUILayoutOption[]
				{
				});
		}
		GUILayout.Space(10);
		GUILayout.Label("Build queue", new GUILayoutOption[]
			{
			});
		scrollConstructQueue = GUILayout.BeginScrollView(scrollConstructQueue, new GUILayoutOption[]
			{
			});
		{
			// Listing starts at index 1, so the first queue entry never appears here. A queue of
			// one item leaves the scroll view empty.
			var i = 1;
			var queueLength = constrScript.BuildQueue.length;
			while (i < queueLength)
			{
				{
					// Each entry is untyped, so the label is drawn through a run-time call, and
					// its name is joined with "" to produce a string.
					UnityRuntimeServices.Invoke(typeof(GUILayout), "Label", new object[]
						{
						RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(constrScript.BuildQueue[i], "name"), "")
						}, typeof(MonoBehaviour));
				}
				++i;
			}
		}
		GUILayout.EndScrollView();
		return;
	}

	public virtual void DoConstructionWindow(int windowID)
	{
		GameObject PlFleet;
		// The fleet object is looked up by name on every GUI pass and is required: its
		// FleetInventory supplies the factory list.
		PlFleet = GameObject.Find("PlayerFleet");
		GameObject[] factories;
		factories = ((FleetInventory)(PlFleet).GetComponent(typeof(FleetInventory))).FactoryObject;
		Construction constrScript;
		constrScript = (Construction)ShipSelected.GetComponent(typeof(Construction));
		// Records whether the selected ship has anything queued, for use outside this method.
		if ((constrScript.BuildQueue.length > 0))
		{
			ConstructWinQueue = true;
		}
		else
		{
			ConstructWinQueue = false;
		}
		Array resources;
		resources = TradeStuff.TradeName;
		GUILayout.Space(5);
		scrollViewVectorSC = GUILayout.BeginScrollView(scrollViewVectorSC, new GUILayoutOption[]
			{
			});
		GUILayout.BeginVertical(new GUILayoutOption[]
			{
			});
		{
			var f = 0;
			var factoryCount = factories.Length;
			// Draws one block per factory: its name, image, build time, a construct button, and
			// the resource costs beside them.
			while (f < factoryCount)
			{
				{
					// Empty slots in the factory array are skipped without drawing anything.
					if ((factories[f]))
					{
						GameObject fact;
						fact = factories[f];
						GUILayout.BeginVertical(new GUILayoutOption[]
							{
							});
						GUILayout.Label(((fact).name + ""), new GUILayoutOption[]
							{
							GUILayout.Width(100)
							});
						GUILayout.BeginHorizontal(new GUILayoutOption[]
							{
							});
						GUILayout.BeginVertical(new GUILayoutOption[]
							{
							});
						GUILayout.Label(((FactoryInfo)(fact).GetComponent(typeof(FactoryInfo))).image, new GUILayoutOption[]
							{
							GUILayout.Width(buttonHeight),
							GUILayout.Height(buttonWidth)
							});
						GUILayout.Label(("time: " + ((FactoryInfo)(fact).GetComponent(typeof(FactoryInfo))).TimeToCreate), new GUILayoutOption[]
							{
							GUILayout.Width(60)
							});
						// When CanConstruct refuses, a "Can't build" button is drawn and its click
						// is ignored.
						if ((((Construction)ShipSelected.GetComponent(typeof(Construction))).CanConstruct(fact)))
						{
							if ((GUILayout.Button(("Construct: " + ((FactoryInfo)(fact).GetComponent(typeof(FactoryInfo))).AmountCreated), new GUILayoutOption[]
								{
								GUILayout.Width(80)
								})))
							{
								SendConstructionOrder(fact);
							}
						}
						else
						{
							GUILayout.Button("Can't build: ", new GUILayoutOption[]
								{
								GUILayout.Width(100)
								});
						}
						GUILayout.EndVertical();
						GUILayout.BeginVertical(new GUILayoutOption[]
							{
							GUILayout.Height((float)((buttonHeight + 20)))
							});
						{
							var r = 0;
							var resourceCount = resources.length;
							// Walks every trade resource name, so AmountToCreate must have at
							// least as many entries as TradeStuff.TradeName. Only resources with a
							// positive amount get a row.
							while (r < resourceCount)
							{
								{
									if (((FactoryInfo)(fact).GetComponent(typeof(FactoryInfo))).AmountToCreate[r] > 0)
									{
										GUILayout.BeginHorizontal(new GUILayoutOption[]
											{
											});
										UnityRuntimeServices.Invoke(typeof(GUILayout), "Label", new object[]
											{
											RuntimeServices.InvokeBinaryOperator("op_Addition", resources[r], ":"), GUILayout.Width(100)
											}, typeof(MonoBehaviour));
										GUILayout.Label((((FactoryInfo)(fact).GetComponent(typeof(FactoryInfo))).AmountToCreate[r] + ""), new GUILayoutOption[]
											{
											});
										GUILayout.EndHorizontal();
									}
								}
								++r;
							}
						}
						GUILayout.EndVertical();
						GUILayout.EndHorizontal();
						GUILayout.EndVertical();
					}
				}
				++f;
			}
		}
		GUILayout.EndVertical();
		GUILayout.EndScrollView();
		// Closing only clears the flag; whatever draws this window decides whether it stays
		// hidden.
		if ((GUILayout.Button("Close", new GUILayoutOption[]
			{
			GUILayout.Width(50)
			})))
		{
			ShowConstructionMenu = false;
		}
		return;
	}

	public virtual void SendConstructionOrder(GameObject obj)
	{
		// Queue handling belongs to the ship's receiver; with the default options Unity logs an
		// error if nothing on the ship handles AddToBuildQueue.
		ShipSelected.SendMessage("AddToBuildQueue", obj);
		return;
	}

	public virtual void ShipImageWindow()
	{
		if ((!(ShipSt)))
		{
			return;
		}
		GUILayout.BeginArea(ShipImageRect, "");
		// The ship image button carries the tooltip "Fleet", and clicking it asks the fleet's
		// FleetView to show the selected ship.
		if ((GUILayout.Button(new GUIContent(ShipSt.ShipImage, "Fleet"), "ShipImageBtn", new GUILayoutOption[]
			{
			})))
		{
			((FleetView)(GameObject.Find("PlayerFleet")).GetComponent(typeof(FleetView))).ViewShip(ShipSelected);
		}
		// The overlay reuses the button's rect from GetLastRect. Power failure takes precedence,
		// so critical damage shows only while power is up.
		if ((ShipSt.PowerAllDown))
		{
			GUI.Label(GUILayoutUtility.GetLastRect(), PowerFailure, "ShipImageBtn");
		}
		else
		{
			if ((((ShipDamageControl)ShipSelected.GetComponent(typeof(ShipDamageControl)))&&((ShipDamageControl)ShipSelected.GetComponent(typeof(ShipDamageControl))).Damaged))
			{
				GUI.Label(GUILayoutUtility.GetLastRect(), CriticalDamage, "ShipImageBtn");
			}
		}
		GUILayout.EndArea();
		return;
	}

	public virtual void nameTypeAttachedtoShip()
	{
		GUILayout.BeginArea(ShipInfoBottomRect, "");
		// Hides the menu when ShipSt is gone, while EndArea below still balances the BeginArea.
		if ((!(ShipSt)))
		{
			ShowShipMenu = false;
		}
		else
		{
			GUILayout.BeginVertical(new GUILayoutOption[]
				{
				});
			// A drone shows its mothership's name and drone type instead of its own name, type and
			// captain.
			if ((DroneSc))
			{
				GUILayout.Label(("Ms: " + ((ShipStats)(DroneSc.MotherShip).GetComponent(typeof(ShipStats))).Name), (GUIStyle)"Label1", new GUILayoutOption[]
					{
					});
				GUILayout.Label((DroneSc.Dtype + ""), new GUILayoutOption[]
					{
					});
			}
			else
			{
				GUILayout.Label((ShipSt.Name), (GUIStyle)"Label1", new GUILayoutOption[]
					{
					});
				// Each outline is drawn after its label, reusing that label's rect and text.
				DrawOutline(GUILayoutUtility.GetLastRect(), ShipSt.Name, GUI.skin.GetStyle("Label1"), Color.black);
				GUILayout.Label((ShipSt.TypeName), new GUILayoutOption[]
					{
					});
				DrawOutline(GUILayoutUtility.GetLastRect(), ShipSt.TypeName, GUI.skin.GetStyle("Label"), Color.black);
				// The captain object is looked up by name up to three times per pass, once for the
				// check and once for each of the two draws.
				if ((ShipSelected.Find("Ship Captain")))
				{
					GUILayout.Label((Cpt_ + ": " + ((Captain)(ShipSelected.Find("Ship Captain")).GetComponent(typeof(Captain))).Name), new GUILayoutOption[]
						{
						});
					DrawOutline(GUILayoutUtility.GetLastRect(), Cpt_ + ": " + ((Captain)(ShipSelected.Find("Ship Captain")).GetComponent(typeof(Captain))).Name, GUI.skin.GetStyle("Label"), Color.black);
				}
			}
			GUILayout.EndVertical();
		}
		GUILayout.EndArea();
		return;
	}

	public virtual void ShipStanceToggleWindow()
	{
		if ((!(SpaceS)))
		{
			return;
		}
		// Assigning GUI.skin affects this method and any GUI code that runs after it in the same
		// pass.
		GUI.skin = ShipMenuSkin;
		GUILayout.BeginArea(ShipStanceToggleRect, "");
		GUILayout.BeginHorizontal(new GUILayoutOption[]
			{
			});
		GUILayout.Space(4);
		// In each stance branch the current stance is drawn with its "on" style and its click does
		// nothing. The other two buttons set that stance on all selected units through
		// UnitManager.
		if ((SpaceS.WeaponStance==WStance.Aggressive))
		{
			GUILayout.Button(new GUIContent("", "Aggressive stance"), "StanceAggBtn", new GUILayoutOption[]
				{
				});
			if ((GUILayout.Button(new GUIContent("", "Neutral stance"), "StanceBalBtnOff", new GUILayoutOption[]
				{
				})))
			{
				UnitManager.GetInstance().AllSelectedCicleStance(WStance.Neutral);
			}
			if ((GUILayout.Button(new GUIContent("", "Defensive stance"), "StanceDefBtnOff", new GUILayoutOption[]
				{
				})))
			{
				UnitManager.GetInstance().AllSelectedCicleStance(WStance.Defensive);
			}
		}
		if ((SpaceS.WeaponStance==WStance.Neutral))
		{
			if ((GUILayout.Button(new GUIContent("", "Aggressive stance"), "StanceAggBtnOff", new GUILayoutOption[]
				{
				})))
			{
				UnitManager.GetInstance().AllSelectedCicleStance(WStance.Aggressive);
			}
			GUILayout.Button(new GUIContent("", "Neutral stance"), "StanceBalBtn", new GUILayoutOption[]
				{
				});
			if ((GUILayout.Button(new GUIContent("", "Defensive stance"), "StanceDefBtnOff", new GUILayoutOption[]
				{
				})))
			{
				UnitManager.GetInstance().AllSelectedCicleStance(WStance.Defensive);
			}
		}
		if ((SpaceS.WeaponStance==WStance.Defensive))
		{
			if ((GUILayout.Button(new GUIContent("", "Aggressive stance"), "StanceAggBtnOff", new GUILayoutOption[]
				{
				})))
			{
				UnitManager.GetInstance().AllSelectedCicleStance(WStance.Aggressive);
			}
			if ((GUILayout.Button(new GUIContent("", "Neutral stance"), "StanceBalBtnOff", new GUILayoutOption[]
				{
				})))
			{
				UnitManager.GetInstance().AllSelectedCicleStance(WStance.Neutral);
			}
			GUILayout.Button(new GUIContent("", "Defensive stance"), "StanceDefBtn", new GUILayoutOption[]
				{
				});
		}
		GUILayout.EndHorizontal();
		// The tooltip is read only during Repaint and kept in ToolTipTextSt for display elsewhere.
		if ((Event.current.type==EventType.Repaint))
		{
			ToolTipTextSt = GUI.tooltip;
		}
		// A button click marks the event as Used, so this plays the sound for any consumed event
		// in the area, including clicks on the inactive current-stance button.
		if ((Event.current.type==EventType.Used))
		{
			PlayClickSound();
		}
		GUILayout.EndArea();
		return;
	}

	public virtual void GatherButton()
	{
		// Nothing is drawn for a ship without Carg.
		if ((!(Carg)))
		{
			return;
		}
		GUILayout.BeginArea(GatherButtonRect, "");
		GUILayout.BeginVertical(new GUILayoutOption[]
			{
			});
		if ((GUILayout.Button(new GUIContent("", "Gather Loot within range"), "GatherLootBtn", new GUILayoutOption[]
			{
			})))
		{
			UnitManager.GetInstance().GatherLoot();
		}
		// Shows Carg's trade amount at index 1, which the tooltip labels as ship minerals.
		GUILayout.Label(new GUIContent((Carg.TradeAmount[1] + ""), "Ship minerals"), (GUIStyle)"Label2", new GUILayoutOption[]
			{
			});
		DrawOutline(GUILayoutUtility.GetLastRect(), Carg.TradeAmount[1] + "", GUI.skin.GetStyle("Label2"), Color.black);
		GUILayout.EndVertical();
		GUILayout.EndArea();
		return;
	}

	public virtual void ShipMenuBottom()
	{
		GUILayout.BeginArea(ShipMenuBottomRect, "");
		if ((!(ShipSt)))
		{
			ShowShipMenu = false;
		}
		else
		{
			GUILayout.BeginVertical(new GUILayoutOption[]
				{
				});
			GUILayout.BeginHorizontal(new GUILayoutOption[]
				{
				});
			if ((GUILayout.Button(new GUIContent("", "Move Ship"), "MoveBtn", new GUILayoutOption[]
				{
				})))
			{
				// Move and Stop go to the object tagged MainCamera, and Look goes to Camera.main;
				// the attack, hack and module orders below go to the object named CombatCamera.
				GameObject.FindWithTag("MainCamera").SendMessage("SetMoveOrder", true);
			}
			if ((GUILayout.Button(new GUIContent("", "Stop Ship"), "StopBtn", new GUILayoutOption[]
				{
				})))
			{
				GameObject.FindWithTag("MainCamera").SendMessage("SetStopOrder", true);
			}
			if ((GUILayout.Button(new GUIContent("", "Look"), "LookBtn", new GUILayoutOption[]
				{
				})))
			{
				Camera.main.SendMessage("LookOrder");
			}
			// Which style is drawn follows ShipSt.ActiveScan; clicking turns scanning on from the
			// off style and off from the on style.
			if ((!(ShipSt.ActiveScan)))
			{
				if ((GUILayout.Button(new GUIContent("", "Active Scan, doubles normal radar range"), "ScanOffBtn", new GUILayoutOption[]
					{
					})))
				{
					UnitManager.GetInstance().ScanAreaOn();
				}
			}
			else
			{
				if ((GUILayout.Button(new GUIContent("", "Active Scan, doubles normal radar range"), "ScanOnBtn", new GUILayoutOption[]
					{
					})))
				{
					UnitManager.GetInstance().ScanAreaOff();
				}
			}
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal(new GUILayoutOption[]
				{
				GUILayout.Width(spaceBetweenHorizontal)
				});
			if ((GUILayout.Button(new GUIContent("", "Attack"), "AttackBtn", new GUILayoutOption[]
				{
				})))
			{
				// Fire is enabled on the ship before CombatCamera receives the attack order.
				ShipSelected.SendMessage("EnableFire");
				GameObject.Find("CombatCamera").SendMessage("SetAttackOrder", true);
			}
			if ((GUILayout.Button(new GUIContent("", "Hold Attack"), "HolDAttackBtn", new GUILayoutOption[]
				{
				})))
			{
				UnitManager.GetInstance().HoldFire();
			}
			if ((GUILayout.Button(new GUIContent("", "Hack Target"), "HackBtn", new GUILayoutOption[]
				{
				})))
			{
				GameObject.Find("CombatCamera").SendMessage("SetHackOrder", true);
			}
			if ((GUILayout.Button(new GUIContent("", "Target module"), "AttackModuleBtn", new GUILayoutOption[]
				{
				})))
			{
				GameObject.Find("CombatCamera").SendMessage("SetModuleTarget", true);
			}
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
			if ((Event.current.type==EventType.Repaint))
			{
				ToolTipTextSt = GUI.tooltip;
			}
			if ((Event.current.type==EventType.Used))
			{
				PlayClickSound();
			}
		}
		GUILayout.EndArea();
		return;
	}

}
