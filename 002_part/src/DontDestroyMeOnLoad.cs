using System;
using UnityEngine;
/// <summary>
/// Declares no Unity callbacks, so attaching it changes nothing at runtime.
/// </summary>
[Serializable]
public class DontDestroyMeOnLoad : MonoBehaviour
{
	public virtual void Main()
	{
	}

}
