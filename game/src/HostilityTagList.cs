/*
 * Holds three fixed-size tag arrays for each faction: one for hostile tags, one for friendly tags
 * and one for neutral tags. The values are set in the inspector. The class has no methods of its
 * own, so any lookup in these lists is done by other components that read the fields.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class HostilityTagList : MonoBehaviour {
	/// <summary>
	/// Each tag array starts with ten null slots until filled by serialization or in the inspector.
	/// </summary>
	public string[] PlayerHostileTags = new string[10];
	public string[] PlayerFriendlyTags = new string[10];
	public string[] PlayerNeutralTags = new string[10];
	/// <summary>
	/// Unlike the fixed tag arrays, this is a growable UnityScript Array that starts empty.
	/// </summary>
	public UnityScript.Lang.Array PlayerHostileUnitsList = new UnityScript.Lang.Array();
	public string[] PirateHostileTags = new string[10];
	public string[] PirateFriendlyTags = new string[10];
	public string[] PirateNeutralTags = new string[10];
	public string[] TerranAllianceHostileTags = new string[10];
	public string[] TerranAllianceFriendlyTags = new string[10];
	public string[] TerranAllianceNeutralTags = new string[10];
	public string[] HydraHostileTags = new string[10];
	public string[] HydraFriendlyTags = new string[10];
	public string[] HydraNeutralTags = new string[10];
	public string[] RogueHydraHostileTags = new string[10];
	public string[] RogueHydraFriendlyTags = new string[10];
	public string[] RogueHydraNeutralTags = new string[10];
	public string[] CivilianHostileTags = new string[10];
	public string[] CivilianFriendlyTags = new string[10];
	public string[] CivilianNeutralTags = new string[10];
	public string[] IndependentHostileTags = new string[10];
	public string[] IndependentFriendlyTags = new string[10];
	public string[] IndependentNeutralTags = new string[10];
}
