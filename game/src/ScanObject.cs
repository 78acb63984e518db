using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

[System.Serializable]
public class ScanObject : MonoBehaviour
{
	public AudioSource audios;
	public GameObject MainCam;
	public bool MessageCausesPause = false;
	public Transform TriggerObj;
	public Transform BtnTrigger;
	public string BtnTriggerText = "Salvage";
	public int TriggerValue = 0;
	public string CloseText = "Close";
	public Transform EventBool;
	public int EventBoolNumb = 0;
	public int MinimumScanDistance = 350;
	public int SelectedShipDistance = 200;
	public bool WithinDistance = false;
	public UnitManager Unitm;
	public CameraClickLookAt2 InputC;//used to determine if the mouse is over a GUI
	public bool DestroyScriptAfterScan = false;
	public Camera Cam;
	public Renderer render;
	public int Language = 0;
	public InGameGUI InGameG;
	public string[] BtnTriggerTextArray = new string[]{"Salvage","German","Russian"};
	public string[] MessageTextArray  = new string[]{"English","German","Russian"};
	public string[] MessageHeaderArray  = new string[]{"Radio broadcasts from Wormhole","German","Russian"};
	protected string[] CloseTextArray = new string[]{"Close","Schließen","Закрыть"};

	public bool LanguageUpdateMessage = true;//forces to call internal message instead of extenal one.
	public string ScanTimeLeft_="Scan time left :";
	public string Scan_="Scan";
	public string Proceed_ = "Proceed";
	public string MinimumDistanaceforscanning_="Minimum Distance for scanning : ";
	public string YourDistance_="Your distance : ";
	public string Close_=	"Close";

	
	public GameObject ClosestPl;//closest selected player unit
	public GameObject audioOrder;//a temp audio game object
	public bool ShowWindow= false;
	public bool ScanComplete= false;
	public bool Scanning= false;
	public float TimeTarget= 5;
	public float ScanTime= 10;
	protected float OrgScanTime= 10;
	public string MessageText= "";
	public string MessageHeader= "Radio broadcasts from Wormhole";
	public GUISkin skin;

	public static Rect windowRect= new Rect(300, 200, 300, 300);
	
	/* * * * * * * * * */	
	//used for the tooltip GUI
	public bool MouseShowData= false;
	protected int xoffset= 10;
	protected int yoffset= 10;

	protected int xx= 200;
	protected int yy= 20;

	protected int x;
	protected int y;

	public float SelectedDistance= 0;

	protected Camera Ccamera;
	protected Vector2 scrollViewVectorSM = Vector2.zero;

	protected float BoxWidth = 50;
	protected float BoxHeight = 62.5f;

	public Transform ScanEffect;

	/*********/
		
	void  Start (){
		InGameG = (InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI));
		OrgScanTime = ScanTime;
		
		if(ScanTime <= 0)
			ScanComplete = true;
		/*************/

		if(!render)
			render = GetComponent(typeof(MeshRenderer)) as Renderer;
		if(!render)
			render = GetComponentInChildren(typeof(MeshRenderer)) as Renderer;
	
		//loads gui skin from the resources file
		skin = Resources.Load("GUI/ScanSkin") as GUISkin;
		
		InputC = Camera.main.GetComponent(typeof(CameraClickLookAt2)) as CameraClickLookAt2;
		
		Unitm = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
		Ccamera = GameObject.FindGameObjectWithTag("MainCamera").camera;
	
		RestartInvoke();
		
