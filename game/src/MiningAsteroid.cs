/*
 * Makes an object a minable asteroid with a finite stock of one material that regrows over time
 * and shows a hover label. Start records the starting stock, picks the material index, sets the
 * localised claim text and launches the regeneration loop. Mine takes one unit per call and drops
 * the Minerable tag when the stock runs out. Mouse events toggle ShowData, which drives the
 * distance text in Update and the outlined labels drawn beside the asteroid's screen position in
 * OnGUI.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class MiningAsteroid : MonoBehaviour
{
	protected string[] materialname;
	public int i;
	public AsteroidCont AsteroidContains;
	public int MiningMaterial;
	public string ClaimedBy;
	public string ClaimedText;
	public int StartMiningMaterial;
	public bool StartSet;
	protected Vector3 StartScale;
	public GUISkin Skin;
	public UnitManager Unitm;
	public float SelectedDistance;
	public string DistanceText;
	public bool RegenerationStarted;
	protected float Rechargerate;
	public bool WithinDistance;
	protected float SelectedShipDistance;
	public Vector2 MaterialVect;
	public bool ShowData;
	public int xoffset;
	public int yoffset;
	public int xx;
	public int yy;
	public int x;
	public int y;
	public Camera Ccamera;
	public float MineRateMod;
	public MiningAsteroid () {
		materialname = new string[]{"Water", "Minerals", "Rare minerals", "Fissionable materials", "Combustibles"};
		AsteroidContains = AsteroidCont.Minerals;
		MiningMaterial = 100;
		ClaimedBy = "Unclaimed";
		ClaimedText = "Claimed by ";
		SelectedDistance = -1;
		Rechargerate = 180f;
		MaterialVect = Vector2.zero;
		xoffset = 10;
		yoffset = 10;
		xx = 160;
		yy = 50;
		MineRateMod = 1f;
	}
	public virtual void Start ()
	{
		ShowData = false;
		Ccamera = GameObject.FindGameObjectWithTag("MainCamera").camera;
		Unitm = (UnitManager) GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
		StartScale = transform.localScale;
		// When StartSet is already true, the recorded starting stock is kept, so regeneration
		// refills to that value and not to the current, possibly mined-down amount.
		if (!StartSet) StartMiningMaterial = MiningMaterial;
		StartSet = true;
		// i is the material index. Enum value 4 is stored as 10, which Mine reports and
		// ShowDataGUI maps back to materialname[4].
		i = UnityBuiltins.parseInt((int)AsteroidContains);
		if (i == 4) i = 10;
		if (ClaimedBy == "Unclaimed") ClaimedText = "Unclaimed";
		else ClaimedText = RuntimeServices.op_Addition("Claimed by ", ClaimedBy);
		SetLanguage(PlayerPrefs.GetInt("Language"));
		WithinDistance = true;
		StartCoroutine(RegenerateMinerals());
		if (MiningMaterial > 0) transform.tag = "Minerable";
	}
	/// <summary>
	/// Maps 0, 1 and 2 to English, German and Russian texts, and any other value leaves ClaimedText
	/// and materialname unchanged. An unclaimed asteroid gets empty claim text, which ShowDataGUI
	/// skips.
	/// </summary>
	public virtual void SetLanguage ( int val )
	{
		string txt = RuntimeServices.op_Addition("Claimed by ", ClaimedBy);
		string ger = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Durch ", ClaimedBy), " behauptet");
		string rus = RuntimeServices.op_Addition("Заявленный ", ClaimedBy);
		if (ClaimedBy == "Unclaimed") {
			txt = string.Empty;
			ger = string.Empty;
			rus = string.Empty;
		}
		if (val == 0) {
			ClaimedText = txt;
			materialname = new string[]{"Water", "Minerals", "Rare metals", "Radioactives", "Fusion fuel"};
		}
		if (val == 1) {
			ClaimedText = ger;
			materialname = new string[]{"Wasser", "Mineralien", "Edelmetalle", "Radioaktive Stoffe", "Fusionstreibstoff"};
		}
		if (val == 2) {
			ClaimedText = rus;
			materialname = new string[]{"Вода", "Минералы", "Редкоземельные металлы", "Радиоактивные вещества", "Ядерное топливо"};
		}
	}
	public virtual void Update ()
	{
		// The else belongs to the inner if, so the text is cleared only while ShowData is on and
		// nothing is selected. Otherwise it holds the floored distance, so 123.7 units shows as
		// 123.
		if (ShowData) if (Unitm.GetSelected()) DistanceText = RuntimeServices.op_Addition("Distance: ", Mathf.Floor(Vector3.Distance(Unitm.GetSelected().transform.position,transform.position)));
		else DistanceText = string.Empty;
	}
	public virtual IEnumerator RegenerateMinerals ()
	{
		// Adds one unit every Rechargerate seconds (180 by default) until the starting stock is
		// reached, and re-tags the asteroid so it can be mined again.
		while (true) {
			yield return new WaitForSeconds(Rechargerate);
			if (MiningMaterial < StartMiningMaterial) {
				MiningMaterial++;
				transform.tag = "Minerable";
			}
		}
	}
	public virtual void GetClosestSelectedPlayer ()
	{
		// Scans all player units, not just the selected ones, keeping the nearest within 5000
		// units. Each nearer ship resets WithinDistance against that ship's own RadarRange.
		if (Unitm.selectedPlayerUnitsList.length == 0) return;
		SelectedShipDistance = 5000f;
		GameObject ship;
		foreach (object item in Unitm.PlayerUnitsList) {
			object current = item;
			if (!(current is GameObject)) current = RuntimeServices.Coerce(current, typeof(GameObject));
			ship = (GameObject)current;
			if (ship && Vector3.Distance(ship.transform.position,transform.position) < SelectedShipDistance) {
				SelectedShipDistance = Mathf.FloorToInt(Vector3.Distance(ship.transform.position,transform.position));
				if (SelectedShipDistance < ((ShipStats) ship.GetComponent(typeof(ShipStats))).RadarRange) WithinDistance = true;
				else WithinDistance = false;
			}
		}
	}
	public virtual Vector2 Mine ()
	{
		int amount = 1;
		// Returns (material index, 1) per call and Vector2.zero once empty. For example, with one
		// unit left the call returns that unit, leaves 0 and untags the asteroid.
		if (MiningMaterial != 0) {
			MiningMaterial -= amount;
			MaterialVect.x = i;
			MaterialVect.y = amount;
			if (MiningMaterial <= 0) transform.tag = "Untagged";
			return MaterialVect;
		}
		else return Vector2.zero;
	}
	public virtual void OnMouseOver ()
	{
		SetLanguage(PlayerPrefs.GetInt("Language"));
		ShowData = true;
	}
	public virtual void OnMouseEnter ()
	{
		GameObject.Find("Cameras").SendMessage("OverMinerable",true);
		GameObject.Find("Cameras").SendMessage("SetCursorToGather",true);
	}
	public virtual IEnumerator OnMouseExit ()
	{
		GameObject.Find("Cameras").SendMessage("OverMinerable",false);
		GameObject.Find("Cameras").SendMessage("SetCursorToStandard");
		// With the game paused, a one-second wait in scaled time would not elapse, so the label is
		// hidden at once.
		if (Time.timeScale == 0) {
			ShowData = false;
			yield break;
		}
		yield return new WaitForSeconds(1);
		ShowData = false;
	}
	public virtual void OnGUI ()
	{
		if (ShowData) {
			GUI.skin = Skin;
			ShowDataGUI();
		}
	}
	public virtual void ShowDataGUI ()
	{
		x = (int)(Ccamera.WorldToScreenPoint(transform.position).x + xoffset);
		// Screen y is flipped because WorldToScreenPoint measures from the bottom edge, while GUI
		// rects measure from the top.
		y = (int)(Screen.height - Ccamera.WorldToScreenPoint(transform.position).y - yoffset);
		GUILayout.BeginArea(new Rect(x, y, xx, yy));
		GUILayout.Label(DistanceText);
		DrawOutline(GUILayoutUtility.GetLastRect(),DistanceText,GUI.skin.GetStyle("Label"),Color.black);
		if (ClaimedText.Length > 0) {
			GUILayout.Label(ClaimedText);
			DrawOutline(GUILayoutUtility.GetLastRect(),ClaimedText,GUI.skin.GetStyle("Label"),Color.black);
		}
		// The else pairs with the i check, so no material line is drawn at all when WithinDistance
		// is false.
		if (WithinDistance) if (i == 10) {
			GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(materialname[4], " "), MiningMaterial));
			DrawOutline(GUILayoutUtility.GetLastRect(),RuntimeServices.op_Addition(RuntimeServices.op_Addition(materialname[4], " "), MiningMaterial),GUI.skin.GetStyle("Label"),Color.black);
		}
		else {
			GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(materialname[i], " "), MiningMaterial));
			DrawOutline(GUILayoutUtility.GetLastRect(),RuntimeServices.op_Addition(RuntimeServices.op_Addition(materialname[i], " "), MiningMaterial),GUI.skin.GetStyle("Label"),Color.black);
		}
		GUILayout.EndArea();
	}
	public static void DrawOutline ( Rect position,string text,GUIStyle style,Color outColor )
	{
		// Draws the text in outColor one pixel left, right, up and down, then in the style's own
		// colour at the centre. The colour is restored afterwards because the style object passed
		// in is shared.
		GUIStyle backupStyle = style;
		Color txtColor = style.normal.textColor;
		style.normal.textColor = outColor;
		position.x--;
		GUI.Label(position,text,style);
		position.x += 2;
		GUI.Label(position,text,style);
		position.x--;
		position.y--;
		GUI.Label(position,text,style);
		position.y += 2;
		GUI.Label(position,text,style);
		position.y--;
		style.normal.textColor = txtColor;
		GUI.Label(position,text,style);
		style = backupStyle;
	}
	public virtual void Main() {}
}
