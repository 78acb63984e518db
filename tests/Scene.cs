// The helpers that many test files share: building scene objects, stepping frames, registering resources and
// playing host commands.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

static class Scene
{
	// From the start as Domitianus (his corvette "Leaf on the Wind") into the trade station's area, docked at the station.
	public const string DockedAtTheStation = "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nframes 1\n" +
		"click Domitianus\nframes 1\nclick Select\nframes 1\nclick Start\nframes 300\nclick Trade Station\nframes 1\nclick Set course\nframes 500\n" +
		"click Enter\nframes 900\nclick OpenStation\nframes 70\n";

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			UnityEngine.Engine.Step();
		}
	}

	public static T Add<T>(GameObject g) where T : Component
	{
		return (T)g.AddComponent(typeof(T));
	}

	public static GameObject Make(string path, string tag, params System.Type[] components)
	{
		int slash = path.LastIndexOf('/');
		GameObject g = new GameObject(path.Substring(slash + 1));
		if (slash >= 0)
		{
			g.transform.parent = GameObject.Find(path.Substring(0, slash)).transform;
		}
		if (tag != "")
		{
			g.tag = tag;
		}
		foreach (System.Type t in components)
		{
			g.AddComponent(t);
		}
		return g;
	}

	public static GameObject Child(GameObject parent, string name)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent.transform;
		g.transform.localPosition = Vector3.zero;
		return g;
	}

	public static void Wake(params Component[] parts)
	{
		foreach (Component c in parts)
			c.gameObject.SetActive(true);
	}

	// A click of the mouse's left button on the control with the text.
	public static void Click(string text)
	{
		Input.PressMouseButton(0);
		Input.ReleaseMouseButton(0);
		GUI.Click = text;
		Frames(1);
	}

	// A fresh engine with the game's text files.
	public static void Begin()
	{
		UnityEngine.Engine.Reset();
		string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
		{
			string path = Path.GetRelativePath(folder, file).Replace('\\', '/');
			UnityEngine.Engine.RegisterResource(path.Substring(0, path.Length - Path.GetExtension(path).Length), new TextAsset(File.ReadAllText(file)));
		}
		Time.timeScale = 1f;
		PlayerPrefs.SetInt("Language", 0);
	}

	// The label files that the host registers from game/Resources.
	public static void TextFiles()
	{
		foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", "TextFiles")))
		{
			UnityEngine.Engine.RegisterResource("TextFiles/" + Path.GetFileNameWithoutExtension(file), new TextAsset(File.ReadAllText(file)));
		}
	}

	public static string Play(string commands)
	{
		StringWriter output = new StringWriter();
		Assert.Equal(0, Program.Run(new StringReader(commands), output));
		return output.ToString();
	}

	// Runs the host on the commands; what the scripts log (exceptions too) goes to the log.
	public static string Play(string commands, TextWriter log)
	{
		return Play(log, commands);
	}

	// The host's lines with the test's steps (Actions) between them; what the scripts throw goes to the log.
	public static string Play(TextWriter log, params object[] items)
	{
		StringWriter output = new StringWriter();
		TextWriter error = Console.Error;
		Console.SetError(log);
		try
		{
			Assert.Equal(0, Program.Run(new Script(items), output));
		}
		finally
		{
			Console.SetError(error);
		}
		return output.ToString();
	}

	// The engine starts afresh with what a battle scene holds: the game's text files, the damage popup, the unit
	// manager (pirates and the Terran Alliance at war), the game settings and the event manager.
	public static UnitManager Battle()
	{
		UnityEngine.Engine.Reset();
		TextFiles();
		UnityEngine.Engine.RegisterResource("Other/DamagePopup", UnityEngine.Engine.CreatePrefab("DamagePopup"));
		UnitManager units = Manager();
		units.TerranAllianceHostileTags = new string[] { "Pirates" };
		units.PirateHostileTags = new string[] { "Terran Alliance" };
		new GameObject("Game").AddComponent(typeof(GameSettings));
		new GameObject("EventGManager");
		return units;
	}

	// The named level, loaded with none of the host's objects.
	public static void LoadEmpty(string level)
	{
		Action<string> setup = UnityEngine.Engine.SceneSetup;
		UnityEngine.Engine.SceneSetup = null;
		UnityEngine.Engine.LoadLevel(level);
		UnityEngine.Engine.SceneSetup = setup;
	}

	// A battle scene's objects that drones and ships reach (in the named level, loaded empty, where one is given): the
	// game's text files, the unit manager (pirates hostile to the player), the game settings, the combat camera.
	public static void DroneBattle(string level = null)
	{
		UnityEngine.Engine.Reset();
		if (level != null)
		{
			LoadEmpty(level);
		}
		TextFiles();
		Manager().PlayerHostileTags = new string[] { "Pirates" };
		new GameObject("Game").AddComponent(typeof(GameSettings));
		((CameraClickLookAt2)Make("CombatCamera", "MainCamera", typeof(Camera)).AddComponent(typeof(CameraClickLookAt2))).enabled = false;
	}

	// A mothership with a drone bay: the drone handler, its cargo, a drone module for capacity, a long radar and its
	// captain with his perks.
	public static DroneHandler Mothership(GameObject[] prefabs)
	{
		GameObject ship = Ship("Mother", "Player", Vector3.zero, 100).gameObject;
		Child(ship, "DroneSpawnPosition").transform.localPosition = new Vector3(0, -12, 0);
		Child(ship, "DroneFollowPoints");
		Child(ship, "AudioForOrders");
		GameObject bay = Child(ship.transform.Find("InteriorModules").gameObject, "Drone Bay");
		bay.tag = "Module";
		((ModuleBase)bay.AddComponent(typeof(ModuleBase))).ModuleOn = true;
		((DroneModule)bay.AddComponent(typeof(DroneModule))).MaxDronesNumber = 4;
		ship.AddComponent(typeof(ShipCargo));
		// The ship's power loop stays off: its battery is full and its radar reaches far.
		ShipStats stats = (ShipStats)ship.GetComponent(typeof(ShipStats));
		stats.enabled = false;
		stats.CurrentEnergy = 1000;
		stats.RadarRange = 2000;
		GameObject captain = Child(ship, "Ship Captain");
		Child(captain, "Perks");
		stats.Perks = (PerkHandler)captain.AddComponent(typeof(PerkHandler));
		DroneHandler handler = (DroneHandler)ship.AddComponent(typeof(DroneHandler));
		handler.Drones = prefabs;
		ship.SetActive(true);
		return handler;
	}

	// A ship as a scene holds it: a rigidbody, a box hull, its stats, its drive, its radar signature, with the inspector values set before it wakes.
	public static ShipStats Ship(string name, string tag, Vector3 position, int hitPoints)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		g.tag = tag;
		g.AddComponent(typeof(Rigidbody));
		((Rigidbody)g.GetComponent(typeof(Rigidbody))).useGravity = false;
		((BoxCollider)g.AddComponent(typeof(BoxCollider))).size = new Vector3(20, 20, 20);
		new GameObject("ExteriorModules").transform.parent = g.transform;
		new GameObject("InteriorModules").transform.parent = g.transform;
		g.transform.position = position;
		ShipStats stats = (ShipStats)g.AddComponent(typeof(ShipStats));
		g.AddComponent(typeof(SpaceShip));
		g.AddComponent(typeof(CombatLayerChanger));
		stats.HitPoints = hitPoints;
		stats.MaxHitpoints = hitPoints;
		stats.ArmorModLoc = new float[] { 1, 1, 1, 1, 1, 1 };
		return stats;
	}

	// A gun turret on the ship's bow, as a fitted module: a cannon firing bullets of a fixed damage, ammunition not counted.
	public static GunTurret Gun(ShipStats ship, int damage)
	{
		GameObject gun = new GameObject("Cannon");
		gun.SetActive(false);
		gun.transform.parent = ship.transform.Find("ExteriorModules");
		gun.transform.localPosition = new Vector3(0, 0, 11);
		GunTurret turret = (GunTurret)gun.AddComponent(typeof(GunTurret));
		turret.Projectile = BulletPrefab();
		turret.lowDamage = damage;
		turret.highDamage = damage;
		turret.UsesAmmo = false;
		return turret;
	}

	// A bullet prefab as the gun turrets fire it: its collider starts off and the bullet turns it on.
	public static GameObject BulletPrefab()
	{
		GameObject p = UnityEngine.Engine.CreatePrefab("Bullet");
		Rigidbody body = (Rigidbody)p.AddComponent(typeof(Rigidbody));
		body.useGravity = false;
		((SphereCollider)p.AddComponent(typeof(SphereCollider))).enabled = false;
		((Bullet)p.AddComponent(typeof(Bullet))).Explosion = UnityEngine.Engine.CreatePrefab("Explosion");
		return p;
	}

	// The scene's UnitManager, found by name as the game's scripts find it.
	public static UnitManager Manager()
	{
		return (UnitManager)new GameObject("UnitManager").AddComponent(typeof(UnitManager));
	}
}

