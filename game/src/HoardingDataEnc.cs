/*
 * Runs an encounter where the player must get data from a transport ship by boarding it or killing
 * its crew, then bring it near a station. Start waits three seconds, then resumes at the stage
 * given by DataRecovered and DataDelivered. CheckTransport polls every tenth of a second. It fails
 * the encounter if the transport is gone. Otherwise it counts boarding time or crew kills until
 * recovery, then starts CheckProximityToStation once a second. If the transport reaches LastPoint,
 * it is sped toward ExitPoint, removed there and the encounter fails.
 */
using System.Collections;
using UnityEngine;

public class HoardingDataEnc : MonoBehaviour {
	public MissionScript MissionS;
	public EncounterMap Enc;
	public Transform Station;
	public Transform TransportShip;
	public ShipCrew TransportShipCrew;
	public object[] MeshColliders;
	/// <summary>
	/// Indexed by Language, entries 0 to 2.
	/// </summary>
	[System.NonSerialized]
	public static string[] MissionFailedText = new string[] {
													"Mission failed, the transport was destroyed before the data was recovered",
													"German Mission failed, the transport was destroyed before the data was recovered",
													"Russian Mission failed, the transport was destroyed before the data was recovered",
													};

	public bool HasBoarder;

	public bool TransportDestroyed;
	/// <summary>
	/// Drops 0.1 per 0.1 s tick while any boarder is present, so 30 means about 30 seconds of
	/// boarding.
	/// </summary>
	public float TimeToGetData = 30;
	public float OrgTime = 30;
	public int NumberToKill = 5;

	public bool DataRecovered;
	public bool DataDelivered;
	public string[] MissionTextExtra;

	public int Language;

	public Transform LastPoint;
	public Transform ExitPoint;
	public GameObject WaypointObj;
	public bool TransportBoosted;

	public IEnumerator Start () {
		// The current field value is the default when no preference is saved.
		Language = PlayerPrefs.GetInt("Language", Language);
		SetLanguage(Language);
		if(TransportShip){
			MeshColliders = TransportShip.GetComponentsInChildren(typeof(Collider));
			TransportShipCrew = TransportShip.GetComponent<ShipCrew>();
		}
		yield return new WaitForSeconds(3);

		if(DataDelivered)
			yield break;
		if(DataRecovered && !DataDelivered ){
			// Same stage change CheckTransport makes on recovery.
			Enc.destnumb = 1;
			InvokeRepeating("CheckProximityToStation", 1, 1);
		}
		else if(!DataRecovered)
			StartCoroutine(CheckTransport());
		else{
			UpdateMissionText();
			if(!DataDelivered)
				InvokeRepeating("CheckProximityToStation", 1, 1);
		}
	}

	public void CheckProximityToStation () {
		if(DataDelivered)
			return;
		// Delivery needs the player's ship within 750 units of the station.
		if(Vector3.Distance(Station.position, GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().PlayerShip.position) < 750){
			transform.SendMessage("TriggerVal", 35);
			DataDelivered = true;
			Enc.TriggerEncounterCompletion();
		}
	}


	public void SetLanguage(int val){
		Language = val;
	}

	public void UpdateMissionText(){
		// Scans MissionHandler's children for MissionID 33; the last match wins.
		foreach(Transform MissScipt in GameObject.Find("MissionHandler").transform){
		 if(MissScipt.GetComponent<MissionScript>().MissionID == 33){
			MissionS = MissScipt.GetComponent<MissionScript>();
		 	}
		}

		// Builds from MissionTextOrg, so repeated calls don't stack the extra text.
		MissionS.MissionText = MissionS.MissionTextOrg + "\n\n" + MissionTextExtra[Language];
	}

	public IEnumerator CheckTransport(){
		while(true){

			if(Enc.MissionStarted){

				// A destroyed transport before recovery fails the encounter with the text for the
				// current language.
				if(!TransportShip && !DataRecovered){

					foreach(Transform MissScipt in GameObject.Find("MissionHandler").transform){
						if(MissScipt.GetComponent<MissionScript>().MissionID == 33){
							MissionS = MissScipt.GetComponent<MissionScript>();
						}

	 				}

	 				MissionS.MissionFailedText = MissionFailedText[Language];

	 				Enc.TriggerEncounterFailure();

	 				yield break;
	 			}


				// Fetched again each tick so that drones attached later are counted.
				MeshColliders = TransportShip.GetComponentsInChildren(typeof(Collider));
				HasBoarder = false;
				foreach(Collider CollBox in MeshColliders){
					if(CollBox.transform.GetComponentInChildren<DroneBoarding>())
						HasBoarder = true;
				}

				if(HasBoarder)
					TimeToGetData -= .1f;

				// Example: five crew killed recovers the data even with no boarding time spent.
				if(TimeToGetData <= 0 || TransportShipCrew.KilledCrew >= NumberToKill){
					DataRecovered = true;
					Enc.destnumb = 1;
					InvokeRepeating("CheckProximityToStation", 1, 1);
					transform.SendMessage("TriggerVal", 30);
					UpdateMissionText();

					// Recalls any drones still attached to the transport.
					foreach(Collider CollBox in MeshColliders){
						CollBox.transform.BroadcastMessage("ReturnToMotherShip", SendMessageOptions.DontRequireReceiver);
					}


					yield break;
				}

				// Once within 200 units of LastPoint, TransportBoosted stays true for the rest of
				// the loop.
				if(LastPoint && Vector3.Distance(TransportShip.transform.position, LastPoint.position) < 200){
					TransportBoosted = true;
					foreach(Collider CollBox in MeshColliders){
						CollBox.transform.BroadcastMessage("ReturnToMotherShip", SendMessageOptions.DontRequireReceiver);
					}

				}

				if(TransportBoosted){


					// Reapplied every tick, steering the transport to ExitPoint at speed modifier
					// 20.
					TransportShip.GetComponent<ShipStats>().SpeedModifer = 20;
					TransportShip.GetComponent<SpaceShip>().SetThrottleSpeedMod(1);
					TransportShip.GetComponent<SpaceShip>().FleetMovement = false;
					TransportShip.SendMessage("SetTargetDirectionObj", ExitPoint.gameObject);
					if(WaypointObj)
						Destroy(WaypointObj);

					if(Vector3.Distance(TransportShip.transform.position, ExitPoint.position) < 200){
						// Removes the transport from unit tracking and loading before destroying
						// it.
						UnitManager.GetInstance().ClearUnitFromList(TransportShip.gameObject);
						UnitManager.GetInstance().MarkAsNotToLoad(TransportShip.transform);
						Destroy(TransportShip.gameObject);
						Enc.TriggerEncounterFailure();
						yield break;
					}

				}
			}
			// Also waits while the mission hasn't started yet.
			yield return new WaitForSeconds(.1f);
		}
	}

}
