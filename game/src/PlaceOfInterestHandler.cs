using UnityEngine;

[System.Serializable]
public class PlaceOfInterestHandler : MonoBehaviour
{
	protected SwitchCamera CCam;
	
	public GUISkin skin;
	public bool ShowOverview;
		public Rect GuiRect = new Rect(30f, 300f, 400f, 200f);
		public Vector2 Scroll;

    // Use this for initialization
    public virtual void Start()
    {
		CCam = (SwitchCamera)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(SwitchCamera));
    }
	/// <summary>
	/// Window id 0 is fixed. Any other GUI.Window in the scene using id 0 would clash with it.
	/// </summary>
	public virtual void OnGUI()
{
	if(ShowOverview)
	{	GUI.skin = skin;
		// The window rect is written back so dragging the window persists.
		GuiRect = GUI.Window(0, GuiRect, id => ShowDataGUI(), "Places of interest");
	}
}

	public virtual void ToggleView()
	{
		ShowOverview = !ShowOverview;
	}
	public virtual void EnableData(bool bol)
	{
		ShowOverview = bol;
	}
	
	public virtual void ShowDataGUI()
	{
		//display
		//what to display, a list of places of interst the this?
		Scroll = GUILayout.BeginScrollView(Scroll);
		
		// The list comes from the shared POIArray that each PlaceOfInterest registers into in its
		// Start. Destroyed and undiscovered entries are skipped.
		foreach(PlaceOfInterest POI in UnitManager.GetInstance().POIArray)
		{
			if(POI && POI.Discovered){
				GUILayout.BeginHorizontal();
				// This writes straight into each place's ShowOverview, which makes that place draw
				// its own label while Discovered.
				POI.ShowOverview = GUILayout.Toggle(POI.ShowOverview, string.Empty, "POIBtn");
				GUILayout.Label(POI.Text);
				GUILayout.EndHorizontal();

			}
		}
		GUILayout.EndScrollView();
	
	}
	//not used..shoul dbe jsut outline..
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor)
	{
		var backup = style;
		// Backup the normal color of the text
		//save the normal state of the foreground (text).
		var textColor = style.normal.textColor;
		// Set the normal state of the foregournd to our defined color.
		style.normal.textColor = outColor;
		// Offset position by -1 on the X axis
		position.x--;
		// Redraw the text for the new position and outline
		GUI.Label(position, text, style);
		// Offset position by 2 on the X axis
		position.x += 2;
		// Redraw the text for the new position and outline
		GUI.Label(position, text, style);
		// Offset position by -1 on the X axis (original position)
		position.x--;
		// Offset position by -1 on the Y axis
		position.y--;
		// Redraw the text for the new position and outline
		GUI.Label(position, text, style);
		// Offset position by 2 on the Y axis
		position.y += 2;
		// Redraw the text for the new position and outline
		GUI.Label(position, text, style);
		// Offset position by -1 on the Y axis (original position)
		position.y--;
		//now set the draw text color to the color defined.
		//fg is defined (above), when it the function was called , untill you overided it by printing text, you print for the second time, which is the "actual color" of the text which is originaly set on creation..
		//we just drew are outline color now we draw are preset color....
		style.normal.textColor = textColor;
		// Redraw the text for the original position.
		GUI.Label(position, text, style);
		style = backup;
	}public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)//for systemnotifier
	{
		var backup = style;
		style.normal.textColor = outColor;
		position.x--;
		GUI.Label(position, text, style);
		position.x += 2;
		GUI.Label(position, text, style);
		position.x--;
		position.y--;
		GUI.Label(position, text, style);
		position.y += 2;
		GUI.Label(position, text, style);
		position.y--;
		style.normal.textColor = inColor;
		GUI.Label(position, text, style);style = backup;
	
	}
}
