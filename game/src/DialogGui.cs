/*
 * Hands immediate-mode GUI drawing to the sibling DialogTreeScript, cached in Start, by calling
 * GUIDATA on every OnGUI pass.
 */
using UnityEngine;

[System.Serializable]
public class DialogGui : MonoBehaviour
{
	public DialogTreeScript DialogG;

	public DialogGui()
	{
	}

	public virtual void Start()
	{
		DialogG = ((DialogTreeScript) (GetComponent(typeof (DialogTreeScript))));
	}

	public virtual void OnGUI()
	{
		DialogG.GUIDATA();
	}

	public virtual void Main()
	{
	}
}
