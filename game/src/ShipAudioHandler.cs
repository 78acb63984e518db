/*
 * Plays a ship captain's spoken reactions for the player's ship. Start reads the saved language,
 * and after a one-second delay SetAudio copies per-event clip pools and subtitle text assets from
 * a voice pack found at CaptainAudioManager/<language>/<voice>. Each event method asks the
 * NotifierScript filter, checks AudioAllowed and that the parent is tagged Player, then clones
 * this whole GameObject, names the clone after the event, parents it under the main camera and
 * sends it PlayAudio with a random clip from the pool. A camera child with that name blocks a
 * second clip of the same event while one is playing. Notifier posts the matching subtitle line
 * and spawns a marker above Org.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The same component runs on the ship as the controller and on each clone it spawns as a one-shot
/// player. A clone's parent is the camera, which carries the MainCamera tag and not Player, so the
/// clone's Start returns early and only PlayAudio does work on it.
/// </summary>
[System.Serializable] public class ShipAudioHandler : MonoBehaviour
{

	/*---------------------------------------------------------------------------------------*/
	public GameObject NotifierGO;
	/// <summary>
	/// Clip pools, one per spoken event, filled by SetAudio from the voice pack. Entries are cast
	/// to AudioClip when picked, and a null pool means the pack has not loaded yet.
	/// </summary>
	public object[] MoveOrders;
	public object[] StopOrders;
	public object[] LookOrders;
	public object[] LootOrders;
	public object[] MineOrders;
	public object[] AttackOrders;
	public object[] EnemySpotted;
	public object[] ContactSpotted;
	public object[] ArmorDamage;
	public object[] StructureDamage;
	public object[] StructureDamage50;
	public object[] StructureDamage25;
	public object[] GeneralDamage;
	public object[] RepairStructure;
	public object[] RepairArmor;
	public object[] RepairGeneral;
	public object[] RepairStop;
	public object[] OutOfRange;
	public object[] EnemyDestroyObj;
	public object[] ShipSelected;
	public object[] ShipDestroyed;
	public object[] ScanOrders;
	public object[] OutOfPower;
	public object[] OutOfCargoSpace;
	public object[] Negative;

	/// <summary>
	/// Text assets whose names match clip names. Each holds one subtitle line per language, split
	/// on newline.
	/// </summary>
	public object[] TextForAudio;



	/// <summary>
	/// Anchor for the notifier marker spawn. Start falls back to this object's own transform when
	/// it is unset.
	/// </summary>
	public Transform Org;
	public bool isPlaying = false;
	public GameObject MainCam;
	/// <summary>
	/// SetAudio overwrites this with the captain's Voice before it goes into the pack path.
	/// </summary>
	public  string Character= "Char1M";
	
	/// <summary>
	/// Index used in the pack path. Start replaces it with the saved PlayerPrefs value and keeps
	/// the Inspector value only when none is saved.
	/// </summary>
	public  int Language;
	/// <summary>
	/// Guard that makes SetAudio do nothing while a load is already under way. Every exit from
	/// SetAudio resets it.
	/// </summary>
	public  bool SettingAudio = false;

	/// <summary>
	/// Master switch for voice playback, checked by each event method and again by PlayAudio on the
	/// clone.
	/// </summary>
	public bool AudioAllowed = true;

