// Cetus: the whalers' hunt and the waves that come for them, mission 4.
using UnityEngine;

public static partial class Scenes
{
	// Cetus (CetusforaChangewaves on "Cetus Hunt", mission 4 "Hunting Cetus"): the whalers wait near Cetus; a player's ship near
	// the lead whaler opens Ceres's dialog (10) and the whalers' mining, and Cetus's clouds and the three waves
	// (the script's children Wave1 to Wave3, hidden at its Awake) follow; every wave destroyed plays the closing dialog
	// and completes the encounter; the lead whaler lost fails the mission.
	static readonly Thing[] Cetus =
	{
		new Thing("Cetus Hunt", ""),
		new Thing("Cetus Hunt/Wave1", ""),
		new Thing("Cetus Hunt/Wave2", ""),
		new Thing("Cetus Hunt/Wave3", ""),
		// Cetus and her clouds (CetusRandomCloudScript: three particle systems it starts and stops).
		new Thing("Cetus", "", "ParticleSystem"),
		new Thing("Cetus/Cloud1", "", "ParticleSystem"),
		new Thing("Cetus/Cloud2", "", "ParticleSystem"),
		new Thing("Cetus/Cloud3", "", "ParticleSystem")
	};

	static void WireCetus()
	{
		EncounterMap map = OpenStoryMission("Hunting Cetus", "Cetus");
		GameObject hunt = GameObject.Find("Cetus Hunt");
		GameObject[][] waves = new GameObject[3][];
		for (int w = 0; w < 3; w++)
		{
			waves[w] = new GameObject[2];
			for (int i = 0; i < 2; i++)
			{
				waves[w][i] = StoryShip("Cetus Hunt/Wave" + (w + 1) + "/Raider" + (w * 2 + i + 1), "Enemy", new Vector3(600f * (i - 1) + 300f, 0f, 1500f + 200f * w), true);
			}
		}
		// The whalers' asteroid field, on their way to Cetus: each whaler's MiningAI (MiningAIscript, to which the script sends
		// StartMining) flies it to its mining point (a child the script leaves in place) and sends its drones to the asteroid,
		// whose minerals (MiningAsteroid.MiningMaterial: the script's 100 last their four drones half a minute) last the hunt.
		AsteroidField(null, new Vector3(50f, 0f, 600f));
		GameObject[] asteroids = { GameObject.Find("Asteroid Field/Asteroid") };
		((MiningAsteroid)asteroids[0].GetComponent(typeof(MiningAsteroid))).MiningMaterial = 2000;
		GameObject[] whalers = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			whalers[i] = StoryShip("Whaler " + (i + 1), "Civilian", new Vector3(100f * i, 0f, 200f), true);
			GameObject ai = new GameObject("MiningAI");
			ai.transform.parent = whalers[i].transform.Find("Ship Captain");
			ai.transform.localPosition = Vector3.zero;
			GameObject point = new GameObject("MiningPosition");
			point.transform.parent = ai.transform;
			point.transform.position = new Vector3(100f * i, 0f, 450f);
			MiningAIscript mining = (MiningAIscript)Add(ai, "MiningAIscript");
			mining.Asteroids = asteroids;
			mining.MiningPosition = point.transform;
		}
		Transform cetus = GameObject.Find("Cetus").transform;
		cetus.position = new Vector3(0f, 0f, 1000f);
		CetusRandomCloudScript clouds = (CetusRandomCloudScript)Add(cetus.gameObject, "CetusRandomCloudScript");
		clouds.ParSystem1 = (ParticleSystem)cetus.Find("Cloud1").GetComponent(typeof(ParticleSystem));
		clouds.ParSystem2 = (ParticleSystem)cetus.Find("Cloud2").GetComponent(typeof(ParticleSystem));
		clouds.ParSystem3 = (ParticleSystem)cetus.Find("Cloud3").GetComponent(typeof(ParticleSystem));
		Transform atCetus = StoryDialog("CeresAtCetus", 10);
		Transform atEnd = StoryDialog("CeresCetusEnd", 10);
		// The script's inspector values are set before its Awake, which hides the waves.
		hunt.SetActive(false);
		CetusforaChangewaves script = (CetusforaChangewaves)Add(hunt, "CetusforaChangewaves");
		script.Wave1Ships = waves[0];
		script.Wave2Ships = waves[1];
		script.Wave3Ships = waves[2];
		script.WhalerShips = whalers;
		script.Cetus = cetus;
		script.MissionTrans = map.transform;
		script.DialogAtCetus = atCetus;
		script.DialogAtEndOfMission = atEnd;
		// The hunt is under way on arrival: the whalers wait for the player's ship (EventStarted, set in the scene).
		script.EventStarted = true;
		WireWhalers(map, whalers, cetus);
		hunt.SetActive(true);
	}
}
