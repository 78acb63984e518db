using UnityEngine;
using System.Collections;

/// <summary>
/// Places a name label over a solar-map body, optionally tilted, and opens the mission destination
/// window when a mission label is clicked.
/// </summary>
[System.Serializable]
public class SolarMapTag : MonoBehaviour
{
	public Camera CCam; 
	
	protected Transform MyTransform; 
	
	public bool ShowData = false; 
	
	public string Text = ""; 
	
	public bool TiltText = true; 
	
	public float AUValue = 1; 
	public float Mass = 1000; 
	public float Diameter = 1000; 
	public float distanceFromSun = 1.0F;
	
	//offset for the label
	protected Vector2  offset= new Vector2(10,-10);
	
	public Rect labelRect = new Rect( 0, 0, 200, 60 );
	
	protected int x;
	protected int y;
	
	public GUISkin MapSKin; 
	
	public bool ShowOnMouseOver = false; 
	
	public SolarCamera InputC; 
	
	public int Language=0;
	public Vector2 textDimensions;
	
	public bool MouseOver; 
	
	public object AllSolar; 

	
	protected bool SeenByCam = true;
	
	private bool mouseUpPending;
	
	public Color OutlineColor; 
	
	public virtual void Start()
	{
		InputC = (SolarCamera)GameObject.Find("CombatCamera").GetComponent(typeof(SolarCamera)); 
		CCam = GameObject.FindGameObjectWithTag("MainCamera").camera; 
		MapSKin = Resources.Load("GUI/MaptagSkin") as GUISkin;
		MyTransform = transform; 
		if(ShowOnMouseOver)
			ShowData=false; 
		Text = Text.ToUpper();
		// This one body's label is shifted to the left of its anchor.
		if(transform.name=="4End") offset.x=-16;
		StartCoroutine(calcDistanceFromSun());
		
		// The saved language overrides the Inspector value; missing key keeps the current one.
		Language= PlayerPrefs.GetInt("Language",Language);
		SetLanguage(Language);
		AllSolar = FindObjectsOfType(typeof(SolarMissionLabel)); 
		
		labelRect.height=20;
	}
	
	
	
	public virtual void SetLanguage(int val) {
		Language = val;

		string textfile="";
		// Languages other than 0, 1 or 2 leave textfile empty, so Text keeps its default.
		if(Language==0) textfile=((TextAsset)Resources.Load("TextFiles/SolarSystem", typeof(TextAsset))).text;
		if(Language==1) textfile=((TextAsset)Resources.Load("TextFiles/SolarSystem1", typeof(TextAsset))).text;
		if(Language==2) textfile=((TextAsset)Resources.Load("TextFiles/SolarSystem2", typeof(TextAsset))).text;
			
		if(!string.IsNullOrEmpty(textfile)) {
			
			string TextFileName="SolarMap-"+transform.name;
			// Skips past "SolarMap-<name>" plus one character; if the key is missing, IndexOf
			// gives -1 and the cut starts early in the file.
			textfile=textfile.Substring(textfile.IndexOf(TextFileName)+TextFileName.Length+1);

			string[] lines=textfile.Split("\n"[0]);
			
			// The label is taken from the second line after the key, up to the first '*'; without
			// a '*', Text keeps its previous value.
			textfile=lines[1];
			if(textfile.IndexOf("*")>-1) Text=textfile.Substring( 0,textfile.IndexOf("*") ); //Tiltetext ausschneiden
		}	
	
	}
	
	
	
	
	public virtual IEnumerator calcDistanceFromSun()
	{
		// Waits a frame end so bodies are placed before the distance to SUN is measured.
		yield return new WaitForEndOfFrame();
		distanceFromSun = Vector3.Distance(transform.position , GameObject.Find("SUN").transform.position);
	}
	
	public virtual void OnGUI()
	{
		
		if(ShowData && SeenByCam)
		{
			GUI.skin = MapSKin; 
			ShowDataGUI();
		}
	}
	
	
	private void Update()
	{
		if(Input.GetMouseButtonUp(0))
			mouseUpPending = true;
	}
	