/*---------------------------------------------------------------------------------------*/

	/// <summary>
	/// Начальный метод компоненты.
	/// </summary>
	public virtual void Start ()
	{
		Language = PlayerPrefs.GetInt("Language",Language);

		// Handlers on ships whose parent is not tagged Player stop here, and so do spawned clones
		// under the camera. A handler with no parent at all continues.
		if (transform.parent && transform.parent.tag != "Player") return;
		
		// The pack loads a second later, so until then every pool stays null and the event methods
		// fall silent.
		StartCoroutine(SetLanguage(Language));


		if (!Org) Org = transform;	

		// Initial volume comes from the in-game menu's CaptainVolume when that menu exists.
		// PlayAudio later replaces it from PlayerPrefs.
		if (audio && GameObject.Find("GUIInGameMenu")) audio.volume = ((InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).CaptainVolume;

		MainCam = GameObject.FindGameObjectWithTag("MainCamera");
		// Lets captain lines keep playing while the AudioListener is paused.
		audio.ignoreListenerPause = true;
	}
/*---------------------------------------------------------------------------------------*/
	public virtual IEnumerator SetLanguage(int val)
	{
		// Language changes at once, but SetAudio runs only after the one-second wait. During that
		// second the pools still hold the previous pack, or null on first start.
		Language = val;
		yield return new WaitForSeconds(1.0f);
		SetAudio();
	}

	/*---------------------------------------------------------------------------------------*/
	public virtual void SetAudio ()
	{
		// Only the player's ship loads a pack. SettingAudio then blocks re-entry until this call
		// ends.
		if (transform.parent && transform.parent.tag != "Player") return;
		if (SettingAudio) return;
		SettingAudio=true;
		// The voice comes from a sibling named Ship Captain under the same parent. Without a
		// parent or that sibling the load is abandoned, and the pools keep their old contents.
		if (!transform.parent || !transform.parent.Find("Ship Captain"))
		{
			SettingAudio=false;
			return;
		}

		// With Language 0 and a captain Voice of V, the pack is looked up at
		// CaptainAudioManager/0/V.
		Character = ((Captain)transform.parent.Find("Ship Captain").transform.GetComponent(typeof(Captain))).Voice;

		if (string.IsNullOrEmpty(Character))
		{
			SettingAudio=false;
			return;
		}

		// Each array is taken from the matching field of the voice pack's CaptainAudioCtrl. A pack
		// missing at this path stops the load and clears SettingAudio.
		if (!GameObject.Find("CaptainAudioManager/" + Language + "/" + Character))
		{
			SettingAudio=false;
			return;
		}
		// Every line repeats the Find by path, so the pack object must carry a CaptainAudioCtrl
		// component for these reads to succeed.
		MoveOrders = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).MoveOrders;
		LootOrders = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).LootOrders;
		AttackOrders = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).AttackOrders;
		StopOrders = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).StopOrders;
		LookOrders = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).LookOrders;
		MineOrders = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).MineOrders;
		EnemySpotted = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).EnemySpotted;
		EnemyDestroyObj = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).EnemyDestroyObj;
		ShipSelected = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).ShipSelected;
		ArmorDamage = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).ArmorDamage;
		StructureDamage = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).StructureDamage;
		StructureDamage50 = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).StructureDamage50;
		StructureDamage25 = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).StructureDamage25;
		GeneralDamage = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).GeneralDamage;
		RepairStructure = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).RepairStructure;
		RepairArmor = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).RepairArmor;
		RepairGeneral = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).RepairGeneral;
		RepairStop = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).RepairStop;
		OutOfRange = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).OutOfRange;
		OutOfPower = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).OutOfPower;
		RepairStop = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).RepairStop;
		ShipDestroyed = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).ShipDestroyed;
		ScanOrders = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).ScanOrders;
		TextForAudio = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).TextForAudio;
		RepairStop = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).RepairStop;
		OutOfCargoSpace = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).OutOfCargoSpace;
		Negative = ((CaptainAudioCtrl)GameObject.Find("CaptainAudioManager/" + Language + "/" + Character).GetComponent(typeof(CaptainAudioCtrl))).Negative;
		// Resetting the guard and setting AudioAllowed mark a finished load, so any reload undoes
		// an earlier DisableAudio.
		SettingAudio = false;
		AudioAllowed = true;
	}
/*---------------------------------------------------------------------------------------*/
	public virtual void DisableAudio ()
	{
		// Event methods return early while this is false. Clips already started on clones are not
		// stopped.
		AudioAllowed = false;
	}
/*---------------------------------------------------------------------------------------*/
	public virtual void EnableAudio ()
	{
		AudioAllowed = true;
	}
