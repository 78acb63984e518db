/*
 * Offers a boarding window for this ship once its power is fully down and, on request, sends the
 * nearest player drone to board it. TriggerVal with 1343, or OpenMenu, shows the window only when
 * this object's ShipStats reports PowerAllDown. OnGUI then draws the window with texts indexed by
 * Language. The static DrawOutline helpers draw outlined labels.
 */
using System.Collections;

using UnityEngine;

[System.Serializable]
public class VenusBoardingScript : MonoBehaviour
{
	public ShipStats Shipst;
	public bool ShowWindow;
	public string[] Text;
	public string[] BtnText;
	public string[] CloseBtnText;
	public int Language;
	public Rect windowRect = new Rect(200, 200, 300, 300);
	public GUISkin skin;
	
	public virtual void  Start ()
	{
		// Shipst must be set before OpenMenu runs, because the power check reads it.
		Shipst = (ShipStats)gameObject.GetComponent(typeof(ShipStats));
	}
	
	public virtual void  OpenMenu ()
	{
		if (Shipst.PowerAllDown == true)
		{
			ShowWindow = true;
		}
	}
	
	public virtual void  TriggerVal ( int val  )
	{
		if ((val == 1343) == true)
		{
			OpenMenu();
		}
	}
	
	public virtual void  CloseMenu ()
	{
		ShowWindow = false;
	}
	
	public virtual void  SetLanguage ( int val  )
	{
		Language = val;

		string AppendedString = "TextFiles/Buttons & Labels";
		string Words = null;
		// Load in Buttons and Labels text for appropriate language!
		if ((Language == 0) == true)
		{
			Words = ((Resources.Load(AppendedString, typeof(TextAsset))) as TextAsset).text;
		}
		if ((Language == 1) == true)
		{
			Words = ((Resources.Load((AppendedString + "1"), typeof(TextAsset))) as TextAsset).text;
		}
		if ((Language == 2) == true)
		{
			Words = ((Resources.Load((AppendedString + "2"), typeof(TextAsset))) as TextAsset).text;
		}
		string[] splitWords = Words.Split(new char[]{"\n"[0]});
		// Only the close label comes from the file, and it is written into slot Language, so
		// CloseBtnText needs at least Language + 1 entries.
		CloseBtnText[Language] =  (splitWords[79]);
	}
	
	public virtual void  OnGUI ()
	{
		GUI.skin = skin;
		if (ShowWindow == true)
		{
			windowRect = GUI.Window(9832, windowRect, EventWindow, "Pyskhai");
		}
	}
	
	/// <summary>
	/// Picks the player drone nearest this ship within 10000 units. If there is none, the player
	/// ship ejects drone 0, and after two seconds the search runs again through SendMessage. The
	/// chosen drone gets a DroneBoarding component aimed at this transform, ProxLength and
	/// ProxSphereSize of 10, and 500 hit points.
	/// </summary>
	public virtual IEnumerator SendDroneFromPlayerShip ()
	{
		UnityScript.Lang.Array Drones = new UnityScript.Lang.Array();
		foreach (GameObject ship   in UnitManager.GetInstance().PlayerUnitsList)
		{
			if (((ShipStats)ship.GetComponent(typeof(ShipStats))).ShipType == Type.Drone)
			{
				Drones.push(ship);
			}
		}
		GameObject closest = null;
		float dist = 10000;
		foreach (GameObject dr in Drones)
		{
			// The strict less-than keeps the first drone found when two are equally close.
			if (!(Vector3.Distance(dr.transform.position, transform.position) < dist))
			{
				continue;
			}
			closest = dr;
			dist = Vector3.Distance(dr.transform.position, transform.position);
		}
		if (!(closest))
		{
			((DroneHandler)((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip.gameObject.GetComponent(typeof(DroneHandler))).EjectDrone(0);
			yield return new WaitForSeconds(2);
			SendMessage("SendDroneFromPlayerShip");
			yield break;
		}
		if ((closest) == true)
		{
			DroneBoarding DroneB = (DroneBoarding)closest.AddComponent(typeof(DroneBoarding));
			((SpaceShip)closest.GetComponent(typeof(SpaceShip))).ProxLength = 10;
			((SpaceShip)closest.GetComponent(typeof(SpaceShip))).ProxSphereSize = 10;
			DroneB.Target = transform;
		}
		((ShipStats)closest.GetComponent(typeof(ShipStats))).HitPoints = 500;
	}
	
	public virtual void  EventWindow ( int windowID  )
	{
		GUILayout.BeginVertical();
		GUILayout.Label((Text[Language]));
		if (GUILayout.Button((BtnText[Language])))
		{
			StartCoroutine_Auto(SendDroneFromPlayerShip());
		}
		GUILayout.FlexibleSpace();
		if (GUILayout.Button((CloseBtnText[Language]), GUILayout.Width(120)))
		{
			ShowWindow = false;
		}
		GUILayout.EndVertical();
	}
	
	/// <summary>
	/// Draws the text four times in outColor, shifted one pixel left, right, up and down, then once
	/// at the original spot in the style's own color. GUIStyle is a reference type, so the color
	/// change applies to the caller's style until it is restored.
	/// </summary>
	public static void  DrawOutline ( Rect position  , string text  , GUIStyle style  , Color outColor  )
	{
		GUIStyle backupStyle = style;
		Color outerC = style.normal.textColor;
		
		style.normal.textColor = outColor;
		position.x -= 1;
		GUI.Label(position, text, style);
		position.x += 2;
		GUI.Label(position, text, style);
		position.x -= 1;
		position.y -= 1;
		GUI.Label(position, text, style);
		position.y += 2;
		GUI.Label(position, text, style);
		position.y -= 1;
		
		style.normal.textColor = outerC;
		GUI.Label(position, text, style);
		style = backupStyle;
	}
	
	/// <summary>
	/// Draws the same outline, but the centre text uses inColor, and the caller's style keeps
	/// inColor as its text color afterwards.
	/// </summary>
	public static void  DrawOutline ( Rect position  , string text  , GUIStyle style  , Color outColor  , Color inColor  )
	{
		GUIStyle backupStyle = style;
		
		style.normal.textColor = outColor;
		position.x -= 1;
		GUI.Label(position, text, style);
		position.x += 2;
		GUI.Label(position, text, style);
		position.x -= 1;
		position.y -= 1;
		GUI.Label(position, text, style);
		position.y += 2;
		GUI.Label(position, text, style);
		position.y -= 1;
		
		style.normal.textColor = inColor;
		GUI.Label(position, text, style);
		style = backupStyle;
	}
}