		Language = PlayerPrefs.GetInt("Language",Language);
		SetLanguage(Language);
	}

	public void  RestartInvoke (){
		// Repeatedly looks for the closest selected player unit
		// and checks whether the tactical view data should be shown.
	   CancelInvoke();
	   InvokeRepeating("GetClosestSelectedPlayer", 0, 1);
		InvokeRepeating("CheckforTactical", 0, 2);
	
		windowRect = new Rect(300, 200, 300, 300);
	}
	
	public void  SetLanguage ( int  val  ){
		Language = val;
		
		CloseText = CloseTextArray[Language];	
		
		TextAsset txt2Load= null;
			
		string SLevel = Application.loadedLevelName;
		string SceneFile = "AllSceneFiles";
		TextAsset[] txt2Load2 = new TextAsset[]{Resources.Load("TextFiles/Buttons & Labels", typeof(TextAsset)) as TextAsset,Resources.Load("TextFiles/Buttons & Labels" + "1", typeof(TextAsset)) as TextAsset,Resources.Load("TextFiles/Buttons & Labels" + "2", typeof(TextAsset)) as TextAsset};
		// The language value indexes the three loaded files directly, so any value outside 0 to 2
		// throws here.
		string txt = txt2Load2[val].text;//this is the text file all of it
		Language = val;

		//split destination file by lines
		string[] lines  = null;
		
		lines = txt.Split(  '\n' );
		
		// These fixed line indices assume the labels file keeps its exact line layout; a file with
		// fewer lines throws an index error.
		Scan_= lines[591];//Activate Scanning :
		Proceed_	= lines[595];//Proceed
		MinimumDistanaceforscanning_ = lines[592];//Minimum Distance for scanning : "
		YourDistance_ = lines[593];//Your distance : 
		Close_= lines[79];//Close
		
		
		// here we open the right file based on the language
		if( Language == 0  &&  Resources.Load("TextFiles/" + SceneFile ,typeof(TextAsset)) ){ 
			txt2Load =Resources.Load("TextFiles/" + SceneFile,typeof(TextAsset)) as TextAsset;
		}
		//elif Languages Adding additional languages
		if(Language == 1)
			if( Resources.Load("TextFiles/" + SceneFile + "1" ,typeof(TextAsset)) )
				txt2Load =Resources.Load("TextFiles/" + SceneFile + "1",typeof(TextAsset)) as TextAsset;
			else
				txt2Load =Resources.Load("TextFiles/" + SceneFile,typeof(TextAsset)) as TextAsset;
		if(Language == 2)
			if( Resources.Load("TextFiles/" + SceneFile + "2" ,typeof(TextAsset)) )
				txt2Load =Resources.Load("TextFiles/" + SceneFile + "2",typeof(TextAsset)) as TextAsset;
			else
				txt2Load =Resources.Load("TextFiles/" + SceneFile,typeof(TextAsset)) as TextAsset;
			
		if( txt2Load == null )
			Debug.LogError("NO Scene FILE! " + Language);
		else{
			string StringToLoad = SLevel + "/ScanObject-" + transform.name;
		
			txt = txt2Load.text;
	
			// The check is greater than zero, so a key found at the very start of the file is
			// treated as missing and the fallback arrays are used instead.
			if(txt.IndexOf(StringToLoad) > 0 )
				txt = txt.Substring(txt.IndexOf(StringToLoad));//Removes everthing before this item in the txt file
			else{
				Debug.LogWarning("StringToLoad not found! " + StringToLoad);
	
				MessageText = MessageTextArray[Language];
				MessageHeader = MessageHeaderArray[Language];
			return;
			}
			// The entry is cut at the next end marker, so every entry in the scene file must be
			// followed by one or Substring throws.
			txt = txt.Substring(0,txt.IndexOf("#ENDOFFILE#"));
	
			string LoadedHeader  = null;
			string LoadedMsg  = null;
			
			int LenIndex = (txt.IndexOf("Header :") + "Header :".Length);
			// The length stops one character before the message label, dropping the separator
			// between header and message.
			int LenPos = txt.IndexOf("Message :") - LenIndex-1;
			LoadedHeader = txt.Substring(LenIndex,LenPos);	
			LoadedHeader = LoadedHeader.Replace("*", string.Empty );
			
			string Mstring = txt.Substring(txt.IndexOf("Message :"));
	
			LenIndex = (Mstring.IndexOf("Message :") + "Message :".Length);
			// The message runs up to the first asterisk after its label, so message text cannot
			// contain an asterisk itself.
			LenPos = Mstring.IndexOf("*") - LenIndex;
			print(transform.name + "  " + LoadedHeader);

			LoadedMsg = Mstring.Substring(LenIndex,LenPos);
	
			//If true, the internal text replaces the external text. 
			if(LanguageUpdateMessage){
				MessageHeader = LoadedHeader;
				MessageText =	LoadedMsg;
			}else{
				MessageText = MessageTextArray[Language];
				MessageHeader = MessageHeaderArray[Language];
			}
			if(GetComponent(typeof(RecoverShip))){
				int Salvage = ((RecoverShip)GetComponent(typeof(RecoverShip))).SolarisToRetrofit;
				string MyNum = string.Empty;
				string OldString = MessageText;
				// Replaces the amount marker with the salvage value formatted for the language, so
				// 12000 gets German or Russian digit grouping in languages 1 and 2.
				if(Language == 0) MyNum = Salvage.ToString("G");
				if(Language == 1) MyNum = Salvage.ToString("G", System.Globalization.CultureInfo.CreateSpecificCulture("de-DE"));
				if(Language == 2) MyNum = Salvage.ToString("G", System.Globalization.CultureInfo.CreateSpecificCulture("ru-RU"));
				MessageText = MessageText.Replace("#Amount#", MyNum);
			}
			LenIndex = (Mstring.IndexOf("Message :") + "Message :".Length);
			LenPos = Mstring.IndexOf("*") - LenIndex;
	
			// The trigger button label is only overridden when the entry defines one; otherwise
			// the inspector value stays.
			if(txt.IndexOf("TriggBtn :") > 0){
				string Mstring2 = txt.Substring(txt.IndexOf("TriggBtn :"));
				LenIndex = (Mstring2.IndexOf("TriggBtn :") + "TriggBtn :".Length);
				LenPos = Mstring2.IndexOf("*") - LenIndex;
				BtnTriggerText = Mstring2.Substring(LenIndex,LenPos);	
			}
			
		}
	}
	
	public void  CheckforTactical (){
		if(Cam){
			if(!render)
				render = GetComponent(typeof(MeshRenderer)) as Renderer;
			if(!render)
				render = GetComponentInChildren(typeof(MeshRenderer)) as Renderer;
			if(!render)
				return;
			
			// The tooltip shows only in the tactical loot view, when the object is rendered and
			// some player unit has it in radar range.
			if(((ModifyCamera)Cam.GetComponent(typeof(ModifyCamera))).TacticalViewLoot && render.isVisible  && SomeOneWithinDistance())
				MouseShowData = true;
			else
				MouseShowData = false;
		}else{
			//this ensures the if the camera is changed, this will work correctly
			if(GameObject.FindGameObjectWithTag("GUI"))
				Cam = ((SwitchCamera)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(SwitchCamera))).MainCamera;
		}
	}
	
	public void  Update (){
		// With no selected units the window closes, and none of the scan logic below runs.
		if(Unitm.selectedPlayerUnitsList.length == 0){
			ShowWindow = false;
		
		}else{
			//only do the update if the window is being shown
			if(ShowWindow){
				// GUI rects use a top-left origin while mouse input is bottom-left, so y is
				// flipped before the hit test.
				if(windowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
					InputC.MouseOver2dGUI();

				//Updates the language if its been changed in the menu
				if(Language != PlayerPrefs.GetInt("Language")){
					Language = PlayerPrefs.GetInt("Language",Language);
					SetLanguage(Language);
				}
			}
			
			// A scan in progress is cancelled once the scanning ship moves beyond the minimum
			// scan distance.
			if(Scanning && ClosestPl && !(Vector3.Distance (ClosestPl.transform.position, transform.position) <= MinimumScanDistance)){
				Scanning = false;
				ClosestPl = null;
			}
			
			// CountDown only advances on frames where this condition holds, so the timer pauses
			// whenever scanning stops or no ship is set.
			if(ClosestPl && Scanning && CountDown(ScanTime)){
				ScanComplete = true;	

				if(ScanEffect)
					Destroy(ScanEffect.gameObject);
					
				if(MessageCausesPause== true)//If the message causes the game to pause
					GameObject.FindGameObjectWithTag("GUI").BroadcastMessage("PauseGame");
				
				if(TriggerObj){
					//Sends a Trigger message to the object
					TriggerObj.SendMessage("Trigger",SendMessageOptions.DontRequireReceiver);
					//if we have a value assigned, this is also send...if needed.
					if(!(TriggerValue <= 0))
				    	TriggerObj.SendMessage("TriggerVal", TriggerValue);
				}
				
				if(EventBool)
					//EventBoolNumb is the value being pushed back.
					EventBool.SendMessage("EventBoolTriggered",EventBoolNumb,SendMessageOptions.DontRequireReceiver);
				
				
				
				Scanning = false;
				//Plays audio clip
				if(audios)
                	DoAudio();
			}

			if(MouseShowData){
				if(Unitm.GetSelected())
					SelectedDistance = (int)Mathf.Floor(Vector3.Distance(Unitm.GetSelected().transform.position, transform.position));
				// The tooltip area is 20 pixels tall when data is shown and 50 otherwise.
				yy = 20;
			}else
				yy = 50;
		}
	}
		
	//Gets the closest ship, used for scanning
	public void  GetClosestSelectedPlayer (){
		// The starting distance acts as the search ceiling; ships 50000 or more away are never
		// picked as closest.
		float distanceSelected = 50000;	
		if(Unitm.selectedPlayerUnitsList.length == 0)
			return;
			
		// Ships tagged Player remove this component on the first repeating check, though this call
		// still finishes.
		if(transform.tag == "Player")//to stop player ships, besides from deep scanner being triggered.
			Destroy(this);

		SelectedShipDistance = (int)distanceSelected;
		GameObject item;//foreach
		var enumerator = Unitm.selectedPlayerUnitsList.GetEnumerator();
		while (enumerator.MoveNext())
		{
     		item = (GameObject)enumerator.Current;
			if(!item)
				continue;

			// A unit is kept only if strictly closer than the best so far, so on ties the earlier
			// unit in the list wins.
			if(Vector3.Distance(item.transform.position, transform.position) >= SelectedShipDistance)
				continue;//so we dont need to calculate the distance again

			SelectedShipDistance = Mathf.FloorToInt(Vector3.Distance(item.transform.position, transform.position));
			ClosestPl = item;
		}
		
		// Strictly less than, so a ship exactly at the minimum distance cannot scan.
		if(SelectedShipDistance < MinimumScanDistance)
			WithinDistance = true;
		else
			WithinDistance = false;
	}
	
	public void  DoAudio (){
	     // Spawned object a temporary audio source
	     // each time this function is called, to ensure bud audio i.e. voice over audio
		if(!MainCam)
			MainCam = GameObject.FindGameObjectWithTag("MainCamera");
		if(!MainCam)
			return;
		// Only one message clip plays at a time; another request while the clip object exists is
		// ignored.
		if(MainCam.transform.Find("WormHoleAudio")){
			return;
		}
	
	  audioOrder = new GameObject("WormHoleAudio");
	  audioOrder.transform.position = MainCam.transform.position;
	  // Parented to the main camera so the clip stays with the listener as the camera moves.
	  audioOrder.transform.parent = MainCam.transform;
	  AudioSource aSource = (AudioSource) audioOrder.AddComponent(typeof(AudioSource));
	  aSource.clip = audios.clip;
	  audioOrder.AddComponent(typeof(AudioOnePlay));
		AudioOnePlay OOD= (AudioOnePlay)audioOrder.GetComponent(typeof(AudioOnePlay));
		OOD.AudioS=aSource;
	}
	
	public void  OnGUI (){
		// Nothing is drawn while the in-game menu is up.
		if(InGameG.showGUI)//if the game is paused
			return;

		GUI.skin = skin;
		if(ShowWindow)
			windowRect = GUI.Window(3299, windowRect, EventWindow, MessageHeader);
		
		if(MouseShowData)
			ShowDataGUI();
	}
	
	public void  OnMouseOver (){
		if(!enabled)
			return;

		if(!SomeOneWithinDistance())
			return;
		MouseShowData =true;
	}
	
	public void  ResetScanning (){
		if(ScanComplete)//if the scan is already complete, then return this function
			return;
			
		Scanning = false;
		ScanTime = OrgScanTime;
		ShowWindow = false;	
	}
	
	public void  OnMouseEnter (){
		if(!enabled)
			return;

		if(!SomeOneWithinDistance())
			return;
		GameObject.Find("Cameras").SendMessage("SetCursorToInfo", true);
	}
	
	public IEnumerator  OnMouseExit (){
		// Hide the tooltip
		GameObject.Find("Cameras").SendMessage("SetCursorToStandard", true);
		// The tooltip stays visible for one second after the mouse leaves.
		yield return new WaitForSeconds(1.0f);
		// shows for 1 seconds, and then hides...
		MouseShowData = false;
	}
	
	public bool  SomeOneWithinDistance (){
		// Only with a selection; then any player unit, selected or not, with the object inside its
		// radar range counts.
		if(Unitm.selectedPlayerUnitsList.length == 0){
	   
		} else {
			float distanceSelected = 5000;
			GameObject playerU;
			var enumerator = Unitm.PlayerUnitsList.GetEnumerator();
			while (enumerator.MoveNext())
			{
		     		playerU = (GameObject)enumerator.Current;
				if(!playerU)
					continue;

				// Every player unit is assumed to carry ShipStats; a unit without it throws here.
				if((distanceSelected = Vector3.Distance(playerU.transform.position, transform.position))< ((ShipStats)playerU.GetComponent(typeof(ShipStats))).RadarRange){
					return true;
				}
			} // PlayerUnitsList
		}// if selection
	
		return false;
	}
	
	public void  ShowDataGUI (){
		// This is what updates the GUI tooltip (windows)
		//attached to the mouse pointer........all the GUI tooltip
		///drawing is applied from here.
		x = (int)Ccamera.WorldToScreenPoint(transform.position).x + xoffset;
		// Screen y is bottom-up, so it is flipped for GUI placement and shifted up by the offset.
		y = (int)(Screen.height - Ccamera.WorldToScreenPoint(transform.position).y - yoffset);
	
		//starts the menu, at the x and y point calculated above	
		GUILayout.BeginArea(new Rect(x, y, xx, yy));
		GUILayout.BeginVertical();
		GUILayout.Label(MessageHeader);//displays text in the standard color
		
		DrawOutline(GUILayoutUtility.GetLastRect(),MessageHeader, GUI.skin.GetStyle("Label"),Color.black);//draws text again below in the outline color
	
		//If using the conceal info tech->then dont show it
		if(SelectedDistance != -1){
			GUILayout.Label(SelectedDistance.ToString());
			DrawOutline(GUILayoutUtility.GetLastRect(),SelectedDistance.ToString(), GUI.skin.GetStyle("Label"),Color.black);
		}
			
		GUILayout.EndVertical();
		GUILayout.EndArea();
	}
	
	public void  EventWindow (int windowID){
		//GUI drawing starts here
		//starts the scrollview
		scrollViewVectorSM = GUILayout.BeginScrollView(scrollViewVectorSM);
		GUILayout.BeginVertical();

		//Shows the time left, we are in the middle of scanning it
		if (Scanning == true){
			GUILayout.Label(ScanTimeLeft_ + timeleft);
		}

  		if (ScanComplete == true){
			GUILayout.Label(MessageText);
		}

		//Button for starting the scan
		if (ScanComplete == false && WithinDistance == true) {
			if (GUILayout.Button(Scan_,  GUILayout.Width(120))) {
				// ClosestPl is set whenever WithinDistance is true, since both are updated in the
				// same search.
				ClosestPl.BroadcastMessage("ScanningOrder",SendMessageOptions.DontRequireReceiver);		
				
				GameObject DoScan = (GameObject)Instantiate(Resources.Load("Effects/Scanray"));
				DoScan.name = "ScanEffect";
				ScanEffect = DoScan.transform;
				ScanEffect.parent = ClosestPl.transform;
				ScanEffect.localPosition = Vector3.zero;
				ScanEffect.LookAt(transform);
				((ScannerThingy)ScanEffect.GetComponent(typeof(ScannerThingy))).ScanTarget = transform;
				((ScannerThingy)ScanEffect.GetComponent(typeof(ScannerThingy))).RayMaxLength = MinimumScanDistance + 30;
					
					
				Scanning = true;
			}
		}	//ScanComplete == false && WithinDistance = true)



		////Shows the player the distance he is to the wh...cant scan it from this distance.
		if(!WithinDistance){
			GUILayout.Label(MinimumDistanaceforscanning_ + MinimumScanDistance);
			GUILayout.Label(YourDistance_ + SelectedShipDistance);
		}


		GUILayout.EndVertical();
		GUILayout.EndScrollView();

		GUILayout.BeginHorizontal();
		//Misc button to trigger something once the scan is complete (and pause is up)
		//If the scan is completed are within the trigger boolean.
		if (BtnTrigger && ScanComplete ){
			if (GUILayout.Button(BtnTriggerText, GUILayout.Width(120))) {
				BtnTrigger.SendMessage("TriggerVal", TriggerValue);
			}
		}
		GUILayout.FlexibleSpace();
		//Close button and sets the script back to normal so we can get more loot.
		if (GUILayout.Button(Close_, GUILayout.Width(120))) {		
			if(ScanEffect)
				Destroy(ScanEffect.gameObject);
			
			ShowWindow = false;
			//Stops playing the message
			if(audioOrder)
				Destroy(audioOrder);
			
			// Resumes only when the scan had paused the game, matching the pause sent on
			// completion.
			if(MessageCausesPause== true)//If the message causes the game to pause
				GameObject.FindGameObjectWithTag("GUI").BroadcastMessage("ResumeGame");
			//Do I destroy this script when done?
			if(DestroyScriptAfterScan == true)
				Destroy(this);
		}
		GUILayout.EndHorizontal();
	}
	
	protected float tParam= 0;
	public float timeleft= 0;

	public  bool  CountDown ( float TimeTarget  ){
		// Handles the drawing of the timer before its compled scanning.
		tParam = tParam + Time.deltaTime;
		// Rounded to one decimal for display: 4.27 seconds left shows as 4.3.
		timeleft = Mathf.Round((TimeTarget - tParam) * 10) / 10;
		if (tParam < TimeTarget) { 
		    return false;
		}
		else{
			// The accumulator resets on completion so a later scan starts from zero.
			tParam = 0;
		return true;//done, scan complete
		}
	}
				
				
	public void  OpenMenu (){
		// Toggles the window, then reloads text so it matches the current language and re-centres
		// the window.
		ShowWindow = !ShowWindow;
	
		Language = PlayerPrefs.GetInt("Language",Language);
		SetLanguage(Language);
	
		windowRect = new Rect(300, 200, 300, 300);
	}
	
	/**********/
	//Draws a black outline....
	public static void  DrawOutline ( Rect position  ,   string text  ,   GUIStyle style  ,   Color outColor  ){
		// GUIStyle is a reference type, so this copy and the final reassignment do not protect the
		// caller's style; only the colour restore does.
		GUIStyle originalStyle = style;
		Color normalColor = style.normal.textColor;
		style.normal.textColor = outColor;
			
		// Draws the text four times, offset one pixel left, right, up and down in the outline
		// colour, then once centred on top.
		position.x--;
		GUI.Label(position, text, style);
		position.x+=2;
		GUI.Label(position, text, style);
		position.x--;
		position.y--;
		GUI.Label(position, text, style);
		position.y+=2;
		GUI.Label(position, text, style);
		position.y--;
			
		style.normal.textColor = normalColor;
		GUI.Label(position, text, style);
		style = originalStyle;
	}
	
	public static void  DrawOutline ( Rect position  ,   string text  ,   GUIStyle style  ,   Color outColor  ,   Color inColor  ){
		GUIStyle originalStyle = style;
		
		style.normal.textColor = outColor;
	
		position.x--;
		GUI.Label(position, text, style);
		position.x+=2;
		GUI.Label(position, text, style);
		position.x--;
		position.y--;
		GUI.Label(position, text, style);
		position.y+=2;
		GUI.Label(position, text, style);
		position.y--;
	
		// Unlike the four-argument overload, the style's text colour is left as the inner colour
		// afterwards.
		style.normal.textColor = inColor;
		GUI.Label(position, text, style);
		style = originalStyle;
	}
	
	void OnDrawGizmosSelected() 
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(transform.position, MinimumScanDistance);
	}
}