/*---------------------------------------------------------------------------------------*/
	public virtual void NegativeFunc()
	{
		// These checks return quietly when there is no Notifier object or NotifierScript. They
		// then ask the notifier filter whether the Negative event is wanted.
		if (!GameObject.Find("Notifier")) return;
		if (!((NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript)))) return;
		if (!((NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript))).CheckIfMessageShouldBeLogged("Negative")) return;

		// transform.parent must exist from this point on.
		if (!AudioAllowed||transform.parent.tag!="Player") return;
		
		if (!MainCam) MainCam = GameObject.FindGameObjectWithTag("MainCamera");
		if (!MainCam) return;
		
		// A camera child named Negative means an earlier Negative clip is still playing, because
		// PlayAudio destroys its clone only after the clip stops. This keeps one clip per event at
		// a time.
		if (MainCam.transform.Find("Negative")) return;
		
		if (Negative==null) return;
		if (Negative.Length==0) return;
		// Random.Range with int bounds excludes the maximum, so a pool of 3 yields index 0, 1 or
		// 2.
		AudioClip clip = Negative[Random.Range(0,Negative.Length)] as AudioClip;
		
		// The clone copies this whole GameObject, AudioSource included. It is renamed after the
		// event so that the camera-child check above can find it.
		GameObject auS = (GameObject)Instantiate(gameObject,transform.position,Quaternion.identity);
		auS.name = "Negative";
	    auS.transform.parent = MainCam.transform;
		// PlayAudio runs on the clone, which moves to the camera and destroys itself after the
		// clip ends.
		auS.SendMessage("PlayAudio",clip);
		
	}
/*---------------------------------------------------------------------------------------*/
	public virtual void OutOfPowerFunc()
	{
		// Same sequence as NegativeFunc under the OutOfPower name. Neither this method nor
		// NegativeFunc calls Notifier or raises an event.
		if (!GameObject.Find("Notifier")) return;
		if (!((NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript)))) return;
		if (!((NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript))).CheckIfMessageShouldBeLogged("OutOfPower")) return;

		if (!AudioAllowed||transform.parent.tag!="Player") return;
		
		if (!MainCam) MainCam = GameObject.FindGameObjectWithTag("MainCamera");
		if (!MainCam) return;
		
		if (MainCam.transform.Find("OutOfPower")) return;
		
		if (OutOfPower==null) return;
		if (OutOfPower.Length==0) return;
		AudioClip clip = OutOfPower[Random.Range(0,OutOfPower.Length)] as AudioClip;
		
		GameObject auS = (GameObject)Instantiate(gameObject,transform.position,Quaternion.identity);
		auS.name = "OutOfPower";
	    auS.transform.parent = MainCam.transform;
		auS.SendMessage("PlayAudio",clip);
	
	}
/*---------------------------------------------------------------------------------------*/
	public virtual void OutOfCargoSpaceFunc()
	{
		// Follows the NegativeFunc sequence for OutOfCargoSpace and prints progress to the console
		// at three points.
		if (!GameObject.Find("Notifier")) return;
		if (!((NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript)))) return;
		print("Reached Oout of cargo");
		if (!((NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript))).CheckIfMessageShouldBeLogged("OutOfCargoSpace")) return;
		
		print("Reached here");
		if (!AudioAllowed||transform.parent.tag!="Player") return;
		
		if (!MainCam) MainCam = GameObject.FindGameObjectWithTag("MainCamera");
		if (!MainCam) return;
		
		if (MainCam.transform.Find("OutOfCargoSpace")) return;
		
		// The printed count is 0 while the pool has not loaded.
		print("Reached "+(OutOfCargoSpace==null?0:OutOfCargoSpace.Length));
		if (OutOfCargoSpace==null) return;
		if (OutOfCargoSpace.Length==0) return;
		AudioClip clip = OutOfCargoSpace[Random.Range(0,OutOfCargoSpace.Length)] as AudioClip;
		
		GameObject auS = (GameObject)Instantiate(gameObject,transform.position,Quaternion.identity);
		auS.name = "OutOfCargoSpace";
	    auS.transform.parent = MainCam.transform;
		auS.SendMessage("PlayAudio",clip);
	
	}
/*---------------------------------------------------------------------------------------*/
	public virtual void ShipSelectedFunc()
	{
		// From here on, each method requires a Notifier object with a NotifierScript in the scene,
		// because it is read without an existence check.
		if (!((NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript))).CheckIfMessageShouldBeLogged("ShipSelected")) return;
		if (!AudioAllowed||transform.parent.tag!="Player"||ShipSelected==null) return;
		
		if (!MainCam) MainCam = GameObject.FindGameObjectWithTag("MainCamera");
		if (!MainCam) return;
		
		if (MainCam.transform.Find("ShipSelected")) return;
		
		
		if (ShipSelected!=null&&ShipSelected.Length==0) return;
		// ShipSelected makes no Notifier call, so selecting a ship plays a line with no subtitle
		// or marker.
		AudioClip clip = ShipSelected[Random.Range(0,ShipSelected.Length)] as AudioClip;
		
		GameObject auS = (GameObject)Instantiate(gameObject,transform.position,Quaternion.identity);
		auS.name = "ShipSelected";
	    auS.transform.parent = MainCam.transform;
		auS.SendMessage("PlayAudio",clip);
		
	}
