/*
 * Serializable faction record holding a name, fixed ten-slot hostile, friendly and neutral tag
 * arrays, and UnityScript lists for units by relation and for missiles.
 */
using System;

[Serializable]
public class Faction {

    public string           name;
    public string[]         HostileTags = new string[10];  
    public string[]         FriendlyTags = new string[10];
    public string[]         NeutralTags = new string[10];

    public UnityScript.Lang.Array HostileUnitsList = new UnityScript.Lang.Array();
    public UnityScript.Lang.Array FriendlyUnitsList = new UnityScript.Lang.Array();
    public UnityScript.Lang.Array NeutralUnitsList = new UnityScript.Lang.Array();

    public UnityScript.Lang.Array MissileList = new UnityScript.Lang.Array();


}