	public virtual void FixedUpdate()
	{
		bool mouseUp = mouseUpPending || Input.GetMouseButtonUp(0);
		mouseUpPending = false;
		CalcGuiPos();
		labelRect.x = CCam.WorldToScreenPoint(MyTransform.position).x + offset.x;
		// GUI coordinates start at the top, screen coordinates at the bottom, hence the flip.
		labelRect.y = Screen.height- CCam.WorldToScreenPoint(MyTransform.position).y + offset.y;
		
		
		
		// While any other mission label has a window open, hover and click handling is skipped for
		// this label.
		foreach(SolarMissionLabel label in (IEnumerable)AllSolar){
			if(label != (SolarMissionLabel)transform.GetComponent(typeof(SolarMissionLabel)))
			{
				if(label.ShowEnterEncounter || label.ShowDestionationWindow || label.ShowInfoWindow || label.ShowLoadingProgress)
					return; 
			}
		}
		
		if(labelRect.Contains(new Vector2(Input.mousePosition.x, Screen.height-Input.mousePosition.y))&&
			(SolarMissionLabel)transform.GetComponent(typeof(SolarMissionLabel)) && TiltText)
		{	
			// Clicks are ignored until the game setup reports it has started.
			if(!((CharacterSetupSolar) GameObject.Find("CharacterStartSetupSol").GetComponent(typeof(CharacterSetupSolar))).GameStarted) return;
			
			if(!InputC.MouseOverMenu){
				MouseOver=true;
				
				GameObject.Find("Cameras").SendMessage("SetCursorToInfo", SendMessageOptions.DontRequireReceiver);
				
				if(mouseUp)
					SendMessage("OpenDestinationWindow", SendMessageOptions.DontRequireReceiver);
			}
		}
		else if(MouseOver)
		{
			MouseOver=false;
			GameObject.Find("Cameras").SendMessage("SetCursorToStandard", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
	public virtual void CalcGuiPos()
	{
		// A positive z in camera space means the body is in front of the camera; behind it, the
		// projected label would be mirrored.
		if(CCam.transform.InverseTransformPoint(MyTransform.position).z > 0)
				SeenByCam=true; 
		else
				SeenByCam = false; 
	

	}
	
	
	public virtual void OnMouseEnter()
	{
		
		if(!InputC)
			InputC = (SolarCamera)GameObject.Find("CombatCamera").GetComponent(typeof(SolarCamera)); 
		
		if(InputC.MouseOverMenu)
			return; 
		
		if(ShowOnMouseOver && 
			((SolarSystem)GameObject.Find("0_SUN").GetComponent(typeof(SolarSystem))).DataShowAllowed)
			ShowData = true;
		
		if(!(SolarMissionLabel)transform.GetComponent(typeof(SolarMissionLabel)))
			GameObject.Find("Cameras").SendMessage("SetCursorToCancel");
	}
	
	public virtual void OnMouseExit()
	{
		if(ShowOnMouseOver)
			ShowData = false;
		
		if(!(SolarMissionLabel)transform.GetComponent(typeof(SolarMissionLabel)))
			GameObject.Find("Cameras").SendMessage("SetCursorToStandard");
	}
	
	public virtual void EnableData(bool bol)
	{
		ShowData = bol; 
	}
	
	public virtual void ShowDataGUI()
	{
		GUI.depth = 1;
		
		if(TiltText){
			// Rotates the following GUI drawing -90 degrees about the label's top-left corner so
			// the text reads vertically.
			GUIUtility.RotateAroundPivot (-90, new Vector2(labelRect.x, labelRect.y));
			textDimensions= GUI.skin.GetStyle("Label").CalcSize(new GUIContent(Text) );
			labelRect.width=textDimensions.x;			
			DrawOutline(labelRect, Text, GUI.skin.GetStyle("Label"), OutlineColor);
			
		
		}
		else{
			
			textDimensions= GUI.skin.GetStyle("TiltLabel").CalcSize(new GUIContent(Text) );
			labelRect.width=textDimensions.x;	
			DrawOutline(labelRect, Text.ToLower(), GUI.skin.GetStyle("TiltLabel"), OutlineColor);
		
		}


	}
	
	/// <summary>
	/// Draw a text outline using a GUIStyle.
	/// </summary>
	/// <param name="position">GUI.Label position parameter</param>
	/// <param name="text">The text to draw.</param>
	/// <param name="style">The GUI.Label style to use.</param>
	/// <param name="outColor">The outline color.</param>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor)
	{
		// GUIStyle is a class, so this copies only the reference; the restore at the end has no
		// effect and only the text color reset undoes the change.
		var oldStyle = style; // Save the original GUIStyle state
		
		var oldColor = style.normal.textColor; // Save the original text color
		
		// Set the text color to the outline color
		style.normal.textColor = outColor;
		
		// Shift the text to draw the left part of the outline
		position.x--;
		GUI.Label(position, text, style);
		
		// Shift the text back to the original, then shift it to draw the right part of the outline
		position.x += 2;
		GUI.Label(position, text, style);
		
		// Shift the text back to the original, then shift it to draw the top part of the outline
		position.x--;
		position.y--;
		GUI.Label(position, text, style);
		
		// Shift the text back to the original, then shift it to draw the bottom part of the outline
		position.y += 2;
		GUI.Label(position, text, style);
		
		// Return the text to the original position
		position.y--;
		
		// Reset the color to the original setting (to draw the inner part of the text)
		style.normal.textColor = oldColor;
		
		// Draw the center of the text with the original position
		GUI.Label(position, text, style);
		
		// Restore the GUIStyle to the original settings
		style = oldStyle;
	}
	
	/// <summary>
	/// Draw outlined text (with different inner color) using a GUIStyle.
	/// </summary>
	/// <param name="position">GUI.Label position parameter.</param>
	/// <param name="text">The text to draw.</param>
	/// <param name="style">The GUI.Label style to use.</param>
	/// <param name="outColor">The outline color.</param>
	/// <param name="inColor">The inner color.</param>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor) 
	{
		// This overload never restores the original text color, so the style keeps inColor after
		// the call.
		var oldStyle = style; // Save the original GUIStyle state
		
		// Set the text color to the outline color
		style.normal.textColor = outColor;
		
		// Shift the text to draw the left part of the outline
		position.x--;
		GUI.Label(position, text, style);
		
		// Shift the text back to the original, then shift it to draw the right part of the outline
		position.x += 2;
		GUI.Label(position, text, style);
		
		// Shift the text back to the original, then shift it to draw the top part of the outline
		position.x--;
		position.y--;
		GUI.Label(position, text, style);
		
		// Shift the text back to the original, then shift it to draw the bottom part of the outline
		position.y += 2;
		GUI.Label(position, text, style);
		
		// Return the text to the original position
		position.y--;
		
		// Set the text color to the inner color
		style.normal.textColor = inColor;
		
		// Draw the center of the text with the original position
		GUI.Label(position, text, style);
		
		// Restore the GUIStyle to the original settings
		style = oldStyle;
	}

	
	public virtual void Main(){}
}