/*---------------------------------------------------------------------------------------*/
	public virtual void ShipDestroyedFunc()
	{
		if (!((NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript))).CheckIfMessageShouldBeLogged("ShipDestroyed")) return;
		if (!AudioAllowed||transform.parent.tag!="Player") return;
		
		// A null pool means the pack has not loaded. This starts a reload and skips the current
		// line, so a later destruction can speak.
		if (ShipDestroyed==null) 
		{
			StartCoroutine(SetLanguage(Language));
			return;
		}
		if (ShipDestroyed.Length<1) return;
		
		if (!MainCam) MainCam = GameObject.FindGameObjectWithTag("MainCamera");
		if (!MainCam) return;
		
		if (MainCam.transform.Find("ShipDestroyed")) return;
		
		AudioClip clip = ShipDestroyed[Random.Range(0,ShipDestroyed.Length)] as AudioClip;
		
		GameObject auS = (GameObject)Instantiate(gameObject,transform.position,Quaternion.identity);
		auS.name = "ShipDestroyed";
	    auS.transform.parent = MainCam.transform;
		auS.SendMessage("PlayAudio",clip);
		
	}
/*---------------------------------------------------------------------------------------*/
	public virtual void RepairOrders(string Loc)
	{
		// Loc selects the pool: Start picks from RepairGeneral, and Stop picks from RepairStop.
		if (!((NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript))).CheckIfMessageShouldBeLogged("RepairOrders")) return;
		if (!AudioAllowed||transform.parent.tag!="Player") return;
		
		if (!MainCam) MainCam = GameObject.FindGameObjectWithTag("MainCamera");
		if (!MainCam) return;

		// A null RepairGeneral triggers a reload, as in ShipDestroyedFunc. The check runs before
		// the Stop case, so an unloaded pack reloads for either Loc.
		if (RepairGeneral==null)
		{
			StartCoroutine(SetLanguage(Language));
			return;
		}
		
		if (RepairGeneral.Length==0) return;
		// RepairGeneral must be non-empty even for Stop, and Stop also needs its own non-empty
		// pool.
		if (Loc == "Stop" && (RepairStop==null||RepairStop.Length==0)) return;
		
		if (MainCam.transform.Find("RepairOrders")) return;

		AudioClip clip = null;
		
		// The clone is created before the clip is picked. For a Loc other than Start or Stop the
		// clip stays null, and both Notifier and PlayAudio receive null.
		GameObject auS = (GameObject)Instantiate(gameObject,transform.position,Quaternion.identity);
		auS.name = "RepairOrders";
	    auS.transform.parent = MainCam.transform;
		if (Loc == "Start") clip = RepairGeneral[Random.Range(0,RepairGeneral.Length)] as AudioClip;
		if (Loc == "Stop") clip = RepairStop[Random.Range(0,RepairStop.Length)] as AudioClip;
		// Notifier runs before playback. With a null clip it skips the subtitle lookup but still
		// spawns the marker.
		Notifier(Org,clip,auS.name);
		auS.SendMessage("PlayAudio",clip);
		
	}
