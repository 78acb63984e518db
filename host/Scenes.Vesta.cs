// Vesta: her sphere held by lightning rods, and her capture, mission 16.
using UnityEngine;

public static partial class Scenes
{
	// Vesta (CaptureVestaScript on "Vesta Capture", mission 16 "The Sacret Fire"): Vesta's sphere, its parts under
	// "Mesh/vESTA" (each a RandomExplodeTimer), held by two lightning rods (each a LightningTargeter striking from its
	// start to its end), each an object's hull (ObjectStructure: its damage destroys it) tagged "Enemy", so that a right click
	// attacks it. Both rods destroyed explode the sphere; her core scanned (its ScanObject) sends the trigger 777,
	// a player's drone for Vesta's core (a Dii: the drone brings it aboard, PickupLoot), whose taking brings Vesta to Ceres (her closing dialog, 30) and
	// completes the mission.
	static readonly Thing[] Vesta =
	{
		new Thing("Vesta Capture", ""),
		new Thing("Vesta", ""),
		new Thing("Vesta/Mesh", ""),
		new Thing("Vesta/Mesh/vESTA", ""),
		new Thing("Vesta/Mesh/vESTA/Shell1", "", "RandomExplodeTimer"),
		new Thing("Vesta/Mesh/vESTA/Shell2", "", "RandomExplodeTimer"),
		new Thing("Vesta/Core1", "", "ParticleSystem"),
		new Thing("Vesta/Core2", "", "ParticleSystem", "Light"),
		new Thing("Vesta/Orbs", ""),
		// Vesta's core, the Dii that a player's drone brings aboard (PickupLoot hands a CeresObjectScript to Ceres).
		// Scanned (ScanObject), it sends the capture its 777.
		new Thing("Vesta Core", "", "Rigidbody", "SphereCollider", "CeresObjectScript", "ScanObject"),
		new Thing("Lightning Rod 1", "Enemy", "Rigidbody", "BoxCollider", "ObjectStructure"),
		new Thing("Lightning Rod 1/StartLightning", "", "ParticleSystem"),
		new Thing("Lightning Rod 1/EndLightning", "", "ParticleSystem"),
		new Thing("Lightning Rod 2", "Enemy", "Rigidbody", "BoxCollider", "ObjectStructure"),
		new Thing("Lightning Rod 2/StartLightning", "", "ParticleSystem"),
		new Thing("Lightning Rod 2/EndLightning", "", "ParticleSystem")
	};

	static void WireVesta()
	{
		OpenStoryMission("The Sacret Fire", "Vesta");
		GameObject vesta = GameObject.Find("Vesta");
		vesta.transform.position = new Vector3(0f, 0f, 1200f);
		foreach (Transform shell in vesta.transform.Find("Mesh/vESTA"))
		{
			((RandomExplodeTimer)shell.GetComponent(typeof(RandomExplodeTimer))).Explosion = UnityEngine.Engine.CreatePrefab("Explosion");
		}
		GameObject core = GameObject.Find("Vesta Core");
		core.transform.position = vesta.transform.position;
		// Held still, a trigger: the drone takes it by its distance (Drone.Update), and the ship it touches gives its
		// CeresObjectScript, which has no target, no collision.
		core.rigidbody.isKinematic = true;
		core.collider.isTrigger = true;
		((ScanObject)core.GetComponent(typeof(ScanObject))).TriggerObj = GameObject.Find("Vesta Capture").transform;
		((ScanObject)core.GetComponent(typeof(ScanObject))).TriggerValue = 777;
		CeresObjectScript dii = (CeresObjectScript)core.GetComponent(typeof(CeresObjectScript));
		dii.DiiToAdd = "Vesta";
		dii.CeresImpacteffect = UnityEngine.Engine.CreatePrefab("CeresImpactEffect");
		// The thunder of a strike on a ship (LightningTargeter loads five when given none): blank audio prefabs.
		for (int i = Resources.Load("Sounds/AudioPrefabs/AudioThunder 1") == null ? 1 : 6; i <= 5; i++)
		{
			GameObject thunder = UnityEngine.Engine.CreatePrefab("AudioThunder " + i);
			Add(thunder, "AudioSource");
			UnityEngine.Engine.RegisterResource("Sounds/AudioPrefabs/AudioThunder " + i, thunder);
		}
		Transform[] rods = new Transform[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject rod = GameObject.Find("Lightning Rod " + (i + 1));
			rod.transform.position = vesta.transform.position + new Vector3(400f * (2 * i - 1), 0f, 0f);
			rod.rigidbody.useGravity = false;
			LightningTargeter lightning = (LightningTargeter)Add(rod, "LightningTargeter");
			lightning.StartLightning = rod.transform.Find("StartLightning");
			lightning.EndLightning = rod.transform.Find("EndLightning");
			lightning.EndPos = vesta.transform;
			lightning.AudioPrefabs = new GameObject[0];
			rods[i] = rod.transform;
		}
		CaptureVestaScript capture = (CaptureVestaScript)Add(GameObject.Find("Vesta Capture"), "CaptureVestaScript");
		capture.Vesta = vesta.transform;
		capture.VestaOrbs = vesta.transform.Find("Orbs").gameObject;
		capture.VestaObj = core;
		capture.CeresObjMoved = core;
		capture.LightningRod = rods;
		capture.Core1 = (ParticleSystem)vesta.transform.Find("Core1").GetComponent(typeof(ParticleSystem));
		capture.Core2 = (ParticleSystem)vesta.transform.Find("Core2").GetComponent(typeof(ParticleSystem));
		capture.CeresObj = DiiPrefab("Vesta");
		capture.CeresInstPos = vesta.transform;
		capture.CeresCompletionDialog = StoryDialog("CeresVestaCompletion", 30);
	}
}
