/*
 * Holds an inspector-assigned array of loot GameObjects and has no behaviour of its own.
 */
using UnityEngine; using Boo.Lang.Runtime; 
using Boo.Lang.Compiler;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;


[System.Serializable]
public class LootMeshList : MonoBehaviour {

	public GameObject[] LootMeshes;
	public virtual void Main() { }
}