/*---------------------------------------------------------------------------------------*/
	public virtual void StructureAudio(int DamagePerc)
	{
	 // DamagePerc picks the branch. 50 and 25 use their own pools and raise Structure50Perc or
	 // Structure25Perc, and any other value uses StructureDamage. For 100 the StructureDamage
	 // event is raised first, and the else branch then plays a StructureDamage clip.
	 if (!((NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript))).CheckIfMessageShouldBeLogged("TakingStructureDamage")) return;
	 
	 // Only StructureDamage50 is null-checked, so the other two pools must be loaded whenever it
	 // is.
	 if (StructureDamage50==null) return;
	if (!AudioAllowed||transform.parent.tag!="Player") return;
		
	if (!MainCam) MainCam = GameObject.FindGameObjectWithTag("MainCamera");
	if (!MainCam) return;
		
	if (MainCam.transform.Find("TakingStructureDamage")) return;
		
	AudioClip clip = null;
	GameObject auS = null;
	
	// An EventGManager object must exist in the scene to receive events through SendMessage.
	if (DamagePerc==100) GameObject.Find("EventGManager").SendMessage("EventHappening",EventTyp.StructureDamage);
	if (DamagePerc==50)
	{
		// An empty branch pool returns before any clone exists, so 50 and 25 raise no event then.
		// For 100 the event has already gone out before the else branch checks its pool.
		if (StructureDamage50.Length==0) return;
		clip = StructureDamage50[Random.Range(0,StructureDamage50.Length)] as AudioClip;
		auS = (GameObject)Instantiate(gameObject,transform.position,Quaternion.identity);
		
		GameObject.Find("EventGManager").SendMessage("EventHappening",EventTyp.Structure50Perc);
	} else if (DamagePerc==25)
	{
		if (StructureDamage25.Length==0) return;
		clip = StructureDamage25[Random.Range(0,StructureDamage25.Length)] as AudioClip;
		auS = (GameObject)Instantiate(gameObject,transform.position,Quaternion.identity);
		
		GameObject.Find("EventGManager").SendMessage("EventHappening",EventTyp.Structure25Perc);
	} else
	{
		if (StructureDamage.Length==0) return;
		clip = StructureDamage[Random.Range(0,StructureDamage.Length)] as AudioClip;
		auS = (GameObject)Instantiate(gameObject,transform.position,Quaternion.identity);
	}
		auS.name = "TakingStructureDamage";
	    auS.transform.parent = MainCam.transform;
		Notifier(Org,clip,"TakingStructureDamage");
		auS.SendMessage("PlayAudio",clip);
	}
/*---------------------------------------------------------------------------------------*/
	public virtual void GeneralDamageAudio(int Damage)
	{
		if (!((NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript))).CheckIfMessageShouldBeLogged("TakingGeneralDamage")) return;
		if (!AudioAllowed||transform.parent.tag!="Player") return;
		
		if (!MainCam) MainCam = GameObject.FindGameObjectWithTag("MainCamera");
		if (GeneralDamage==null) return;
		if (GeneralDamage.Length==0) return;
		if (!MainCam) return;
		
		if (MainCam.transform.Find("TakingGeneralDamage")) return;
		
		AudioClip clip = GeneralDamage[Random.Range(0,GeneralDamage.Length)] as AudioClip;
		
		GameObject auS = (GameObject)Instantiate(gameObject,transform.position,Quaternion.identity);
		auS.name = "TakingGeneralDamage";
	    auS.transform.parent = MainCam.transform;
		Notifier(Org,clip,"TakingGeneralDamage");
		auS.SendMessage("PlayAudio",clip);

		// Attacked is raised only after a line starts, so hits that are filtered out or blocked
		// raise no event.
		GameObject.Find("EventGManager").SendMessage("EventHappening",EventTyp.Attacked);
	}
/*---------------------------------------------------------------------------------------*/
	public virtual void EnemyDestroyed()
	{
		if (!((NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript))).CheckIfMessageShouldBeLogged("EnemyDestroyed")) return;
		if (!AudioAllowed||transform.parent.tag!="Player") return;
		
		if (!MainCam) MainCam = GameObject.FindGameObjectWithTag("MainCamera");
		if (!MainCam) return;
		
		if (MainCam.transform.Find("EnemyDestroyed")) return;
		
		if (EnemyDestroyObj==null||EnemyDestroyObj.Length==0) return;
		
		AudioClip clip = EnemyDestroyObj[Random.Range(0,EnemyDestroyObj.Length)] as AudioClip;
		
		GameObject auS = (GameObject)Instantiate(gameObject,transform.position,Quaternion.identity);
		auS.name = "EnemyDestroyed";
	    auS.transform.parent = MainCam.transform;
		Notifier(Org,clip,"EnemyDestroyed");
		auS.SendMessage("PlayAudio",clip);
		// The EnemyDestroyed event follows playback. Like the line itself, it is skipped while an
		// earlier EnemyDestroyed clone is still under the camera.
		GameObject.Find("EventGManager").SendMessage("EventHappening",EventTyp.EnemyDestroyed);
	}
