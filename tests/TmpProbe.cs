using System;
using System.IO;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class TmpProbe
{
	readonly ITestOutputHelper o;
	public TmpProbe(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Probe()
	{
		Program.Run(new StringReader(File.ReadAllText("/tmp/les/probe.txt")), new StringWriter());
		GameObject st = GameObject.Find("TA BattleCruiserR");
		SpaceStationEncounter s = (SpaceStationEncounter)st.GetComponent(typeof(SpaceStationEncounter));
		Transform p = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip;
		o.WriteLine("station " + st.transform.position + " player " + p.position + " range " + s.ModRange + " within " + s.PlayerWithinRangeBool + " active " + s.StationActive + " units " + UnitManager.GetInstance().PlayerUnitsList.length + " combat " + UnitManager.GetInstance().CombatInProgress());
		SpaceShip d = (SpaceShip)p.GetComponent(typeof(SpaceShip)); o.WriteLine("state " + d.CurrentMovementState + " vel " + p.rigidbody.velocity); o.WriteLine("time " + Time.timeScale + " speed " + d.Speed + " maxv " + d.GetSpeed()); o.WriteLine("hide " + GUITest.GetInstance().HideObjectGui + " dis " + GUITest.GetInstance().GuiDisabled);
	}
}
