/*
 * Draws the bottom HUD panels for the selected ship with Unity's immediate-mode GUILayout: weapon
 * toggles with ammo counts, special ability buttons, a throttle slider, captain and AI portraits,
 * an energy gauge, submenu tabs and a rotation picker. Each panel draws inside its own Rect and
 * reads shared fields such as ShipSt, Carg, SpaceS, ShipSelected and the Has* flags. Clicks become
 * messages through UnitManager's SelectedSendMessage, SendMessage on the selected ship, or direct
 * component calls. Because Unity runs these methods once for the layout pass and again for the
 * repaint pass, every Begin call must be paired with its End call in every branch.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class ShipGUI2 : MonoBehaviour
{
	/// <summary>
	/// Lays out five weapon columns and a nuke column in one row, with flexible space between them
	/// so they spread evenly across WeaponModulesBottomRect.
	/// </summary>
	public virtual void WeaponModulesBottom()
	{
		GUILayout.BeginArea(WeaponModulesBottomRect, string.Empty);
		// Unity objects convert to false when missing or destroyed. The area is still closed on
		// this path so that Begin and End stay balanced, and ShowShipMenu is cleared.
		if (!ShipSt || !Carg || !SpaceS)
		{
			ShowShipMenu = false;
			GUILayout.EndArea();
		}
		else
		{
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			GUILayout.FlexibleSpace();
			GUILayout.BeginVertical(new GUILayoutOption[0]);
			if (HasLaser)
			{
				// The hold flag selects both the button style and the message to send, so each
				// slot works as a two-state switch. The new look appears only once the receiving
				// component changes the flag.
				if (!SpaceS.LaserHoldF)
				{
					if (GUILayout.Button(new GUIContent(string.Empty, "Laser"), "LaserBtn", new GUILayoutOption[0]))
					{
						UnitManager.GetInstance().SelectedSendMessage("LaserToggleF");
					}
				}
				else if (GUILayout.Button(new GUIContent(string.Empty, "Laser"), "LaserOffBtn", new GUILayoutOption[0]))
				{
					UnitManager.GetInstance().SelectedSendMessage("LaserToggleT");
				}
			}
			else
			{
				// With no module the slot becomes a label, which cannot be clicked but still
				// carries a tooltip.
				GUILayout.Label(new GUIContent(string.Empty, "No Laser"), "LaserNone", new GUILayoutOption[0]);
			}
			GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
			GUILayout.BeginVertical(new GUILayoutOption[0]);
			if (HasPlasma)
			{
				if (!SpaceS.PlasmaHoldF)
				{
					if (GUILayout.Button(new GUIContent(string.Empty, "Plasma"), "PlasmaBtn", new GUILayoutOption[0]))
					{
						UnitManager.GetInstance().SelectedSendMessage("PlasmaToggleF");
					}
				}
				else if (GUILayout.Button(new GUIContent(string.Empty, "Plasma"), "PlasmaOffBtn", new GUILayoutOption[0]))
				{
					UnitManager.GetInstance().SelectedSendMessage("PlasmaToggleT");
				}
			}
			else
			{
				GUILayout.Label(new GUIContent(string.Empty, "No Plasma"), "PlasmaNone", new GUILayoutOption[0]);
			}
			GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
			GUILayout.BeginVertical(new GUILayoutOption[0]);
			if (HasCannon)
			{
				if (!SpaceS.CannonHoldF)
				{
					if (GUILayout.Button(new GUIContent(string.Empty, "Cannon"), "CannonBtn", new GUILayoutOption[0]))
					{
						UnitManager.GetInstance().SelectedSendMessage("CannonToggleF");
					}
				}
				else if (GUILayout.Button(new GUIContent(string.Empty, "Cannon"), "CannonOffBtn", new GUILayoutOption[0]))
				{
					UnitManager.GetInstance().SelectedSendMessage("CannonToggleT");
				}
			}
			else
			{
				GUILayout.Label(new GUIContent(string.Empty, "No Cannon"), "CannonNone", new GUILayoutOption[0]);
			}
			// Saves the tint so that the red warning colour affects only the count label and its
			// outline. The same saved value restores the colour after the missile and torpedo
			// counts too.
			Color color = GUI.color;
			// A cannon count of 99 is drawn red, and a count of 100 is drawn in the normal colour.
			if (Carg.CannonAmmo < 100)
			{
				GUI.color = Color.red;
			}
			// Adding the integer to an empty string through the Boo runtime turns it into its
			// text. The same text and the label's last rect are then passed to DrawOutline with
			// black.
			GUILayout.Label(RuntimeServices.op_Addition(Carg.CannonAmmo, string.Empty), "Label2", new GUILayoutOption[0]);
			DrawOutline(GUILayoutUtility.GetLastRect(), RuntimeServices.op_Addition(Carg.CannonAmmo, string.Empty), GUI.skin.GetStyle("Label2"), Color.black);
			GUI.color = color;
			GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
			GUILayout.BeginVertical(new GUILayoutOption[0]);
			if (HasMissile)
			{
				if (!SpaceS.MissileHoldF)
				{
					if (GUILayout.Button(new GUIContent(string.Empty, "Missile"), "MissileBtn", new GUILayoutOption[0]))
					{
						UnitManager.GetInstance().SelectedSendMessage("MissileToggleF");
					}
				}
				else if (GUILayout.Button(new GUIContent(string.Empty, "Missile"), "MissileOffBtn", new GUILayoutOption[0]))
				{
					UnitManager.GetInstance().SelectedSendMessage("MissileToggleT");
				}
			}
			else
			{
				GUILayout.Label(new GUIContent(string.Empty, "No Missiles"), "MissileNone", new GUILayoutOption[0]);
			}
			// The missile count turns red below 50.
			if (Carg.Missiles < 50)
			{
				GUI.color = Color.red;
			}
			GUILayout.Label(RuntimeServices.op_Addition(Carg.Missiles, string.Empty), "Label2", new GUILayoutOption[0]);
			DrawOutline(GUILayoutUtility.GetLastRect(), RuntimeServices.op_Addition(Carg.Missiles, string.Empty), GUI.skin.GetStyle("Label2"), Color.black);
			GUI.color = color;
			GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
			GUILayout.BeginVertical(new GUILayoutOption[0]);
			if (HasTorpedoLauncher)
			{
				if (!SpaceS.TorpedoHoldF)
				{
					if (GUILayout.Button(new GUIContent(string.Empty, "Torpedo"), "TorpedoBtn", new GUILayoutOption[0]))
					{
						UnitManager.GetInstance().SelectedSendMessage("TorpedoToggleF");
					}
				}
				else if (GUILayout.Button(new GUIContent(string.Empty, "Torpedo"), "TorpedoOffBtn", new GUILayoutOption[0]))
				{
					UnitManager.GetInstance().SelectedSendMessage("TorpedoToggleT");
				}
			}
			else
			{
				GUILayout.Label(new GUIContent(string.Empty, "No Torpedoes"), "TorpedoNone", new GUILayoutOption[0]);
			}
			// The torpedo count turns red below 10, a lower threshold than the other ammo types.
			if (Carg.Torpedoes < 10)
			{
				GUI.color = Color.red;
			}
			GUILayout.Label(RuntimeServices.op_Addition(Carg.Torpedoes, string.Empty), "Label2", new GUILayoutOption[0]);
			DrawOutline(GUILayoutUtility.GetLastRect(), RuntimeServices.op_Addition(Carg.Torpedoes, string.Empty), GUI.skin.GetStyle("Label2"), Color.black);
			GUI.color = color;
			GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
			// The nuke slot is only a label in both branches, so clicking it does nothing. The
			// branches differ only in style and tooltip, and the ammo count is shown either way.
			if (CanFireNuke)
			{
				GUILayout.BeginVertical(new GUILayoutOption[0]);
				GUILayout.Label(new GUIContent(string.Empty, "Nuke"), "NukeBtn", new GUILayoutOption[0]);
				GUILayout.Label(RuntimeServices.op_Addition(Carg.NukeAmmo, string.Empty), "Label2", new GUILayoutOption[0]);
				DrawOutline(GUILayoutUtility.GetLastRect(), RuntimeServices.op_Addition(Carg.NukeAmmo, string.Empty), GUI.skin.GetStyle("Label2"), Color.black);
				GUILayout.EndVertical();
				GUILayout.FlexibleSpace();
			}
			else
			{
				GUILayout.BeginVertical(new GUILayoutOption[0]);
				GUILayout.Label(new GUIContent(string.Empty, "Nukes unavailable"), "NukeOffBtn", new GUILayoutOption[0]);
				GUILayout.Label(RuntimeServices.op_Addition(Carg.NukeAmmo, string.Empty), "Label2", new GUILayoutOption[0]);
				DrawOutline(GUILayoutUtility.GetLastRect(), RuntimeServices.op_Addition(Carg.NukeAmmo, string.Empty), GUI.skin.GetStyle("Label2"), Color.black);
				GUILayout.EndVertical();
				GUILayout.FlexibleSpace();
			}
			GUILayout.EndHorizontal();
			// GUI.tooltip is read on the Repaint pass, where it holds the tooltip of the control
			// under the mouse, and is stored for display elsewhere.
			if (Event.current.type == EventType.Repaint)
			{
				ToolTipTextSt = GUI.tooltip;
			}
			// The click sound plays on any mouse release that reaches this method, not only on a
			// button press.
			if (Event.current.type == EventType.MouseUp)
			{
				PlayClickSound();
			}
			GUILayout.EndArea();
		}
	}

	/// <summary>
	/// Draws optional ability buttons, each shown only when its unlock flag (SpeedDemonBool,
	/// MissileBarrage, CannonFrenzy, nuclearCodesBool, LaserOverloadBool) is set.
	/// </summary>
	public virtual void SpecialButtonsBottom()
	{
		GUILayout.BeginArea(SpecialButtonssBottomRect, string.Empty, "SpecialButtonsRect");
		if (!ShipSt || !Carg || !SpaceS)
		{
			ShowShipMenu = false;
			GUILayout.EndArea();
		}
		else
		{
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			GUILayout.FlexibleSpace();
			if (SpeedDemonBool)
			{
				GUILayout.BeginVertical(new GUILayoutOption[0]);
				// Boost state is read from the ShipStats on ShipSelected rather than from ShipSt.
				if (!((ShipStats)ShipSelected.GetComponent(typeof(ShipStats))).SpeedBoostBool)
				{
					// An empty ticker gives a tooltip with no colon. Otherwise the ticker text
					// follows "Temporary speed boost:". Both branches start the boost when
					// clicked.
					if (Extensions.get_length(SpeedDemonTicker) == 0)
					{
						if (GUILayout.Button(new GUIContent(SpeedBoostButton, RuntimeServices.op_Addition("Temporary speed boost", SpeedDemonTicker)), "Button3", new GUILayoutOption[0]))
						{
							((ShipStats)ShipSelected.GetComponent(typeof(ShipStats))).SpeedBoostOn();
						}
					}
					else if (GUILayout.Button(new GUIContent(SpeedBoostButton, RuntimeServices.op_Addition("Temporary speed boost:", SpeedDemonTicker)), "Button3", new GUILayoutOption[0]))
					{
						((ShipStats)ShipSelected.GetComponent(typeof(ShipStats))).SpeedBoostOn();
					}
				}
				else
				{
					// While the boost is active the button shows the "on" image, and its click
					// result is ignored.
					GUILayout.Button(new GUIContent(SpeedBoostButtonOn, RuntimeServices.op_Addition("Temporary speed boost:", SpeedDemonTicker)), "Button3", new GUILayoutOption[0]);
				}
				GUILayout.Label(SpeedDemonTicker, "Label2", new GUILayoutOption[0]);
				GUILayout.EndVertical();
			}
			// The class-level flag decides whether the button appears at all, while the SpaceS
			// flag picks the on or off image. Either click sends the same toggle message, and
			// DontRequireReceiver keeps it silent if nothing handles it.
			if (MissileBarrage)
			{
				if (SpaceS.MissileBarrage)
				{
					if (GUILayout.Button(new GUIContent(MissileBarrageOn, "Missile barrage on"), "Button3", new GUILayoutOption[0]))
					{
						ShipSelected.SendMessage("ToggleMissileBarrage", SendMessageOptions.DontRequireReceiver);
					}
				}
				else if (GUILayout.Button(new GUIContent(MissileBarrageOff, "Missile barrage off"), "Button3", new GUILayoutOption[0]))
				{
					ShipSelected.SendMessage("ToggleMissileBarrage", SendMessageOptions.DontRequireReceiver);
				}
			}
			if (CannonFrenzy)
			{
				if (SpaceS.CannonFrenzy)
				{
					if (GUILayout.Button(new GUIContent(CannonFrenzyOn, "Cannon frenzy on"), "Button3", new GUILayoutOption[0]))
					{
						ShipSelected.SendMessage("ToggleCannonFrenzy", SendMessageOptions.DontRequireReceiver);
					}
				}
				else if (GUILayout.Button(new GUIContent(CannonFrenzyOff, "Cannon frenzy off"), "Button3", new GUILayoutOption[0]))
				{
					ShipSelected.SendMessage("ToggleCannonFrenzy", SendMessageOptions.DontRequireReceiver);
				}
			}
			// The nuke order goes to the object tagged MainCamera rather than to the ship. The
			// button is drawn only when the codes are held and CanFireNuke is true.
			if (nuclearCodesBool && CanFireNuke && GUILayout.Button(new GUIContent(string.Empty, RuntimeServices.op_Addition("Fire Nuke:", NukeTicker)), "NukeBtn", new GUILayoutOption[0]))
			{
				GameObject.FindWithTag("MainCamera").SendMessage("SetNukeOrder", true);
			}
			// When the codes are held but CanFireNuke is false, this shows a button whose click is
			// ignored.
			if (nuclearCodesBool && !CanFireNuke)
			{
				GUILayout.Button(new GUIContent(string.Empty, "Nukes unavailable"), "NukeBtnOff", new GUILayoutOption[0]);
			}
			if (LaserOverloadBool)
			{
				if (SpaceS.LaserBoost)
				{
					if (GUILayout.Button(new GUIContent(PowerLaser, "Laser boost on"), "Button3", new GUILayoutOption[0]))
					{
						ShipSelected.SendMessage("ToggleLaserBoost", SendMessageOptions.DontRequireReceiver);
					}
				}
				else if (GUILayout.Button(new GUIContent(PowerLaserOff, "Laser boost off"), "Button3", new GUILayoutOption[0]))
				{
					ShipSelected.SendMessage("ToggleLaserBoost", SendMessageOptions.DontRequireReceiver);
				}
			}
			GUILayout.EndHorizontal();
			if (Event.current.type == EventType.MouseUp)
			{
				PlayClickSound();
			}
			GUILayout.EndArea();
		}
	}

	/// <summary>
	/// Draws a vertical throttle slider with a fill bar behind it, and skips everything when SpaceS
	/// is missing.
	/// </summary>
	public virtual void ThrottleWindow()
	{
		if (!SpaceS)
		{
			return;
		}
		GUILayout.BeginArea(ThrottleRect, string.Empty);
		// This empty label exists only to supply a rect that positions the fill bar.
		GUILayout.Label(string.Empty, new GUILayoutOption[0]);
		// GetLastRect gives a real position only on Repaint, so lastRect keeps the value from the
		// last repaint. The EnergyGaugeWindow uses the same field.
		if (Event.current.type == EventType.Repaint)
		{
			lastRect = GUILayoutUtility.GetLastRect();
		}
		// The bar is always 11 by 55 and is shifted by SizeSpeed from the anchor label.
		lastRect.width = 11f;
		lastRect.height = 55f;
		lastRect.x += SizeSpeed.x;
		lastRect.y += SizeSpeed.y;
		// The fill grows upward from lastRect.y by progress pixels. For example, progress 20 gives
		// a rect starting 20 pixels higher with a height of 20.
		GUI.DrawTexture(new Rect(lastRect.x, lastRect.y - progress, lastRect.width, progress), ThrottleBar);
		// The top value is 1 and the bottom value is 0, so dragging the thumb up raises
		// GroupThrottle.
		GroupThrottle = GUILayout.VerticalSlider(GroupThrottle, 1f, 0f, GUI.skin.GetStyle("Hud-Throttle"), GUI.skin.GetStyle("Hud-Throttlethumb"), new GUILayoutOption[0]);
		GUILayout.EndArea();
		// This label is drawn outside the area over the whole ThrottleRect, with no text, so it
		// only adds the "Throttle" tooltip.
		GUI.Label(ThrottleRect, new GUIContent(string.Empty, "Throttle"));
	}

	/// <summary>
	/// Shows the captain portrait and the AI button for ShipSelected. Opening either panel closes
	/// the other.
	/// </summary>
	public virtual void CrewAndCaptain()
	{
		if (!ShipSelected)
		{
			return;
		}
		GUILayout.BeginArea(CrewAndCaptainRect, string.Empty);
		// A ship with a TemporaryTagChanger shows a static captain image that cannot be clicked.
		if ((bool)((TemporaryTagChanger)ShipSelected.GetComponent(typeof(TemporaryTagChanger))))
		{
			GUILayout.Label(new GUIContent(StaticCaptain, "Ship Captain"), "CaptainImage", new GUILayoutOption[0]);
		}
		else if ((bool)ShipSelected.Find("Ship Captain"))
		{
			// The background image is drawn as a label, and a GUI.Button with the portrait is
			// placed on the same rect so that the portrait itself can be clicked.
			GUILayout.Label(new GUIContent(((Captain)ShipSelected.Find("Ship Captain").GetComponent(typeof(Captain))).BackgroundImage, "Ship Captain"), "CaptainImageBtn", new GUILayoutOption[0]);
			if (GUI.Button(GUILayoutUtility.GetLastRect(), new GUIContent(((Captain)ShipSelected.Find("Ship Captain").GetComponent(typeof(Captain))).Image, "Ship Captain"), "CaptainImage"))
			{
				// The AI panel is hidden before the captain panel is toggled, so the two are never
				// shown together.
				if ((bool)ShipSelected.Find("Ship AI"))
				{
					((ShipAI)ShipSelected.Find("Ship AI").GetComponentInChildren(typeof(ShipAI))).ShowAIBool(false);
				}
				if ((bool)ShipSelected.Find("Ship Captain"))
				{
					((Captain)ShipSelected.Find("Ship Captain").GetComponent(typeof(Captain))).ToggleCaptain(!((Captain)ShipSelected.Find("Ship Captain").GetComponent(typeof(Captain))).ShowCaptain);
					// After the toggle, if the captain panel is now hidden, the perk list is also
					// closed.
					if (!((Captain)ShipSelected.Find("Ship Captain").GetComponent(typeof(Captain))).ShowCaptain)
					{
						ShipSelected.Find("Ship Captain").SendMessage("PerkListOff", SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
		GUILayout.FlexibleSpace();
		if ((bool)ShipSelected.Find("Ship AI"))
		{
			// Only the AI button is tinted with CrewColor. The previous colour is restored right
			// after it.
			oldCrewColor = GUI.color;
			GUI.color = CrewColor;
			if ((bool)(ShipAI)ShipSelected.Find("Ship AI").GetComponentInChildren(typeof(ShipAI)) && GUILayout.Button(new GUIContent(((ShipAI)ShipSelected.Find("Ship AI").GetComponentInChildren(typeof(ShipAI))).Image, "Ship AI"), "CaptainAIBtn", new GUILayoutOption[0]))
			{
				// Opening or closing the AI panel always closes the captain panel first, if one
				// exists.
				if ((bool)ShipSelected.Find("Ship Captain") && (bool)(Captain)ShipSelected.Find("Ship Captain").GetComponent(typeof(Captain)))
				{
					((Captain)ShipSelected.Find("Ship Captain").GetComponent(typeof(Captain))).ToggleCaptain(false);
				}
				((ShipAI)ShipSelected.Find("Ship AI").GetComponentInChildren(typeof(ShipAI))).ToggleShowAI();
			}
			GUI.color = oldCrewColor;
		}
		GUILayout.EndArea();
	}

	public virtual void EnergyGaugeWindow()
	{
		GUILayout.BeginArea(EnergyGaugeWindowRect, string.Empty);
		if (!ShipSt)
		{
			ShowShipMenu = false;
			GUILayout.EndArea();
		}
		else
		{
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			GUILayout.Label(string.Empty, "EnergyGaugeBtn", new GUILayoutOption[0]);
			if (Event.current.type == EventType.Repaint)
			{
				lastRect = GUILayoutUtility.GetLastRect();
			}
			// Places the bar to the right of the anchor label, offset by lastRectMod.
			lastRect.x += lastRect.width + lastRectMod.x;
			lastRect.y += lastRectMod.y;
			Vector2 pivot = new Vector2(lastRect.x, lastRect.y);
			// Rotating by -90 degrees around the pivot turns the horizontal textures into an
			// upward bar. The matching +90 rotation after drawing must stay, or every later GUI
			// call would be drawn rotated.
			GUIUtility.RotateAroundPivot(-90f, pivot);
			GUI.DrawTexture(new Rect(lastRect.x, lastRect.y, sizeEnergy2.x, sizeEnergy2.y), progressBarEmpty);
			Color color = GUI.color;
			// The fill colour moves from EnergyColorZero toward EnergyColorMax by the energy
			// fraction. For example, 30 of 120 energy gives 0.25, and Lerp clamps the value to the
			// range 0 to 1.
			GUI.color = Color.Lerp(EnergyColorZero, EnergyColorMax, ShipSt.CurrentEnergy * 1f / ShipSt.MaxEnergy * 1f);
			// The fill width comes from EnergyProgress, and its height matches the empty bar
			// behind it.
			GUI.DrawTexture(new Rect(lastRect.x, lastRect.y, EnergyProgress, sizeEnergy2.y), progressBarFull);
			GUI.color = color;
			GUIUtility.RotateAroundPivot(90f, pivot);
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
		}
	}

	/// <summary>
	/// Sets the skin for this and all later GUI calls in the same event, then draws the row of
	/// submenu tabs.
	/// </summary>
	public virtual void ShipMenuExtra()
	{
		GUI.skin = ShipMenuSkin;
		GUILayout.BeginArea(SMwindowRectExtra, string.Empty);
		if (!ShipSt)
		{
			ShowShipMenu = false;
			GUILayout.EndArea();
		}
		else
		{
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			GUILayout.Space(4f);
			// Each tab sets its own Show flag and clears the others, including ShowRotateMenu and
			// ShowRepairModules, so at most one submenu is open at a time.
			if (GUILayout.Button(new GUIContent(string.Empty, "Manage energy"), "EnergyBtn", new GUILayoutOption[0]))
			{
				ShowRepairArmorL = false;
				ShowRotateMenu = false;
				ShowCargoMenu = false;
				ShowConstructionMenu = false;
				ShowRepairModules = false;
				ShowDroneMenu = false;
				ShowEnergyShipMenu = true;
			}
			if (ShowEnergyShipMenu)
			{
				// The selected look is an overlay label drawn over the rect of the button just
				// placed.
				GUI.Label(GUILayoutUtility.GetLastRect(), new GUIContent(string.Empty, "Manage energy"), "EnergyBtnSel");
			}
			// The button is evaluated first, so it is always drawn and always takes the click. The
			// menu opens only if RepairModule is present.
			if (GUILayout.Button(new GUIContent(string.Empty, "Repairs systems"), "RepairBtn", new GUILayoutOption[0]) && RepairModule)
			{
				ShowRotateMenu = false;
				ShowEnergyShipMenu = false;
				ShowRepairArmorL = true;
				ShowCargoMenu = false;
				ShowRepairModules = false;
				ShowDroneMenu = false;
				ShowConstructionMenu = false;
			}
			// Without a repair module, an offline overlay covers the button, and the selected
			// overlay below is skipped.
			if (!RepairModule)
			{
				GUI.Label(GUILayoutUtility.GetLastRect(), new GUIContent(string.Empty, "Repairs offline"), "OfflineBtn");
			}
			if (ShowRepairArmorL && RepairModule)
			{
				GUI.Label(GUILayoutUtility.GetLastRect(), new GUIContent(string.Empty, "Repairs systems"), "RepairBtnSel");
			}
			if (GUILayout.Button(new GUIContent(string.Empty, "Onboard Cargo"), "CargoBtn", new GUILayoutOption[0]))
			{
				ShowCargoMenu = true;
				ShowRotateMenu = false;
				ShowEnergyShipMenu = false;
				ShowRepairArmorL = false;
				ShowRepairModules = false;
				ShowDroneMenu = false;
				ShowConstructionMenu = false;
			}
			if (ShowCargoMenu)
			{
				GUI.Label(GUILayoutUtility.GetLastRect(), new GUIContent(string.Empty, "Onboard Cargo"), "CargoBtnSel");
			}
			if (GUILayout.Button(new GUIContent(string.Empty, "Drones"), "DronesBtn", new GUILayoutOption[0]))
			{
				ShowDroneMenu = true;
				ShowEnergyShipMenu = false;
				ShowRepairArmorL = false;
				ShowRotateMenu = false;
				ShowCargoMenu = false;
				ShowConstructionMenu = false;
				ShowRepairModules = false;
			}
			if (ShowDroneMenu)
			{
				GUI.Label(GUILayoutUtility.GetLastRect(), new GUIContent(string.Empty, "Drones"), "DronesBtnSel");
			}
			// Only a ship with a constructor can open the factory, which goes through the
			// FleetView on the PlayerFleet object. Otherwise a button whose click is ignored is
			// shown.
			if (Constructor)
			{
				if (GUILayout.Button(new GUIContent(string.Empty, "Factory"), "FactoryBtn", new GUILayoutOption[0]))
				{
					((FleetView)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetView))).ViewConstructionShip(ShipSelected);
				}
			}
			else
			{
				GUILayout.Button(new GUIContent(string.Empty, "Factory"), "FactoryNone", new GUILayoutOption[0]);
			}
			GUILayout.EndHorizontal();
			if (Event.current.type == EventType.Repaint)
			{
				ToolTipTextSt = GUI.tooltip;
			}
			if (Event.current.type == EventType.MouseUp)
			{
				PlayClickSound();
			}
			GUILayout.EndArea();
		}
	}

	/// <summary>
	/// Preset buttons write a facing code into side1, up1 and back1 on SpaceS. Front sets all three
	/// to zero, Back sets up1 to -2, and none of the presets changes back1.
	/// </summary>
	public virtual void RotationMenuBottom()
	{
		GUILayout.BeginArea(RotatioMenuBottomRect, string.Empty);
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		if (GUILayout.Button("Above", "Button2", new GUILayoutOption[1] { GUILayout.Width(30f) }))
		{
			SpaceS.side1 = 0;
			SpaceS.up1 = 1;
			SpaceS.back1 = 0;
		}
		if (GUILayout.Button("Bottom", "Button2", new GUILayoutOption[1] { GUILayout.Width(30f) }))
		{
			SpaceS.side1 = 0;
			SpaceS.up1 = -1;
			SpaceS.back1 = 0;
		}
		if (GUILayout.Button("Back", "Button2", new GUILayoutOption[1] { GUILayout.Width(30f) }))
		{
			SpaceS.side1 = 0;
			SpaceS.up1 = -2;
			SpaceS.back1 = 0;
		}
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		if (GUILayout.Button("Front", "Button2", new GUILayoutOption[1] { GUILayout.Width(30f) }))
		{
			SpaceS.side1 = 0;
			SpaceS.up1 = 0;
			SpaceS.back1 = 0;
		}
		if (GUILayout.Button("Right", "Button2", new GUILayoutOption[1] { GUILayout.Width(30f) }))
		{
			SpaceS.side1 = 1;
			SpaceS.up1 = 0;
			SpaceS.back1 = 0;
		}
		if (GUILayout.Button("Left", "Button2", new GUILayoutOption[1] { GUILayout.Width(30f) }))
		{
			SpaceS.side1 = -1;
			SpaceS.up1 = 0;
			SpaceS.back1 = 0;
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		// The click check runs after the area is closed, so any mouse release during this call
		// plays the sound.
		if (Event.current.type == EventType.MouseUp)
		{
			PlayClickSound();
		}
	}
}
