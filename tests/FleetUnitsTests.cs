// Fleets, units, formations and the tactical camera: the unit registry, selection and saved groups, formation
// markers, unit moves and the combat camera, played through the game's own scripts.
using System;
using Array = UnityScript.Lang.Array;
using System.Collections;
using UnityEngine;
using Xunit;
using static Scene;

public class FleetUnitsTests
{
	static GameObject Ship(string name, string tag, Vector3 position)
	{
		GameObject ship = new GameObject(name);
		ship.tag = tag;
		ship.transform.position = position;
		return ship;
	}

	// A unit that records the selection messages it gets.
	public class Selectable : MonoBehaviour
	{
		public bool selected;

		public void IsSelected()
		{
			selected = true;
		}

		public void NotSelected()
		{
			selected = false;
		}
	}

	[Fact]
	public void LineFormationAndCreateLinePlaceMarkersInARow()
	{
		UnityEngine.Engine.Reset();
		GameObject holder = new GameObject("Formation");
		holder.transform.position = new Vector3(0, 0, 0);
		LineFormation line = (LineFormation)holder.AddComponent(typeof(LineFormation));
		Array ships = new Array(new object[] { Ship("A", "Player", Vector3.zero), Ship("B", "Player", Vector3.zero), Ship("C", "Player", Vector3.zero) });
		Array markers = line.CreateFormation(ships);
		Assert.Equal(3, markers.length);
		Assert.Equal(new Vector3(2, 0, 0), ((GameObject)markers[2]).transform.position);
		Assert.Equal(holder.transform, ((GameObject)markers[0]).transform.parent);

		GameObject start = new GameObject("Line");
		start.transform.position = new Vector3(0, 0, 10);
		CreateLine create = (CreateLine)start.AddComponent(typeof(CreateLine));
		create.number = 3;
		create.intveral = 5f;
		Frames(1);
		Assert.Equal(4, start.transform.childCount);
		Assert.Equal(new Vector3(5, 0, 10), start.transform.Find("Pos0").position);
		Assert.Equal(new Vector3(20, 0, 10), start.transform.Find("Pos3").position);
	}

	[Fact]
	public void UnitManagerRegistersUnitsByFactionOnce()
	{
		UnityEngine.Engine.Reset();
		UnitManager units = Manager();
		GameObject pirate = Ship("Raider", "Pirates", Vector3.zero);
		units.AddShipUnit(pirate);
		units.AddShipUnit(pirate);
		Assert.Equal(1, units.PirateUnitsList.length);
		Assert.Equal(1, units.allUnitsList.length);
		Assert.Same(pirate, units.GetUnitList("Pirates")[0]);
		// A ship whose save ID is on the do-not-load list (destroyed before) is removed, not registered.
		GameObject wreck = Ship("Lost", "Pirates", Vector3.zero);
		((SaveGameID)wreck.AddComponent(typeof(SaveGameID))).SaveGID = 42;
		units.DoNotLoadList.Add(42);
		units.AddShipUnit(wreck);
		Frames(1);
		Assert.True(wreck == null);
		Assert.Equal(1, units.PirateUnitsList.length);
		units.ClearUnitFromList(pirate);
		Assert.Equal(0, units.PirateUnitsList.length);
	}

	[Fact]
	public void UnitManagerTellsHostileFactionsApart()
	{
		UnityEngine.Engine.Reset();
		UnitManager units = Manager();
		units.PlayerHostileTags = new string[] { "Pirates" };
		Assert.True(units.IsTagHostile("Player", "Pirates"));
		Assert.False(units.IsTagHostile("Player", "Civilian"));
		Assert.False(units.IsTagHostile("Player", "Player"));
		Assert.True(units.IsTagHostile("Player", "Wreck"));
		units.CheckForHostility("Player", "Civilian");
		Assert.True(units.IsTagHostile("Player", "Civilian"));
		Assert.Contains("Pirates", units.PlayerHostileTags);
	}

