/*
 * Runs an armaments tutorial dialog in the combat scene. Start loads localized texts and the
 * captain's name and pictures, and places a notifier icon. StartDialog, a coroutine started from
 * outside, opens the window, plays audio, briefly blocks camera input, moves the camera to the
 * player and highlights the player ship's exterior modules. OnGUI draws the window through
 * EventWindow, whose Proceed buttons move TutorialStep from first to second to third. LateUpdate
 * copies the current step's text into MessageText each frame, and once StartNextTutorial is set it
 * activates NextTutorial with the same window rect and destroys this object.
 */
using UnityEngine;

using System.Collections;



[System.Serializable]

public class ArmamentTutorial : MonoBehaviour {

	public TutorialE TutorialStep ;

	public GameObject MessageFrom;

	public string From = string.Empty;

	public string MessageText = string.Empty;

	public GameObject NotifierPrefab;

	public GameObject NotifierGO;



	public string FirstText = string.Empty;

	public string SecondText = string.Empty;

	public string ThirdText = string.Empty;

	public string FourthText = string.Empty;

	public string FifthText = string.Empty;

	public string SixthText = string.Empty;



	public GameObject NextTutorial;

	public bool StartNextTutorial;

	public Texture ArmorImage ;



	public bool ShowWindow = false;

	public UnitManager unitM;



	public CameraClickLookAt2 InputC;

	public Texture Image;

	public Texture BackgroundImage;

	public GameObject MoveToObj;

	public bool MouseOverMe;



	public AudioSource FirstAudio;

	public AudioSource SecondAudio;

	public AudioSource ThirdAudio;

	public AudioSource FourthAudio;

	public AudioSource FifthAudio;

	public AudioSource SixthAudio;



	public int Language = 0;

	public string Armamentsarmor_ = "Armaments";

	public string ArmorStructure_ = "Armor and structure_";

	public string Proceed_ = "Proceed";



	public float InputDisableTime = 2f;

	public GameObject CameraLookAt;

	public float MessageZoom = 60;



	   protected Rect windowRect = new Rect(0, 375, 260, 250);

	   public GUISkin TutorialSkin;

	   

		

		protected GameObject audioMessage;

	public float audioVolume = 0.2f;



	public Vector2 scrollViewVectorSM = Vector2.zero;



	protected float BoxWidth = 50;

		protected float BoxHeight = 62.5f;



		public int MaxTutorialNumber = 2;

		public int CurrentTutorialNumber = 1;

	public Color OrgColor;

	public GameObject HardP;

	protected bool RunningHigh;



	public virtual void SetLanguage(int val)

	{

		Language = val;



		// The tutorial file name takes suffix "1" or "2" only for those languages, and any other
		// value uses the base file, so Language 2 loads "TextFiles/tutorial2".
		string FileEnd = "tutorial";

		if(Language ==1)

			FileEnd = FileEnd + "1";

		if(Language ==2)

			FileEnd = FileEnd + "2";



		string SetNameButton = "Armaments.txt*****";

		var data = (Resources.Load("TextFiles/" + FileEnd, typeof(TextAsset)) as TextAsset).text;

		

		// Keeps the text from the section marker up to the next run of asterisks; if the marker is
		// absent, IndexOf returns -1 and Substring throws.
		FileEnd=data.Substring(data.IndexOf(SetNameButton));

		FileEnd=FileEnd.Substring(0,FileEnd.IndexOf("***********************"));

		

		// Each text starts two characters after a '#' and runs to the next '*'.
		FirstText= FileEnd.Substring(FileEnd.IndexOf("#")+2);

		FirstText = FirstText.Substring(0,FirstText.IndexOf("*"));

					

		// Cutting past the first '#' makes the search from index 1 below land on the second
		// marker, and the cut at 180 makes the next one land on the third; only the first three
		// texts are filled here.
		FileEnd=FileEnd.Substring(FileEnd.IndexOf("#")+2);

		SecondText = FileEnd.Substring(FileEnd.IndexOf("#",1)+2);

		SecondText = SecondText.Substring(0,SecondText.IndexOf("*",1));

		

		FileEnd=FileEnd.Substring(FileEnd.IndexOf("#")+2);

		ThirdText = FileEnd.Substring(FileEnd.IndexOf("#",1)+2);

		ThirdText = ThirdText.Substring(0,ThirdText.IndexOf("*",1));



		string LoadF = "TextFiles/Buttons & Labels";

		// The array is indexed by val, so only languages 0, 1 and 2 are valid here.
		TextAsset[] stringTable = new TextAsset[] {

			(Resources.Load(LoadF, typeof(TextAsset)) as TextAsset),

			(Resources.Load(LoadF + "1", typeof(TextAsset)) as TextAsset),

			(Resources.Load(LoadF + "2", typeof(TextAsset)) as TextAsset)};



		var Dialogue  = stringTable[val].text;

		Language =val;



		// The label file is read line by line, and fixed line indices give the window title, the
		// third-step label and the button caption.
		string[] NewArray = Dialogue.Split("\n"[0]);	

		

		Armamentsarmor_ = NewArray[ 565 ];

		ArmorStructure_ = NewArray[ 581 ];

		Proceed_ = NewArray[ 595 ];

	}



