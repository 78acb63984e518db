using UnityEngine;
using System.Collections;

[System.Serializable]
public class NeptuneRandomShipGen : MonoBehaviour {
	
	public GameObject[] Ships;
	public GameObject Neptune;
	public GameObject[] ExternalModulesSmall;
	public GameObject[] ExternalModulesMedium;
	public GameObject[] ExternalModulesLarge;
	
	public int NumberToGenerate=10;
	public float SphereSize=100f;
	public float ObjectRadius=10f;
	public bool GenerateOnStart;
	public string TagToShip="Pirates"; 
	public bool RandomExternals=true;
	protected int MaxTries=1000;
	
	public void Start(){
		if(GenerateOnStart)
			StartCoroutine(Generate());
		
	}
	
	
	/// <summary>
	/// Generate some random ships.
	/// NOTE: Still a bit buggy.
	/// </summary>
	/// <returns>time</returns>
	public IEnumerator Generate(){
		
		int i=0;
		Vector3 CurPosition;
		int j=0;
		bool Give_Up=false;
		GameObject go=null;
		
		
	
	
		print("Starting to randomly generate : "+transform.name);
		
		for(j=0; j<NumberToGenerate; j++){
			
			
			// Spawn points lie on the sphere's surface, not inside it: a random unit direction
			// scaled to SphereSize around this object.
			CurPosition = Random.onUnitSphere*SphereSize + transform.position;
	
			i=0;
			Give_Up=false;
			
			// Retries until the sphere of radius ObjectRadius at the spot touches no collider;
			// after MaxTries+1 failed retries (1001 at the default 1000) this ship is skipped, so
			// fewer than NumberToGenerate ships can appear.
			while(UnityEngine.Physics.CheckSphere(CurPosition,ObjectRadius)){
			CurPosition = Random.onUnitSphere*SphereSize + transform.position;
				i++;
				if(i>MaxTries){ Give_Up=true; print("No point!"); break;}//Give up.
				// Yields one frame per retry, so a crowded area can spread generation over up to
				// about MaxTries frames per ship.
				yield return null;
			}
			
			if(!Give_Up){
				var index2 = Random.Range(0, Ships.Length);

				
				go = (GameObject)Instantiate(Ships[index2], CurPosition, Quaternion.identity);
				go.tag=TagToShip;
				go.name=Ships[index2].name;
				SaveGameID saveGameId = (SaveGameID)go.GetComponent(typeof(SaveGameID));
				// Called on each new ship so it gets an ID from SaveGameID; the ship prefab needs
				// this component.
				saveGameId.GetHighestId();
					
				if(RandomExternals)
					AddExternalModules(go);
				
				//After they are createrd, give the enemy ships a default command.
				//so they wont just sit there.
	
				
						go.SendMessage ("SetAggressiveState", SendMessageOptions.DontRequireReceiver);
				        go.SendMessage("AttackAndTrackSelectedUnit", ClosestTo(go.transform));
				
				
				//Set the name.
				ShipStats Stats      = (ShipStats) go.GetComponentInParent(typeof(ShipStats));
				// RandomShipNames is added only to produce a name and is removed again right
				// after.
				RandomShipNames RNames= (RandomShipNames) go.AddComponent(typeof(RandomShipNames));
				
				// The name depends on the faction tag, the ship type and the stored "Language"
				// preference, which reads 0 when never set.
				Stats.Name = RNames.GetRandomName(this.TagToShip, Stats.ShipType.ToString(), PlayerPrefs.GetInt("Language"));
				
				Destroy(RNames);
				
				go.SendMessage("RandomizeLoot", SendMessageOptions.DontRequireReceiver);
			}
			
		}
		
		
	}
	
	/// <summary>
	/// Find closest enemy unit to Neptune.
	/// </summary>
	/// <returns>The closest Gameobject ship.</returns>
	/// <param name="Trans">The Tranform you are testing.</param>
	public GameObject ClosestTo(Transform Trans){
		
		
		var UMan   = UnitManager.GetInstance();
		// Neptune is appended after the player units so the flagship competes on distance like any
		// other unit.
		var units	 = new UnityScript.Lang.Array(UMan.PlayerUnitsList); //Since we do not know which one will be first.
		units.push(Neptune);
      GameObject bestTarget = null;
       // Units farther than 100000 units are never chosen; if none is nearer, or the list holds
       // only destroyed units and Neptune is unset, null is returned.
       float closestDistanceSqr =100000;
       foreach (object unit in units){
      	var unitUp = unit as GameObject;
       	// Skips entries that are not GameObjects or whose object has been destroyed.
       	if(unitUp){
      	var directionToTarget = Trans.position - unitUp.transform.position;
      	
         // This is the plain distance, not its square; comparing distances gives the same nearest
         // unit either way.
         var dSqrToTarget = (directionToTarget).magnitude;
      if(dSqrToTarget< closestDistanceSqr) {
         closestDistanceSqr = dSqrToTarget;
         bestTarget = unitUp;       }
      }
         }
        return bestTarget;
		
	}
	
