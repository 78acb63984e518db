/*
 * Tracks the player fleet's money, ammo counts, drone counts per type and per-slot trade cargo,
 * and places collected objects under the PlayerModules or PlayerInventory scene objects. Awake
 * seeds the factory list from the inspector array. Start, outside levels 0 to 2, copies trade
 * names from TradeStuff, deactivates parked modules and totals cargo from child ShipCargo
 * components. The drone and money methods change counts in place.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FleetInventory : MonoBehaviour {

	public GameObject[] FactoryObjectsAtStartOfGame;
	public bool FirstLoaded;
	public GameObject[] FactoryObject;
	public UnityScript.Lang.Array TradeName = new UnityScript.Lang.Array();
	/// <summary>
	/// Indexed by drone type, so valid types are 0 to 4 and any other value throws.
	/// </summary>
	public int[] DronesNumber = new int[5];
	
	/// <summary>
	/// Fleet-wide cargo per trade slot, rebuilt by UpdateSpace and changed directly by
	/// ChangeAmount.
	/// </summary>
	public int[] TradeAmount = new int[50];
	public int Money = 1000;
	public int Torpedoes ;
	public int Missiles ;
	public int CannonAmmo ;
	public int NukeAmmo ;
	
	public virtual void Awake (){
		// Shares the inspector array by reference; the AddToFactoryObjects overloads replace the
		// field with a new array rather than writing into it.
		FactoryObject = FactoryObjectsAtStartOfGame;
	}

	public virtual void Start (){
		// Levels 0, 1 and 2 skip the trade name copy, module deactivation and cargo total.
		switch(Application.loadedLevel)
		{
			case 1:
			case 0:
			case 2:
				return;
		}
		TradeName = TradeStuff.TradeName;
		DisableFleetModules();
		UpdateSpace();
	}

	public virtual void AddToFactoryObjects ( GameObject obj  ){
		UnityScript.Lang.Array newObjs = new UnityScript.Lang.Array((System.Collections.IEnumerable) FactoryObject );
		newObjs.Add(obj);
		FactoryObject = ((newObjs.ToBuiltin( typeof(GameObject) )) as GameObject[]);
	}

	public virtual void AddToFactoryObjects ( GameObject[] arr  ){
		UnityScript.Lang.Array newObjs = new UnityScript.Lang.Array((System.Collections.IEnumerable) FactoryObject );
		foreach( GameObject up in arr ){
			 newObjs.Add(up);
		}
		FactoryObject = ((newObjs.ToBuiltin( typeof(GameObject) )) as GameObject[]);
	}
	
	public virtual void AddModule ( GameObject go  ){
		// Separately from where go is placed below, a constructible object also adds the prefab
		// found under its name to the factory list.
		if(go.GetComponent( typeof(FactoryInfo) ) && ((FactoryInfo) go.GetComponent( typeof(FactoryInfo) ) ).AddToConstruction)
		{
			print ( ((AllPrefabs) GameObject.Find("HeadshotList").GetComponent( typeof(AllPrefabs) ) ).GetPrefabObject( go .name ) );
			AddToFactoryObjects( ((AllPrefabs) GameObject.Find("HeadshotList").GetComponent( typeof(AllPrefabs) ) ).GetPrefabObject( go .name ) );
		}

		// Branch order matters: a module on go itself is parked inactive, an inventory item is
		// moved but stays active, and only otherwise are children and Loot checked.
		if(go.GetComponent( typeof(ModuleBase) ))
		{
			go .transform.parent = GameObject.Find("PlayerModules").transform;
			go .transform.position = GameObject.Find("PlayerModules").transform.position;
			go .SetActive(false);
		}else if(go.GetComponent( typeof(MoveToInventory) ))
		{
			go .transform.parent = GameObject.Find("PlayerInventory").transform;
			go .transform.position = GameObject.Find("PlayerInventory").transform.position;
		}else{
			foreach( Transform child in go .transform ){
			
				if(child.GetComponent( typeof(ModuleBase) ))
				{
					GameObject module = child.gameObject;
					
					// The child is reparented before go is destroyed so it survives, and the
					// method returns at once because the hierarchy being enumerated has changed;
					// only the first module child is taken.
					module .transform.parent = GameObject.Find("PlayerModules").transform;
					module .transform.position = GameObject.Find("PlayerModules").transform.position;
					module .SetActive(false);
					go .SetActive(false);
					Destroy(go);
					return;
				}
			}
			if(go.GetComponent( typeof(Loot) ))
			{
				GameObject created = ((Loot)go.GetComponent( typeof(Loot) )).CreateModule();
				if( created)
				{
					created .transform.parent = GameObject.Find("PlayerModules").transform;
					created .transform.position = GameObject.Find("PlayerModules").transform.position;
					created .SetActive(false);
					Destroy(go);
					
				}else{
					// Fallback when CreateModule gives nothing: look up a template by ModuleN and
					// instantiate a copy; go is destroyed whether or not one is found.
					string moduleName = ((Loot)go.GetComponent( typeof(Loot) )).ModuleN;
					if( !string .IsNullOrEmpty( moduleName ))
						created = ((AllPrefabs) GameObject.Find("HeadshotList").GetComponent( typeof(AllPrefabs) ) ).ReturnObjByName( moduleName );
					
					if( created)
					{
						created = (GameObject)Instantiate( created , transform.position , Quaternion.identity);
						// Instantiate appends "(Clone)" to the name, so it is reset to the plain
						// module name.
						created .name = moduleName;

						created .transform.parent = GameObject.Find("PlayerModules").transform;
						created .transform.position = GameObject.Find("PlayerModules").transform.position;
						created .SetActive(false);
						
						Destroy(go);
					
					}else Destroy(go);
				}
			}
		}
	}
	
	public virtual void DisableFleetModules (){
		if(GameObject.Find("PlayerModules"))
			foreach( Transform child in GameObject.Find("PlayerModules").transform ){
				child.gameObject.SetActive(false);
			}
	}
	
	public virtual void AddDrone ( GameObject go  ){
		object dtype = UnityScript.Lang.UnityRuntimeServices.GetProperty( go.GetComponent("Drone") , "Dtype" );
		// A string Dtype is parsed; anything else goes through double and is truncated, so 2.0
		// gives type 2.
		int numbtype = dtype is string ? UnityScript.Lang.UnityBuiltins.parseInt( (string)dtype ) : (int)System.Convert.ToDouble( dtype );
		// The pickup is destroyed only when the count was updated.
		if(  AddDrone( numbtype )) Destroy(go);
	}
	
	public virtual bool RemoveDrone ( int numbtype  ){
		var c = DronesNumber[numbtype];
		c -= 1;
		// Clamped so a type already at 0 stays at 0.
		if(c<0)
			c = 0;
		DronesNumber[numbtype] = c;
		return true;
	}
	
	public virtual bool RemoveDrone ( int numbtype , int amount  ){
		DronesNumber[numbtype] = DronesNumber[numbtype] - amount;
		return true;
	}
	
	public virtual bool AddDrone ( int numbtype  ){
		var c = DronesNumber[numbtype];
		c += 1;
		DronesNumber[numbtype] = c;
		return true;
	}
	
	public virtual bool AddDrone ( int numbtype , int  amount  ){
		DronesNumber[numbtype] = DronesNumber[numbtype] + amount;
		return true;
	}
	
	public virtual void UpdateSpace (){
		int x;
		// Totals are rebuilt from zero on each call, so repeated calls don't double count.
		for( x = 0; x < TradeAmount.Length; x++) {
			TradeAmount[x] = 0;
		}

		// Only direct children are visited, and each ShipCargo result needs at least as many
		// entries as TradeAmount; slot 3 values of 4 and 6 give TradeAmount[3] = 10.
		foreach( Transform child in transform ){

			if(child.GetComponent("ShipCargo"))
			{
				IList arr = (IList)UnityScript.Lang.UnityRuntimeServices.Invoke( child.GetComponent("ShipCargo") , "GetTradeAmount" , new object[0] , typeof(MonoBehaviour) );
				for( x = 0; x < TradeAmount.Length; x++) {
					TradeAmount[x] = TradeAmount[x] + System.Convert.ToInt32( arr[x] );
				}
			}
		}

	}

	public virtual void ChangeAmount ( UnityScript.Lang.Array Arr  ){
		// Arr[0] is the change and Arr[1] the target, either "Money" or a slot index, so [50,
		// "Money"] adds 50 money and [-2, 7] removes 2 from slot 7.
		var amount = Arr[1];
		int i = System.Convert.ToInt32( Arr[0] );
		if ( "Money".Equals( amount ) ) Money += i;
		else TradeAmount [ System.Convert.ToInt32( amount ) ] = TradeAmount [ System.Convert.ToInt32( amount ) ] + i;
	}

	public virtual void ChangeMoney ( int amount  ){
		Money += amount;
	}

	public virtual void UpdateFleetMoney ( int amount  ){
		Money += amount;
	}

	public virtual int[] GetTradeAmount ( ){
		// Returns the live array, so changes made by the caller alter the fleet totals.
		return TradeAmount;
	}
}