/*---------------------------------------------------------------------------------------*/
	public virtual void EnemyContact()
	{
		if (!((NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript))).CheckIfMessageShouldBeLogged("EnemySpotted")) return;
		if (!AudioAllowed||transform.parent.tag!="Player") return;
		
		if (!MainCam) MainCam = GameObject.FindGameObjectWithTag("MainCamera");
		if (!MainCam) return;
		
		if (MainCam.transform.Find("EnemySpotted")) return;
		
		if (EnemySpotted==null||EnemySpotted.Length==0) return;
		
		AudioClip clip = EnemySpotted[Random.Range(0,EnemySpotted.Length)] as AudioClip;
		GameObject auS = (GameObject)Instantiate(gameObject,transform.position,Quaternion.identity);
		auS.name = "EnemySpotted";
	    auS.transform.parent = MainCam.transform;
		Notifier(Org,clip,"EnemySpotted");
		auS.SendMessage("PlayAudio",clip);
		// As with EnemyDestroyed, the EnemySpotted event fires only when a line actually plays.
		GameObject.Find("EventGManager").SendMessage("EventHappening",EventTyp.EnemySpotted);
	}
/*---------------------------------------------------------------------------------------*/
	public virtual void Attack()
	{
		if (!((NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript))).CheckIfMessageShouldBeLogged("AttackOrder")) return;
		// Pool checks are folded into the first guard together with the permission and tag checks.
		if (!AudioAllowed||transform.parent.tag!="Player"||AttackOrders==null||AttackOrders.Length==0) return;
		if (!MainCam) MainCam = GameObject.FindGameObjectWithTag("MainCamera");
		if (!MainCam) return;
		
		if (MainCam.transform.Find("AttackOrder")) return;
		
		GameObject auS = (GameObject)Instantiate(gameObject,transform.position,Quaternion.identity);
		AudioClip clip = AttackOrders[Random.Range(0,AttackOrders.Length)] as AudioClip;
		auS.name = "AttackOrder";
	    auS.transform.parent = MainCam.transform;
		Notifier(Org,clip,"AttackOrder");
		auS.SendMessage("PlayAudio",clip);
	}
	
/*---------------------------------------------------------------------------------*/
	public virtual void ObjOutOfRange()
	{
		if (!((NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript))).CheckIfMessageShouldBeLogged("OutOfRange")) return;
		if (!AudioAllowed||transform.parent.tag!="Player") return;
		
		if (!MainCam) MainCam = GameObject.FindGameObjectWithTag("MainCamera");
		if (!MainCam) return;
		
		if (MainCam.transform.Find("OutOfRange")) return;
		
		// OutOfRange must already be loaded and non-empty when this is called, since the pick
		// reads it directly.
		AudioClip clip = OutOfRange[Random.Range(0,OutOfRange.Length)] as AudioClip;
		GameObject auS = (GameObject)Instantiate(gameObject,transform.position,Quaternion.identity);
		auS.name = "OutOfRange";
	    auS.transform.parent = MainCam.transform;
		Notifier(Org,clip,"OutOfRange");
	    auS.SendMessage("PlayAudio",clip);
	}
/*---------------------------------------------------------------------------------------*/
	public virtual void MineAsteroidSending()
	{
		if (!((NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript))).CheckIfMessageShouldBeLogged("MineAsteroid")) return;
		// Here a null pool returns before the camera lookup, but emptiness is tested only after
		// the camera-child check.
		if (!AudioAllowed||transform.parent.tag!="Player"||MineOrders==null) return;
		
		if (!MainCam) MainCam = GameObject.FindGameObjectWithTag("MainCamera");
		if (!MainCam) return;
		
		if (MainCam.transform.Find("MineAsteroid")) return;
		
		if (MineOrders.Length==0) return;
		
		AudioClip clip = MineOrders[Random.Range(0,MineOrders.Length)] as AudioClip;
		GameObject auS = (GameObject)Instantiate(gameObject,transform.position,Quaternion.identity);
		auS.name = "MineAsteroid";
	    auS.transform.parent = MainCam.transform;
		Notifier(Org,clip,"MineAsteroid");
	    auS.SendMessage("PlayAudio",clip);
	}
