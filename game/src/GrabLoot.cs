using UnityEngine;

/* This script is to pick up the ore and loot in the game      */
/* Normal setup is to have it be a child of the ship in a pilot	*/
/* operated ship													*/
[System.Serializable]
public class GrabLoot : MonoBehaviour {
	/// <summary>
	/// Picks up ore and loot on contact, carries it behind the ship and sends the ship back to
	/// MotherShip.
	/// </summary>
	public bool GatherAuto = false;	// If the ship should attempt to grab loot automaticly

	public GameObject Obj= null;		// The loot object

	protected Vector3 contact = new Vector3();// Position of contact for grab

	public GameObject MotherShip = null;


	/// <summary>
	/// Only objects tagged "Loot" are taken; a new contact replaces any loot already held.
	/// </summary>
	public virtual void OnCollisionEnter (Collision collision){
	if(collision.transform.tag == "Loot")
	  {
			ContactPoint contact = collision.contacts[0];
			Vector3 position = contact.point;
			Obj = collision.gameObject;

			//Set the target to the mothership
			transform.SendMessage("SetTargetDirectionObj", MotherShip);
	   }
	}

	public virtual void Update()
	{
		//If automatic collection
		if(GatherAuto && !Obj)
		{
			GameObject tempobj = FindNearestLoot();
			if(tempobj)
				transform.SendMessage("SetTargetDirectionObj", tempobj);
		}

		if(Obj)
			Obj.transform.position = (transform.up + transform.forward) * -4 + transform.position;

	}

	//Finds the nearest Loot
	public virtual GameObject FindNearestLoot()
	{
		GameObject[] obs = GameObject.FindGameObjectsWithTag("Loot");

		GameObject closest = null;
		int distance = 500;
		Vector3 position = transform.position;

		if(obs != null)
		{
			foreach(GameObject go in obs)
			{ 
				if(go)
				{
					float diff = Vector3.Distance(transform.position, go.transform.position);
					int curDistance = (int)diff;
					// Compares the unrounded distance, but stores it truncated, so later
					// candidates are checked against the whole-number distance.
					if(!(diff >= distance))
					{
						closest = go;
						distance = curDistance;
					}
				}
				else if(obs == null)
					return null;
			}
		}
		return closest;
	}

	public virtual void Main () {
	
	}
}
