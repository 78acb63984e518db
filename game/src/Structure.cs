// A structure module's extra hull points: the ship spends damage on them before its own hull, repairs them and counts them in its hitpoint percentage.
using System;
using UnityEngine;

[Serializable]
public class Structure : MonoBehaviour
{
	public int StructureIncrease;
	public int MaxStructureIncrease;
}
