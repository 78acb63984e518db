/*
 * An empty MonoBehaviour: the constructor and Main do nothing.
 */
using System;

[Serializable]
public class BasePerkScriptExtractor : UnityEngine.MonoBehaviour
{
	public BasePerkScriptExtractor()
	{
	}

	public virtual void Main()
	{
	}
}
