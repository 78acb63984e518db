/*
 * Runs an in-game information window with three tabs: timestamped notifications, a database of
 * articles unlocked by index, and faction standings that the player can repair with money. Start
 * reads the saved language, and SetLanguage loads the matching label file and database text, then
 * starts ExtractData, which splits that text into header and body arrays over several frames.
 * OnGUI draws the window only while ShowInfo is set. LateUpdate keeps the window centered, blocks
 * camera input while the mouse is over it and formats the pirate countdown, and a coroutine turns
 * neutral pirates hostile once their timer runs out. Standing fix modifiers grow with each
 * purchase and can be saved and restored as a six-element array.
 */
using UnityEngine;
using System;
using System.Collections;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class DataBaseScript : MonoBehaviour
{	
	//news Array to show on screen.
	public string[] DataBaseInfo;
	
	//bool array for showing what info gets displayed
	public bool[] InfoAvailable = new bool[100];
	
	//Header is the name of the starsystem.
	protected string[] DataBaseHeader;
	
	//Body is the Body text of the header
	protected string[] DataBaseBody;
	
	//bool if the db window is showing
	public bool ShowInfo;
	
	//GameObjects array to store all infotext
	public GameObject[] InfoList;
	
	//bool array to see what to show.
	public bool[] ShowInfoData;
	
	//Reference to the GUISkin
	public GUISkin Skin;
	
	//bool if show ingame Diiconsentis
	//CURRENTLY IS NOT USED!!!
	public bool ShowDii;
	
	//ReferenceControls controlling cameras or not.
	protected CameraClickLookAt2 InputC;
	/// <summary>
	/// Either camera reference may stay null; every use checks it first.
	/// </summary>
	protected SolarCamera InputC2;

	
	//Array for storing popupmessages
	public Array StoredMessages = new Array();
	

	public TextAsset DataBaseText;
	/// <summary>
	/// Scroll position of the article text pane in the database tab, and also of the message text
	/// pane in DialogWindow.
	/// </summary>
	public Vector2 scrollViewVectorSM = Vector2.zero;
	/// <summary>
	/// Shared by the notifications list and the database header list, so switching tabs keeps the
	/// same scroll offset.
	/// </summary>
	public Vector2 scrollViewVectorSM2 = Vector2.zero;
	/// <summary>
	/// Body of the selected database article; emptied whenever the window is toggled, so a reopened
	/// window shows no article.
	/// </summary>
	public String InfoText = String.Empty;
	public bool ShowDataBaseData;
	/// <summary>
	/// InfoWindow sets at most one of these three flags at a time; while all are false, only the
	/// tab row and Close button are drawn.
	/// </summary>
	public bool ShowFactionWindow;
	public bool ShowNotifications;
	public float infoButtonSize= 120;
	





	
	//Array for dialogs
	protected String PirateTimeString = String.Empty;
	/// <summary>
	/// These five arrays are parallel: AddToMessageDatabase pushes one element to each, so index i
	/// in every array describes the same dialog.
	/// </summary>
	public Array DialogTimeArray = new Array();
	public Array DialogFromArray = new Array();
	public Array DialogShipNameArray = new Array();
	public Array DialogMessageArray = new Array();
	public Array DialogAudioArray = new Array();
	public Vector2 scrollViewVectorSM1 = Vector3.zero;
	public String DialogText;
	public String DialogTime;
	public String DialogFrom;
	public String DialogShipName;
	public AudioSource DialogAudio;
		
	
	//Fixing standings with money
	public int BaseFixStandings = 1000;
	/// <summary>
	/// Each modifier starts at 1 and is multiplied by 1.5 after every fix bought for that faction,
	/// so repeat fixes cost more.
	/// </summary>
	public float TAStandingFixMod =1;
	public float PiratesStandingFixMod =1;
	public float NewMarsStandingFixMod =1;
	public float IndependentFixMod =1;
	public float CivilianFixMod =1;
	public float TartarusFixMod =1;
	
	/// <summary>
	/// Rebuilt by SetLanguage with three entries; Language indexes it, so only 0, 1 and 2 are
	/// usable.
	/// </summary>
	public TextAsset[] LanguageFiles;
	public int Language;
	//All text strings that can be set in different languages.
	public string Notifications_;
	public string Database_;
	public string Factions_;
	public string Indifferent_;
	public string Hostile_;
	public string Friendly_;
	public string Netural_;
	public string FixStandingscost_;
	public string Fixstandings_;
	public string Close_;
	public string TerranAlliance_;
	public string MarsNation_;
	public string Independent_;
	public string Civilian_;
	public string Tartarus_;
	public string Pirates_;
	public string Hydra_;
	public string RogueHydra_;
	public string Diiconsentis_;
	public string Timeleft_;
	public string MessageFrom_;
	public string Receiveddate_;
	public string Captainof_;



	//The popup window for the DataBase info

	[System.NonSerialized]
	public static Rect InfoWindowRect =  new Rect(150, 45, 700, 500);
	
	
	
	/// <summary>
	/// Language must be set before any label is drawn, because SetLanguage fills the label strings
	/// and the database arrays that OnGUI reads.
	/// </summary>
	public void Start ()
	{	
		// The inspector value is the default used when no language has been saved in PlayerPrefs.
		Language = PlayerPrefs.GetInt("Language",Language);

		
		SetLanguage(Language);

		
		if(Camera.main)
			InputC = Camera.main.GetComponent<CameraClickLookAt2>();
		// The combat camera is looked up by object name and is skipped when no object of that name
		// exists.
		if(!InputC2 && GameObject.Find("CombatCamera"))
			InputC2 = GameObject.Find("CombatCamera").GetComponent<SolarCamera>();

		//Check if pirates end their current ceasefire.
		StartCoroutine(CheckOnthePirates());
	}	
	
	
	
	
	/// <summary>
	/// Checks every 5 seconds, forever, until the component is disabled or destroyed.
	/// </summary>
	public IEnumerator CheckOnthePirates()
	{
		while(true)
		{
			float timer = UnitManager.GetInstance().PirateTempTimeLeft;
			// !(timer > 0) is true for zero, for negative values and for NaN, so any of these ends
			// the neutral period.
			if(UnitManager.GetInstance().GetStatusToPlayer("Pirates") == "Neutral" && !(timer > 0))
				UnitManager.GetInstance().SetToHostileToPlayer("Pirates");
			
			yield return new WaitForSeconds(5);
		}
	}
	

	/// <summary>
	/// Also tells GUITest to hide its object GUI while this window is open and show it again when
	/// it closes.
	/// </summary>
	public void ToggleView(bool Bool)
	{
		ShowInfo = Bool;	
		
		if(GUITest.GetInstance())
			GUITest.GetInstance().HideObjectGui = Bool;
		
		InfoText = String.Empty;
	}
	/// <summary>
	/// Flips the window state, with the same side effects as ToggleView(bool).
	/// </summary>
	public void ToggleView()
	{
		ShowInfo = !ShowInfo;	
		
		if(GUITest.GetInstance())
			GUITest.GetInstance().HideObjectGui = ShowInfo;	
		
		InfoText = String.Empty;
	}
	
	public void ToggleCeres()
	{
		// Unlocks only the first database article.
		InfoAvailable[0] = true;
	}
	
	
	/// <summary>
	/// Empties the per-game state: no info objects, all 100 articles locked again and no
	/// notifications. The database text arrays and the dialog arrays are not touched.
	/// </summary>
	public void ResetArrays()
	{
		InfoList = new GameObject[0];
		ShowInfoData = new bool[0];
		DataBaseInfo = new string[0];
		InfoAvailable = new bool[100];
		StoredMessages = new Array();
	}
	
	//an array for storing all messages
	public void AddToStoredMessages(string str)
	{
		// Without a "Gui" object that has a TimeControl, the message is dropped; otherwise it is
		// prefixed with the current time, for example "time: text".
		if(GameObject.Find("Gui") && GameObject.Find("Gui").GetComponent<TimeControl>())
			StoredMessages.Unshift(GameObject.Find("Gui").GetComponent<TimeControl>().CurrentTime + ": " + str);
	}	
	

	public void LateUpdate ()
	{
		
		//checks if info window is active and if it is the mouse has to be over
		if(ShowInfo)
		{
			// Recentered every frame, so the window stays horizontally centered after the screen
			// is resized.
			InfoWindowRect.x = Screen.width/2 - InfoWindowRect.width/2;
			
			//If mouse is over the window disables camera rotation and flyin
			if(InfoWindowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				// The main camera may change after Start, so its control script is looked up again
				// when missing.
				if(!InputC && Camera.main)
				InputC = Camera.main.GetComponent<CameraClickLookAt2>();
				
				if(InputC)
					InputC.MouseOver2dGUI();
				
				if(InputC2)
					InputC2.MouseOver2dGUI();
			}
			
			
			//calculations for the pirate timer
			float tim = UnitManager.GetInstance().PirateTempTimeLeft;
			// Worked example: 125.6 seconds gives Floor(2.09) = 2 minutes and RoundToInt(5.6) = 6
			// seconds, shown as "02:06".
			float createplayertimeMinutes = Mathf.Floor(tim/60);
			float createplayertimeSeconds = Mathf.RoundToInt(tim%60);
			PirateTimeString = createplayertimeMinutes.ToString("00")+":"+createplayertimeSeconds.ToString("00");
		}
	}


	/// <summary>
	/// Expected layout per article: header text, a '*', the rest of that line, then body text
	/// ending with '#'. Articles sit between the start marker and "###EOF###".
	/// </summary>
	public IEnumerator ExtractData()
	{
		
	//Reads data into string
	string fileContents = DataBaseText.text;
	
	
	
	// The + 1 below also skips the single character that follows this marker.
	string Start = "*****Database.txt*****";
	string End = "###EOF###";
	
	//extracts the text files to cut out the area of interest
	fileContents = fileContents.Substring(fileContents.IndexOf(Start) + Start.Length + 1);
	fileContents = fileContents.Substring(0,fileContents.IndexOf(End));
	
	//checks how many articles there are so we can setup the arrays
	int IndexArrInt = (fileContents.Split("*"[0])).Length-1;
    	DataBaseHeader = new string[IndexArrInt];
		DataBaseBody = new string[IndexArrInt];
	

		
	//For reading and extracting the text to the GameObject DataBase
	int count = 0;
		// Each pass consumes one article from the front of fileContents. Worked example with
		// "Ceres *\nText#": the header is "Ceres", fileContents becomes "*\nText#", the body is
		// Substring(1, 5) = "\nText", the newline index 1 trims it to "Text", and fileContents
		// continues after the '#'.
		for(;;)
		{		
			//Header text
			DataBaseHeader[count] = fileContents.Substring(0,fileContents.IndexOf("*"[0]));
			DataBaseHeader[count] = DataBaseHeader[count].Trim();
	
			//Cuts out the Header text
			fileContents = fileContents.Substring(fileContents.IndexOf("*"[0]));
			
			//Body text
			DataBaseBody[count] = fileContents.Substring(fileContents.IndexOf("*"[0])+1,fileContents.IndexOf("#")-1);
			// The newline index is taken in fileContents, which starts one character before the
			// body, so this cut starts just after that newline and drops the rest of the '*' line.
			DataBaseBody[count] = DataBaseBody[count].Substring(fileContents.IndexOf("\n"));
	
			//Cuts out the Body text
			fileContents = fileContents.Substring(fileContents.IndexOf("#")+1);
		
			++count;
			
			// Stops once no '#' remains; otherwise waits one frame per article. The code before
			// the first yield runs inside StartCoroutine, so both arrays exist as soon as
			// SetLanguage returns.
			if(fileContents.IndexOf("#") == -1)
			{
				break;
			}
			else
			{
				yield return null;
			}
		}
		
		
	print("Data Extracted for database");
	
	}
	
	public void OnGUI()
	{		
		//Shows the window with the DataBase info
		if(ShowInfo)
		{
			// The skin is assigned before the window is drawn so that the custom styles named in
			// InfoWindow ("Header", "DataName", "FixButton" and others) come from it.
			GUI.skin = Skin;
			
			// The lambda ignores the window id and always draws through InfoWindow.
			GUI.Window(3500, InfoWindowRect, id => InfoWindow(), Database_);
		}
	}
	
	public void InfoWindow()
	{
		GUILayout.Space(3);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if(GUILayout.Button(Notifications_))
		{
			ShowDataBaseData = false;
			ShowFactionWindow = false;
			ShowNotifications = true;

		}
		GUILayout.FlexibleSpace();
		if(GUILayout.Button(Database_))
		{
			ShowDataBaseData = true;
			ShowFactionWindow = false;
			ShowNotifications = false;
		}
		GUILayout.FlexibleSpace();
		if(GUILayout.Button(Factions_))
		{
			ShowDataBaseData = false;
			ShowFactionWindow = true;
			ShowNotifications = false;

		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
	
		// Any exception thrown while drawing the tabs is logged and the rest of the window body is
		// skipped for that frame.
		try{
		
		
		//the faction overview
		if(ShowFactionWindow)
		{
			FactionInfoWindow();
		}
		
		
		if(ShowNotifications)
		{
			GUILayout.Label(Notifications_, "Header");
			
			
			//the notifications window
			GUILayout.BeginVertical();
			scrollViewVectorSM2 = GUILayout.BeginScrollView(scrollViewVectorSM2);
			foreach(string str in StoredMessages)
			{
				GUILayout.Label(str);
			}
			GUILayout.EndScrollView();
			GUILayout.EndVertical();
		}
		
		if(ShowDataBaseData)
		{		
			//the database window
			GUILayout.BeginHorizontal();

			GUILayout.Space(5);
			
			
			GUILayout.BeginVertical(GUILayout.Width(infoButtonSize));
			
			scrollViewVectorSM2 = GUILayout.BeginScrollView(scrollViewVectorSM2);
			// Loops over the parsed headers, not over InfoAvailable, and shows a button only for
			// unlocked entries.
			for(int i = 0; i < DataBaseHeader.Length; i++)
			{
				if(InfoAvailable[i])
				{
					if(GUILayout.Button(DataBaseHeader[i], "DataName"))
					{
						InfoText = DataBaseBody[i];
					}
				}
			}
			GUILayout.EndScrollView();
			GUILayout.EndVertical();
			
			
			
			scrollViewVectorSM = GUILayout.BeginScrollView(scrollViewVectorSM);
			if(InfoText.Length > 0)
				GUILayout.Label(InfoText);
			GUILayout.EndScrollView();
			
			GUILayout.EndHorizontal();
		}
		
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if(GUILayout.Button(Close_))
			ToggleView(false);
		GUILayout.EndHorizontal();
		}
		catch(Exception e)
		{
			Debug.LogError(e);
		}
	}
	
	
	/// <summary>
	/// Pushes one element to each of the five parallel dialog arrays so that their indices stay
	/// aligned.
	/// </summary>
	public void AddToMessageDatabase(string time, string From, string ShipName, string Message, AudioSource Aud)
	{
		DialogTimeArray.push(time);
		DialogFromArray.push(From);
		DialogShipNameArray.push(ShipName);
		DialogMessageArray.push(Message);
		DialogAudioArray.push(Aud);
	}
	
	public void DialogWindow()
	{	
		GUILayout.BeginHorizontal();
			
			GUILayout.Space(5);
			
			
			GUILayout.BeginVertical();
			
			scrollViewVectorSM1 = GUILayout.BeginScrollView(scrollViewVectorSM1);
			// The sender array sets the count; each other array is read at the same index.
			for(int i = 0; i < DialogFromArray.length; i++)
			{
				if(GUILayout.Button((string)DialogFromArray[i]))
				{
					DialogText = (string)DialogMessageArray[i];
					DialogTime = (string)DialogTimeArray[i];
					DialogFrom = (string)DialogFromArray[i];
					DialogShipName = (string)DialogShipNameArray[i];
					// A null audio entry leaves the previously selected DialogAudio in place.
					if((AudioSource)DialogAudioArray[i])
					DialogAudio = (AudioSource)DialogAudioArray[i];
					
					PlayAudio();
				}
				
			}
			GUILayout.EndScrollView();
			GUILayout.EndVertical();
			
			
			// The sender details are shown once a dialog has been selected.
			if(!String.IsNullOrEmpty(DialogFrom))
			{
				GUILayout.Label(MessageFrom_ + " " + DialogFrom);
				
				if(DialogTime.Length > 0)
				GUILayout.Label(Receiveddate_ + ": " + DialogTime);
				
				if(DialogShipName.Length > 0)
				GUILayout.Label(Captainof_ + " " + DialogShipName);
				
				
				
			}
			
			scrollViewVectorSM = GUILayout.BeginScrollView(scrollViewVectorSM);
			if(!String.IsNullOrEmpty(DialogFrom))
				GUILayout.Label(DialogText);
			GUILayout.EndScrollView();
			
			
			
			
			
			
			GUILayout.EndHorizontal();
			//the exit button below the text
			if(GUILayout.Button(Close_))
				ShowInfo = false;
	}
	
	
	
	/// <summary>
	/// Order is TA, Pirates, New Mars, Independent, Civilian, Tartarus; UploadStandingsFloat reads
	/// the same order.
	/// </summary>
	public float[] GatherStandingsFloat()
	{
		return new float[]{TAStandingFixMod,PiratesStandingFixMod,NewMarsStandingFixMod,IndependentFixMod,CivilianFixMod,TartarusFixMod};
	}
	
	/// <summary>
	/// Arrays of five elements are accepted: the failing read of index 5 is caught and
	/// TartarusFixMod keeps its current value. Fewer than five elements throws before the try
	/// block.
	/// </summary>
	public void UploadStandingsFloat(float[] Arr)
	{
		TAStandingFixMod = Arr[0];
		PiratesStandingFixMod = Arr[1];
		NewMarsStandingFixMod = Arr[2];
		IndependentFixMod = Arr[3];
		CivilianFixMod = Arr[4];
		try{
		TartarusFixMod = Arr[5];
		}
		catch(Exception)
		{}
	}
	
	
	/// <summary>
	/// One row per faction. Hostile factions show the fix price and, when the player can afford it,
	/// a fix button. Worked example: with the base of 1000, the first Terran Alliance fix costs
	/// 1000, the next 1500, then 2250.
	/// </summary>
	public void FactionInfoWindow()
	{
		GUILayout.BeginHorizontal();
		GUILayout.Label(TerranAlliance_, "FactionName");
			if(UnitManager.GetInstance().GetStatusToPlayer("Terran Alliance") == "Hostile")
			{
				GUILayout.Label(Hostile_, "HostileLab");
				GUILayout.Label(FixStandingscost_ + " : " + Mathf.RoundToInt(BaseFixStandings * TAStandingFixMod));
				GUILayout.FlexibleSpace();
				// The && short-circuits, so the fix button is not even drawn unless the fleet's
				// money covers the rounded price.
				if(GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent<FleetInventory>().Money >= Mathf.RoundToInt(BaseFixStandings * TAStandingFixMod) && GUILayout.Button(Fixstandings_, "FixButton"))
				{
					// Money is deducted before the modifier grows, so the player pays the price
					// that was shown.
					int FixCost = Mathf.RoundToInt(BaseFixStandings * TAStandingFixMod);
					GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent<FleetInventory>().Money = GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent<FleetInventory>().Money - FixCost;
					TAStandingFixMod *= 1.5f;
					UnitManager.GetInstance().FixPlayerStanding("Terran Alliance");
				}
			}
			else if(UnitManager.GetInstance().GetStatusToPlayer("Terran Alliance") == "Friendly")
				GUILayout.Label(Friendly_, "FriendlyLab");
			else if(UnitManager.GetInstance().GetStatusToPlayer("Terran Alliance") == "Neutral")
				GUILayout.Label(Indifferent_, "NeutralLab");
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Label(MarsNation_, "FactionName");
			if(UnitManager.GetInstance().GetStatusToPlayer("Mars Nation") == "Hostile")
			{
				GUILayout.Label(Hostile_, "HostileLab");
				GUILayout.Label(FixStandingscost_ + " : " + Mathf.RoundToInt(BaseFixStandings * NewMarsStandingFixMod));
				GUILayout.FlexibleSpace();
				if(GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent<FleetInventory>().Money >= Mathf.RoundToInt(BaseFixStandings * NewMarsStandingFixMod) && GUILayout.Button(Fixstandings_, "FixButton"))
				{
					int FixCost = Mathf.RoundToInt(BaseFixStandings * NewMarsStandingFixMod);
					GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent<FleetInventory>().Money = GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent<FleetInventory>().Money - FixCost;
					NewMarsStandingFixMod *= 1.5f;
					UnitManager.GetInstance().FixPlayerStanding("Mars Nation");
				}
			}
			else if(UnitManager.GetInstance().GetStatusToPlayer("Mars Nation") == "Friendly")
				GUILayout.Label(Friendly_, "FriendlyLab");
			else if(UnitManager.GetInstance().GetStatusToPlayer("Mars Nation") == "Neutral")
				GUILayout.Label(Indifferent_, "NeutralLab");
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Label(Independent_, "FactionName");
			if(UnitManager.GetInstance().GetStatusToPlayer("Independent") == "Hostile")
			{
				GUILayout.Label(Hostile_, "HostileLab");
				GUILayout.Label(FixStandingscost_ + " : " + Mathf.RoundToInt(BaseFixStandings * IndependentFixMod));
				GUILayout.FlexibleSpace();
				if(GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent<FleetInventory>().Money >= Mathf.RoundToInt(BaseFixStandings * IndependentFixMod) && GUILayout.Button(Fixstandings_, "FixButton"))
				{
					int FixCost = Mathf.RoundToInt(BaseFixStandings * IndependentFixMod);
					GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent<FleetInventory>().Money = GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent<FleetInventory>().Money - FixCost;
					IndependentFixMod *= 1.5f;
					UnitManager.GetInstance().FixPlayerStanding("Independent");
				}
			}
			else if(UnitManager.GetInstance().GetStatusToPlayer("Independent") == "Friendly")
				GUILayout.Label(Friendly_, "FriendlyLab");
			else if(UnitManager.GetInstance().GetStatusToPlayer("Independent") == "Neutral")
				GUILayout.Label(Indifferent_, "NeutralLab");
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Label(Civilian_, "FactionName");
			if(UnitManager.GetInstance().GetStatusToPlayer("Civilian") == "Hostile")
			{
				GUILayout.Label(Hostile_, "HostileLab");
				GUILayout.Label(FixStandingscost_ + " : " + Mathf.RoundToInt(BaseFixStandings * CivilianFixMod));
				GUILayout.FlexibleSpace();
				if(GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent<FleetInventory>().Money >= Mathf.RoundToInt(BaseFixStandings * CivilianFixMod) && GUILayout.Button(Fixstandings_, "FixButton"))
				{
					int FixCost = Mathf.RoundToInt(BaseFixStandings * CivilianFixMod);
					GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent<FleetInventory>().Money = GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent<FleetInventory>().Money - FixCost;
					CivilianFixMod *= 1.5f;
					UnitManager.GetInstance().FixPlayerStanding("Civilian");
				}
			}
			else if(UnitManager.GetInstance().GetStatusToPlayer("Civilian") == "Friendly")
				GUILayout.Label(Friendly_, "FriendlyLab");
			else if(UnitManager.GetInstance().GetStatusToPlayer("Civilian") == "Neutral")
				GUILayout.Label(Indifferent_, "NeutralLab");
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Label(Tartarus_, "FactionName");
			if(UnitManager.GetInstance().GetStatusToPlayer("Tartarus") == "Hostile")
			{
				GUILayout.Label(Hostile_, "HostileLab");
				GUILayout.Label(FixStandingscost_ + " : " + Mathf.RoundToInt(BaseFixStandings * TartarusFixMod));
				GUILayout.FlexibleSpace();
				if(GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent<FleetInventory>().Money >= Mathf.RoundToInt(BaseFixStandings * TartarusFixMod) && GUILayout.Button(Fixstandings_, "FixButton"))
				{
					int FixCost = Mathf.RoundToInt(BaseFixStandings * TartarusFixMod);
					GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent<FleetInventory>().Money = GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent<FleetInventory>().Money - FixCost;
					TartarusFixMod *= 1.5f;
					UnitManager.GetInstance().FixPlayerStanding("Tartarus");
				}
			}
			else if(UnitManager.GetInstance().GetStatusToPlayer("Tartarus") == "Friendly")
				GUILayout.Label(Friendly_, "FriendlyLab");
			else if(UnitManager.GetInstance().GetStatusToPlayer("Tartarus") == "Neutral")
				GUILayout.Label(Indifferent_, "NeutralLab");
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Label(Pirates_, "FactionName");
			if(UnitManager.GetInstance().GetStatusToPlayer("Pirates") == "Hostile")
			{
				GUILayout.Label(Hostile_, "HostileLab");
				GUILayout.Label(FixStandingscost_ + " : " + Mathf.RoundToInt(BaseFixStandings * PiratesStandingFixMod));
				GUILayout.FlexibleSpace();
				if(GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent<FleetInventory>().Money >= Mathf.RoundToInt(BaseFixStandings * PiratesStandingFixMod) && GUILayout.Button(Fixstandings_, "FixButton"))
				{
					int FixCost = Mathf.RoundToInt(BaseFixStandings * PiratesStandingFixMod);
					GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent<FleetInventory>().Money = GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent<FleetInventory>().Money - FixCost;
					PiratesStandingFixMod *= 1.5f;
					UnitManager.GetInstance().FixPlayerStanding("Pirates");					
				}
			}
			else if(UnitManager.GetInstance().GetStatusToPlayer("Pirates") == "Friendly")
				GUILayout.Label(Friendly_, "FriendlyLab");
			else if(UnitManager.GetInstance().GetStatusToPlayer("Pirates") == "Neutral")
			{
				// Neutral pirates also show the countdown text that LateUpdate formats while the
				// window is open.
				GUILayout.Label(Indifferent_, "NeutralLab");
				GUILayout.Label(Timeleft_ + ": "  + PirateTimeString);
			}
		GUILayout.EndHorizontal();
		
			
		GUILayout.BeginHorizontal();
		// Hydra has no fix option, only its status.
		GUILayout.Label(Hydra_, "FactionName");
			if(UnitManager.GetInstance().GetStatusToPlayer("Hydra") == "Hostile")
				GUILayout.Label(Hostile_, "HostileLab");
			else if(UnitManager.GetInstance().GetStatusToPlayer("Hydra") == "Friendly")
				GUILayout.Label(Friendly_, "FriendlyLab");
			else if(UnitManager.GetInstance().GetStatusToPlayer("Hydra") == "Neutral")
				GUILayout.Label(Indifferent_, "NeutralLab");
		GUILayout.EndHorizontal();
		
	}
	
	public void PlayAudio()
	{
	}
	
	/// <summary>
	/// val selects both the label file and the database text, so it must be 0, 1 or 2 to index
	/// LanguageFiles.
	/// </summary>
	public void SetLanguage(int val)
	{
		LanguageFiles = new TextAsset[3];
		string textFileNumber = "TextFiles/Buttons & Labels";
		
		LanguageFiles[0] = Resources.Load(textFileNumber, typeof(TextAsset)) as TextAsset;
		LanguageFiles[1] = Resources.Load(textFileNumber + "1", typeof(TextAsset)) as TextAsset;
		LanguageFiles[2] = Resources.Load(textFileNumber + "2", typeof(TextAsset)) as TextAsset;
		
		Language = val;
		
		string resource = LanguageFiles[val].text;
		
		
		Language = val;
		// Each label below is read from a fixed line of the split file, so the files for all
		// languages must keep the same line order.
		string[] stringList = resource.Split("\n"[0]);
		
		
		if(this.Language == 0)
			this.DataBaseText = Resources.Load("TextFiles/Various files") as TextAsset;
		
		if(this.Language == 1)
			this.DataBaseText = Resources.Load("TextFiles/Various files1") as TextAsset;
		
		if(this.Language == 2)
			this.DataBaseText = Resources.Load("TextFiles/Various files2") as TextAsset;
		
		// Parsing the database text starts here, so switching the language rebuilds the article
		// arrays from the new text.
		StartCoroutine(ExtractData());
		
		this.Captainof_ = stringList[65];
		this.Civilian_ = stringList[77];
		this.Tartarus_ = stringList[737];
		this.Close_ = stringList[79];
		this.Database_ = stringList[127];
		this.Diiconsentis_ = stringList[139];
		this.Factions_ = stringList[186];
		this.FixStandingscost_ = stringList[194];
		this.Fixstandings_ = stringList[193];
		this.Friendly_ = stringList[206];
		this.Hostile_ = stringList[234];
		this.Hydra_ = stringList[235];
		this.Independent_ = stringList[239];
		this.Indifferent_ = stringList[240];
		this.MarsNation_ = stringList[282];
		this.MessageFrom_ = stringList[289];
		this.Netural_ = stringList[320];
		this.Notifications_ = stringList[347];
		this.Pirates_ = stringList[367];
		this.Receiveddate_ = stringList[389];
		this.RogueHydra_ = stringList[415];
		this.TerranAlliance_ = stringList[488];
		this.Timeleft_ = stringList[494];
	}
	public void Main () {}
}
