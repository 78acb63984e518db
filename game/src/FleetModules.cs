/*
 * Copies each assigned hard point object as a child at this object's position, then removes this
 * component so the copying runs once.
 */
using UnityEngine;

[System.Serializable]
public class FleetModules : MonoBehaviour {

	public Transform[] HardPoints;
	protected bool ObjInPlace;
	
	public virtual void Start (){
		for(var i = 0; i < HardPoints.Length; i++){
			if(HardPoints[i])
			{
				var Model = (GameObject)Instantiate( HardPoints[i].gameObject , transform.position , transform.localRotation);
				Model.name = HardPoints[i].name;
				Model.transform.position = transform.position;
				Model.transform.parent = transform;
			}
		}
		Destroy(this);
	}
}
