/*
 * Draws the ship's drone control panel with Unity's immediate-mode GUILayout, and provides helpers
 * that draw labels with a one-pixel outline. DroneGUI runs on each GUI event. Its launch buttons
 * start the LaunchDrones or EjectDrones coroutines, which share the PressedDown flag so that only
 * one launch runs at a time, and each coroutine calls DroneScript once. Recall buttons send
 * "ReturnToMotherShip" to the drone objects in DroneScript's lists. When the GUI consumes a click,
 * PlayClickSound plays a sound on mouse-up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

public partial class ShipGUI2 : MonoBehaviour 
{
	public virtual void DroneGUI()
	{
		// The bool test on a Unity object is also false for a destroyed object. Returning here,
		// before any Begin call, keeps the layout groups balanced.
		if (!DroneScript)
			return;
			
		GUILayout.BeginArea(this.ExtraMenuWindowRect, string.Empty);
		GUILayout.Space(5);
		GUILayout.BeginHorizontal();
		GUILayout.Label(this.Drones_ + ": " + this.DroneScript.DronesDeployed + " / " + this.DroneScript.MaxDronesNumber);
		// Recall-all clears the drone queue, then messages every live drone in all eight lists.
		// Only StandardDrones has its destroyed entries removed; the other lists just skip them.
		if (GUILayout.Button(new GUIContent(string.Empty, "Recall All Drones"),"DroneAllTexture"))
		{
			DroneScript.Clearqueue();
			// Looping over an ArrayList copy lets the body remove destroyed entries from the
			// original list without disturbing the enumeration.
			foreach(GameObject D in new ArrayList(DroneScript.StandardDrones))
			{
				if (!D)
				{
					DroneScript.StandardDrones.Remove(D);
					continue;
				}
				D.SendMessage("ReturnToMotherShip");
			}
			foreach(GameObject D in DroneScript.PlasmaDrones)
			{
				if (D) D.SendMessage("ReturnToMotherShip");
			}
			foreach(GameObject D in DroneScript.BoardingDrones)
			{
				if (D) D.SendMessage("ReturnToMotherShip");
			}
			foreach(GameObject D in DroneScript.CannonDrones)
			{
				if (D) D.SendMessage("ReturnToMotherShip");
			}
			foreach(GameObject D in DroneScript.LaserDrones)
			{
				if (D) D.SendMessage("ReturnToMotherShip");
			}
			foreach(GameObject D in DroneScript.MissileDrones)
			{
				if (D) D.SendMessage("ReturnToMotherShip");
			}
			foreach(GameObject D in DroneScript.ReconDrones)
			{
				if (D) D.SendMessage("ReturnToMotherShip");
			}
			foreach(GameObject D in DroneScript.PDDrones)
			{
				if (D) D.SendMessage("ReturnToMotherShip");
			}
		}
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();
		GUILayout.Space(2);
		// In the left column, rows 0, 2, 3 and 4 use i both as the Carg.Drones index and as the
		// DroneScript drone number. Row 1 only adds spacing and an empty row, because index 1
		// (point defence) is shown in the right column.
		for (int i = 0; i <= 4; i++)
		{
			GUILayout.Space(2);
			GUILayout.BeginHorizontal();
			GUILayout.Space(5);
			if (i != 1)
			{
				if (i == 0)
				{
					GUILayout.Label(new GUIContent(string.Empty, "Utility Drone"),"DroneUtility");
					GUILayout.Label(string.Empty + this.Carg.Drones[i],"DroneNumberLabel");
					// The utility launch uses Button, which fires once per click. The other
					// launches use RepeatButton, which keeps returning true while held.
					if (GUILayout.Button(new GUIContent(string.Empty, "Launch drones"), "UtilityDroneLaunch"))
						StartCoroutine(EjectDrones(0));
				}
				if (i == 2)
				{
					GUILayout.Label(new GUIContent(string.Empty, "Cannon Drone"),"DroneCannon");
					GUILayout.Label(string.Empty + this.Carg.Drones[i],"DroneNumberLabel");
					// While the button is held, each true return starts another coroutine, and
					// PressedDown makes the extra ones exit at once. The target is the closest
					// enemy at the moment of the press.
					if (GUILayout.RepeatButton(new GUIContent(string.Empty, "Launch drones"), "DroneCannAttack"))
						StartCoroutine(LaunchDrones(2, SpaceS.FindClosestEnemy()));
				}
				if (i == 3)
				{
					GUILayout.Label(new GUIContent(string.Empty, "Missile Drone"),"DroneMissile");
					GUILayout.Label(string.Empty + this.Carg.Drones[i],"DroneNumberLabel");
					if (GUILayout.RepeatButton(new GUIContent(string.Empty, "Launch drones"), "DroneMissAttack"))
						StartCoroutine(LaunchDrones(3, SpaceS.FindClosestEnemy()));
				} 
				if (i == 4)
				{
					GUILayout.Label(new GUIContent(string.Empty, "Laser Drone"),"DroneLaser");
					GUILayout.Label(string.Empty + this.Carg.Drones[i],"DroneNumberLabel");
					if (GUILayout.RepeatButton(new GUIContent(string.Empty, "Launch drones"), "DroneLaserAttack"))
						StartCoroutine(LaunchDrones(4, SpaceS.FindClosestEnemy()));
				}
			}
			if (i != 1)
			{
				GUILayout.Space(3);
				if (GUILayout.Button(new GUIContent(string.Empty, "Recall All Drones"), "RecallDrones"))
				{
					if (i == 0)
					{
						foreach(GameObject D in new ArrayList(DroneScript.StandardDrones))
						{
							if (!D)
							{
								DroneScript.StandardDrones.Remove(D);
								continue;
							}
							D.SendMessage("ReturnToMotherShip");
						}
					}
					if (i == 2)
					{
						foreach(GameObject D in new ArrayList(DroneScript.CannonDrones))
						{
							if (!D)
							{
								DroneScript.CannonDrones.Remove(D);
								continue;
							}
							D.SendMessage("ReturnToMotherShip");
						}
					}
					if (i == 3)
					{
						foreach(GameObject D in new ArrayList(DroneScript.MissileDrones))
						{
							if (!D)
							{
								DroneScript.MissileDrones.Remove(D);
								continue;
							}
							D.SendMessage("ReturnToMotherShip");
						}
					}
					if (i == 4)
					{
						foreach(GameObject D in new ArrayList(DroneScript.LaserDrones))
						{
							if (!D)
							{
								DroneScript.LaserDrones.Remove(D);
								continue;
							}
							D.SendMessage("ReturnToMotherShip");
						}
					}
				}
			}
			GUILayout.EndHorizontal();
		}
		GUILayout.EndVertical();
		
		GUILayout.BeginVertical();
		GUILayout.Space(2);
		// The right column's i values 5 to 8 map to Carg.Drones indices 1, 5, 6 and 7. For
		// example, i=5 shows point defence at index 1, and i=7 launches drone number 6.
		for (int i = 5; i <= 8; i++) // Drone type
		{
			GUILayout.Space(2);
			GUILayout.BeginHorizontal();
			GUILayout.Space(5);
			if (i == 5)
			{
				GUILayout.Label(new GUIContent(string.Empty, "Point Defence Drone"),"DronePD");
				GUILayout.Label(string.Empty + this.Carg.Drones[1],"DroneNumberLabel");
				if (GUILayout.RepeatButton(new GUIContent(string.Empty, "Launch drones"), "DronePDLaunch"))
					StartCoroutine(EjectDrones(1));
			}
			if (i == 6)
			{
				GUILayout.Label(new GUIContent(string.Empty, "Recon Drone"),"DroneRecon");
				GUILayout.Label(string.Empty + this.Carg.Drones[5],"DroneNumberLabel");
				if (GUILayout.RepeatButton(new GUIContent(string.Empty, "Launch drones"), "ReconDroneLaunch"))
					StartCoroutine(EjectDrones(5));
			}
			if (i == 7) 
			{
				GUILayout.Label(new GUIContent(string.Empty, "Plasma Drone"),"DronePlasma");
				GUILayout.Label(string.Empty + this.Carg.Drones[6],"DroneNumberLabel");
				if (GUILayout.RepeatButton(new GUIContent(string.Empty, "Launch drones"), "DronePlasmaAttack"))
					StartCoroutine(LaunchDrones(6, SpaceS.FindClosestEnemy()));
			}
			if (i == 8) 
			{
				GUILayout.Label(new GUIContent(string.Empty, "Boarding Drone"),"DroneBoarding");
				GUILayout.Label(string.Empty + this.Carg.Drones[7],"DroneNumberLabel");
				if (GUILayout.RepeatButton(new GUIContent(string.Empty, "Launch drones"), "DroneBoardAttack"))
					StartCoroutine(LaunchDrones(7, SpaceS.FindClosestEnemy()));
			}
			GUILayout.Space(3);
			// This recall applies only to this row's drone type, and it removes destroyed entries
			// from that type's list.
			if (GUILayout.Button(new GUIContent(string.Empty, "Recall All Drones"), "RecallDrones"))
			{
				if (i == 5)
				{
					foreach(GameObject D in new ArrayList(DroneScript.PDDrones))
					{
						if (!D)
						{
							DroneScript.PDDrones.Remove(D);
							continue;
						}
						D.SendMessage("ReturnToMotherShip");
					}
				}
				if (i == 6)
				{
					foreach(GameObject D in new ArrayList(DroneScript.ReconDrones))
					{
						if (!D)
						{
							DroneScript.ReconDrones.Remove(D);
							continue;
						}
						D.SendMessage("ReturnToMotherShip");
					}
				}
				if (i == 7)
				{
					foreach(GameObject D in new ArrayList(DroneScript.PlasmaDrones))
					{
						if (!D)
						{
							DroneScript.PlasmaDrones.Remove(D);
							continue;
						}
						D.SendMessage("ReturnToMotherShip");
					}
				}
				if (i == 8)
				{
					foreach(GameObject D in new ArrayList(DroneScript.BoardingDrones))
					{
						if (!D)
						{
							DroneScript.BoardingDrones.Remove(D);
							continue;
						}
						D.SendMessage("ReturnToMotherShip");
					}
				}
			}
			GUILayout.EndHorizontal();
		}
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		
		// An event marked Used means a control consumed it. PlayClickSound further limits playback
		// to the mouse-up frame.
		if (Event.current.type == EventType.Used)
			PlayClickSound();
	}
	
	/// <summary>
	/// LaunchDrones launches one drone immediately, then keeps PressedDown set while the left
	/// button stays down, for at most about 0.1 s of real time. Holding a RepeatButton therefore
	/// launches roughly one drone per 0.1 s; a 0.35 s hold gives about four. Real time is
	/// unaffected by Time.timeScale.
	/// </summary>
	public virtual IEnumerator LaunchDrones(int numb, GameObject Targ)
	{
		if (PressedDown)
		{
			yield break;
		}
		PressedDown = true;
		float StartTime = Time.realtimeSinceStartup;
		DroneScript.LaunchAttackDrone(numb, Targ);
		// When the button is released, the loop ends at once and PressedDown clears, so the next
		// press can launch right away.
		while(Input.GetMouseButton(0))
		{
		    if (Time.realtimeSinceStartup < StartTime+0.1f)
			        yield return null;
			else
				break;
		}
		PressedDown = false;
	}
	/// <summary>
	/// EjectDrones follows the same guard and hold-timing pattern as LaunchDrones, but calls
	/// EjectDrone with only the drone index and no target.
	/// </summary>
	public virtual IEnumerator EjectDrones(int numb)
	{
		if (PressedDown)
		{
			yield break;
		}
		PressedDown = true;
		float StartTime = Time.realtimeSinceStartup;
		DroneScript.EjectDrone(numb);
		while(Input.GetMouseButton(0))
		{
		    if (Time.realtimeSinceStartup < StartTime+0.1f)
			        yield return null;
			else
				break;
		}
		PressedDown = false;
	}
	public virtual void PlayClickSound()
	{
	// Checking for mouse-up limits the sound to the release frame, even though the Used check can
	// pass on several events per click.
	if (Input.GetMouseButtonUp(0))
		audio.Play();
	}
	
	/// <summary>
	/// Draws the text four times in outColor, shifted one pixel left, right, up and down, then once
	/// at the original position in the style's own colour. GUIStyle is a reference type, so the
	/// colour change affects the caller's style until it is restored below.
	/// </summary>
	public static void DrawOutline( Rect position , string text , GUIStyle style , Color outColor ){
			GUIStyle backupStyle = style;
			Color backupTextColor = style.normal.textColor;
			style.normal.textColor = outColor;
			// Rect is a struct passed by value, so these shifts never reach the caller. They net
			// to zero before the final draw.
			position.x -= 1;
			GUI.Label(position, text, style);
			position.x += 2;
			GUI.Label(position, text, style);
			position.x -= 1;
			position.y -=1;
			GUI.Label(position, text, style);
			position.y +=2;
			GUI.Label(position, text, style);
			position.y -=1;
			style.normal.textColor = backupTextColor;
			GUI.Label(position, text, style);
			style = backupStyle;
		}

	/// <summary>
	/// This overload draws the centre text in inColor instead of the style's colour, and the
	/// style's normal text colour is still inColor when it returns.
	/// </summary>
	public static void DrawOutline( Rect position , string text , GUIStyle style , Color outColor , Color inColor){
			GUIStyle backupStyle = style;
			style.normal.textColor = outColor;
			position.x -= 1;
			GUI.Label(position, text, style);
			position.x += 2;
			GUI.Label(position, text, style);
			position.x -= 1;
			position.y -=1;
			GUI.Label(position, text, style);
			position.y +=2;
			GUI.Label(position, text, style);
			position.y -=1;
			style.normal.textColor = inColor;
			GUI.Label(position, text, style);
			style = backupStyle;
		}
	public virtual void Main ()
	{
	}
}