/*---------------------------------------------------------------------------------------*/
	public virtual void GatherLoot()
	{
		if (!((NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript))).CheckIfMessageShouldBeLogged("GatherLootOrder")) return;
		if (!AudioAllowed||transform.parent.tag!="Player") return;
		
		if (!MainCam) MainCam = GameObject.FindGameObjectWithTag("MainCamera");
		if (!MainCam) return;
		
		// LootOrders must be loaded here, as only its length is tested.
		if (LootOrders.Length==0) return;
		
		if (MainCam.transform.Find("GatherLootOrder")) return;
		
		AudioClip clip = LootOrders[Random.Range(0,LootOrders.Length)] as AudioClip;
		GameObject auS = (GameObject)Instantiate(gameObject,transform.position,Quaternion.identity);
		auS.name = "GatherLootOrder";
	    auS.transform.parent = MainCam.transform;
		Notifier(Org,clip,"GatherLootOrder");
	    auS.SendMessage("PlayAudio",clip);
	}
/*---------------------------------------------------------------------------------------*/
	public virtual void LookOrder()
	{
		if (!((NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript))).CheckIfMessageShouldBeLogged("LookOrders")) return;
		if (!AudioAllowed||transform.parent.tag!="Player") return;
		
		if (!MainCam) MainCam = GameObject.FindGameObjectWithTag("MainCamera");
		if (!MainCam) return;
		
		if (MainCam.transform.Find("LookOrders")) return;
		
		if (LookOrders==null) return;
		if (LookOrders.Length==0) return;
		
		AudioClip clip = LookOrders[Random.Range(0,LookOrders.Length)] as AudioClip;
		GameObject auS = (GameObject)Instantiate(gameObject,transform.position,Quaternion.identity);
		// Notifier takes the event name as its own argument, so calling it before the clone is
		// renamed gives the same result.
		Notifier(Org,clip,"LookOrders");
		auS.name = "LookOrders";
	    auS.transform.parent = MainCam.transform;
	    auS.SendMessage("PlayAudio",clip);
	}
/*---------------------------------------------------------------------------------------*/
	public virtual void StopMoving()
	{
		if (!((NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript))).CheckIfMessageShouldBeLogged("StopMoving")) return;
		if (!AudioAllowed||transform.parent.tag!="Player") return;
		
		if (!MainCam) MainCam = GameObject.FindGameObjectWithTag("MainCamera");
		if (!MainCam) return;
		
		if (MainCam.transform.Find("StopMoving")) return;
		if (StopOrders==null) return;
		if (StopOrders.Length==0) return;
		
		AudioClip clip = StopOrders[Random.Range(0,StopOrders.Length)] as AudioClip;
		GameObject auS = (GameObject)Instantiate(gameObject,transform.position,Quaternion.identity);
		Notifier(Org,clip,"StopMoving");
		auS.name = "StopMoving";
	    auS.transform.parent = MainCam.transform;
	    auS.SendMessage("PlayAudio",clip);
	}
/*---------------------------------------------------------------------------------------*/
	public virtual void ScanningOrder()
	{
		if (!((NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript))).CheckIfMessageShouldBeLogged("ScanOrder")) return;
		if (!AudioAllowed||transform.parent.tag!="Player") return;
		
		if (!MainCam) MainCam = GameObject.FindGameObjectWithTag("MainCamera");
		if (!MainCam) return;
		
		if (MainCam.transform.Find("ScanOrder")) return;
		
		if (ScanOrders==null||ScanOrders.Length==0) return;
		AudioClip clip = ScanOrders[Random.Range(0,ScanOrders.Length)] as AudioClip;
		GameObject auS = (GameObject)Instantiate(gameObject,transform.position,Quaternion.identity);
		auS.name = "ScanOrder";
		// Notifier runs before the clone is parented, and the marker it spawns does not depend on
		// the clone.
		Notifier(Org,clip,"ScanOrder");
	    auS.transform.parent = MainCam.transform;
	    auS.SendMessage("PlayAudio",clip);
	}