// Tests whose frames send what the scripts throw to their own log, which they then check.
public abstract class LoggedScene
{
	protected StringWriter log = new StringWriter();

	// Steps n frames; what the scripts throw goes to the test's log.
	protected void Frames(int n)
	{
		TextWriter error = Console.Error;
		Console.SetError(log);
		try
		{
			for (int i = 0; i < n; i++)
			{
				UnityEngine.Engine.Step();
			}
		}
		finally
		{
			Console.SetError(error);
		}
	}

	protected void Click(string text)
	{
		Input.PressMouseButton(0);
		Input.ReleaseMouseButton(0);
		GUI.Click = text;
		Frames(1);
	}

	// Plays more lines where the host stands.
	protected string Line(string lines)
	{
		StringWriter output = new StringWriter();
		TextWriter error = Console.Error;
		Console.SetError(log);
		try
		{
			foreach (string line in lines.Split('\n'))
			{
				Program.Command(line, output);
			}
		}
		finally
		{
			Console.SetError(error);
		}
		return output.ToString();
	}

	// A hostile attacked and tracked by input lines: brought by the arrow keys into the view's upper part (clear of the
	// panels and the top bar; behind the camera it is panned to from behind), two right clicks on it, then frames until
	// it is destroyed, three minutes at most.
	protected void AttackUntilDestroyed(string path)
	{
		GameObject ship = GameObject.Find(path);
		IntoView(path);
		Line("clickat right " + path + "\nclickat right " + path);
		for (int i = 0; i < 180 && ship; i++)
		{
			Frames(60);
		}
		Assert.False(ship, path);
	}

