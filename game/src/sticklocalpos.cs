/*
 * Records the local position on Awake and reimposes it every frame.
 */
using UnityEngine;

[System.Serializable]
public class sticklocalpos : MonoBehaviour {

	public Vector3 LocalPos;

	public void Awake(){

		LocalPos = transform.localPosition;
	}
	public void Update () {
	
		transform.localPosition = LocalPos;

	}
}
