/*
 * Logs messages in three parallel lists (text, source transform and audio clip), newest first and
 * capped at MaxNumber. AddToMessages forwards every message to the small on-screen queue with the
 * ship's name. It logs the message only if the matching Do flag allows its type. DataShow draws
 * each logged row as a ship button, which points the camera at the ship, and a text button, which
 * replays the audio and spawns NotifierGO above the ship. Display prints the log once a second.
 */
using UnityEngine; using Boo.Lang.Runtime; 
using Boo.Lang.Compiler;
using System.Collections;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;


[System.Serializable]
public class NotifierScript : MonoBehaviour {

	public Array MessageText = new Array();

	public Array SourceObj = new Array();

	public Array AudioObj = new Array();

	public int MaxNumber = 10;

	public bool DoMoveOrders = true;

	public bool DoStopOrders = true;

	public bool DoLootOrders = true;

	public bool DoMineOrders = true;

	public bool DoAttackOrders = true;

	public bool DoEnemySpotted = true;

	public bool DoContactSpotted = true;

	public bool DoArmorDamage = true;

	public bool DoStructureDamage = true;

	public bool DoGeneralDamage = true;

	public bool DoRepairStructure = true;

	public bool DoRepairArmor = true;

	public bool DoRepairGeneral = true;

	public bool DoOutOfRange = true;

	public bool DoEnemyDestroyObj = true;

	public bool DoShipSelected = true;

	public Vector2 scrollPosition = Vector2.zero;

	public bool ShowMessages = new bool();

	public Rect MessageRect = new Rect(0, 500, 100, 100);

	public GUISkin GUISkin1;

	public Transform ShipS;

	public string Text;

	public bool Maximized = new bool();

	public bool GuiDisabled = new bool();

	public GameObject NotifierGO;

	public virtual void Start()
	{
		SetWindows();
	}

	public virtual void SetWindows()
	{
		// Pins the log rectangle to the bottom edge: on a 1080-high screen with height 100, y
		// becomes 980.
		MessageRect.y = Screen.height - MessageRect.height;
	}

	public virtual IEnumerator Display()
	{
		while (true)
			{
				print("Message Start");
				for (int i = 0; i < MessageText.length; i++)
					print(MessageText[i] + " from " + SourceObj[i]);
				print("Message End");
				yield return new WaitForSeconds(1);
			}
	}

	public virtual void AddToMessages(string text, Transform Source, AudioClip Audio, string Type)
	{
		// Any exception in forwarding is swallowed, such as from a missing NotifierQSmall object
		// or a source without ShipStats, so logging still proceeds.
		try
		{
			((NotifierQueuer)GameObject.Find("NotifierQSmall").GetComponent(typeof(NotifierQueuer))).AddMessageToQueue(((ShipStats)Source.GetComponent(typeof(ShipStats))).Name + ": " + text, string.Empty);
		}
		catch (System.Exception )
		{}
		if (!CheckIfMessageShouldBeLogged(Type))
			return;
		// Index 0 holds the newest entry. Past MaxNumber, Pop drops the oldest from each list, so
		// with 10 an eleventh message evicts the first.
		MessageText.Unshift(text);
		SourceObj.Unshift(Source);
		AudioObj.Unshift(Audio);
		if (MessageText.length > MaxNumber)
			{
				MessageText.Pop();
				SourceObj.Pop();
				AudioObj.Pop();
			}
	}

	public virtual bool CheckIfMessageShouldBeLogged(string Type)
	{
		// Types match exactly, and any type not listed below is logged regardless of flags.
		if (Type == "MoveOrder")
			return DoMoveOrders;
		if (Type == "StopMoving")
			return DoStopOrders;
		if (Type == "GatherLootOrder")
			return DoLootOrders;
		if (Type == "MineAsteroid")
			return DoMineOrders;
		if (Type == "AttackOrder")
			return DoAttackOrders;
		if (Type == "EnemySpotted")
			return DoEnemySpotted;
		if (Type == "TakingStructureDamage")
			return DoStructureDamage;
		if (Type == "TakingGeneralDamage")
			return DoGeneralDamage;
		if (Type == "RepairOrders")
			return DoRepairStructure;
		if (Type == "OutOfRange")
			return DoOutOfRange;
		if (Type == "EnemyDestroyed")
			return DoEnemyDestroyObj;
		return true;
	}

	public virtual void ToggleAllGUI()
	{
		// Sends ToggleGUI down both hierarchies without requiring receivers; this component's
		// ToggleGUI flips GuiDisabled if it sits under either one.
		GameObject.Find("Gui").BroadcastMessage("ToggleGUI", SendMessageOptions.DontRequireReceiver);
		GameObject.Find("Manager").BroadcastMessage("ToggleGUI", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void ToggleGUI()
	{
		GuiDisabled = !GuiDisabled;
	}

	public virtual void EnableGUI()
	{
		GuiDisabled = false;
	}

	public virtual void DisableGUI()
	{
		GuiDisabled = true;
	}

	/// <summary>
	/// Uses GUILayout, so it must run inside a GUI pass.
	/// </summary>
	public virtual void DataShow()
	{
		if (GuiDisabled)
			return;
		GUI.skin = GUISkin1;
		GUILayout.Space(5);
		scrollPosition = GUILayout.BeginScrollView(scrollPosition);
		for (int i = 0; i < MessageText.length; i++)
			{
				ShipS = SourceObj[i] as Transform;
				Text = MessageText[i] as string;
				// Rows with a null or destroyed source are skipped but still count toward the row
				// limit below.
				if (ShipS)
					{
						GUILayout.BeginHorizontal();
						// A source without ShipStats gets no name button but still gets the text
						// button.
						if (((bool)((ShipStats)ShipS.GetComponent(typeof(ShipStats)))) && GUILayout.Button(((ShipStats)ShipS.GetComponent(typeof(ShipStats))).Name, new GUILayoutOption[]{GUILayout.Width(95)}))
							{
								Camera.main.SendMessage("SetCameraLookatPosition", ShipS.gameObject, SendMessageOptions.DontRequireReceiver);
								// This call uses the default options, so unlike the first it
								// expects a receiver on the camera.
								Camera.main.SendMessage("SetDistance", 120);
							}
						if (GUILayout.Button(Text, new GUILayoutOption[]{GUILayout.Width(135), GUILayout.Height(20)}))
							{
								StartCoroutine(PlayAudio(AudioObj[i] as AudioClip));
								// The marker is spawned 5 units above the ship and parented to it
								// so it follows.
								GameObject neg = (GameObject)Instantiate(NotifierGO, ShipS.position + Vector3.up * 5, Quaternion.identity);
								neg.transform.parent = ShipS;
							}
						GUILayout.EndHorizontal();
					}
				// Unless Maximized, drawing stops after index 5, so at most six rows show. The
				// early EndScrollView keeps the Begin/End pair balanced.
				if (!Maximized && i > 4)
					{
						GUILayout.EndScrollView();
						return;
					}
			}
		GUILayout.EndScrollView();
	}

	public virtual IEnumerator PlayAudio(AudioClip Clip1)
	{
		// The sound follows the camera while the clip plays, and the coroutine ends when playback
		// stops. A new call replaces the clip on the same source, cutting off the previous one.
		transform.position = Camera.main.transform.position;
		audio.clip = Clip1;
		audio.loop = false;
		audio.Play();
		while (true)
			{
				if (audio.isPlaying)
					transform.position = Camera.main.transform.position;
				else
					yield break;
				yield return null;
			}
	}
	public virtual void Main() { }
}
