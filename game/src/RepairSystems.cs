/// <summary>
/// Turns units of cargo entry TradeAmount[1] into repair points and spends them one point per tick
/// in two endless coroutines: Regenerate adds hit points to ShipStats while Regen is on, and
/// RegenerateArmor raises per-slot armor on each Armor collected by ManageArmorSlots. Start copies
/// the configured rates into the Org fields, caches ShipCargo and ShipStats, and starts the regen
/// coroutines only when both components exist. GatherRepairDataFromModules rebuilds the rates and
/// budget by summing Repair components on modules that are switched on. The toggle methods only
/// flip Regen or ArmorToggle entries, which the coroutines read on their next tick.
/// </summary>
[System.Serializable]
public class RepairSystems : UnityEngine.MonoBehaviour {
	public int RepairArmorAmountAllowed;
	public float RepairPerMineral;
	public float ArmorRegenRateSec;
	public float OrgArmorRegenRateSec;
	public int RepairAmountAllowed;
	public float StructRegenRateSec;
	public float OrgStructRegenRateSec;
	public bool AllRepair;
	public bool Regen;
	/// <summary>
	/// One flag per armor slot; the index is also used as the index into each Armor's cen and
	/// MaxArmor, so those must have at least as many entries.
	/// </summary>
	public bool[] ArmorToggle;
	public bool RepairStructureBool;
	public bool[] RepairArmorBool;
	public ShipCargo ShipCargo;
	public ShipStats ShipStats;
	public UnityEngine.Transform ArmorSlots;
	public UnityScript.Lang.Array ArmorSlotsInUse;
	protected UnityEngine.Transform Int;
	protected int ArmorAtLoc;
	protected int MaxArmorAtLoc;
	public RepairSystems () {
		this.RepairPerMineral = 1;
		this.ArmorRegenRateSec = 1;
		this.OrgArmorRegenRateSec = 1;
		this.StructRegenRateSec = 1;
		this.OrgStructRegenRateSec = 1;
		this.ArmorToggle = new bool[6];
		this.RepairArmorBool = new bool[6];
		this.ArmorSlotsInUse = new UnityScript.Lang.Array();
	}
	public virtual void Start () {
		this.OrgArmorRegenRateSec = ArmorRegenRateSec;
		this.OrgStructRegenRateSec = StructRegenRateSec;
		if ((bool)transform.GetComponent("ShipCargo")) {
			this.ShipCargo = (ShipCargo)(object)transform.GetComponent("ShipCargo");
		}
		if ((bool)transform.GetComponent("ShipStats")) {
			this.ShipStats = (ShipStats)(object)transform.GetComponent("ShipStats");
		}
		this.ArmorSlots = this.transform.Find("ArmorSlots");
		this.StartCoroutine_Auto(this.ManageArmorSlots());
		if ((bool)ShipCargo && (bool)ShipStats) {
			this.StartCoroutine_Auto(this.Regenerate());
			this.StartCoroutine_Auto(this.RegenerateArmor());
		}
	}
	public virtual System.Collections.IEnumerator RegenerateArmor () {
		while (true) {
			// The budget check runs before the toggle check, so a refill can take a cargo unit
			// even for a slot whose toggle is off.
			for (int slot = 0; slot < ArmorToggle.Length; slot++) {
				if (this.RepairArmorAmountAllowed <= 0) {
					this.GetRepairArmorAmountallowed();
				}
				if (this.ArmorToggle[slot] && this.RepairArmorAmountAllowed > 0) {
					System.Collections.IEnumerator armors = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(ArmorSlotsInUse);
					// Each module gains at most one point per slot per tick; with two modules and
					// slot 0 toggled, one tick can spend two points if both are below max.
					while (armors.MoveNext()) {
						object entry = armors.Current;
						if (!(entry is Armor)) {
							entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(Armor));
						}
						Armor module = (Armor)(entry);
						this.ArmorAtLoc = module.cen[slot];
						UnityScript.Lang.UnityRuntimeServices.Update(armors, module);
						this.MaxArmorAtLoc = module.MaxArmor[slot];
						UnityScript.Lang.UnityRuntimeServices.Update(armors, module);
						if (this.ArmorAtLoc < this.MaxArmorAtLoc && this.RepairArmorAmountAllowed > 0) {
							module.cen[slot] = ArmorAtLoc + 1;
							UnityScript.Lang.UnityRuntimeServices.Update(armors, module);
							this.RepairArmorAmountAllowed--;
						}
					}
				}
			}
			yield return new UnityEngine.WaitForSeconds(ArmorRegenRateSec);
		}
	}
	public virtual System.Collections.IEnumerator Regenerate () {
		while (true) {
			if (this.ShipStats.HitPoints < this.ShipStats.MaxHitpoints && this.Regen) {
				if (this.RepairAmountAllowed <= 0) {
					this.GetRepairAmountallowed();
				}
				if (this.RepairAmountAllowed > 0) {
					this.ShipStats.HitPoints = ShipStats.HitPoints + 1;
					this.RepairAmountAllowed--;
				}
			}
			// The value is the delay between ticks, so a larger StructRegenRateSec repairs more
			// slowly.
			yield return new UnityEngine.WaitForSeconds(StructRegenRateSec);
		}
	}
	public virtual System.Collections.IEnumerator ManageArmorSlots () {
		// Runs once after half a second; ArmorSlotsInUse is only appended to and never cleared in
		// this class, so running it again would add the same Armor twice.
		yield return new UnityEngine.WaitForSeconds((float)0.500f);
		System.Collections.IEnumerator slots = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(ArmorSlots);
		while (slots.MoveNext()) {
			object item = slots.Current;
			if (!(item is UnityEngine.Transform)) {
				item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(UnityEngine.Transform));
			}
			UnityEngine.Transform child = (UnityEngine.Transform)item;
			// Only the first child of each slot is checked; empty slots and children without an
			// Armor are skipped.
			if (child.childCount > 0 && (bool)(Armor)(object)child.GetChild(0).GetComponent(typeof(Armor))) {
				this.ArmorSlotsInUse.push((Armor)(object)child.GetChild(0).GetComponent(typeof(Armor)));
				UnityScript.Lang.UnityRuntimeServices.Update(slots, child);
			}
		}
	}
	public virtual void GatherRepairDataFromModules () {
		// Every rate restarts from a base of 1 before module values are added; for example, two
		// active modules with RepairPerMineral 2 give 5. RepairArmorAmountAllowed is not reset
		// here.
		this.Int = ShipStats.InteriorModulePL;
		this.RepairPerMineral = 1;
		this.ArmorRegenRateSec = 1;
		this.OrgArmorRegenRateSec = 1;
		this.RepairAmountAllowed = 0;
		this.StructRegenRateSec = 1;
		this.OrgStructRegenRateSec = 1;
		System.Collections.IEnumerator modules = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(Int);
		while (modules.MoveNext()) {
			object item = modules.Current;
			if (!(item is UnityEngine.Transform)) {
				item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(UnityEngine.Transform));
			}
			UnityEngine.Transform module = (UnityEngine.Transform)item;
			// The module must be tagged Module, have a ModuleBase that is on, and carry a Repair
			// component.
			if (module.tag == "Module" && ((ModuleBase)(object)(module.GetComponent(typeof(ModuleBase)))).ModuleOn && (bool)(Repair)(object)(module.GetComponent(typeof(Repair))))
			{
				Repair repair = (Repair)(object)(module.GetComponent(typeof(Repair)));
				UnityScript.Lang.UnityRuntimeServices.Update(modules, module);
				this.RepairPerMineral += repair.RepairPerMineral;
				this.ArmorRegenRateSec += repair.ArmorRegenRateSec;
				this.OrgArmorRegenRateSec += repair.OrgArmorRegenRateSec;
				this.RepairAmountAllowed += repair.RepairAmountAllowed;
				this.StructRegenRateSec += repair.StructRegenRateSec;
				this.OrgStructRegenRateSec += repair.OrgStructRegenRateSec;
			}
		}
	}
	public virtual void RepairArmorToggle (bool[] toggle) {
		this.ArmorToggle = toggle;
	}
	public virtual void RepairAllArmor (bool boo) {
		int i = 0;
		while (i < ArmorToggle.Length) {
			this.ArmorToggle[i] = boo;
			i++;
		}
	}
	public virtual void RepairArmorNumber (int i) {
		// An index outside the array throws IndexOutOfRangeException, as do ToggleRepairOn and
		// ToggleRepairOff.
		this.ArmorToggle[i] = !this.ArmorToggle[i];
	}
	public virtual void ToggleRepairOn (int i) {
		this.ArmorToggle[i] = true;
	}
	public virtual void ToggleRepairOff (int i) {
		this.ArmorToggle[i] = false;
	}
	public virtual void ToggleRepairStructure (bool toggle) {
		this.Regen = toggle;
	}
	public virtual void GetRepairArmorAmountallowed () {
		if (this.ShipCargo.TradeAmount[1] > 0) {
			// One cargo unit buys RepairPerMineral points, truncated by the cast; 2.5 gives 2, and
			// a value below 1 gives 0, which uses up the unit without any repair.
			this.RepairArmorAmountAllowed = (int)this.RepairPerMineral;
			this.ShipCargo.TradeAmount[1] = this.ShipCargo.TradeAmount[1] - 1;
		} else {
			this.RepairArmorAmountAllowed = 0;
		}
	}
	public virtual void GetRepairAmountallowed () {
		if (this.ShipCargo.TradeAmount[1] > 0) {
			this.RepairAmountAllowed = (int)this.RepairPerMineral;
			this.ShipCargo.TradeAmount[1] = this.ShipCargo.TradeAmount[1] - 1;
			this.Regen = true;
		} else {
			this.RepairAmountAllowed = 0;
			// An empty cargo turns Regen off, so structure repair stays stopped until
			// ToggleRepairStructure or a later refill turns it back on.
			this.Regen = false;
		}
	}
}
