/*
 * Runs a computer-controlled side on a two-second loop. Each pass starts a mineral check, asks the
 * carrier for ships when one is assigned, and sends corvettes after the nearest known enemy miner.
 * Own ships are held in AllMyShips and also in per-type lists chosen by exact GameObject name
 * ("Miner", "Cruiser", "Corvette"), so AddUnit and ClearUnitFromList must both be called to keep
 * those lists aligned. Enemy ships reported by own ships are recorded once and sorted the same
 * way. Minerals and build costs are read dynamically from the GameControl component found in
 * Start.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class AICeres : MonoBehaviour {
	public Array AllMyShips = new Array();
	public Array Corvettes = new Array();
	public Array Miners = new Array();
	public Array Cruisers = new Array();
	
	public GameObject Carrier;
	
	public Array AllEnemyShips = new Array();
	public ArrayList AllKnownEnemyShips = new ArrayList();
	public Array EnemyCorvettes = new Array();
	public Array EnemyMiners = new Array();
	public Array EnemyCruisers = new Array();
	
	public GameObject EnemyCarrier;
	
	//For Build
	public int TargetNrOfMiners = 3;
	public int TargetNrOfCruisers = 3;
	public int TargetNrOfCorvettes = 3;
	
	private bool resourcesNeeded = false;
	
	
	private dynamic game;
	
	public virtual void Start () {
	// The lookup must succeed before the loop starts, since Build and MineralResources read game
	// on every pass.
	game = GameObject.FindWithTag("GameController").transform.GetComponent("GameControl");
	UpdateShipList();
	StartCoroutine(AILoop());
	}
	
	/// <summary>
	/// MineralResources waits two seconds itself, so each pass's check runs while the next pass
	/// begins.
	/// </summary>
	public virtual IEnumerator AILoop(){
		while(true){
		    StartCoroutine(MineralResources());
			if(Carrier)
				Build();
			HarassPlayer();
			yield return new WaitForSeconds(2);	
		}
	}
	
	/// <summary>
	/// The SpaceShip component is tried first and ArmyController is the fallback. Whichever is
	/// used, its RequestTargets result is cast to ArrayList.
	/// </summary>
	public virtual ArrayList RequestTargetsFromShip(GameObject go) {
		Component right = go.GetComponent("SpaceShip");
		if (!right) {
			right = go.GetComponent("ArmyController");
			object returnValue = ((dynamic)right).RequestTargets();
			return (ArrayList)returnValue;
		} else {
			object targets = ((dynamic)right).RequestTargets();
			return (ArrayList)targets;
		}
	}
	
	/// <summary>
	/// The Contains check keeps each enemy out of every list after its first report. Any name other
	/// than the three types goes only into AllKnownEnemyShips.
	/// </summary>
	public virtual void AddToAllKnownEnemyShips(ArrayList AddList){
		foreach(GameObject item in AddList){
			if(!(AllKnownEnemyShips.Contains(item))){
				AllKnownEnemyShips.Add(item);
				if(item.name == "Miner"){
					EnemyMiners.push(item);
				};
				
				if(item.name == "Cruiser"){	
					EnemyCruisers.push(item);
				};
				
				if(item.name == "Corvette"){
					EnemyCorvettes.push(item);
				} 
			}
		}
	}
	
	/// <summary>
	/// A ship whose name does not exactly match a type, such as one with a suffix, lands only in
	/// AllMyShips.
	/// </summary>
	public virtual void AddUnit(object go){
		AllMyShips.push(go);
		
		if(((dynamic)go).name == "Miner")
			Miners.push(go);
		
		if(((dynamic)go).name == "Cruiser")	
			Cruisers.push(go);
		
		if(((dynamic)go).name == "Corvette")	
			Corvettes.push(go);
	}
	
	/// <summary>
	/// Ships are appended without a membership check, so each call adds every listed ship to its
	/// typed list once more.
	/// </summary>
	public virtual void UpdateShipList(){
		
		foreach(GameObject item in AllMyShips){
			if(item.name == "Miner")
				Miners.push(item);
			
			if(item.name == "Cruiser")	
				Cruisers.push(item);
			
			if(item.name == "Corvette")	
				Corvettes.push(item);
		}
	}
	
	/// <summary>
	/// After two seconds, the targets each own ship reports are merged into the known-enemy lists.
	/// </summary>
	public virtual IEnumerator GetShipListFromAllShips(){
		yield return new WaitForSeconds(2);
		foreach(GameObject item in AllMyShips){
			AddToAllKnownEnemyShips(RequestTargetsFromShip(item));
		}	
	}
	
	public virtual void ClearUnitFromList(GameObject ship){
		AllMyShips.Remove(ship);
		if(ship.name == "Miner")
			Miners.remove(ship);
		
		if(ship.name == "Cruiser")	
			Cruisers.remove(ship);
		
		if(ship.name == "Corvette")	
			Corvettes.remove(ship);		
	}
	
	/// <summary>
	/// This needs at least four corvettes and one known enemy miner. Corvettes not taking orders,
	/// or already chasing that miner, are left alone.
	/// </summary>
	public virtual void HarassPlayer(){
		if(Corvettes.length <= 3 || EnemyMiners.length == 0)
		return;
		
		GameObject EnemyToChase = FindNearestInArray(EnemyMiners);
		dynamic fighter;
		if(EnemyToChase != null){
			foreach(GameObject fig in Corvettes){
				fighter = fig.GetComponent("Fighter");
				if(fighter.ReceivingOrders == true && fighter.Enemy != EnemyToChase){
					fig.SendMessage("SetTargetDirection", EnemyToChase.transform.position);
					fig.SendMessage("Attack",EnemyToChase);
				}
			}
		}
	}
	
	/// <summary>
	/// Each type is checked separately against the same balance and nothing is deducted here, so
	/// one call can order all three types if the balance covers each cost on its own.
	/// </summary>
	public virtual void Build()
	{

		if(Miners.length < TargetNrOfMiners && game.AIMinerals >= game.GetBuildCost("Miner"))
			Carrier.SendMessage("CreateShip", "Miner");
		
		if(Cruisers.length < TargetNrOfCruisers && game.AIMinerals >= game.GetBuildCost("Cruiser"))
			Carrier.SendMessage("CreateShip", "Cruiser");
		
		if(Corvettes.length < TargetNrOfCorvettes && game.AIMinerals >= game.GetBuildCost("Corvette"))
			Carrier.SendMessage("CreateShip", "Corvette");
	}

	public virtual IEnumerator MineralResources(){
		yield return new WaitForSeconds(2);
		if(game.AIMinerals < 500)
			resourcesNeeded = true;
		else
			resourcesNeeded = false;
		if(resourcesNeeded){				
			if(AreThereResourcesNearMe())
				MineResources();
			yield return null;	
		}
	}
	
	public virtual void MineResources(){	
		
		foreach(GameObject miner in Miners){			
			dynamic MiningScript = miner.GetComponent("MiningScript");
			dynamic ArmyController = miner.GetComponent("ArmyController");
			// Only an idle miner that is neither mining nor dropping off, and is accepting orders,
			// gets StartMining.
			if(MiningScript.IsMining == false && MiningScript.DroppingOffMinerals == false && ArmyController.ReceivingOrders == true){
				MiningScript.StartMining();
				print("Start Mining");
			}
		}
	}
	
	public virtual bool AreThereResourcesNearMe()
	{
	return true;
	}
	
	public virtual GameObject FindNearestType(string Type){
		GameObject[] gameObjecten = GameObject.FindGameObjectsWithTag(Type); 
		GameObject closest = null; 
		// Objects 10000 or more away are never chosen. The best distance is stored as a truncated
		// int: after one at 12.9 it holds 12, so a later object at 12.5 does not replace it.
		int distance = 10000; 
		if(gameObjecten != null) {
			foreach (GameObject gameObje in gameObjecten) { 
			    Vector3 diff = (transform.position - gameObje.transform.position); 
			    if (diff.magnitude < distance){ 
			        closest = gameObje; 
			        distance = (int)diff.magnitude; 
			    } 
		    }
		}
		else if (gameObjecten == null){
			print("Type : " + Type + " not Found");
			return null;
		}
	return closest; 	
	}	
	
	/// <summary>
	/// The argument must enumerate GameObjects. Distances start capped at 100000 and are truncated
	/// the same way.
	/// </summary>
	public virtual GameObject FindNearestInArray(object Arrayl){
		GameObject closest = null;
	    int distance = 100000; 
		IEnumerator arrayItems = ((IEnumerable)Arrayl).GetEnumerator();
 		while (arrayItems.MoveNext())
  		{
       		GameObject arrayItem = (GameObject)arrayItems.Current;
	        Vector3 diff = (transform.position - arrayItem.transform.position); 
		    if (diff.magnitude < distance){ 
		        closest = arrayItem; 
		        distance = (int)diff.magnitude; 
		    } 
		}
	return closest;
	}
	
	public virtual GameObject FindNearestNamedGameObjectByTag(string Tag, string Name, object Dist) {
		GameObject[] gameObjecten = GameObject.FindGameObjectsWithTag(Tag); 
		GameObject closest = null; 
		// Dist sets the search radius. Unlike the other searches, the best distance is kept
		// unrounded, and only objects whose name equals Name are considered.
		dynamic distance = Dist; 
		if(gameObjecten != null) {
			foreach (GameObject gameObje in gameObjecten) { 
			if(gameObje.name == Name){
			    Vector3 diff = (transform.position - gameObje.transform.position); 
			    if (diff.magnitude < distance){ 
			        closest = gameObje; 
			        distance = diff.magnitude; 
			    } 
			}
		    }
		}
		else if (gameObjecten == null){
			print("Type : " + typeof(System.Type) + " not Found");
			return null;
		}
	return closest; 	
	}
	
	public virtual void Main () {
	}
}