/*---------------------------------------------------------------------------------------*/
	public virtual void SetMoveState()
	{
		if (!((NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript))).CheckIfMessageShouldBeLogged("MoveOrder")) return;
		if (!AudioAllowed||transform.parent.tag!="Player") return;
		
		if (!MainCam) MainCam = GameObject.FindGameObjectWithTag("MainCamera");
		if (!MainCam) return;
		
		if (MainCam.transform.Find("MoveOrder")) return;
		if (MoveOrders==null) return;
		if (MoveOrders.Length==0) return;
		AudioClip clip = MoveOrders[Random.Range(0,MoveOrders.Length)] as AudioClip;
		GameObject auS = (GameObject)Instantiate(gameObject,transform.position,Quaternion.identity);
		auS.name = "MoveOrder";
		Notifier(Org,clip,"MoveOrder");
	    auS.transform.parent = MainCam.transform;
		
		// Playback also depends on this second filter call, which is made after the clone is
		// already named and parented.
		if (((NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript))).CheckIfMessageShouldBeLogged("MoveOrder"))
	    auS.SendMessage("PlayAudio",clip);
	}
/*---------------------------------------------------------------------------------------*/
	public virtual IEnumerator PlayAudio(AudioClip clip1)
	{
		// The clone was spawned at the ship's position, and this moves it onto the camera it is
		// parented to.
		transform.position = MainCam.transform.position;
		audio.clip = clip1;
		
		// PlayerPrefs.GetFloat returns 0 when CaptainVolume was never saved, so lines are silent
		// until a volume is stored.
		audio.volume = PlayerPrefs.GetFloat("CaptainVolume");
		
		// While a TriggerAudio source under the camera is playing, the captain is lowered to 0.1
		// whatever the saved volume.
		if (MainCam.transform.Find("TriggerAudio")&&((AudioSource)MainCam.transform.Find("TriggerAudio").GetComponent(typeof(AudioSource))).isPlaying) audio.volume = 0.1f;
		// When AudioAllowed is false nothing plays, and the first poll below destroys the clone.
		if (AudioAllowed) audio.Play(); 
		// Polls every 0.3 seconds and removes the clone once its clip has ended. That frees the
		// event name for the next clip of the same event.
		while (true)
		{
				if (!audio.isPlaying)
				{
	 			Destroy(gameObject);
				}
				yield return new WaitForSeconds(0.3f);
		}	
	}
/*---------------------------------------------------------------------------------------*/

	public virtual void Notifier (Transform parent)
	{
		// With a null clip no subtitle is posted, and only the marker is spawned under parent.
		Notifier(parent,null,null);
	}
/*---------------------------------------------------------------------------------------*/

	public virtual void Notifier (Transform parent,AudioClip audio, string Type)
	{
		// Without a marker prefab the subtitle is skipped too, because this return comes before
		// the lookup.
		if (!NotifierGO) return;

		TextAsset textasset = null;
		bool gotFound=false;
		// The subtitle lookup needs loaded text assets and a non-null clip.
		if (TextForAudio!=null&&TextForAudio.Length>0&&audio)
		{
			NotifierScript n = (NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript));
			for (int i=0;i<TextForAudio.Length;i++) 
			{
				textasset = TextForAudio[i] as TextAsset;
				// The first text asset whose name equals the clip's name wins.
				if (textasset&&textasset.name==audio.name)
				{
				
					// Splitting on newline gives one entry per language. With lines a, b, c and a
					// saved Language of 2, line c is posted, so each asset needs at least
					// Language+1 lines. The index comes from PlayerPrefs, defaulting to 0, and not
					// from the Language field.
					string[] Line = textasset.text.Split("\n"[0]);
		  		
						// The message is sent along with the ship, the clip and the event name.
						n.AddToMessages(Line[PlayerPrefs.GetInt("Language")],transform.parent.transform,audio, Type);
				
				gotFound=true;
				break;
		
				}
			}
			if (!gotFound)
			{
				// With no name match, the first text asset's line is posted instead, so the
				// subtitle may differ from the clip.
				textasset = TextForAudio[0] as TextAsset;
				string[] Line = textasset.text.Split("\n"[0]);
		  		
			  		n.AddToMessages(Line[PlayerPrefs.GetInt("Language")],transform.parent.transform,audio, Type);
			}
		}
		// The marker appears five units above Org in world space. Assigning its parent afterwards
		// keeps that world position.
		GameObject not = (GameObject)Instantiate(NotifierGO,Org.position+Vector3.up*5,Quaternion.identity);
		not.transform.parent = parent;



	}
/*---------------------------------------------------------------------------------------*/
}
