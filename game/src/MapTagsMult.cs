using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Gathers every descendant GameObject of this one, excluding itself.
/// </summary>
[System.Serializable]
public class MapTagsMult : MonoBehaviour {

	public GameObject[] allChildren;
	
	public List<GameObject> children = new List<GameObject>(); 
		
	
	
	// Use this for initialization
	public void Start () {
		// The object is hidden from the start; FindChildren still works while inactive since
		// GetComponentsInChildren is asked to include inactive objects.
		gameObject.SetActive(false);

	}
	
	public void FindChildren() {	
		
        Transform[] allChildren_ = GetComponentsInChildren<Transform>(true);
		children = new List<GameObject>(); 
		
		foreach(Transform child in allChildren_)
		{ 
			// GetComponentsInChildren also returns this transform, which is skipped here.
			if(child != transform) children.Add(child.gameObject);
			
		}
		
		allChildren = children.ToArray();
		
	}
		
}
