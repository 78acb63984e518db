/*
 * Each GUI pass hands drawing to the Captain component on this GameObject, found at Start.
 */
using UnityEngine;

[System.Serializable]
public class CaptainGui : MonoBehaviour
{
	public Captain Capt;
	
	public virtual void Start()
	{
		this.Capt = ((Captain)(GetComponent(typeof(Captain))));
	}

	public virtual void OnGUI()
	{
		Capt.GUIDATA();
	}

	public virtual void Main()
	{
	}

	public CaptainGui()
	{
	}
}
