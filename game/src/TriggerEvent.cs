/*
 * Watches for tagged ships coming within DistanceToTrigger and, once one does, switches on and/or
 * redirects the GameO objects. Start waits three seconds, then TickTock runs CheckProximity once a
 * second until ObjectsEnabled is true. A ship in range goes to ActivateTrigger, which stores it as
 * TriggerObj, may enable the objects and may start DestGameObjects to send them toward a
 * destination.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TriggerEvent : MonoBehaviour
{
	/// <summary>
	/// When true, Awake deactivates every non-null entry of GameO, so they stay hidden until the
	/// trigger fires.
	/// </summary>
	public bool DisableGameOOnStart;
	public string TagToLookFor = "Player";
	public float DistanceToTrigger=60;
	public Color LightColor = Color.cyan;
	public GameObject[] GameO;
	public bool ActiveGameObjectsOnTrigger;
	public bool AttackTriggerObjects;
	public bool DestIsPlayer;
	public Transform otherDest;
	public bool ObjectsEnabled;
	protected GameObject TriggerObj;
	public GameObject[] Target;
	public GameObject closest;
	public int distance=5000;
	public bool GizmoDraw=false;
	
	public virtual void  Awake ()
	{

		
		if(DisableGameOOnStart)
		{
			foreach ( GameObject triggeredObject in GameO)
			{
				if(triggeredObject)
				{
					triggeredObject.SetActive(false);
				}
			}
		}

	}
	public virtual void Start ()
	{
StartCoroutine( Begin ());
	}
	public virtual    IEnumerator  Begin ()
	{
		yield return new WaitForSeconds(3);
		// If the trigger already fired during the three-second wait, polling never starts.
		if(!ObjectsEnabled)
		StartCoroutine ( TickTock());

	}
	public virtual void  EnableGameObjects ()
	{

		foreach ( GameObject triggeredObject in GameO)
		{

			if(triggeredObject)
			{
				//If Ship
				if(triggeredObject.GetComponent(typeof (SpaceShip)))
				{

					// A ship is shown and restarted only when the unit manager accepts it;
					// otherwise it stays inactive, yet ObjectsEnabled still becomes true.
					if(UnitManager.GetInstance().LoadShip(triggeredObject))
					{

						triggeredObject.SetActive(true);
						triggeredObject.SendMessage("Start");
					
					}

				}
				//Not Ship
				else
				{
					
					triggeredObject.SetActive(true);
					triggeredObject.SendMessage("Start");
					
					
				}

				
			}
		}
		ObjectsEnabled=true;
		

	}
	public virtual    IEnumerator  DestGameObjects ()
	{
		if(DestIsPlayer)
		{
		// With DestIsPlayer, the ship that fired the trigger replaces any otherDest set in the
		// inspector.
		otherDest = TriggerObj.transform;
		}

		yield return new WaitForSeconds(1);

		foreach ( GameObject triggeredObject in GameO)
		{
			if(triggeredObject&&otherDest)
			{
				triggeredObject.SendMessage("TrackAndFollow",otherDest.gameObject,SendMessageOptions.DontRequireReceiver);
			}
		}

	}
	public virtual    IEnumerator  TickTock ()
		{// so we arent constantly calling the ship checks, it will now be called only each second.
			while(true)
			{
				CheckProximity();
				yield return new WaitForSeconds(1);
				// The flag is checked after the wait, so the loop ends up to one second after the
				// trigger fires.
				if(ObjectsEnabled)
					break;
			}
	}
	public virtual void  CheckProximity ()
	{
		// With an empty tag, Target is not refreshed and the previous list is checked again.
		if(TagToLookFor.Length>0)
		Target = GameObject.FindGameObjectsWithTag(TagToLookFor);

		
		if(Target!=null)
		{

			foreach ( GameObject ship in Target)
			{
				if(ship && ship.GetComponent("ShipStats"))
				{
					int shipType = UnityScript.Lang.UnityBuiltins.parseInt((int)((ShipStats)ship.GetComponent(typeof(ShipStats))).ShipType);
					if(shipType>1)
					{
						if(Vector3.Distance(transform.position,ship.transform.position)<DistanceToTrigger){
							// The first ship found in range during one check becomes
							// TriggerObj.
							ActivateTrigger(ship);
							return;
							}
					}
				}//if not null

				
			}//it through the gameobjects
			


			
		}
		
	}
	public virtual void  ActivateTrigger ()
	{
		if(ActiveGameObjectsOnTrigger)
		EnableGameObjects();
		
		
		if(AttackTriggerObjects)
		StartCoroutine( DestGameObjects());
		
		ObjectsEnabled=true;
		
	}
	public virtual void  ActivateTrigger (GameObject go)
	{

		TriggerObj=go;
		if(ActiveGameObjectsOnTrigger)
			EnableGameObjects();
		
		
		if(AttackTriggerObjects)
			StartCoroutine( DestGameObjects());
		
		ObjectsEnabled=true;
		
	}
	public virtual void  OnDrawGizmos ()
	{
if(GizmoDraw)
{
		Gizmos.color = LightColor;
		
		Gizmos.DrawWireSphere(transform.position,DistanceToTrigger);
		
	}
		
	}
}