	// A unit's tag handlers as the ship scripts answer a tag change (TemporaryTagChanger).
	public class Tagger : MonoBehaviour
	{
		public bool added;

		public void SetTag(string tag)
		{
			gameObject.tag = tag;
		}

		public void NotSelected()
		{
		}

		public void AddToUnitManager()
		{
			added = true;
		}
	}

	// A ship's order handlers as the ship scripts answer the UnitManager's move orders.
	public class Mover : MonoBehaviour
	{
		public Vector3 destination;
		public string move = "";

		public void SetDirection(Vector3 point)
		{
			destination = point;
		}

		public void GroupMove(int formation)
		{
			move = "group";
		}

		public void SingleMove()
		{
			move = "single";
		}
	}

	[Fact]
	public void SelectedShipsMoveToAPointKeepingTheirPlaces()
	{
		UnityEngine.Engine.Reset();
		UnitManager units = Manager();
		units.Group = new GameObject("Group");
		GameObject a = Ship("A", "Player", new Vector3(-10, 0, 0));
		GameObject b = Ship("B", "Player", new Vector3(10, 0, 0));
		Mover ma = (Mover)a.AddComponent(typeof(Mover));
		Mover mb = (Mover)b.AddComponent(typeof(Mover));
		units.AddSelectedPlayerUnit(a);
		// Ships lost since they were selected drop out of the selection at the order.
		GameObject lost1 = Ship("Lost1", "Player", Vector3.zero);
		GameObject lost2 = Ship("Lost2", "Player", Vector3.zero);
		units.AddSelectedPlayerUnit(lost1);
		units.AddSelectedPlayerUnit(lost2);
		units.AddSelectedPlayerUnit(b);
		UnityEngine.Object.Destroy(lost1);
		UnityEngine.Object.Destroy(lost2);
		Frames(1);
		units.SetMoveDirection(new Vector3(0, 0, 100), false);
		Assert.Equal(2, units.GetSelectedPlayerUnitsCount());
		Assert.Equal(new Vector3(-10, 0, 100), ma.destination);
		Assert.Equal(new Vector3(10, 0, 100), mb.destination);
		Assert.Equal("group", mb.move);
		units.RemoveSelectedPlayerUnit(a);
		units.SetMoveDirection(new Vector3(50, 0, 0), false);
		Assert.Equal(new Vector3(50, 0, 0), mb.destination);
		Assert.Equal("single", mb.move);
	}

	[Fact]
	public void ASavedGroupIsSelectedAgainByItsNumber()
	{
		UnityEngine.Engine.Reset();
		UnitManager units = Manager();
		UnitDisplayer display = (UnitDisplayer)new GameObject("Gui").AddComponent(typeof(UnitDisplayer));
		new GameObject("Group");
		GameObject[] ships = new GameObject[4];
		for (int i = 0; i < ships.Length; i++)
		{
			ships[i] = Ship("Ship" + i, "Player", new Vector3(i * 10, 0, 0));
			ships[i].AddComponent(typeof(Selectable));
			units.AddSelectedPlayerUnit(ships[i]);
		}
		units.CreateSavedGroup(1);
		Frames(10);
		Group group = (Group)GameObject.Find("Group1").GetComponent(typeof(Group));
		Assert.Equal(4, group.GroupList.length);
		Assert.Equal(new Vector3(15, 0, 0), group.transform.position);
		units.ClearselectedPlayerUnitsList();
		// Two ships given away since the group was saved leave it when it is selected.
		ships[1].tag = "Civilian";
		ships[2].tag = "Civilian";
		units.StartCoroutine(units.SelectGroup(1));
		Frames(5);
		Assert.Equal(2, units.GetSelectedPlayerUnitsCount());
		Assert.True(units.IsSelecteded(ships[3]));
		Assert.Equal(new object[] { ships[0], ships[3] }, group.GroupList.ToBuiltin(typeof(object)));
		Assert.Equal(1, display.GroupSelected);
		Assert.True(((Selectable)ships[0].GetComponent(typeof(Selectable))).selected);
	}

