// The areas that only their entry scripts name (no mission or other script names them): the host names each after its
// script, a body on the map of that name.
using UnityEngine;

public static partial class Scenes
{
	// Caesar (CaesarEnterArea on "Caesar Entry"): the camera on the player's ship and the area's name, the first line of
	// TextFiles/AreaNames, in the notices' queue.
	static readonly Thing[] Caesar = { new Thing("Caesar Entry", "", "CaesarEnterArea") };

	// The Acheron cloud (EnterAcheronCloud on "Acheron Entry"): 3 s in, Ceres's dialog (1212) once Ceres is found
	// (CeresAIManager.CeresFound), once.
	static readonly Thing[] Acheron = { new Thing("Acheron Entry", "", "EnterAcheronCloud") };

	static void WireEntryArea(string scene)
	{
		if (scene == "Caesar")
		{
			CaesarEnterArea caesar = (CaesarEnterArea)GameObject.Find("Caesar Entry").GetComponent(typeof(CaesarEnterArea));
			caesar.Line1Numb = 0;
			caesar.Line2Numb = -1;
			return;
		}
		((EnterAcheronCloud)GameObject.Find("Acheron Entry").GetComponent(typeof(EnterAcheronCloud))).Dialog = StoryDialog("CeresAcheronCloud", 1212);
	}
}
