/*
 * Forces a full garbage collection every interval frames, so the default 30 collects once per 30
 * frames. An interval of zero throws a divide-by-zero exception.
 */
using UnityEngine; using Boo.Lang.Runtime; 
using Boo.Lang.Compiler;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class MemoryManagement : MonoBehaviour {

	public int interval = 30;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (Time.frameCount % interval == 0)
			System.GC.Collect();
	}
	public virtual void Main() { }
}
