// The dialogs that the areas' ships hold (AllSceneFiles.txt, "CombatScene"): the ore hauler's dialog tree.
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	// The ore hauler, a civilian freighter with its dialog tree (its text under "CombatScene/NOCAPT-DialogTreeOreHauler.").
	static void WireOreHauler()
	{
		NoDialogAudio();
		GameObject hauler = BuildShip("Ore Hauler", global::Type.Freighter, "Civilian", new string[0]);
		hauler.transform.position = new Vector3(-80f, 5f, -60f);
		DialogTree(hauler, "DialogTreeOreHauler", "Cargo", 300f);
		// It pushes its ore, an asteroid 25 ahead, that rides with it and adds its mass to the ship's (AsteroidHauler).
		GameObject rock = new GameObject("Asteroid");
		rock.transform.position = hauler.transform.position + hauler.transform.forward * 25f;
		((SphereCollider)Add(rock, "SphereCollider")).radius = 10f;
		Rigidbody body = (Rigidbody)Add(rock, "Rigidbody");
		body.useGravity = false;
		body.mass = 500f;
		((AsteroidHauler)Add(hauler, "AsteroidHauler")).Asteroid = rock;
	}

	// A ship's dialog tree (DialogTreeScript; the root fills every page from its text): the root page, one line and two
	// answers, whose first leads to the second page (one line, one answer that ends the talk), which has its way back
	// to the root. The root opens when the player's ship comes within the distance (DialogTreeTrigger, by proximity),
	// its first line into the dialog log.
	static DialogTreeTrigger DialogTree(GameObject ship, string name, string page, float distance)
	{
		GameObject root = new GameObject(name);
		root.transform.parent = ship.transform;
		GameObject second = new GameObject(page);
		second.transform.parent = root.transform;
		DialogTreeScript secondPage = (DialogTreeScript)Add(second, "DialogTreeScript");
		DialogTreeScript rootPage = (DialogTreeScript)Add(root, "DialogTreeScript");
		Serialized(secondPage);
		Serialized(rootPage);
		// Each page's lines and answers, as many as its text holds (filled from the text by the root).
		rootPage.DialogString = new string[1];
		rootPage.ResponeOptions = new string[2];
		secondPage.DialogString = new string[1];
		secondPage.ResponeOptions = new string[1];
		secondPage.responseLink = new Transform[1];
		secondPage.Root = root.transform;
		rootPage.responseLink = new Transform[] { second.transform, null };
		DialogTreeTrigger near = (DialogTreeTrigger)Add(root, "DialogTreeTrigger");
		Serialized(near);
		near.@event = TriggerOn.Proximity;
		near.DistanceTrigger = distance;
		near.TargetTriggerIsPlayer = true;
		near.MessageOrigin = ship.transform;
		near.DialogToTrigger = rootPage;
		return near;
	}

	// The silent voice a dialog without its own takes (DialogTreeScript, DialogTrigger): a blank placeholder.
	static void NoDialogAudio()
	{
		if (Resources.Load("Sounds/AudioPrefabs/NoDialogAudio") == null)
		{
			GameObject silent = UnityEngine.Engine.CreatePrefab("NoDialogAudio");
			Add(silent, "AudioSource");
			UnityEngine.Engine.RegisterResource("Sounds/AudioPrefabs/NoDialogAudio", silent);
		}
	}

	// An array field that the inspector shows and nothing fills is an empty array in the engine's editor, not null.
	static void Serialized(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.FieldType.IsArray && f.GetValue(c) == null)
			{
				f.SetValue(c, System.Array.CreateInstance(f.FieldType.GetElementType(), 0));
			}
		}
	}
}
