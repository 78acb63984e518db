// Put on an encounter on the star map: the name of the scene that entering it loads.
using System;
using UnityEngine;

[Serializable]
public class EncounterArea : MonoBehaviour
{
	public string Scene;
}
