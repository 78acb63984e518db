using UnityEngine;

	
/// <summary>
/// Component with empty Start and Update; it currently does nothing.
/// </summary>
[System.Serializable]
public class MessageWindowCopy : MonoBehaviour {

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
