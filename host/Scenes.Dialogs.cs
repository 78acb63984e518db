// The dialogs that the areas' ships hold (AllSceneFiles.txt, "CombatScene"): the ore hauler's dialog tree.
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	// The ore hauler, a civilian freighter with its dialog tree (DialogTreeScript, its text under
	// "CombatScene/NOCAPT-DialogTreeOreHauler."): the root page, whose first answer leads to the cargo page, which has
	// its way back to the root. The root opens when the player's ship comes near (DialogTreeTrigger, by proximity), its
	// first line into the dialog log.
	static void WireOreHauler()
	{
		NoDialogAudio();
		GameObject hauler = BuildShip("Ore Hauler", global::Type.Freighter, "Civilian", new string[0]);
		hauler.transform.position = new Vector3(-80f, 5f, -60f);
		GameObject root = new GameObject("DialogTreeOreHauler");
		root.transform.parent = hauler.transform;
		GameObject cargo = new GameObject("Cargo");
		cargo.transform.parent = root.transform;
		DialogTreeScript cargoPage = (DialogTreeScript)Add(cargo, "DialogTreeScript");
		DialogTreeScript rootPage = (DialogTreeScript)Add(root, "DialogTreeScript");
		Serialized(cargoPage);
		Serialized(rootPage);
		// Each page's lines and answers, as many as its text holds (filled from the text by the root).
		rootPage.DialogString = new string[1];
		rootPage.ResponeOptions = new string[2];
		cargoPage.DialogString = new string[1];
		cargoPage.ResponeOptions = new string[1];
		cargoPage.Root = root.transform;
		rootPage.responseLink = new Transform[] { cargo.transform, null };
		DialogTreeTrigger near = (DialogTreeTrigger)Add(root, "DialogTreeTrigger");
		Serialized(near);
		near.@event = TriggerOn.Proximity;
		near.DistanceTrigger = 300f;
		near.TargetTriggerIsPlayer = true;
		near.MessageOrigin = hauler.transform;
		near.DialogToTrigger = rootPage;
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
