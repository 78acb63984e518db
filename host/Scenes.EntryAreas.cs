// The areas that only their entry scripts name (no mission or other script names them): the host names each after its
// script, a body on the map of that name.
using UnityEngine;

public static partial class Scenes
{
	// Caesar (CaesarEnterArea on "Caesar Entry"): the camera on the player's ship and the area's name, the first line of
	// TextFiles/AreaNames, in the notices' queue.
	// Huge cargo containers adrift there, waiting for a hauler (the host's place: no script names one), each a body that a
	// hauler's drone tows into line behind it (CargoContainerHuge, found by its tag).
	static readonly Thing[] Caesar =
	{
		new Thing("Caesar Entry", "", "CaesarEnterArea"),
		new Thing("Cargo Container 1", "CargoSection", "BoxCollider", "Rigidbody", "CargoContainerHuge"),
		new Thing("Cargo Container 2", "CargoSection", "BoxCollider", "Rigidbody", "CargoContainerHuge")
	};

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
			for (int i = 1; i <= 2; i++)
			{
				GameObject box = GameObject.Find("Cargo Container " + i);
				box.transform.position = new Vector3(-60f, 0f, -10f + 30f * i);
				((BoxCollider)box.GetComponent(typeof(BoxCollider))).size = new Vector3(8f, 8f, 10f);
				box.rigidbody.useGravity = false;
				box.rigidbody.drag = 1f;
				box.rigidbody.mass = ((CargoContainerHuge)box.GetComponent(typeof(CargoContainerHuge))).rigidbodyMass;
			}
			return;
		}
		((EnterAcheronCloud)GameObject.Find("Acheron Entry").GetComponent(typeof(EnterAcheronCloud))).Dialog = StoryDialog("CeresAcheronCloud", 1212);
	}
}