	/// <summary>
	/// Adds the external modules.
	/// </summary>
	/// <param name="ship">Ship.</param>
	public void AddExternalModules(GameObject ship){
			var ExteriorMods = ship.transform.Find("ExteriorModules").transform;
			ShipModules    ShipM =  ExteriorMods.GetComponent(typeof(ShipModules)) as ShipModules;
				 
				GameObject go=null;
				print("Random Generate for "+ship.name + "ShipM "+ ShipM); 
				
				//Remove modules.
				if(!ShipM){				
					ShipM= ExteriorMods.gameObject.AddComponent(typeof(ShipModules)) as ShipModules;
				
				foreach(Transform ExtMods in ExteriorMods){
					
					
				if	(ExtMods.GetComponentInChildren(typeof(ModuleBase)) as ModuleBase){
					Destroy(	(ExtMods.GetComponentInChildren(typeof(ModuleBase)) as ModuleBase).gameObject);		
			
					
				}
					
				}
				}
				// The ShipModules component is removed so the random modules placed below are the
				// ones kept on the next load.
				if(ShipM)
					Destroy(ShipM);//Remove or they de-activated or delete exterior modules will not be added on next load.
				 
				// Any module left in a slot is destroyed before new ones are placed, so a slot
				// never holds two.
				foreach(Transform ExtMods in ExteriorMods){
					
				
					if	(ExtMods.GetComponentInChildren(typeof(ModuleBase)) as ModuleBase)
						{
						Destroy(	(ExtMods.GetComponentInChildren(typeof(ModuleBase)) as ModuleBase).gameObject);		
					
					}
					
				}
				
				foreach(Transform ExtMods in ExteriorMods){	

					// A slot whose name has none of "_S", "_M" or "_L" gets no new module and is
					// skipped.
					var Index=0;
					go=null;
					
						//Depending on the slot type place a module.
						if(ExtMods.name.Contains("_S")){
							Index = Random.Range(0, ExternalModulesSmall.Length);
							go = (GameObject)Instantiate(ExternalModulesSmall[Index], ExtMods.position, Quaternion.identity);
							go.name =ExternalModulesSmall[Index].name;
						}
						
						// A name matching more than one size tag places a module for each match;
						// only the last is reparented.
						if(ExtMods.name.Contains("_M")){
							Index = Random.Range(0, ExternalModulesMedium.Length);
							go = (GameObject)Instantiate(ExternalModulesMedium[Index], ExtMods.position, Quaternion.identity);
							go.name =ExternalModulesMedium[Index].name;
						}
						
						if(ExtMods.name.Contains("_L")){
							Index = Random.Range(0, ExternalModulesLarge.Length);
							go = (GameObject)Instantiate(ExternalModulesLarge[Index], ExtMods.position, Quaternion.identity);
							go.name =ExternalModulesLarge[Index].name;
						}
						
					
						if(go==null) continue;
						go.transform.position=ExtMods.position;
						// Parenting to the slot lets the module be found and restored when the
						// ship is reloaded.
						go.transform.parent=ExtMods; //To be able to reload it.
						go.transform.localRotation= Quaternion.identity;
						
						// On layer 11 the module renderers are also switched off.
						if(ship.tag!="Player")
						ChangeLayerRecursive(go.transform,11);  
						if(transform.name =="ExteriorModules")
						AddHoloScriptstoExternalMeshes(go);
				}
				
				
			
	}
	
	/// <summary>
	/// Add hologram script to all the meshes.
	/// </summary>
	/// <param name="targ">the external module</param>
	public void AddHoloScriptstoExternalMeshes(GameObject targ){
		
					var z=0;
					var meshesC = targ.GetComponentsInChildren(typeof(MeshRenderer));
					
					SwitchMaterial SwitchScript;
					Material mat;
					
					
					
					for(z = 0; z < meshesC.Length; z++) { 
						
						
						if (!(meshesC[z] as MeshRenderer).gameObject.GetComponent(typeof(SwitchMaterial)))
						SwitchScript = (meshesC[z] as MeshRenderer).gameObject.AddComponent(typeof(SwitchMaterial)) as SwitchMaterial;
						else
						SwitchScript = (meshesC[z] as MeshRenderer).gameObject.GetComponent(typeof(SwitchMaterial)) as SwitchMaterial;
						
						
						// Slot 0 keeps the mesh's own material, 1 a flicker material, 2 a cyan
						// transparent copy of its texture; Mymaterials needs at least three
						// entries.
						SwitchScript.Mymaterials[0]=(meshesC[z] as MeshRenderer).material;
						SwitchScript.Mymaterials[1]=Resources.Load("Materials/HologramFlicker") as Material;
						
						mat = new Material (Shader.Find("Transparent/Diffuse"));
						mat.mainTexture = (meshesC[z] as MeshRenderer).material.mainTexture;
						mat.color = new Color32(0,213,255,255);
						SwitchScript.Mymaterials[2]= mat;
					
					}
	}
	/// <summary>
	/// Turn off emission of exterior modules.
	/// </summary>
	/// <param name="root">whicht module.</param>
	/// <param name="newLayer">what layer? 11 holo 0 default</param>
	public void ChangeLayerRecursive(Transform root, int newLayer){
		
		root.gameObject.layer = newLayer;
		
		// MuzzleFlash renderers keep their current state whatever the layer.
		if(root.gameObject.renderer && root.gameObject.name!="MuzzleFlash"){
		if(newLayer==0)
		root.gameObject.renderer.enabled = true;
		
		if(newLayer==11)
		root.gameObject.renderer.enabled = false;
		}
		
		
		
		foreach(Transform child in root){
			ChangeLayerRecursive(child, newLayer);
		}
		
	}
	
	/// <summary>
	/// Show the generation of the ships in a red cirlce.
	/// </summary>
	public void OnDrawGizmos(){//Shows the active area for the Mission Spawning.
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, this.SphereSize);
	}
}