	[Fact]
	public void TheUnitManagerGathersUnitsDebrisAndLootAsLightningTargets()
	{
		UnityEngine.Engine.Reset();
		UnitManager units = Manager();
		GameObject pirate = Ship("Raider", "Pirates", Vector3.zero);
		units.AddShipUnit(pirate);
		GameObject debris = Ship("Debris", "Debris", Vector3.zero);
		GameObject loot = Ship("Crate", "Loot", Vector3.zero);
		Frames(10);
		Assert.Equal(new object[] { pirate, debris, loot }, units.LightningTargets.ToBuiltin(typeof(object)));
	}

	[Fact]
	public void AHackedShipServesThePlayerForAWhileThenGoesBack()
	{
		UnityEngine.Engine.Reset();
		UnitManager units = Manager();
		ShipGUI2 gui = (ShipGUI2)new GameObject("Gui").AddComponent(typeof(ShipGUI2));
		gui.enabled = false;
		GameObject ship = Ship("Raider", "Pirates", Vector3.zero);
		new GameObject("AudioForOrders").transform.parent = ship.transform;
		ship.AddComponent(typeof(Tagger));
		units.AddShipUnit(ship);
		TemporaryTagChanger hack = (TemporaryTagChanger)ship.AddComponent(typeof(TemporaryTagChanger));
		hack.ChangeTags("Player", 1f, true);
		Assert.Equal("Player", ship.tag);
		Assert.Equal(0, units.PirateUnitsList.length);
		Assert.Equal(1, units.PlayerUnitsList.length);
		Frames(30);
		Assert.Equal("Player", ship.tag);
		Assert.InRange(hack.TimeLeft, 0.4f, 0.6f);
		Frames(40);
		Assert.Equal("Pirates", ship.tag);
		Assert.Equal(0, units.PlayerUnitsList.length);
		Assert.Null(ship.GetComponent(typeof(TemporaryTagChanger)));
	}

	// In the carrier's area, the fleet (Gaius's Dominator, the carrier, the corvette) saved as group 1 and given formation 2
	// (F6), the keys two frames apart; the fleet view's Formations page shows F6 with the ships' markers on its centre,
	// from where the player drags two apart in the formation camera's view (the top one each time); closed, the page
	// hands the layout to the group, selected again (F1), and a move order (M, a click on the plane) sends each ship to
	// its own slot of the formation at the clicked point, 80 apart.
	[Fact]
	public void AGroupInFormationTakesTheFormationsSlotsAtTheMovePoint()
	{
		System.IO.StringWriter log = new System.IO.StringWriter();
		Play(log, "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nframes 1\nclick Gaius\nframes 1\n" +
			"click Select\nframes 1\nclick Start\nframes 300\nclick Carrier Fleet\nframes 1\nclick Set course\nframes 700\nclick Enter\nframes 900\n" +
			"key LeftAlt\nkey LeftControl+F1\nkey F1\nkey F6\nclick FleetBtn\nclick Formations\nclick F6\nframes 10\n" +
			"dragat FleetFormationCam Formation6 > -80 0 0\ndragat FleetFormationCam Formation6 > 80 0 0\n" +
			"click Close\nkey F1\nkey M\nclickat left 300 0 300\nframes 3000");
		Vector3[] at = new Vector3[3];
		string[] names = { "Dominator", "Carrier", "Corvette" };
		for (int i = 0; i < 3; i++)
		{
			at[i] = GameObject.Find(names[i]).transform.position;
			Assert.True(Vector3.Distance(at[i], new Vector3(300f, 0f, 300f)) < 100f, names[i] + " " + at[i]);
		}
		float[] apart = { Vector3.Distance(at[0], at[1]), Vector3.Distance(at[1], at[2]), Vector3.Distance(at[0], at[2]) };
		System.Array.Sort(apart);
		Assert.InRange(apart[0], 70f, 90f);
		Assert.InRange(apart[1], 70f, 90f);
		Assert.DoesNotContain("Exception", log.ToString());
	}
}
