/*
 * Turns a wreck into a player ship when TriggerVal receives ValueToTrigger and the fleet can pay
 * SolarisToRetrofit. Start launches LoopCheckSalv, which passes this object to UnitManager's
 * do-not-load check once a second; two seconds after start, Start destroys the object if
 * ShipSalvaged is set. A paid retrofit strips this object and spawns PrefabToReplace at its pose,
 * then names and tags the new ship and marks this transform not to load. Five seconds later it
 * moves the ship to reserves if the fleet is full, then destroys the wreck.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RecoverShip : MonoBehaviour
{

public GameObject PrefabToReplace;
public int ValueToTrigger = 14;
public int SolarisToRetrofit = 300;

public int Language;
public bool ShipSalvaged = false;

/// <summary>
/// At -1 the new ship keeps its prefab material; any value from 0 up is set as SelectedMaterial and
/// broadcast to its Mesh child.
/// </summary>
public int MeshColor = -1;

public void SetLanguage(int val)// Function to keep track of the Language setting
{
Language = val;
}

public IEnumerator Start ()  {


StartCoroutine(LoopCheckSalv ());
yield return new WaitForSeconds (2.0f);
if(ShipSalvaged == true)
	{
	Destroy (gameObject);
	}

}

public IEnumerator LoopCheckSalv () 
    {
    while (true)
        {
        CheckIfLootedOrDestroyed();
        yield return new WaitForSeconds (1);
        }
    }

public IEnumerator TriggerVal(int val)
	{
	// Any other value ends the coroutine with no effect.
	if(val != ValueToTrigger)
		{
		yield break;
		}

	if(SolarisToRetrofit <= GameObject.Find("PlayerFleet").GetComponent<FleetInventory>().Money)	// Check if the player has enough money to rebuild this ship
		{
		Time.timeScale = 1;
		GameObject.Find("PlayerFleet").GetComponent<FleetInventory>().UpdateFleetMoney(-SolarisToRetrofit);
		
	
		foreach (Transform trans in transform) {	// Destroy all the children
		 Destroy(trans.gameObject);
		}
		
		if(transform.GetComponent<AudioSource>())
			{
			Destroy(transform.GetComponent<AudioSource>());
			}
		
		// This script is kept so the coroutine survives the five-second wait; SaveGameID is also
		// kept.
		foreach (MonoBehaviour go in transform.GetComponents<MonoBehaviour>())	// Destroy all MonoBehaviour
			{
			if(go != this && !(go is SaveGameID))
				{
				Destroy(go);
				}
			}
		
		
		GameObject Ship = (GameObject)Instantiate(PrefabToReplace, transform.position, transform.rotation);
		
		if(MeshColor > -1)
			{
			Ship.GetComponent<SpaceShip>().SelectedMaterial = MeshColor;
			Ship.transform.Find("Mesh").BroadcastMessage("SetCustomMaterial",MeshColor,SendMessageOptions.DontRequireReceiver);
			}
		
		Ship.tag ="Player";
		Ship.name = PrefabToReplace.name;
		print(Ship.name + " created" );

			ShipStats Shipst = Ship.GetComponentInParent<ShipStats>();
			
			// The naming component only lives long enough to draw one name from the ship type and
			// Language.
			RandomShipNames NameScript = gameObject.AddComponent<RandomShipNames>();	// Add a component for naming
			
			Shipst.Name = NameScript.GetRandomName ("Independent", Shipst.ShipType.ToString() ,Language);
			Destroy(NameScript);
			
		if(GameObject.Find("SteamStuff")) {GameObject.Find("SteamStuff").SendMessage("CompleteAchievement",1022);} //1022 Refit Ship
		UnitManager.GetInstance().MarkAsNotToLoad(transform);
		
		ShipSalvaged = true; // mark as done
		
		yield return new WaitForSeconds (5);

			// Check if Space for Ship, Move to reserves if not in player fleet	
		Time.timeScale=1;// just in case something went wrong
		int maxNumb = GameControlSolarM.GetInstance().MaxNumberOfPlayerShips;
		int Playerships = UnitManager.GetInstance().GetPlayerShipsnumber();
		print(Playerships +" / "+ maxNumb);
		// Full means at or above the cap: with a cap of 10, a tenth player ship makes 10 > 9 true
		// and goes to reserves.
		if(Playerships > maxNumb-1 )
			{
			if(Language == 0){(GameObject.Find("NotifierQ").GetComponent<NotifierQueuer>()).AddMessageToQueue("Moved to reserves",Ship.GetComponent<ShipStats>().Name);}	// Comment for queue
			if(Language == 1){(GameObject.Find("NotifierQ").GetComponent<NotifierQueuer>()).AddMessageToQueue("German Moved to reserves",Ship.GetComponent<ShipStats>().Name);}
			if(Language == 2){(GameObject.Find("NotifierQ").GetComponent<NotifierQueuer>()).AddMessageToQueue("Russian Moved to reserves",Ship.GetComponent<ShipStats>().Name);}
			
			UnitManager.GetInstance().ClearUnitFromListALL(Ship);	// Get rid of it
			Ship.transform.parent = GameObject.Find("ShipReserves").transform;

			Ship.transform.localPosition = Vector3.zero;
			Ship.gameObject.SetActive(false);
			(GameObject.Find("PlayerFleet").GetComponent<FleetView>()).ShipsInReserve.Add(Ship);
			}
		
		// Finish up
		Destroy(gameObject);
		}
	else
		{ // Not enough money
		// Nothing is charged or changed; only the failure sound plays.
		GameObject.Find("FailureClickSound").SendMessage("PlayAudio");
		}
	}

public void CheckIfLootedOrDestroyed()
{
UnitManager.GetInstance().CheckIfInDoNotLoadList(gameObject);
}
}
