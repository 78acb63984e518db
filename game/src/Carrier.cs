/*
 * Runs a carrier that builds, launches, lines up and docks ships. CreateShip queues a type name;
 * BuildShips, started from Awake, takes the queue head once the GameControl object reports enough
 * minerals, waits the build time, spawns the ship inactive under that type's Docked container and
 * starts LaunchDockedShip, which activates and releases the docked ships of that type. Ships then
 * get a place through JoinCruiser: cruisers get a new Position object and corvettes or miners a
 * free Pos slot of their line. Most methods set the shared Line, List and FormationArray fields by
 * ship name before using them. Docking goes through CanIDock and then Docked, which take and
 * release a one-ship lock.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
[AddComponentMenu("Ships/Carrier")]
public class Carrier : MonoBehaviour
{
	public GameObject Cruiser;
	public GameObject Miner;
	public GameObject Corvette;
	
	/// <summary>
	/// Set in Start from whether the matching prefab is assigned, and passed to the GUI on
	/// selection.
	/// </summary>
	private bool CanBuildCruiser;
	private bool CanBuildMiner;
	private bool CanBuildCorvette;
	
	/// <summary>
	/// Overwritten by the game's GetBuildTime for each queued ship before it is waited on.
	/// </summary>
	public  float BuildTime = 3;
	private float lastBuild;
	private float FloatTime = 5;
	
	private GameObject ShipConstruct;
	private object game;

	/// <summary>
	/// Per-type ship lists and formation Position objects; List and FormationArray point at one
	/// pair of them at a time.
	/// </summary>
	private Array CruiserList = new Array();
	private Array MinerList = new Array();
	private Array List = new Array();
	private Array CorvetteList = new Array();
	private Array FormationArrayCruiser = new Array();
	private Array FormationArrayMiner = new Array();
	private Array FormationArrayCorvette = new Array();
	private Array FormationArray = new Array();
	
	
	/// <summary>
	/// FIFO queue of type names: CreateShip pushes at the end and BuildShips shifts the head off
	/// only after that ship is built.
	/// </summary>
	private Array BuildList = new Array();
	
	private object CorvetteLine;
	private object CruiserLine;
	private object MinerLine;
	
	private Transform Line;
	private object ShipScript;
	private GameObject Ship;
	private bool LaunchingShip;
	
	/// <summary>
	/// Docking lock: while false, only Dockingship is let in by CanIDock.
	/// </summary>
	public bool DockAllowed = true;
	protected GameObject Dockingship;
	protected int DockedCorvettes;
	protected int DockedMiners;
	protected int AllowedCorvettes;
	protected int AllowedMiners;
	
	/// <summary>
	/// Slot occupancy for the Pos0..Pos9 children of the corvette and miner lines; true means
	/// taken.
	/// </summary>
	public bool[] corvettePosLine;
	public bool[] minerPosLine;
	
	
	public virtual 
	IEnumerator    Start   () {

		// The one-second wait means Awake's BuildShips loop is already running before these fields
		// are set.
		yield return new WaitForSeconds (1);
		if (Cruiser) 
			CanBuildCruiser = true;
		if (Miner) 
			CanBuildMiner = true;
		if (Corvette)
			CanBuildCorvette = true;		
		
		corvettePosLine     = new bool[10];
		DockedCorvettes     = transform.Find("DockedCorvette").childCount;
		// Capacity comes from a reflective GetNumber call on the line's CreateLine component,
		// while the docked count is the number of children already under the Docked container.
		AllowedCorvettes    = RuntimeServices.UnboxInt32(UnityRuntimeServices.Invoke(transform.Find("CorvetteLine").GetComponent("CreateLine"), "GetNumber", new object[0], typeof(MonoBehaviour)));
		minerPosLine        = new bool[10];
		DockedMiners        = transform.Find("DockedMiner").childCount;
		AllowedMiners       = RuntimeServices.UnboxInt32(UnityRuntimeServices.Invoke(transform.Find("MinerLine").GetComponent("CreateLine"), "GetNumber", new object[0], typeof(MonoBehaviour)));
		SetAllLinesToFalse ((Array)corvettePosLine);
		SetAllLinesToFalse ((Array)minerPosLine);
	}
	
	public virtual 
	void            Awake   () {           
		if (!enabled)
			return;
		
		CruiserLine     = transform.Find("CruiserLine");
		MinerLine       = transform.Find("MinerLine");
		CorvetteLine    = transform.Find("CorvetteLine");
		
		if (GameObject.FindWithTag("GameController"))
			game            = GameObject.FindWithTag("GameController").transform.GetComponent("GameControl");		
		
		// Started here, so the build loop runs for the carrier's whole life, polling once per
		// frame.
		StartCoroutine(BuildShips());
	}
	
	public virtual 
	IEnumerator    LaunchDockedShip(string Shiptype)   {
				
		// Each pass takes the first child named Shiptype under the Docked container; unparenting
		// it below removes it from that container, so the next pass finds the next one, and the
		// loop ends when none is left.
		yield return new WaitForSeconds(2);
		while(true)
		{
			Transform Ship = transform.Find("Docked"+Shiptype+"/"+Shiptype);
			if (Ship == null)
				yield break;
			if (Ship.gameObject) 
			{     
				Ship.gameObject.SetActive(true);
				ShipScript = Ship.gameObject.GetComponent("SpaceShip");
				// A ship carries either a SpaceShip or a Fighter script; both are driven through
				// the same reflective property names.
				if ((Component)ShipScript == null)
					 ShipScript = Ship.gameObject.GetComponent("Fighter");
					
				Ship.rigidbody.detectCollisions = false;
                RuntimeServices.SetProperty(ShipScript, "ReceivingOrders", false);
                RuntimeServices.SetProperty(ShipScript, "CheckForProximity", false);
				RuntimeServices.SetProperty(ShipScript, "RotateShip", false);
				LaunchingShip = true;
				if (Shiptype == "Cruiser")
				{
					FormationArray = FormationArrayCruiser;
					Line = (Transform)CruiserLine;
				}
				else if (Shiptype == "Miner")
				{
					FormationArray = FormationArrayMiner;
					Line = (Transform)MinerLine;
				}
				else if (Shiptype == "Corvette" || Shiptype == "FriendlyCorvette")
				{
					FormationArray = FormationArrayCorvette;
					Line = (Transform)CorvetteLine;
				}
				Ship.gameObject.transform.parent = null;
                Ship.gameObject.AddComponent("LaunchingShip");
				// Ships are launched one at a time, about two seconds apart, after an initial
				// two-second delay.
				Ship.gameObject.BroadcastMessage("SetCarrier", gameObject);
 				yield return new WaitForSeconds(2);
			}
			else
				yield break;
			yield return null;
		}
	}
	
	public virtual 
	IEnumerator    BuildShips  () {
		while(true)
		{
			// If the head cannot be afforded yet it stays queued and is checked again next frame,
			// so later entries wait behind it.
			if (BuildList.length > 0)
			{
				string Type = (string)BuildList[0];
				object cost = UnityRuntimeServices.Invoke(game, "GetBuildCost", new object[] { Type }, typeof(MonoBehaviour));
				object TotalMinerals = UnityRuntimeServices.Invoke(game, "GetTotalMinerals", new object[] { transform.tag }, typeof(MonoBehaviour));
				// Minerals are read for this carrier's tag, so each side pays from its own stock.
				if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", TotalMinerals, cost)))
				{
					BuildTime = RuntimeServices.UnboxSingle(UnityRuntimeServices.Invoke(game, "GetBuildTime", new object[] { Type }, typeof(MonoBehaviour)));
					yield return StartCoroutine(WaitForConstruction(BuildTime));
							
					if (Type == "Cruiser" && (Transform)CruiserLine != null)
					{
						ShipConstruct = Cruiser;
						Line = (Transform)CruiserLine;
						List = CruiserList;
						FormationArray = FormationArrayCruiser;
					}
					else if (Type == "Miner" && (Transform)MinerLine != null)
					{
						ShipConstruct = Miner;
						Line = (Transform)MinerLine;
						List = MinerList;
						FormationArray = FormationArrayMiner;
					}
					else if (Type == "Corvette" || Type == "FriendlyCorvette" && (Transform)CorvetteLine != null)
					{
						ShipConstruct = Corvette;
						Line = (Transform)CorvetteLine;
						List = CorvetteList;
						FormationArray = FormationArrayCorvette;
					}
							
					// Minerals are taken only after the build wait, at the cost read before it.
					UnityRuntimeServices.Invoke(game, "RemoveMinerals", new object[] { cost, transform.tag }, typeof(MonoBehaviour));
					Ship = (GameObject)Instantiate(ShipConstruct, transform.Find("ExitPoint").position,transform.rotation);
					Ship.tag = transform.tag;
					ShipScript = Ship.GetComponent("SpaceShip");
					if ((Component)ShipScript == null)
					 	ShipScript = Ship.GetComponent("Fighter");
					Ship.rigidbody.detectCollisions = false;
                	RuntimeServices.SetProperty(ShipScript, "ReceivingOrders", false);
					// The name is set to the type because later lookups (Docked path, JoinCruiser,
					// RemoveShip, CanIDock) all key on the ship's name.
					Ship.name = Type;
                	RuntimeServices.SetProperty(ShipScript, "CheckForProximity", false);
					RuntimeServices.SetProperty(ShipScript, "RotateShip", false);
					LaunchingShip = true;
					Ship.transform.parent = transform.Find("Docked" + Type);
					Ship.transform.rotation = transform.rotation;
					Ship.transform.position = transform.Find("ExitPoint").position;
					Ship.rigidbody.isKinematic = false;
					// The ship stays inactive in the Docked container until LaunchDockedShip wakes
					// it.
					Ship.SetActive(false);
					UnityRuntimeServices.Invoke(ShipScript, "NotSelected", new object[0], typeof(MonoBehaviour));
					StartCoroutine(LaunchDockedShip(Type));
					BuildList.Shift();
				}
			}
			yield return null;
		}
	}
	
	
	public virtual 
	IEnumerator    WaitForConstruction (object tim) {
		float timetowait = 0;
		float total = RuntimeServices.UnboxSingle(tim);
		// Counts in 0.05-second steps; for a total of 3 that is about 60 steps, reporting 0, 1/60,
		// 2/60 and so on, with the last report just under 1.
		while (timetowait < total)
		{
			if (transform.tag == "Player")
			{
				GameObject GUI = GameObject.FindWithTag("GUI");
				GUI.SendMessage("SetBuildTime",(timetowait)/(total));
			}
			yield return new WaitForSeconds(0.05f);
			timetowait += 0.05f;
		}
	}
	
	public virtual 
	void            CreateShip  (string Type) {
		// Only queues the request; cost, timing and spawning happen in BuildShips.
		BuildList.push(Type);
	}
	
	public virtual 
	GameObject      JoinCruiser (GameObject ship) {
		// A name outside these cases leaves Line, List and FormationArray as the last caller set
		// them.
		switch (ship.transform.name)
		{
			case "Cruiser":
				Line = (Transform)CruiserLine;
				List = CruiserList;
				FormationArray = FormationArrayCruiser;
			break;
			case "Miner":
				Line = (Transform)MinerLine;
				List = MinerList;
				FormationArray = FormationArrayMiner;
			break;
			case "Corvette":
			case "FriendlyCorvette":
				Line = (Transform)CorvetteLine;
				List = CorvetteList;
				FormationArray = FormationArrayCorvette;
			break;
		}
		// A cruiser's line has no slots (Start gives them to the corvette and miner lines only), so a
		// cruiser takes a place of its own along it, as AddShip spaces cruisers.
		GameObject linePos = ship.transform.name == "Cruiser" ? AddShip(ship) : AddShipToLine(ship.gameObject);
		ShipScript = ship.GetComponent("SpaceShip");
		if ((Component)ShipScript == null)
				ShipScript = ship.GetComponent("Fighter");
		ship.SendMessage("MoveMent2");
		// May be null when a corvette or miner line has no free slot.
		return 							linePos;
	}
	
	public virtual 
	void            DestroyPositions   () {
		// Destroys every child of the carrier, not only Position objects; Destroy is deferred to
		// the end of the frame, so the iteration is not disturbed.
		foreach(Transform child in transform)
		{
			if (child)
			{
				Destroy(child.gameObject);
			}
		}
	}
		
	public virtual 
	void            RemoveShip  (GameObject go, GameObject pos) {
		if (go.name == "Cruiser")
		{		
			FormationArrayCruiser.Remove(pos);
			List = CruiserList;
		}
		else if (go.name == "Miner")
		{
			FormationArrayMiner.Remove(pos);
			List = MinerList;
		}
		else if (go.name == "Corvette" || go.name == "FriendlyCorvette")
		{
			FormationArrayCorvette.Remove(pos);
			List = CorvetteList;
		}
		
		// The freed Pos object is destroyed and the remaining positions of that type are respaced.
		List.Remove(go);
		Destroy(pos);
		RearangePos(go.name);		
	}
	
	
	
	
	public virtual 
	void            RearangePos (string type) {				
		if (type == "Cruiser")
		{
			FormationArray = FormationArrayCruiser;
			Line = (Transform)CruiserLine;
		}
		else if (type == "Miner")
		{
			FormationArray = FormationArrayMiner;
			Line = (Transform)MinerLine;
		}
		else if (type == "Corvette" || type == "FriendlyCorvette")
		{
			FormationArray = FormationArrayCorvette;
			Line = (Transform)CorvetteLine;
		}
			
		// Positions are spread along world x from the line, 30 units apart: index 2 lands at the
		// line's x plus 60.
		int max  = FormationArray.length;
		float space   = 30f;
		float newPosX = 0;
		float newPosY = 0;
		float newPosZ = 0;
		for (int i = 0; i < max; i++)
		{
			newPosX    = i * space; 
			Vector3 pos = new Vector3 (Line.transform.position.x + newPosX, Line.transform.position.y + newPosY, Line.transform.position.z + newPosZ );
			((GameObject)FormationArray[i]).transform.position    = pos;
		}
	}
	
	public virtual 
	GameObject       AddShip   (GameObject go) {		
		List.Add(go);
		print (go.name + " Added to carrier lineGroup ");
		// The new ship's index is the list length minus one: the third cruiser gets index 2 and,
		// at 1.5 spacing, an x offset of 3.0.
		int count   = List.length; 
		count--;
		float space     = 0.5f;
		if (go.name == "Cruiser")
			space       = 1.5f;
		float newPosX   = count * space;
		float newPosY   = 0;
		float newPosZ   = 0;
		GameObject Pos  = new GameObject("Position");
		print (Line.transform.position);
		// Offset is from the line's localPosition and the Position object is parented to the
		// carrier, so it moves with the carrier.
		Vector3 Pos2 = new Vector3 (Line.transform.localPosition.x + newPosX, Line.transform.localPosition.y + newPosY, Line.transform.localPosition.z + newPosZ);
		Pos.transform.parent = transform;
		Pos.transform.localPosition  = Pos2;
		FormationArray.push(Pos);
		newPosX += space;
		return  Pos;
	}
	
	public virtual 
	void            SetAllLinesToFalse (Array Line) {
		for (int i = 0; i < Line.length; i++)
			Line[i] = false;
	}
	
	/// <summary>
	/// Returns null for any line name other than the two with slot arrays.
	/// </summary>
	public virtual 
	object          GetArrayForLine (string LineName) {
		object List = null;
		if (LineName == "CorvetteLine")
			List = corvettePosLine;
		else if (LineName == "MinerLine")
			List = minerPosLine;
		return List;
	}
		
	
	public virtual 
	int             ArrayLineCheck (Array Line) {
		// Returns the first free slot, so [true, true, false, ...] gives 2, and -1 when every slot
		// is taken.
		int i = 0;
		while (i < Line.length)
		{
			if (false.Equals(Line[i]))
				return i;
			++i;
		}
		return -1;
	}
	
	public virtual 
	GameObject      AddShipToLine (GameObject go) {
		// The line is the one JoinCruiser chose for the ship's class, and the slot array is looked
		// up by its name. Only CorvetteLine and MinerLine have slot arrays.
		Transform Line      = this.Line;
		object lineway2      = GetArrayForLine(Line.name);
		print (go.name);
		int FreeLine    = ArrayLineCheck((Array)(System.Array)lineway2);
		if (FreeLine == -1)
		{
			print ("no more room");
			return null;
		}
		((bool[])lineway2)[FreeLine]    = true;
		GameObject Pos  =  Line.transform.Find("Pos" + FreeLine).gameObject;
		return Pos;         
	}

	public virtual 
	bool            CanIDock (GameObject ShipToDock) {
		// Only the exact names Corvette and Miner are checked against capacity; other names skip
		// straight to the lock.
		if (ShipToDock.name == "Corvette")
		{
			if (DockedCorvettes >= AllowedCorvettes)
			{
				print ("over Capacity");
				ShipToDock.SendMessage("DockShipScriptDestroy");
				// A refused ship also leaves DockAllowed false, so other ships are turned away
				// until Docked resets it.
				DockAllowed     = false;
				Dockingship     = null;
				return false;
			}
		}
		if (ShipToDock.name == "Miner")
		{
			if (DockedMiners >= AllowedMiners)
			{
				print ("over Capacity");
				ShipToDock.SendMessage("DockShipScriptDestroy");
				DockAllowed     = false;
				Dockingship     = null;
				return false;
			}
		}
		if (DockAllowed == true)
		{
			Dockingship     = ShipToDock;
			DockAllowed     = false;
			return true;
		}
		else
		{
			// The ship holding the lock is answered true again on repeated calls.
			if (Dockingship == ShipToDock)
				return true;
			else
				return false;
		}
	}
	
	public virtual 
	void            Docked (GameObject ShipToDock) {
		// Counts only rise here; capacity checks in CanIDock compare against these counts.
		if (ShipToDock.name == "Corvette")
			DockedCorvettes++;
		else if (ShipToDock.name == "Miner")
			DockedMiners++;
		DockAllowed    = true;
		Dockingship    = null;
	}
	
	public virtual 
	void            IsSelected () {
		// Tells the GUI singleton the carrier is selected and which ship types it can build.
		UnityRuntimeServices.Invoke(GUITest.GetInstance(), "CarrierSelected", new object[] { true, CanBuildCruiser, CanBuildMiner, CanBuildCorvette }, typeof(MonoBehaviour));
	}
	
	public virtual 
	void            NotSelected () {
		// Same call as IsSelected with the selection flag set to false.
		UnityRuntimeServices.Invoke(GUITest.GetInstance(), "CarrierSelected", new object[] { false, CanBuildCruiser, CanBuildMiner, CanBuildCorvette }, typeof(MonoBehaviour));
	}
    public virtual void Main() {}
}
