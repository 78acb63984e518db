using UnityEngine;
using System.Collections;

[System.Serializable]
public class ResetRigidbodyDrags : MonoBehaviour {


	public float OrgTorgue = 1.0f; // This is for the Torgue
	public float OrgDrag = 1.0f; // this is for how much the object is slowed down in space
	
	public float WaitTime = 3;
	public void Start () {
	StartCoroutine(WaitaBit());
	}

	public IEnumerator WaitaBit() 
    {
    print("Waiting");
    yield return new WaitForSeconds (WaitTime);
    // Drag is restored only after WaitTime seconds. The component then removes itself, so this
    // happens once.
    rigidbody.drag = OrgDrag;
    rigidbody.angularDrag = OrgTorgue;
    Destroy(this);
    }
}
