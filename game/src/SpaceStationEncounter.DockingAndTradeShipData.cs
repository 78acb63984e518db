/*
 * Steers ships waiting to dock, one at a time, first to a release point and then into the
 * station's spawn point. It opens the bay doors as each ship is sent in and closes them as it
 * arrives, then parks the ship under the TradeShips child and deactivates it four seconds later.
 * HandleShipDock is a per-frame loop that keeps the current ship in DockShip and takes the next
 * one from DockingShips only after DockShip is cleared. DisableDockedShip completes the hand-off,
 * OpenDoorFunc2 drives the door animations, and Doorfunc turns the door through a set angle.
 * DisplayTradeShipData draws the selected trade ship's stats in an IMGUI area.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class SpaceStationEncounter : MonoBehaviour
{
	public virtual IEnumerator HandleShipDock()
	{	
		bool Step1 = false;
		bool Step2 = false;
		// Runs once per frame without end. The step flags live outside the loop, so each stage
		// fires only once per ship across many frames.
		while (true)
		{
			if (DockingShips.length > 0 || DockShip)
			{
				if (!DockShip)
				{
					// Pop takes the entry at the end of the list. The flags are reset so the new
					// ship starts again at stage one.
					DockShip = DockingShips.Pop() as GameObject;
					Step1 = false;
					Step2 = false;
				}
				if (DockShip)
				{
					// Stage one runs while the ship is more than 5 units from the release point.
					// The target is re-sent every frame until the ship comes within range.
					if (Vector3.Distance(DockShip.transform.position, ReleasePoint.position) > 5 && !Step1 && !Step2)
					{
						DockShip.SendMessage("SetTargetDirectionObj", ReleasePoint.gameObject);
					}
					else if (((SpaceShip) DockShip.GetComponent(typeof(SpaceShip))).GetTargetGameObject() != transform.Find("SpawnPoint").gameObject && !Step1)
					{
						Step1 = true;
						DockShip.SendMessage("SetTargetDirectionObj", transform.Find("SpawnPoint").gameObject);
						((SpaceShip) DockShip.GetComponent(typeof(SpaceShip))).CheckForProximityTrigger(false);
						DockShip.SendMessage("ToggleColliders", false);
						OpenDoorFunc2(true);
					}
					// Within 12 units of the spawn point the doors are told to close every frame.
					// The Step1 check stops a ship that is merely passing near from closing them
					// before it has been sent in.
					if (Vector3.Distance(DockShip.transform.position, transform.Find("SpawnPoint").position) < 12)
					{
						if (Step1)
						{
							OpenDoorFunc2(false);
						}
					}
					// Within 5 units the ship is handed off. Clearing DockShip lets the next frame
					// pop another ship.
					if (Vector3.Distance(DockShip.transform.position, transform.Find("SpawnPoint").position) < 5)
					{
						DockShip.transform.parent = transform.Find("TradeShips");
						StartCoroutine(DisableDockedShip(DockShip));
						DockShip = null;
					}
				}
				else
				{
					// Reached when the popped entry is null or a destroyed object, which Unity's
					// bool conversion treats as false. The state resets and the doors close.
					Step1 = false;
					Step2 = false;
					OpenDoorFunc2(false);
				}
			}
			yield return null;
		}
	}
	
	public virtual IEnumerator DisableDockedShip(GameObject go)
	{
		GameObject dockedShip = go;
		dockedShip.transform.parent = transform.Find("TradeShips");
		// Clearing the tag stops any lookup by the old tag from finding this ship.
		go.tag = "Untagged";
		yield return new WaitForSeconds(4f);
		// After the wait, the ship is snapped to the spawn point's position and to its local
		// rotation, then deactivated.
		dockedShip.transform.position = transform.Find("SpawnPoint").position;
		dockedShip.transform.localRotation = transform.Find("SpawnPoint").localRotation;
		dockedShip.SetActive(false);
		dockedShip = null;
		Step1 = false;
		Step2 = false;
	}
	
	public virtual void OpenDoorFunc2(bool open)
	{
		Transform Door = transform.Find("Bottom/Door");
		// BayDoors is broadcast to the whole hierarchy, even when no Door child exists.
		transform.BroadcastMessage("BayDoors", open);
		if (!Door)
		{
			return;
		}
		// If the door animation is idle, the requested clip plays forward at speed 1. If any clip
		// is playing, only the other clip's speed is set to -1 and no crossfade starts.
		if (open)
		{
			if (Door.animation)
			{
				if (!Door.animation.isPlaying)
				{
					Door.animation["DoorAnimation"].speed = 1f;
					Door.animation.CrossFade("DoorAnimation");
				}
				else
				{
					Door.animation["DoorClose"].speed = -1f;
				}
			}
		}
		else if (Door.animation)
		{
			if (!Door.animation.isPlaying)
			{
				Door.animation["DoorClose"].speed = 1f;
				Door.animation.CrossFade("DoorClose");
			}
			else
			{
				Door.animation["DoorAnimation"].speed = -1f;
			}
		}
	}
	
	public virtual IEnumerator Doorfunc(float ToAngle, int dir)
	{
		Transform Door = transform.Find("Bottom/Door");
		float StartRot = Door.localEulerAngles.y;
		// The angle turned is counted here, as localEulerAngles.y wraps within 0 to 360 and would
		// never reach a target below 0 or from 360 up.
		float Rot = StartRot;
		for (; ; )
		{
			// Turns at 20 degrees per second in direction dir, which must be 1 or -1 to meet an
			// exit test. For example, with StartRot 10, ToAngle 90 and dir 1, the loop stops once
			// Rot reaches 100, after about 4.5 seconds.
			Door.Rotate(Vector3.up * dir * Time.deltaTime * 20);
			Rot += dir * Time.deltaTime * 20;
			print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Door.localEulerAngles.y, "  "), dir), " "));
			if (dir == 1)
			{
				if (Rot >= StartRot + ToAngle)
				{
					Vector3 angles = Door.localEulerAngles;
					// Snapping to the exact target removes the overshoot left by the last frame's
					// step.
					angles.y = StartRot + ToAngle;
					Door.localEulerAngles = angles;
					yield break;
				}
			}
			if (dir == -1)
			{
				if (Rot <= StartRot + ToAngle)
				{
					Vector3 angles = Door.localEulerAngles;
					angles.y = StartRot + ToAngle;
					Door.localEulerAngles = angles;
					yield break;
				}
			}
			yield return null;
		}
	}
	
	public virtual void DisplayTradeShipData()
	{
		// Any exception while drawing, such as a missing component, is caught and discarded, which
		// ends drawing for that call.
		try
		{
			if (!SelectedTradeShipStats)
			{
				return;
			}
			GUILayout.BeginArea(TradeShipStaDatawindowRect, string.Empty, "AreaBack");
			// The window id is derived from transID, times 104.
			GUI.BringWindowToFront(104 * transID);
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			if (SelectedShipImage)
			{
				GUILayout.Label(SelectedShipImage, "ShipImageLabel");
			}
			GUILayout.Space(8f);
			GUILayout.BeginVertical(new GUILayoutOption[0]);
			GUILayout.Space(22f);
			GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Name_, ": "), SelectedTradeShipStats.Name), GUILayout.Width(180));
			GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Type_, ": "), SelectedTradeShipStats.ShipTypeString), GUILayout.Width(180));
			GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Mass_, ": "), SelectedTradeShipStats.ShipMass), GUILayout.Width(180));
			GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Radarrange_, ": "), SelectedTradeShipStats.BaseShipRadarRange), GUILayout.Width(180));
			GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
			// The tooltip button switches between the stats view and the description view.
			if (GUILayout.Button(string.Empty, "ToolTipBtn"))
			{
				ShowInfoDisplayShipData = !ShowInfoDisplayShipData;
			}
			GUILayout.EndHorizontal();
			if (!ShowInfoDisplayShipData)
			{
				GUILayout.BeginVertical(new GUILayoutOption[0]);
				GUILayout.BeginHorizontal(new GUILayoutOption[0]);
				GUILayout.BeginVertical(new GUILayoutOption[0]);
				// Ship types above 1 show hardpoint counts. Types 0 and 1 list the module name
				// found on the first child of each exterior slot.
				if (UnityBuiltins.parseInt((int)SelectedTradeShipStats.ShipType) > 1)
				{
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Internalhardpoints_, ": "), SelectedTradeShipStats.InteriorModulePL.childCount), GUILayout.Width(180));
					GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Externalhardpoints_, ": "), SelectedTradeShipStats.ExteriorModulePL.childCount), GUILayout.Width(180));
				}
				else
				{
					for (int i = 0; i < SelectedTradeShipStats.ExteriorModulePL.childCount; i++)
					{
						GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Weapon_, " : "), ((ModuleBase) SelectedTradeShipStats.ExteriorModulePL.GetChild(i).GetChild(0).GetComponent(typeof(ModuleBase))).ModuleName), GUILayout.Width(180));
					}
				}
				GUILayout.Space(3f);
				GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Structure_, ": "), SelectedTradeShipStats.MaxHitpoints), GUILayout.Width(180));
				GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(BaseCargoSpace_, ": "), SelectedTradeShipCargo.CargoSpace), GUILayout.Width(180));
				// Modifiers are stored as fractions and shown as percentages, so 1.25 displays as
				// 125%.
				GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Speed_, " : "), SelectedTradeShipStats.SpeedModifer * 100), "%"), GUILayout.Width(180));
				GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Thrusters_, ": "), SelectedTradeShipStats.RotationModifer * 100), "%"), GUILayout.Width(180));
				GUILayout.EndVertical();
				GUILayout.BeginVertical(new GUILayoutOption[0]);
				GUILayout.Label(Armormodifications_, new GUILayoutOption[0]);
				// ArmorModLoc is read by index: 0 front, 1 rear, 2 left, 3 right, 4 above, 5
				// below.
				GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Front_, ": "), SelectedTradeShipStats.ArmorModLoc[0] * 100), "%"), new GUILayoutOption[0]);
				GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Rear_, ": "), SelectedTradeShipStats.ArmorModLoc[1] * 100), "%"), new GUILayoutOption[0]);
				GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Left_, ": "), SelectedTradeShipStats.ArmorModLoc[2] * 100), "%"), new GUILayoutOption[0]);
				GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Right_, ": "), SelectedTradeShipStats.ArmorModLoc[3] * 100), "%"), new GUILayoutOption[0]);
				GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Above_, ": "), SelectedTradeShipStats.ArmorModLoc[4] * 100), "%"), new GUILayoutOption[0]);
				GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Below_, ": "), SelectedTradeShipStats.ArmorModLoc[5] * 100), "%"), new GUILayoutOption[0]);
				GUILayout.EndVertical();
				GUILayout.EndHorizontal();
				GUILayout.EndVertical();
			}
			else
			{
				GUILayout.Label(Description_, "Label1");
				GUILayout.Label(((FactoryInfo) SelectedTradeShipStats.GetComponent(typeof(FactoryInfo))).Description, "ShipDescription");
			}
			GUILayout.EndArea();
		}
		catch (Exception)
		{
		}
	}
}