	// Use this for initialization

	public virtual void Start ()

	{

		// GetInt returns 0 when the key was never saved, which selects the base files.
		Language = PlayerPrefs.GetInt("Language");

		SetLanguage(Language);



		InputC = (Camera.main.GetComponent(typeof(CameraClickLookAt2)) as CameraClickLookAt2);



		// MessageFrom needs a child named "Ship Captain" with a Captain component, which supplies
		// the name and both images shown in the window header.
		From=(MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain)) as Captain).Name;

		Notifier(MessageFrom.transform);



		Image = (MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain)) as Captain).Image;

		BackgroundImage = (MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain)) as Captain).BackgroundImage;



		unitM = (GameObject.Find("UnitManager").GetComponent(typeof(UnitManager)) as UnitManager);

		TutorialStep = TutorialE.first;

		InputC = (Camera.main.GetComponent(typeof(CameraClickLookAt2)) as CameraClickLookAt2);

		// Anchors the window 144 pixels above the bottom edge, e.g. a height of 768 gives 768 -
		// 250 - 144 = 374.
		windowRect.y=Screen.height-windowRect.height-144;

	}



	//this addition is so that dialog can be controlled from tutorial manager

	public virtual IEnumerator StartDialog()

	{



		// Restarting always begins at the first step, even after StopDialog.
		TutorialStep = TutorialE.first;

		ShowWindow = true;



		// The first clip plays one second after the window opens.
		yield return new WaitForSeconds(1.0f);

		if(FirstAudio)

			PlayAudio(FirstAudio.clip);



		

		StartCoroutine( (GameObject.Find("CombatCamera").transform.GetComponent(typeof(MouseOrbit)) as MouseOrbit).DisableInputTemp(InputDisableTime));

		StartCoroutine( (GameObject.Find("CombatCamera").transform.GetComponent(typeof(CameraNumpadMove)) as CameraNumpadMove).DisableInputTemp(InputDisableTime));

		

		// Both known camera input components are disabled directly, and this message reaches any
		// other receiver without failing when none exists.
		GameObject.Find("CombatCamera").transform.SendMessage("DisableInputTemp",InputDisableTime

                                           ,SendMessageOptions.DontRequireReceiver);

		GameObject.FindGameObjectWithTag("GUI").SendMessage("TimeTo1IfNotPaused");



		GameObject Pl = GameObject.FindGameObjectWithTag("Player");

		GameObject.Find("CombatCamera").transform.SendMessage("SmoothMoveToo",Pl

                                           ,SendMessageOptions.DontRequireReceiver);



		// The highlight stays until Proceed is pressed on the first step.
		LightUpHardPoints(true);



		(GameObject.Find("CombatCamera").transform.GetComponent(typeof(MouseOrbit)) as MouseOrbit).TargetDistance = MessageZoom;

	}



	public virtual void StopDialog()

	{

		// TutorialStep is left as is; StartDialog resets it.
		ShowWindow = false;

		if(audioMessage) Destroy(audioMessage);

		if(NotifierGO) Destroy(NotifierGO);

	}

	

	

	public virtual void LateUpdate ()

	{



		if(!ShowWindow)

			return;



		// Mouse y is flipped from bottom-left screen coordinates to the GUI's top-left ones, e.g.
		// y 100 on a 768-pixel screen becomes 668, so the camera is told the pointer is over the
		// window.
		if(ShowWindow)

			if (windowRect.Contains(new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y) ))

				InputC.MouseOver2dGUI();



		// Destroy takes effect at the end of the frame, so the switch below still runs once more.
		if (StartNextTutorial) 

		{

			NextTutorial.SetActive(true);

			NextTutorial.SendMessage("SetWindowRect", windowRect);

			

			if(audioMessage) Destroy(audioMessage);

			Destroy(NotifierGO);

			Destroy(gameObject);

		}



		//YOU NEED to do this so the window text changes with the clickloot!!!!

		switch (TutorialStep) 

		{

			case TutorialE.first:

				MessageText = FirstText;

				break;

			case TutorialE.second:

				MessageText = SecondText;

				break;

			case TutorialE.third:

				MessageText = ThirdText;

				break;

			case TutorialE.fourth:

				MessageText = FourthText;

				break;

			case TutorialE.fifth:

				MessageText = FifthText;

				break;

			case TutorialE.sixth:

				MessageText = SixthText;

				break;

			default:

			break;

        }

    }



	//this method is used to instaniate a "messager icon!"

	public virtual void Notifier(Transform parent)

	{

		if(NotifierPrefab)

		{

			// The icon is placed 5 units above the parent and parented to it, so it follows the
			// ship.
			NotifierGO = Instantiate (NotifierPrefab, parent.position+Vector3.up*5, Quaternion.identity) as GameObject;

			NotifierGO.transform.parent = parent;

			// Removing the timed destructor keeps the icon until StopDialog or the handoff
			// destroys it.
			Destroy( (NotifierGO.GetComponent( typeof(TimedObjectDestructor))) as TimedObjectDestructor);

		}

	}

	

	public virtual void OnGUI()

	{

		//this is needed to be immune from the OnGUI of other screens.

		GUI.depth = -1000;



		// Nothing is drawn while the in-game menu is showing.
		if(GameObject.Find("GUIInGameMenu") &&

		(GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI)) as InGameGUI).showGUI)

			return;



		if(ShowWindow) 

		{

			GUI.skin = TutorialSkin;

			// GUI.Window returns the dragged rect; storing it keeps drags and lets the same
			// position pass to the next tutorial.
			windowRect = GUI.Window (99, windowRect, EventWindow,Armamentsarmor_);

			GUI.BringWindowToFront(99);

		}

			

	}



	public virtual void SetWindowRect(Rect newRect)

     {

         windowRect = newRect;

     }



	public virtual void PlayAudio(AudioClip aud)

	{

		// Needs an AudioSource on this object; its clip is only a holder for copying.
		if(!audio)

			return;

		

		audio.clip  = aud;



			// Destroying the previous message object first means only one message plays at a time,
			// and playback comes from a child of CombatCamera at its origin.
			if(audioMessage) Destroy(audioMessage);

            audioMessage = new GameObject("MessageAudio"); 

			audioMessage.name = "AudioMessage";

            audioMessage.transform.parent = (GameObject.Find("CombatCamera").transform);

            audioMessage.transform.localPosition = Vector3.zero;

            audioMessage.AddComponent(typeof(AudioSource));

            

            audioMessage.audio.clip = audio.clip;

            audioMessage.audio.loop = false;

            audioMessage.audio.volume = audioVolume;

			audioMessage.audio.Play();



	}



	//Make the contents of the window

   public virtual void EventWindow (int windowID) 

   {

		GUILayout.BeginHorizontal();

			GUILayout.BeginVertical (GUILayout.Height(65));

				// Shows the step's enum value plus one over MaxTutorialNumber.
				GUILayout.Label("" + ((int)TutorialStep+1)  + " / "+ MaxTutorialNumber  , "TutNumber");		

				GUILayout.Label(From,"From");

			GUILayout.EndVertical();

			GUILayout.Box(BackgroundImage, "SentFromImage");

			// Draws the portrait on top of the background box just laid out.
			GUI.Box (GUILayoutUtility.GetLastRect(),Image,"SentFromImage");

		GUILayout.EndHorizontal();



		GUILayout.BeginVertical();

			scrollViewVectorSM =GUILayout.BeginScrollView (scrollViewVectorSM);

				GUILayout.Label(MessageText,"MessageArea");

			GUILayout.EndScrollView();

		GUILayout.EndVertical();



			if( TutorialStep==TutorialE.first  &&

			GUILayout.Button(Proceed_,GUILayout.Width(120)))

        	{

				LightUpHardPoints(false);

				// Scrolling back to the top makes the new text start at its beginning.
				scrollViewVectorSM.y =0;

				TutorialStep=TutorialE.second;

				if(SecondAudio)

					PlayAudio(SecondAudio.clip);

        	}

			if( TutorialStep==TutorialE.second  &&

			GUILayout.Button(Proceed_,GUILayout.Width(120)))

        	{

				scrollViewVectorSM.y =0;

				TutorialStep=TutorialE.third;

				if(ThirdAudio)

					PlayAudio(ThirdAudio.clip);

        	}



			// The third step has no Proceed button; it shows the armor image and label instead.
			if(TutorialStep==TutorialE.third)

        	{

				GUILayout.BeginHorizontal();

					GUILayout.Label(ArmorImage ,"ButtonShowRepair");

					GUILayout.Label(ArmorStructure_);

				GUILayout.EndHorizontal();

       		}

   }



   //this is to lighlight the prts of the ship I want to easily shoot at for the player to select for the tutorial!



   	public virtual void LightUpHardPoints(bool HighLight)

	{

	

		GameObject pla = GameObject.FindGameObjectWithTag ("Player");



		// Walks every exterior module listed on the Player-tagged ship's ShipStats.
		foreach( Transform point in ( pla.GetComponent(typeof(ShipStats)) as ShipStats).ExteriorModulePL)

		{

			HighLightModule(HighLight,point);

		}

	}



	public virtual void HighLightModule(bool LightUp,Transform point)

	{

		// Reading material gives each renderer its own material instance, so recoloring affects
		// only that module; lighting sets red and unlighting restores OrgColor.
		Component[] T = point.GetComponentsInChildren(typeof(MeshRenderer)) ;

		for(int x=0 ; x < T.Length ; x++)

		{

					

			if(LightUp)

			{

				(T[x] as MeshRenderer).material.color = Color.red;

		

				if((T[x] as MeshRenderer).material.HasProperty("_Color") && (T[x] as MeshRenderer).material.GetColor("_Color") != OrgColor)

								(T[x] as MeshRenderer).material.color = Color.red;

			}

			else

			{

				(T[x] as MeshRenderer).material.color = OrgColor;

				

				if((T[x] as MeshRenderer).material.HasProperty("_Color") && (T[x] as MeshRenderer).material.GetColor("_Color") != OrgColor)

								(T[x] as MeshRenderer).material.color = OrgColor;

			}

     

		}





		if(LightUp)

		{

			// A module with no mesh of its own gets a HardP marker named "HardDD" so it can still
			// be seen.
			if(!(point.GetComponentInChildren(typeof(MeshRenderer)) as MeshRenderer))

			{

				GameObject NewHD = Instantiate (HardP, point.transform.position,point.transform.rotation) as GameObject;

				NewHD.name = "HardDD";

				NewHD.transform.parent = point.transform;

			}

		

		}

		else

		{

			// The marker is found by the name set above and removed when highlighting ends.
			if(point.transform.Find("HardDD"))

					Destroy(point.transform.Find("HardDD").gameObject);

		}

	}



}
