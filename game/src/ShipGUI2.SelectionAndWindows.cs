/*
 * Drives the ship command panel. SelectedShip caches the chosen ship's components and resets its
 * perk state, and LateUpdate keeps that selection in step with UnitManager each frame: it
 * refreshes gauges, weapon and module flags, captain perks and tooltip placement. OnGUI then draws
 * the four panel areas, the special buttons and the tooltip from those cached fields, so it only
 * works after LateUpdate has filled them. Dialogs share the bottom panel through EmptyDialog and
 * ActiveDialog, and two coroutines animate that panel between minimized and maximized heights.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using System.Reflection;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class ShipGUI2 : MonoBehaviour
{
	public virtual void SelectedShip(Transform SelShip)
	{
		// Perk flags and the drone and crew references are cleared first, so nothing from the
		// previously selected ship survives a change or a deselect.
		PerkH = null;
		nuclearCodesBool = false;
		SpeedDemonBool = false;
		LaserOverloadBool = false;
		PlasmaBurnerBool = false;
		MissileBarrage = false;
		CannonFrenzy = false;
		DroneScript = null;
		ShipCr = null;
		if (SelShip == null)
		{
			print("NoShipSelected");
			ShipSelected = null;
			DroneSc = null;
			ShipSt = null;
			SpaceS = null;
			Carg = null;
			DroneScript = null;
			ShowShipMenu = false;
		}
		else
		{
			print("Selecting" + SelShip.name);
			// Ships with a Drone component get the drone menu and no DroneHandler or ShipCrew
			// lookup; every other ship gets the full ship menu and power readout.
			if ((bool)((Drone)SelShip.GetComponent(typeof(Drone))))
			{
				ShowDroneShipMenu = true;
				ShowShipMenu = false;
				ShipSelected = SelShip;
				DroneSc = (Drone)SelShip.GetComponent(typeof(Drone));
				ShipSt = (ShipStats)ShipSelected.GetComponent(typeof(ShipStats));
				SpaceS = (SpaceShip)ShipSelected.GetComponent(typeof(SpaceShip));
				Carg = (ShipCargo)ShipSelected.GetComponent(typeof(ShipCargo));
			}
			else
			{
				ShowDroneShipMenu = false;
				ShowShipMenu = true;
				ShipSelected = SelShip;
				DroneSc = null;
				ShipSt = (ShipStats)ShipSelected.GetComponent(typeof(ShipStats));
				SpaceS = (SpaceShip)ShipSelected.GetComponent(typeof(SpaceShip));
				Carg = (ShipCargo)ShipSelected.GetComponent(typeof(ShipCargo));
				DroneScript = (DroneHandler)ShipSelected.GetComponent(typeof(DroneHandler));
				ShipCr = (ShipCrew)ShipSelected.GetComponent(typeof(ShipCrew));
				if ((bool)(SpaceS))
				{
					// The group throttle starts from this ship's own throttle, so LateUpdate does
					// not overwrite it with a stale value.
					GroupThrottle = SpaceS.ThrottleSpeedMod;
				}

				SetPowerlevels();
			}
			if ((bool)(ShipSt))
			{
				RepairAllArmor = ShipSt.RepairAllBool;
				RepairStructure = ShipSt.RepairStructureBool;
			}
			// With more than one unit selected, the repair toggles start off instead of showing
			// the first ship's settings.
			if (UnitManager.GetInstance().GetSelectedPlayerUnitsCount() > 1)
			{
				RepairAllArmor = false;
				RepairStructure = false;
			}
		}
	}

	public virtual void ShowSelectFalse()
	{
		ShowShipMenu = false;
		ShowRepairModules = false;
		ShowEnergyShipMenu = false;
		ShowRepairArmorL = false;
		ShowCargoMenu = false;
		ShowCombatParameters = false;
		ShowRotateMenu = false;
		ShowDroneShipMenu = false;
		ShowDroneMenu = false;
	}

	public virtual void ShowSelectBool(bool @bool)
	{
		ShowShipMenu = @bool;
	}

	/// <summary>
	/// Reads each module's type and PowerPercentage by reflective calls on the ship's module list.
	/// Only modules with ModuleOn are read, and when several match one type, the last one in the
	/// list sets the value.
	/// </summary>
	public virtual void SetPowerlevels()
	{
		if (!(ShipSt))
		{
			return;
		}

		modules = ShipSt.ModulesBaseList;
		for (int a = 0; a < modules.length; a++)
		{
			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.Invoke(modules[a], "GetModuleType", new object[0], typeof(MonoBehaviour)), "GunTurret") || RuntimeServices.EqualityOperator(UnityRuntimeServices.Invoke(modules[a], "GetModuleType", new object[0], typeof(MonoBehaviour)), "RayTurret"))
				if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(modules[a], "ModuleOn")))
				{
					WeaponPower = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(modules[a], "PowerPercentage"));
				}
			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.Invoke(modules[a], "GetModuleType", new object[0], typeof(MonoBehaviour)), "Engine") && RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(modules[a], "ModuleOn")))
			{
				EnginePower = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(modules[a], "PowerPercentage"));
			}
			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.Invoke(modules[a], "GetModuleType", new object[0], typeof(MonoBehaviour)), "Repair") && RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(modules[a], "ModuleOn")))
			{
				RepairPower = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(modules[a], "PowerPercentage"));
			}
			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.Invoke(modules[a], "GetModuleType", new object[0], typeof(MonoBehaviour)), "Radar") && RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(modules[a], "ModuleOn")))
			{
				RepairPower = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(modules[a], "PowerPercentage"));
			}
		}
	}

	public virtual void LateUpdate()
	{
		// Any cached ship keeps the menu open, and the checks below may close it again.
		if ((bool)(ShipSelected))
		{
			ShowShipMenu = true;
		}

		// Selection changes made elsewhere, such as box-selecting units, are picked up here: if
		// UnitManager has selected units but no ship is cached, the first unit becomes the
		// selected ship.
		if ((bool)(UnitManager.GetInstance()) && UnitManager.GetInstance().GetSelectedPlayerUnitsCount() > 0 && !(ShipSelected) && RuntimeServices.ToBool(UnitManager.GetInstance().selectedPlayerUnitsList[0]))
		{
			object unitTransform = UnityRuntimeServices.GetProperty(UnitManager.GetInstance().selectedPlayerUnitsList[0], "transform");
			if (!(unitTransform is Transform))
			{
				unitTransform = RuntimeServices.Coerce(unitTransform, typeof(Transform));
			}
			SelectedShip((Transform)unitTransform);
			ShowShipMenu = true;
		}

		if (ShowShipMenu)
		{
			if ((bool)(SpaceS))
			{
				progress = SpaceS.ThrottleProgress * 50;
			}

			if ((bool)(ShipSt))
			{
				// Scales the energy fraction to the gauge width in pixels, for example 50 of 200
				// energy with sizeEnergy2.x at 120 gives 0.25 × 120 = 30.
				EnergyProgress = Mathf.RoundToInt(ShipSt.CurrentEnergy * 1f / ShipSt.MaxEnergy * 100f / 100 * sizeEnergy2.x);
			}

			// Once UnitManager reports nothing selected, the selection is cleared and the menu
			// closes.
			if (UnitManager.GetInstance().GetSelectedPlayerUnitsCount() == 0)
			{
				SelectedShip(null);
				ShowShipMenu = false;
			}
			else
			{
				ShowShipMenu = true;
				if (ShowCargoMenu)
				{
					TradeAmount = Carg.TradeAmount;
				}
			}
			if (ShowDroneShipMenu)
			{
				ShowShipMenu = false;
			}

			// The else belongs to the inner if: the player's own ship is preferred, and otherwise
			// the first selected unit is used.
			if (ShowShipMenu && !(ShipSelected) && UnitManager.GetInstance().GetSelectedPlayerUnitsCount() > 0)
				if ((bool)(((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip))
				{
					SelectedShip(((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip.transform);
				}
				else
				{
					object unitTransform = UnityRuntimeServices.GetProperty(UnitManager.GetInstance().selectedPlayerUnitsList[0], "transform");
					if (!(unitTransform is Transform))
					{
						unitTransform = RuntimeServices.Coerce(unitTransform, typeof(Transform));
					}
					SelectedShip((Transform)unitTransform);
				}

			// A cached ship without a cached SpaceShip component is selected again so its
			// component references are looked up afresh.
			if ((bool)(ShipSelected) && !(SpaceS))
			{
				SelectedShip(ShipSelected);
			}

			// Input.mousePosition counts y from the bottom while GUI rects count from the top, so
			// y is flipped before each hit test. Hovering a panel tells InputC the mouse is over
			// the 2D GUI.
			if (BottomMenuSurroundRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				InputC.MouseOver2dGUI();
			}

			if (ShipStanceToggleRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				InputC.MouseOver2dGUI();
				WindowFoc = 12;
			}

			if (HasFixedLaser || HasTorpedoLauncher || SpeedDemonBool)
				if (SpecialButtonssBottomRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
				{
					InputC.MouseOver2dGUI();
					WindowFoc = 12;
				}

			if (SMwindowRectExtra.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				InputC.MouseOver2dGUI();
				WindowFoc = 12;
			}

			if (Rect4.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				InputC.MouseOver2dGUI();
				WindowFoc = 12;
			}

			// One selected unit takes the throttle directly, and a group is throttled through
			// UnitManager.
			if (UnitManager.GetInstance().selectedPlayerUnitsList.length == 1)
			{
				SpaceS.ThrottleSpeedMod = GroupThrottle;
			}
			else
			{
				UnitManager.GetInstance().ChangeThrottle(GroupThrottle);
			}

			if ((bool)(ShipCr))
			{
				// Lerp clamps its fraction, so the crew colour is pure red at zero crew and white
				// at or above the skeleton crew. 5 of 10 gives a colour halfway between them.
				CrewColor = Color.Lerp(Color.red, Color.white, ShipCr.CurrentCrew * 1f / ShipCr.SkeletonCrew * 1f);
			}

			// Places the tooltip 10 px right of and below the cursor. textDimensions is measured
			// in ToolTipGUI during OnGUI, so this check uses the previous frame's text size.
			ToolTipRect.x = Input.mousePosition.x + 10;
			ToolTipRect.y = Screen.height - Input.mousePosition.y - 10;
			try
			{
				// When the text would pass the right screen edge, the tooltip is pinned so it ends
				// 50 px short of that edge.
				if (!(ToolTipRect.x + 30 + textDimensions.x <= Screen.width))
				{
					ToolTipRect.x = Screen.width - (textDimensions.x + 50);
					ToolTipRect.y = Screen.height - Input.mousePosition.y - 10;
				}
			}
			catch (Exception)
			{
			}
		}



		// With a group selected, every weapon type counts as present, so all weapon controls stay
		// available.
		if (UnitManager.GetInstance().GetSelectedPlayerUnitsCount() > 1)
		{
			HasCannon = true;
			HasLaser = true;
			HasPlasma = true;
			HasMissile = true;
		}
		else if ((bool)(ShipSelected))
		{
			if ((bool)(ShipSt))
			{
				// Energy as a rounded percentage string, for example 50 of 200 gives "25%".
				ShipEnergy = Mathf.RoundToInt(ShipSt.CurrentEnergy * 1f / ShipSt.MaxEnergy * 100f) + "%";
				HasCannon = ShipSt.HasCannon;
				HasLaser = ShipSt.HasLaser;
				HasPlasma = ShipSt.HasPlasma;
				HasMissile = ShipSt.HasMissile;
			}
			RadarPower = RepairPower;
			HasTorpedoLauncher = false;
			HasFixedLaser = false;
			Constructor = false;
			// The ship counts as a constructor when any module held in a slot under
			// InteriorModules carries a NanoFactory.
			Transform interiorModules = ShipSelected.transform.Find("InteriorModules");
			foreach (Transform slot in interiorModules)
			{
				if (slot.childCount > 0)
				{
					foreach (Transform module in slot)
					{
						if ((bool)((NanoFactory)module.GetComponent(typeof(NanoFactory))))
						{
							Constructor = true;
						}
					}
				}
			}

			// The captain's PerkHandler is looked up only while PerkH is unset. SelectedShip
			// clears it, so a new ship gets its own captain.
			if (!((bool)(PerkH)) && (bool)(ShipSelected.Find("Ship Captain")) && (bool)((PerkHandler)ShipSelected.Find("Ship Captain").GetComponent(typeof(PerkHandler))))
			{
				PerkH = (PerkHandler)ShipSelected.Find("Ship Captain").GetComponent(typeof(PerkHandler));
			}

			CanFireNuke = false;
			nuclearCodesBool = false;
			SpeedDemonBool = false;
			LaserOverloadBool = false;
			PlasmaBurnerBool = false;
			ShowSpecialBtn = false;
			if ((bool)(PerkH))
			{
				nuclearCodesBool = PerkH.NuclearCodesBool;
				SpeedDemonBool = PerkH.SpeedDemonBool;
				LaserOverloadBool = PerkH.LaserOverloadBool;
				PlasmaBurnerBool = PerkH.PlasmaBurnerBool;
				MissileBarrage = PerkH.MissileBarrage;
				CannonFrenzy = PerkH.CannonFrenzy;
				// Counts active special perks to size the special-button strip.
				int specialCount = 0;
				if (SpeedDemonBool)
				{
					specialCount++;
				}

				if (LaserOverloadBool)
				{
					specialCount++;
				}

				if (MissileBarrage)
				{
					specialCount++;
				}

				if (CannonFrenzy)
				{
					specialCount++;
				}

				if (PlasmaBurnerBool)
				{
					specialCount++;
				}

				// The first button is 34 px and each further one adds 30: one perk gives 34, two
				// give 64, three give 94. With no perks the width is left as it was.
				if (specialCount > 0)
				{
					SpecialButtonssBottomRect.width = 34;
				}

				if (specialCount > 1)
				{
					SpecialButtonssBottomRect.width += 30;
				}

				if (specialCount > 2)
				{
					SpecialButtonssBottomRect.width += (specialCount - 2) * 30;
				}

				// The strip is clamped to Rect2's width and then right-aligned to Rect2's right
				// edge.
				if (!(SpecialButtonssBottomRect.width <= Rect2.width))
				{
					SpecialButtonssBottomRect.width = Rect2.width;
				}

				SpecialButtonssBottomRect.x = Rect2.x + Rect2.width - SpecialButtonssBottomRect.width;
				if (SpeedDemonBool && (bool)(ShipSelected.Find("Ship Captain/Perks/Speed Demon")))
				{
					float ticker = ((SpeedDemon)ShipSelected.Find("Ship Captain/Perks/Speed Demon").GetComponent(typeof(SpeedDemon))).ticker;
					// A zero ticker shows no countdown. Otherwise the "#.0" format drops a leading
					// zero, so 0.5 shows as "(.5)" and 12.34 as "(12.3)".
					if (((ticker) == 0))
					{
						SpeedDemonTicker = string.Empty;
					}
					else
					{
						SpeedDemonTicker = "(" + ticker.ToString("#.0") + ")";
					}
				}

				if (nuclearCodesBool)
				{
					float ticker = ((NuclearCodes)ShipSelected.Find("Ship Captain/Perks/Nuclear Codes").GetComponent(typeof(NuclearCodes))).ticker;
					if (((ticker) == 0))
					{
						NukeTicker = string.Empty;
					}
					else
					{
						NukeTicker = "(" + ticker.ToString("#.0") + ")";
					}
				}

				if (LaserOverloadBool || HasTorpedoLauncher || SpeedDemonBool || MissileBarrage || CannonFrenzy || nuclearCodesBool)
				{
					ShowSpecialBtn = true;
				}
			}
			Transform exteriorModules = ShipSelected.transform.Find("ExteriorModules");
			// HasTorpedoLauncher was reset above and, once any gun turret reports a torpedo
			// launcher, the !HasTorpedoLauncher guard keeps later turrets from clearing it.
			foreach (Transform slot in exteriorModules)
			{
				if (slot.childCount > 0)
				{
					foreach (Transform module in slot)
					{
						if ((bool)((GunTurret)module.GetComponent(typeof(GunTurret))) && !HasTorpedoLauncher)
						{
							if (((GunTurret)module.GetComponent(typeof(GunTurret))).TorpedoLauncher)
							{
								HasTorpedoLauncher = true;
							}
							else
							{
								HasTorpedoLauncher = false;
							}
						}

						if ((bool)((RayTurret)module.GetComponent(typeof(RayTurret))) && ((RayTurret)module.GetComponent(typeof(RayTurret))).FixedFire)
						{
							HasFixedLaser = true;
						}
					}
				}
			}

			// A nuke can be fired only when the captain has the nuclear codes perk and the ship
			// carries a torpedo launcher.
			if (nuclearCodesBool && HasTorpedoLauncher)
			{
				CanFireNuke = true;
			}
		}

		// Resolves the tooltip text once per frame so OnGUI only draws it.
		ToolTipTextResult = GetToolTip(ToolTipTextSt);
	}

	public virtual void allTo100()
	{
		WeaponPower = 100;
		EnginePower = 100;
		RepairPower = 100;
		RadarPower = 100;
	}

	public virtual void ToolTipGUI()
	{
		if (!ShowToolTips)
		{
			return;
		}
		// Depth -1 draws the tooltip above the other panels, and the depth is put back to 0
		// afterwards.
		GUI.depth = -1;
		textDimensions = GUI.skin.label.CalcSize(new GUIContent(ToolTipTextResult));
		DrawOutline(ToolTipRect, ToolTipTextResult + string.Empty, (GUIStyle)"TooTipStr", Color.black);
		GUI.depth = 0;
	}

	public virtual void ToggleGUI()
	{
		GuiDisabled = !GuiDisabled;
	}

	public virtual void EnableGUI()
	{
		GuiDisabled = false;
	}

	public virtual void DisableGUI()
	{
		GuiDisabled = true;
	}

	public virtual void CheckDialog()
	{
		if ((bool)(ActiveDialog))
		{
			EmptyDialog = false;
		}
		else
		{
			EmptyDialog = true;
		}
	}

	/// <summary>
	/// Each RectNWindow draws its background texture outside the layout area and then lays out its
	/// contents inside the matching rect.
	/// </summary>
	public virtual void Rect1Window()
	{
		GUI.DrawTexture(Rect1Text, Rect1Texture);
		GUILayout.BeginArea(Rect1);
		GUILayout.Box(string.Empty);
		CrewAndCaptain();
		ShipMenuBottom();
		ThrottleWindow();
		nameTypeAttachedtoShip();
		GatherButton();
		NewRotate();
		GUILayout.EndArea();
	}

	public virtual void Rect2Window()
	{
		GUI.DrawTexture(Rect2Text, Rect2Texture);
		GUILayout.BeginArea(Rect2);
		GUILayout.Box(string.Empty);
		EnergyGaugeWindow();
		GUI.DrawTexture(EnergyOverlay, progressBarTop);
		WeaponModulesBottom();
		ShipImageWindow();
		NewSetArmorLocationColors();
		GUILayout.EndArea();
	}

	public virtual void Rect3Window()
	{
		GUI.DrawTexture(Rect3Text, Rect3Texture);
		GUILayout.BeginArea(Rect3);
		GUILayout.Box(string.Empty);
		// Each sub-menu group is drawn with its own skin, and the ship menu skin is restored
		// before the area ends so later windows are not affected.
		GUI.skin = OtherMenuSkin;
		if (ShowEnergyShipMenu)
		{
			ManageShipEnergyWindow();
		}

		if (ShowRepairArmorL)
		{
			NewSetArmorLocationColorsBig();
			RepairModules();
		}

		if (ShowRepairModules)
		{
			RepairModules();
			// Showing the module list clears the armor-location view, so only one repair view
			// stays open on later frames.
			ShowRepairArmorL = false;
		}

		if (ShowCargoMenu)
		{
			CargoMenu();
		}

		GUI.skin = DroneSkin;
		if (ShowDroneMenu)
		{
			DroneGUI();
		}

		GUI.skin = ShipMenuSkin;
		GUILayout.EndArea();
	}

	/// <summary>
	/// Passing true also drops the active dialog, freeing the bottom panel for the data window.
	/// </summary>
	public virtual void NoDialog(bool @bool)
	{
		EmptyDialog = @bool;
		if (@bool && (bool)(ActiveDialog))
		{
			ActiveDialog = null;
		}
	}

	public virtual void ForceDialogOn(Transform DialTrans)
	{
		EmptyDialog = false;
		ActiveDialog = DialTrans;
	}

	/// <summary>
	/// A different open dialog is told to close and given 0.2 s of real time before the new one
	/// takes its place. EmptyDialog is set at once, before that wait.
	/// </summary>
	public virtual IEnumerator NoDialog(bool @bool, Transform DialTrans)
	{
		print("Dialog open : " + DialTrans + " bool " + @bool);
		EmptyDialog = @bool;
		if ((ActiveDialog != DialTrans) && (bool)(ActiveDialog))
		{
			ActiveDialog.SendMessage("ForceClose");
			yield return new WaitForSeconds(0.2f);
		}

		ActiveDialog = DialTrans;
	}

	/// <summary>
	/// The bottom panel is shared: the data window is drawn only when no dialog holds it.
	/// </summary>
	public virtual void Rect4Window()
	{
		if (!(EmptyDialog))
		{
			return;
		}
		GUI.skin = ShipMenuSkin;
		GUI.DrawTexture(Rect4Text, Rect4Texture);
		GUILayout.BeginArea(Rect4);
		GUILayout.Box(string.Empty);
		DataWindow();
		GUILayout.EndArea();
	}

	public virtual void DataWindow()
	{
		GUILayout.BeginArea(DataWindowRect);
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		// The Messages button switches to messages and toggles the panel between maximized and
		// minimized, while Console always minimizes it.
		if (GUILayout.Button(Messages_))
		{
			ShowModules = false;
			ShowComms = false;
			ShowMessages = true;
			if (WindowMinimized)
			{
				StartCoroutine_Auto(MaximizeWindow());
			}
			else
			{
				StartCoroutine_Auto(MinimizeWindow());
			}
		}
		if (GUILayout.Button(Console_))
		{
			ShowModules = false;
			ShowComms = true;
			ShowMessages = false;
			StartCoroutine_Auto(MinimizeWindow());
		}
		GUILayout.EndHorizontal();
		if (ShowModules)
		{
			CrewWindow();
		}

		if (ShowMessages)
		{
			MessagesWindow();
		}

		if (ShowComms)
		{
			CommsWindow();
		}

		GUILayout.EndArea();
	}

	public virtual IEnumerator MinimizeWindow()
	{
		// Returns at once if a resize is already running or the panel is already minimized, so two
		// animations never fight over the same rects.
		if (WindowResizing)
		{
			yield break;
		}

		if (WindowMinimized)
		{
			yield break;
		}

		WindowResizing = true;
		WindowMinimized = true;
		tParam = 0;
		StoredD.Maximized = false;
		NotifierS.Maximized = false;
		{
			while (true)
			{
				// Each frame lerps from the current height toward the target by a growing tParam,
				// which eases the motion. Once tParam reaches 1, Lerp returns the target exactly,
				// so the equality test below ends the loop.
				if (!((tParam >= 1)))
				{
					// Unscaled time keeps the animation running while the game is paused with a
					// time scale of zero.
					tParam += Time.unscaledDeltaTime * MinimizeSpeed;
					Rect4.height = Mathf.Lerp(Rect4.height, MinimizedwindowRect.height, tParam);
					// The inner data area stays 15 px shorter than its panel.
					DataWindowRect.height = Mathf.Lerp(DataWindowRect.height, MinimizedwindowRect.height, tParam) - 15;
					Rect4Text.height = Mathf.Lerp(Rect4Text.height, MinimizedwindowRect.height, tParam);
				}
				if (Rect4.height == MinimizedwindowRect.height)
				{
					WindowResizing = false;
					yield break;
				}
				// Re-anchors the panel and its texture to the screen bottom so they shrink
				// downward instead of upward.
				Rect4.y = Screen.height - Rect4.height;
				Rect4Text.y = Screen.height - Rect4Text.height;
				yield return null;
			}
		}
	}

	/// <summary>
	/// Unlike MinimizeWindow, this only refuses while a resize runs and does not check whether the
	/// panel is already maximized.
	/// </summary>
	public virtual IEnumerator MaximizeWindow()
	{
		if (WindowResizing)
		{
			yield break;
		}
		WindowResizing = true;
		WindowMinimized = false;
		// StoredD is checked for null here while NotifierS is used directly, so NotifierS must be
		// assigned before the panel is maximized.
		if ((bool)(StoredD))
		{
			StoredD.Maximized = true;
		}
		NotifierS.Maximized = true;
		Rect4.y = Screen.height - Rect4.height;
		tParam = 0;
		{
			while (true)
			{
				if (!((tParam >= 1)))
				{
					tParam += Time.unscaledDeltaTime * MinimizeSpeed;
					Rect4.height = Mathf.Lerp(Rect4.height, MaxiMizedwindowRect.height, tParam);
					DataWindowRect.height = Mathf.Lerp(DataWindowRect.height, MaxiMizedwindowRect.height, tParam) - 15;
					Rect4Text.height = Mathf.Lerp(Rect4Text.height, MaxiMizedwindowRect.height, tParam);
				}
				if (Rect4.height == MaxiMizedwindowRect.height)
				{
					WindowResizing = false;
					yield break;
				}
				Rect4.y = Screen.height - Rect4.height;
				Rect4Text.y = Screen.height - Rect4Text.height;
				yield return null;
			}
		}
	}

	public virtual void CommsWindow()
	{
		NotifierS.DataShow();
	}

	public virtual void MessagesWindow()
	{
		if ((bool)(StoredD))
		{
			StoredD.MessagesGui();
		}
	}

	public virtual void CrewWindow()
	{
		if ((bool)((ShipCrew)ShipSelected.GetComponent(typeof(ShipCrew))))
		{
			ShipCrew crew = (ShipCrew)ShipSelected.GetComponent(typeof(ShipCrew));
			GUILayout.Label("Crew: " + crew.CurrentCrew + "/" + crew.MaxCrew);
			GUILayout.Label("Skeleton crew: " + crew.SkeletonCrew);
			GUILayout.Label("Injured crew: " + crew.InjuredCrew);
			GUILayout.Label("Killed crew: " + crew.KilledCrew);
		}
	}

	public virtual void OnGUI()
	{
		// Nothing is drawn while the GUI is disabled or no ship is cached, so the panel fields
		// filled by LateUpdate are never read empty.
		if (GuiDisabled)
		{
			return;
		}
		if (!((bool)(ShipSelected)))
		{
			return;
		}
		GUI.skin = ShipMenuSkin;
		if (ShowShipMenu)
		{
			Rect1Window();
			Rect2Window();
			Rect3Window();
			Rect4Window();
			ShipStanceToggleWindow();
			if (ShowSpecialBtn)
			{
				SpecialButtonsBottom();
			}

			ShipMenuExtra();
			GUI.skin = ShipMenuSkin;
			// The tooltip is drawn last so it lies over every panel above.
			if (ShowToolTips)
			{
				ToolTipGUI();
			}
		}
	}
}