	// The arrow keys (a key a step of the camera's look-at point) bring the named object into the view's upper part.
	protected void IntoView(string path)
	{
		GameObject ship = GameObject.Find(path);
		for (int i = 0; i < 1000; i++)
		{
			Vector3 seen = Camera.main.WorldToScreenPoint(ship.transform.position);
			string key = seen.z <= 0f || seen.y < 500f ? "DownArrow" : seen.y > 640f ? "UpArrow" : seen.x < 300f ? "LeftArrow" : seen.x > 1000f ? "RightArrow" : null;
			if (key == null)
			{
				break;
			}
			Line("key " + key);
		}
	}

	// Frames, a second at a time, until the condition holds, the given seconds at most.
	protected void Until(Func<bool> done, int seconds)
	{
		for (int i = 0; i < seconds && !done(); i++)
		{
			Frames(60);
		}
	}

	// Starts the host and loads the area by its `load` line; what the scripts throw goes to the test's log.
	protected void Load(string scene)
	{
		Scene.Play("frames 3\nload " + scene + "\nframes 1\n", log);
	}

	// From the start: a new game, a course to the area's body on the map, its Enter and the frames after it. The missions
	// named are opened on the map first, as the story's sender opens them (Ceres's 1, 7, 9 and 13: her talk at the
	// derelict, played in MissionsStoryTests).
	protected void Reach(string body, int frames = 60, string captain = "Domitianus", params int[] opened)
	{
		Scene.Play(log, "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nclick " + captain + "\nclick Select\nclick Start\nframes 300\n",
			(Action)(() => Open(opened)), "click " + body + "\nframes 1\nclick Set course\nframes 900\nclick Enter\nframes " + frames + "\n");
	}

	// The Dii found that a save's load hands CeresAIManager (UploadBoolData), by their index in its list; the manager.
	protected static CeresAIManager HandFoundDii(params int[] indices)
	{
		CeresAIManager manager = (CeresAIManager)GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager));
		bool[] found = new bool[14];
		foreach (int index in indices)
		{
			found[index] = true;
		}
		manager.StartCoroutine(manager.UploadBoolData(found));
		return manager;
	}

	// The missions opened, as the game's own senders broadcast them.
	protected static void Open(params int[] missions)
	{
		foreach (int id in missions)
		{
			GameObject.Find("MissionHandler").BroadcastMessage("ActivateMission", id);
		}
	}

	protected static Transform PlayerShip()
	{
		return ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip;
	}

	protected static MissionScript Mission(string name)
	{
		return (MissionScript)GameObject.Find("MissionHandler/" + name).GetComponent(typeof(MissionScript));
	}

	// No exception went through the named classes' code.
	protected void NoErrors(params string[] classes)
	{
		foreach (string name in classes)
		{
			Assert.False(log.ToString().Contains("at " + name + "."), log.ToString());
		}
	}
}

// The host's input, with steps of the test's own (Actions) between its lines.
public class Script : TextReader
{
	readonly Queue<object> steps = new Queue<object>();

	public Script(params object[] items)
	{
		foreach (object item in items)
		{
			if (item is string)
			{
				foreach (string line in ((string)item).Split('\n'))
				{
					steps.Enqueue(line);
				}
			}
			else
			{
				steps.Enqueue(item);
			}
		}
	}

	public override string ReadLine()
	{
		while (steps.Count > 0)
		{
			object step = steps.Dequeue();
			if (step is Action)
			{
				((Action)step)();
				continue;
			}
			return (string)step;
		}
		return null;
	}
}
