using System;
using UnityEngine;
/// <summary>
/// Keeps its object through scene loads.
/// </summary>
[Serializable]
public class DontDestroyMeOnLoad : MonoBehaviour
{
	public virtual void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}

	public virtual void Main()
	{
	}

}
