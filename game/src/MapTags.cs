/*
 * Draws a text tag on screen over this object. LateUpdate projects the object's position through
 * the current camera of the SwitchCamera on the GUI-tagged object. While ShowData is set, OnGUI
 * lays out Text in an xx by yy area at that point, plain or with a one-pixel outline.
 */
using UnityEngine;


[System.Serializable]
public class MapTags : MonoBehaviour {

	public SwitchCamera CCam;
	protected Transform MyTransform;
	public bool ShowData;
	public string Text = "";
	public int xx = 120;
	public int yy = 20;	
	protected int x;
	protected int y;	
	public GUISkin MapSKin;
	public bool DrawOutLinebool;
	public Color OutLineColor;


	public void Start () {
		MapSKin = Resources.Load("GUI/MaptagSkin") as GUISkin;
		MyTransform = transform;
		CCam = (SwitchCamera)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(SwitchCamera));
		
		// These override any values set in the inspector.
		xx = 200;
		yy = 30;
	}
	

	public void OnGUI () {
		if(ShowData){
			GUI.skin = MapSKin;
			
			ShowDataGUI();
		}
	}
	

	public void LateUpdate () {
		x = (int)CCam.currentCam.WorldToScreenPoint(MyTransform.position).x;
		// Screen coordinates start at the bottom and GUI coordinates at the top, so y is flipped.
		y = (int)(Screen.height - CCam.currentCam.WorldToScreenPoint(MyTransform.position).y);	
	}

		
	public void EnableData(bool bol) {
		ShowData = bol;
	}
	public void ToggleData() {
		ShowData = !ShowData;
	}

		
	public void ShowDataGUI () {		
		GUILayout.BeginArea (new Rect (x,y,xx,yy));
			// The outline covers the whole area, in area-relative coordinates, rather than reserving a new layout rect.
			if(DrawOutLinebool) DrawOutline(new Rect(0,0,xx,yy),Text,GUI.skin.GetStyle("Label"),OutLineColor);
			else GUILayout.Label(Text);
		GUILayout.EndArea ();	
	}	
	
	
		
	/// <summary>
	/// Draws the text in outColor one pixel left, right, up and down, then in the style's own color
	/// on top, which it restores; at (10,5) the outline lands at (9,5), (11,5), (10,4), (10,6).
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor){
		GUIStyle backup = style;
		Color normalTextColor = style.normal.textColor;
		style.normal.textColor = outColor;
		position.x --;
		GUI.Label(position, text, style);
		position.x +=2;
		GUI.Label(position, text, style);
		position.x --;
		position.y --;
		GUI.Label(position, text, style);
		position.y +=2;
		GUI.Label(position, text, style);
		position.y --;
		style.normal.textColor = normalTextColor;
		GUI.Label(position, text, style);
		style = backup;
	}
	
	/// <summary>
	/// Same outline, but the inner text uses inColor, and the style's normal text color stays
	/// inColor after the call.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor){
		GUIStyle backup = style;
		style.normal.textColor = outColor;
		position.x --;
		GUI.Label(position, text, style);
		position.x +=2;
		GUI.Label(position, text, style);
		position.x --;
		position.y --;
		GUI.Label(position, text, style);
		position.y +=2;
		GUI.Label(position, text, style);
		position.y --;
		style.normal.textColor = inColor;
		GUI.Label(position, text, style);
		style = backup;
	}
}
