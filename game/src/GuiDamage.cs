/*
 * Floating damage or XP number that follows a world position on screen and drifts upward. Awake
 * removes the label when the in-game menu has damage display turned off, and caches the GUI-tagged
 * SwitchCamera. Display sets the number and starts Ticker, which destroys the object once
 * TimeAlive runs out. Each frame Update projects the position into GUI space, and OnGUI draws the
 * outlined text in the style chosen by DamageBool or XPBool.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class GuiDamage : MonoBehaviour
{
	public float MoveUpSpeed = 3f;
	public float Mod = 10f;
	public float TimeAlive = 1.5f;
	public Rect GuiRect = new Rect(0, 0, 100, 30);
	public string Damage = "33";
	public float MoveUpAmount;
	public GUISkin GSkin;
	public bool DamageBool;
	public bool XPBool;
	public SwitchCamera CCam;
	public bool SeenByCam = true;
	public Vector3 cameraRelative;
	public virtual void Awake()
	{
		if (!GameObject.Find("GUIInGameMenu").GetComponent<InGameGUI>().DamageDisplay)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		if (GameObject.FindGameObjectWithTag("GUI"))
		{
			CCam = (SwitchCamera)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(SwitchCamera));
		}
	}
	public virtual void Display(int Dmg)
	{
		// Negative values are shown as 0.
		if (Dmg < 0)
		{
			Dmg = 0;
		}
		Damage = Dmg.ToString();
		if (GameObject.FindGameObjectWithTag("GUI"))
		{
			CCam = (SwitchCamera)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(SwitchCamera));
		}
		if (!CCam)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		StartCoroutine(Ticker());
	}
	public virtual IEnumerator Ticker()
	{
		while (true)
		{
			yield return new WaitForSeconds((float)0.1);
			TimeAlive -= (float)0.1;
			// Counts down in scaled-time steps of 0.1 s, so the default 1.5 lasts about fifteen
			// ticks.
			if (!(TimeAlive >= 0))
			{
				UnityEngine.Object.Destroy(gameObject);
			}
			yield return null;
		}
	}
	public virtual void CalcGuiPos()
	{
		if (!CCam)
		{
			UnityEngine.Object.Destroy(gameObject);
			return;
		}
		//Store relative position of object to camera
		cameraRelative = CCam.currentCam.transform.InverseTransformPoint(transform.position);
		// A positive z means the point is in front of the current camera. Behind it, the label is
		// hidden and its position is not updated.
		if (!(cameraRelative.z <= 0))
		{
			SeenByCam = true;
		}
		else
		{
			SeenByCam = false;
		}
		if (!SeenByCam)
		{
			return;
		}
		GuiRect.x = Mathf.Floor(CCam.currentCam.WorldToScreenPoint(transform.position).x);
		// Screen y starts at the bottom and GUI y at the top, so the value is flipped.
		GuiRect.y = Mathf.Floor(Screen.height - CCam.currentCam.WorldToScreenPoint(transform.position).y);
		if (Time.timeScale != 0)
		{
			// Accumulates while time runs: at the default 3/10, the offset reaches 18 pixels after
			// 60 frames.
			MoveUpAmount += MoveUpSpeed / Mod;
		}
		// Subtracting from y moves the label up in GUI space; at 3/10 per frame it shifts 0.3 px each
		// frame.
		GuiRect.y = GuiRect.y - MoveUpAmount;
	}
	public virtual void Update()
	{
		if (GUITest.GetInstance().GuiDisabled)
		{
			return;
		}
		CalcGuiPos();
	}
	public virtual void OnGUI()
	{
		if (GUITest.GetInstance().GuiDisabled)
		{
			return;
		}
		if (!SeenByCam)
		{
			return;
		}
		GUI.skin = GSkin;
		if (DamageBool)
		{
			DrawOutline(GuiRect, Damage, GUI.skin.GetStyle("DamageLabel"), Color.black);
		}
		// Both flags may be set, which draws the text twice.
		if (XPBool)
		{
			DrawOutline(GuiRect, Damage, GUI.skin.GetStyle("XPLabel"), Color.black);
		}
	}
	/// <summary>
	/// Draws the text in outColor shifted one pixel left, right, up and down, then once in the
	/// middle in the style's original colour. The style's colour is changed during the call and put
	/// back at the end.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor)
	{
		var backupStyle = style;
		var backupColor = style.normal.textColor;
		style.normal.textColor = outColor;
		position.x = position.x - 1;
		GUI.Label(position, text, style);
		position.x = position.x + 2;
		GUI.Label(position, text, style);
		position.x = position.x - 1;
		position.y = position.y - 1;
		GUI.Label(position, text, style);
		position.y = position.y + 2;
		GUI.Label(position, text, style);
		position.y = position.y - 1;
		style.normal.textColor = backupColor;
		GUI.Label(position, text, style);
		style = backupStyle;
	}
	/// <summary>
	/// Same outline, but the middle text uses inColor, and the style is left with inColor as its
	/// normal text colour.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
	{
		var backupStyle = style;
		style.normal.textColor = outColor;
		position.x = position.x - 1;
		GUI.Label(position, text, style);
		position.x = position.x + 2;
		GUI.Label(position, text, style);
		position.x = position.x - 1;
		position.y = position.y - 1;
		GUI.Label(position, text, style);
		position.y = position.y + 2;
		GUI.Label(position, text, style);
		position.y = position.y - 1;
		style.normal.textColor = inColor;
		GUI.Label(position, text, style);
		style = backupStyle;
	}
}
