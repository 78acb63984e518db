/*
 * Loads prefab GameObjects from Unity Resources folders into one array per category when the
 * component starts, then answers lookups against those arrays. Module prefabs can be turned into a
 * short code, a category prefix plus "#" plus an index (FindMe), and that code can be turned back
 * into the prefab (ReturnObj). The two agree only while each array holds the same entries in the
 * same order when a code is decoded as when it was made. The other lookups search by asset name
 * and return null when nothing matches. Every lookup assumes LoadData has already filled the
 * arrays.
 */
using UnityEngine;
using UnityScript.Lang;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class AllPrefabs : MonoBehaviour
{
	/// <summary>
	/// LoadData replaces each of these arrays with a freshly built one, so any values assigned to
	/// them before Start are discarded.
	/// </summary>
	public GameObject[] CharacterShips;
	public GameObject[] ShipPrefabs;
	public GameObject[] Wrecks;
	public GameObject[] MissilePrefabs;
	public GameObject[] Drones;
	public GameObject[] Debris;
	public GameObject[] PrefabObjects;
	public GameObject[] CargoModules;
	public GameObject[] DroneModules;
	public GameObject[] EnergyModules;
	public GameObject[] EngineModules;
	public GameObject[] FactoriesModules;
	public GameObject[] RepairModules;
	public GameObject[] StructureModules;
	public GameObject[] BridgeModules;
	public GameObject[] ShipAIModules;
	public GameObject[] GunTurretModules;
	public GameObject[] DoubleGunTurretModules;
	public GameObject[] LaserTurretModules;
	public GameObject[] MissileTurretModules;
	public GameObject[] PlasmaTurretModules;
	public GameObject[] PointDefenceModules;
	public GameObject[] RadarModules;
	public GameObject[] ArmorModules;
	/// <summary>
	/// LoadData assigns CaptainPrefab; LootPrefab, Slug, Missile and Torpedo are not assigned
	/// anywhere in this class, and ReturnObjByName hands back Slug, Missile and Torpedo exactly as
	/// they were set.
	/// </summary>
	public GameObject CaptainPrefab;
	public GameObject LootPrefab;
	public GameObject Slug;
	public GameObject Missile;
	public GameObject Torpedo;

	/// <summary>
	/// Unity calls Start once, before this component's first frame update, so a lookup made from
	/// another script's Awake can run before the arrays are filled.
	/// </summary>
	public virtual void  Start ()
	{
		// Nothing else calls LoadData, and every lookup reads the lists it fills.
		LoadData();
	}
	
	/// <summary>
	/// Each block follows the same steps: load every GameObject asset under one Resources path,
	/// size a new array to the loaded count, and copy the assets across with the counter i reset to
	/// 0. The order LoadAll returns is the order of the array, and that order fixes the numbers
	/// FindMe writes into its codes and ReturnObj reads back.
	/// </summary>
	public virtual void  LoadData ()
	{
		// Resources.Load returns null when no asset exists at the path, and nothing here checks
		// for that.
		this.CaptainPrefab = (GameObject) Resources.Load("Other/Captain", typeof(GameObject));
		var _ArmorModules = Resources.LoadAll("Modules/Armor", typeof(GameObject));
		var i = 0;
		// The array length comes from the loaded result, so an empty result gives a zero-length
		// array and every lookup simply finds nothing in it.
		this.ArmorModules = new GameObject[Extensions.get_length(_ArmorModules)];
		// Each element can be cast to GameObject because LoadAll was asked for that type only.
		foreach (GameObject t in _ArmorModules)
		{
			this.ArmorModules[i] = t;
			i++;
		}
		var _DoubleGunTurretModules = Resources.LoadAll("Modules/Turrets/DoubleCannon", typeof(GameObject));
		i = 0;
		this.DoubleGunTurretModules = new GameObject[Extensions.get_length(_DoubleGunTurretModules)];
		foreach (GameObject t in _DoubleGunTurretModules)
		{
			this.DoubleGunTurretModules[i] = t;
			i++;
		}
		var _GunTurretModules = Resources.LoadAll("Modules/Turrets/GunTurret", typeof(GameObject));
		i = 0;
		this.GunTurretModules = new GameObject[Extensions.get_length(_GunTurretModules)];
		foreach (GameObject t in _GunTurretModules)
		{
			this.GunTurretModules[i] = t;
			i++;
		}
		var _LaserTurretModules = Resources.LoadAll("Modules/Turrets/Laser turret", typeof(GameObject));
		i = 0;
		this.LaserTurretModules = new GameObject[Extensions.get_length(_LaserTurretModules)];
		foreach (GameObject t in _LaserTurretModules)
		{
			this.LaserTurretModules[i] = t;
			i++;
		}
		var _MissileTurretModules = Resources.LoadAll("Modules/Turrets/Missile Turret", typeof(GameObject));
		i = 0;
		this.MissileTurretModules = new GameObject[Extensions.get_length(_MissileTurretModules)];
		foreach (GameObject t in _MissileTurretModules)
		{
			this.MissileTurretModules[i] = t;
			i++;
		}
		var _PlasmaTurretModules = Resources.LoadAll("Modules/Turrets/Plasma Turrets", typeof(GameObject));
		i = 0;
		this.PlasmaTurretModules = new GameObject[Extensions.get_length(_PlasmaTurretModules)];
		foreach (GameObject t in _PlasmaTurretModules)
		{
			this.PlasmaTurretModules[i] = t;
			i++;
		}
		var _PointDefenceModules = Resources.LoadAll("Modules/Turrets/PointDefense", typeof(GameObject));
		i = 0;
		this.PointDefenceModules = new GameObject[Extensions.get_length(_PointDefenceModules)];
		foreach (GameObject t in _PointDefenceModules)
		{
			this.PointDefenceModules[i] = t;
			i++;
		}
		var _RadarModules = Resources.LoadAll("Modules/Internal/radar", typeof(GameObject));
		i = 0;
		this.RadarModules = new GameObject[Extensions.get_length(_RadarModules)];
		foreach (GameObject t in _RadarModules)
		{
			this.RadarModules[i] = t;
			i++;
		}
		var _CargoModules = Resources.LoadAll("Modules/Internal/Cargo", typeof(GameObject));
		i = 0;
		this.CargoModules = new GameObject[Extensions.get_length(_CargoModules)];
		foreach (GameObject t in _CargoModules)
		{
			this.CargoModules[i] = t;
			i++;
		}
		// Prints the loaded count next to the copied array's length to the console; the two are
		// equal because the array was sized from that count.
		print(Extensions.get_length(_CargoModules) + "  " + Extensions.get_length(this.CargoModules));
		var _DroneModules = Resources.LoadAll("Modules/Internal/drone modules", typeof(GameObject));
		i = 0;
		this.DroneModules = new GameObject[Extensions.get_length(_DroneModules)];
		foreach (GameObject t in _DroneModules)
		{
			this.DroneModules[i] = t;
			i++;
		}
		var _EnergyModules = Resources.LoadAll("Modules/Internal/Energy", typeof(GameObject));
		i = 0;
		this.EnergyModules = new GameObject[Extensions.get_length(_EnergyModules)];
		foreach (GameObject t in _EnergyModules)
		{
			this.EnergyModules[i] = t;
			i++;
		}
		var _EngineModules = Resources.LoadAll("Modules/Internal/Engine", typeof(GameObject));
		i = 0;
		this.EngineModules = new GameObject[Extensions.get_length(_EngineModules)];
		foreach (GameObject t in _EngineModules)
		{
			this.EngineModules[i] = t;
			i++;
		}
		var _FactoriesModules = Resources.LoadAll("Modules/Internal/Factories", typeof(GameObject));
		i = 0;
		this.FactoriesModules = new GameObject[Extensions.get_length(_FactoriesModules)];
		foreach (GameObject t in _FactoriesModules)
		{
			this.FactoriesModules[i] = t;
			i++;
		}
		var _RepairModules = Resources.LoadAll("Modules/Internal/Repair", typeof(GameObject));
		i = 0;
		this.RepairModules = new GameObject[Extensions.get_length(_RepairModules)];
		foreach (GameObject t in _RepairModules)
		{
			this.RepairModules[i] = t;
			i++;
		}
		var _StructureModules = Resources.LoadAll("Modules/Internal/Structure", typeof(GameObject));
		i = 0;
		this.StructureModules = new GameObject[Extensions.get_length(_StructureModules)];
		foreach (GameObject t in _StructureModules)
		{
			this.StructureModules[i] = t;
			i++;
		}
		var _BridgeModules = Resources.LoadAll("Modules/Bridges", typeof(GameObject));
		i = 0;
		this.BridgeModules = new GameObject[Extensions.get_length(_BridgeModules)];
		foreach (GameObject t in _BridgeModules)
		{
			this.BridgeModules[i] = t;
			i++;
		}
		var _ShipAIModules = Resources.LoadAll("Modules/Ship AI", typeof(GameObject));
		i = 0;
		this.ShipAIModules = new GameObject[Extensions.get_length(_ShipAIModules)];
		foreach (GameObject t in _ShipAIModules)
		{
			this.ShipAIModules[i] = t;
			i++;
		}
		var _CharacterShips = Resources.LoadAll("ShipsPrefabs/CharacterShips", typeof(GameObject));
		i = 0;
		this.CharacterShips = new GameObject[Extensions.get_length(_CharacterShips)];
		foreach (GameObject t in _CharacterShips)
		{
			this.CharacterShips[i] = t;
			i++;
		}
		var _ShipPrefabs = Resources.LoadAll("ShipsPrefabs", typeof(GameObject));
		i = 0;
		this.ShipPrefabs = new GameObject[Extensions.get_length(_ShipPrefabs)];
		foreach (GameObject t in _ShipPrefabs)
		{
			this.ShipPrefabs[i] = t;
			i++;
		}
		var _Wrecks = Resources.LoadAll("ShipsPrefabs/wreckedship", typeof(GameObject));
		i = 0;
		this.Wrecks = new GameObject[Extensions.get_length(_Wrecks)];
		foreach (GameObject t in _Wrecks)
		{
			this.Wrecks[i] = t;
			i++;
		}
		var _Drones = Resources.LoadAll("drones", typeof(GameObject));
		i = 0;
		this.Drones = new GameObject[Extensions.get_length(_Drones)];
		foreach (GameObject t in _Drones)
		{
			this.Drones[i] = t;
			i++;
		}
		var _Debris = Resources.LoadAll("Debris", typeof(GameObject));
		i = 0;
		this.Debris = new GameObject[Extensions.get_length(_Debris)];
		foreach (GameObject t in _Debris)
		{
			this.Debris[i] = t;
			i++;
		}
		var _PrefabObjects = Resources.LoadAll("PrefabObjects", typeof(GameObject));
		i = 0;
		this.PrefabObjects = new GameObject[Extensions.get_length(_PrefabObjects)];
		foreach (GameObject t in _PrefabObjects)
		{
			this.PrefabObjects[i] = t;
			i++;
		}
	}
	
	/// <summary>
	/// Scans Wrecks in order and returns the first entry whose asset name equals the argument, or
	/// null when none does. The argument is compared with the bare name, so a string that includes
	/// folder parts never matches.
	/// </summary>
	public virtual GameObject GetWreck (string PrefabPath)
	{
		var i = 0;
		GameObject[] W = this.Wrecks;
		for (; i < W.Length; i++) if (W[i].name == PrefabPath)
		{
			return W[i];
		}
		return null;
	}
	
	/// <summary>
	/// Does the same name scan as GetWreck over PrefabObjects. Any exception during the scan is
	/// logged together with the requested name, and the method then returns null instead of
	/// throwing.
	/// </summary>
	public virtual GameObject GetPrefabObject (string PrefabPath)
	{
		try
		{
			var i = 0;
			GameObject[] P = this.PrefabObjects;
			for (; i < P.Length; i++) if (P[i].name == PrefabPath)
			{
				return P[i];
			}
		}
		catch (Exception e)
		{
			Debug.LogError(e);
			Debug.LogError("PrefabPath " + PrefabPath);
		}
		return null;
	}
	
	/// <summary>
	/// Maps "Debris" and "Debris1" through "Debris10" to fixed positions 0 to 9 without checking
	/// the names of the entries at those positions; for example, "Debris3" returns Debris[2]. A
	/// fixed position past the number of loaded entries throws IndexOutOfRangeException.
	/// </summary>
	public virtual GameObject GetDebris (string PrefabPath)
	{
		string name = PrefabPath;
		if (name == "Debris" || name == "Debris1")
		{
			return this.Debris[0];
		}
		if (name == "Debris2")
		{
			return this.Debris[1];
		}
		if (name == "Debris3")
		{
			return this.Debris[2];
		}
		if (name == "Debris4")
		{
			return this.Debris[3];
		}
		if (name == "Debris5")
		{
			return this.Debris[4];
		}
		if (name == "Debris6")
		{
			return this.Debris[5];
		}
		if (name == "Debris7")
		{
			return this.Debris[6];
		}
		if (name == "Debris8")
		{
			return this.Debris[7];
		}
		if (name == "Debris9")
		{
			return this.Debris[8];
		}
		if (name == "Debris10")
		{
			return this.Debris[9];
		}
		else
		{
			// Any name not listed above is looked up by a scan of the asset names, with the first
			// match winning and null returned when none matches.
			var i = 0;
			GameObject[] D = this.Debris;
			for (; i < D.Length; i++) if (D[i].name == PrefabPath)
			{
				return D[i];
			}
			return null;
		}
	}
	
	/// <summary>
	/// Encodes a module object as "Prefix#index" by matching its name against the arrays of the
	/// group chosen by its ModuleBase location. It returns null when the object has no ModuleBase
	/// or its location is none of Exterior, Interior or Armor, and string.Empty when the group is
	/// known but no name matches.
	/// </summary>
	public virtual string FindMe (GameObject obj)
	{
		var refStr = obj.name;
		// Objects without a ModuleBase component cannot be encoded at all.
		if (!(obj.GetComponent(typeof(ModuleBase)) != null))
		{
			return null;
		}
		var mloc = ((ModuleBase) obj.GetComponent(typeof(ModuleBase))).ModuleLocation;
		var i = 0;
		// The exterior group tries the six turret arrays in a fixed order, and the first array
		// with a matching name decides the prefix. So a name present in two arrays always encodes
		// with the earlier array's prefix.
		if (mloc == ModuleLoc.Exterior)
		{
			var e = 0;
			GameObject[] D = this.DoubleGunTurretModules;
			// The check D[e] uses Unity's object truth test, which skips entries that are null or
			// destroyed. The counter i advances on every miss, so it equals the array index at the
			// match; for example, a match on the third GunTurretModules entry gives "GTM#2".
			for (; e < D.Length; e++) if (D[e] && refStr == D[e].name)
			{
				return "DGTM#" + i;
			}
			else
			{
				i += 1;
			}
			// The counter is reset before each array so that every code's index counts from the
			// start of its own array.
			i = 0;
			var j = 0;
			GameObject[] T = this.GunTurretModules;
			for (; j < T.Length; j++) if (T[j] && refStr == T[j].name)
			{
				return "GTM#" + i;
			}
			else
			{
				i += 1;
			}
			i = 0;
			var l = 0;
			GameObject[] R = this.LaserTurretModules;
			for (; l < R.Length; l++) if (R[l] && refStr == R[l].name)
			{
				return "LTM#" + i;
			}
			else
			{
				i += 1;
			}
			i = 0;
			var s = 0;
			GameObject[] T0 = this.MissileTurretModules;
			for (; s < T0.Length; s++) if (T0[s] && refStr == T0[s].name)
			{
				return "MTM#" + i;
			}
			else
			{
				i += 1;
			}
			i = 0;
			var m = 0;
			GameObject[] P = this.PlasmaTurretModules;
			for (; m < P.Length; m++) if (P[m] && refStr == P[m].name)
			{
				return "PTM#" + i;
			}
			else
			{
				i += 1;
			}
			i = 0;
			var u = 0;
			GameObject[] P0 = this.PointDefenceModules;
			for (; u < P0.Length; u++) if (P0[u] && refStr == P0[u].name)
			{
				return "PDTM#" + i;
			}
			else
			{
				i += 1;
			}
			return string.Empty;
		}
		else
		{
			// The interior group covers radar, cargo, drone, energy, engine, factory, repair,
			// structure, bridge and ship AI arrays, tried in that order. The radar prefix "RTM" is
			// the one ReturnObj maps back to RadarModules.
			if (mloc == ModuleLoc.Interior)
			{
				i = 0;
				var k = 0;
				GameObject[] R0 = this.RadarModules;
				for (; k < R0.Length; k++) if (R0[k] && refStr == R0[k].name)
				{
					return "RTM#" + i;
				}
				else
				{
					i += 1;
				}
				i = 0;
				var s0 = 0;
				GameObject[] C = this.CargoModules;
				for (; s0 < C.Length; s0++) if (C[s0] && refStr == C[s0].name)
				{
					return "CargIM#" + i;
				}
				else
				{
					i += 1;
				}
				i = 0;
				var t = 0;
				GameObject[] D0 = this.DroneModules;
				for (; t < D0.Length; t++) if (refStr == D0[t].name)
				{
					return "DronIM#" + i;
				}
				else
				{
					i += 1;
				}
				i = 0;
				var q = 0;
				GameObject[] E = this.EnergyModules;
				for (; q < E.Length; q++) if (E[q] && refStr == E[q].name)
				{
					return "EnergIM#" + i;
				}
				else
				{
					i += 1;
				}
				i = 0;
				var n = 0;
				GameObject[] E0 = this.EngineModules;
				for (; n < E0.Length; n++) if (E0[n] && refStr == E0[n].name)
				{
					return "EngIM#" + i;
				}
				else
				{
					i += 1;
				}
				i = 0;
				var n0 = 0;
				GameObject[] F = this.FactoriesModules;
				for (; n0 < F.Length; n0++) if (F[n0] && refStr == F[n0].name)
				{
					return "FactIM#" + i;
				}
				else
				{
					i += 1;
				}
				i = 0;
				var i0 = 0;
				GameObject[] R1 = this.RepairModules;
				for (; i0 < R1.Length; i0++) if (refStr == R1[i0].name)
				{
					return "RepairIM#" + i;
				}
				else
				{
					i += 1;
				}
				i = 0;
				var h = 0;
				GameObject[] S = this.StructureModules;
				for (; h < S.Length; h++) if (S[h] && refStr == S[h].name)
				{
					return "StructIM#" + i;
				}
				else
				{
					i += 1;
				}
				i = 0;
				var g = 0;
				GameObject[] B = this.BridgeModules;
				for (; g < B.Length; g++) if (B[g] && refStr == B[g].name)
				{
					return "BridgeIM#" + i;
				}
				else
				{
					i += 1;
				}
				i = 0;
				var f = 0;
				GameObject[] S0 = this.ShipAIModules;
				for (; f < S0.Length; f++) if (S0[f] && S0[f] && refStr == S0[f].name)
				{
					return "ShipAIIM#" + i;
				}
				else
				{
					i += 1;
				}
				return string.Empty;
			}
			else
			{
				// The armor group searches only ArmorModules.
				if (mloc == ModuleLoc.Armor)
				{
					i = 0;
					var o = 0;
					GameObject[] A = this.ArmorModules;
					for (; o < A.Length; o++) if (A[o] && refStr == A[o].name)
					{
						return "ArmM#" + i;
					}
					else
					{
						i += 1;
					}
					return string.Empty;
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns null for every input.
	/// </summary>
	public virtual GameObject ReturnShipByName (string Str)
	{
		return null;
	}
	
	/// <summary>
	/// Three fixed names return the Slug, Missile and Torpedo fields directly. Any other name is
	/// matched against Drones and then each module array in turn, and the first array holding that
	/// asset name wins. This search order differs from FindMe's, so a name shared by two arrays can
	/// resolve to a different array than the one its code names.
	/// </summary>
	public virtual GameObject ReturnObjByName (string Str)
	{
		if (Str == "Bullet")
		{
			return this.Slug;
		}
		if (Str == "Missile_A")
		{
			return this.Missile;
		}
		if (Str == "Torpedo_A")
		{
			return this.Torpedo;
		}
		else
		{
			// Drones are searched first, so a drone prefab shadows any module of the same name.
			var k = 0;
			GameObject[] P = this.Drones;
			for (; k < P.Length; k++) if (Str == P[k].name)
			{
				return P[k];
			}
			var l = 0;
			GameObject[] D = this.DoubleGunTurretModules;
			for (; l < D.Length; l++) if (Str == D[l].name)
			{
				return D[l];
			}
			var s = 0;
			GameObject[] T = this.GunTurretModules;
			for (; s < T.Length; s++) if (Str == T[s].name)
			{
				return T[s];
			}
			var u = 0;
			GameObject[] L = this.LaserTurretModules;
			for (; u < L.Length; u++) if (L[u] && Str == L[u].name)
			{
				return L[u];
			}
			var m = 0;
			GameObject[] T0 = this.MissileTurretModules;
			for (; m < T0.Length; m++) if (Str == T0[m].name)
			{
				return T0[m];
			}
			var p = 0;
			GameObject[] P0 = this.PlasmaTurretModules;
			for (; p < P0.Length; p++) if (Str == P0[p].name)
			{
				return P0[p];
			}
			var u0 = 0;
			GameObject[] P1 = this.PointDefenceModules;
			for (; u0 < P1.Length; u0++) if (Str == P1[u0].name)
			{
				return P1[u0];
			}
			var o = 0;
			GameObject[] R = this.RadarModules;
			for (; o < R.Length; o++) if (Str == R[o].name)
			{
				return R[o];
			}
			var k0 = 0;
			GameObject[] C = this.CargoModules;
			for (; k0 < C.Length; k0++) if (Str == C[k0].name)
			{
				return C[k0];
			}
			var t = 0;
			GameObject[] D0 = this.DroneModules;
			for (; t < D0.Length; t++) if (Str == D0[t].name)
			{
				return D0[t];
			}
			var q = 0;
			GameObject[] E = this.EnergyModules;
			for (; q < E.Length; q++) if (Str == E[q].name)
			{
				return E[q];
			}
			var n = 0;
			GameObject[] E0 = this.EngineModules;
			for (; n < E0.Length; n++) if (Str == E0[n].name)
			{
				return E0[n];
			}
			var n0 = 0;
			GameObject[] F = this.FactoriesModules;
			for (; n0 < F.Length; n0++) if (Str == F[n0].name)
			{
				return F[n0];
			}
			var i0 = 0;
			GameObject[] R0 = this.RepairModules;
			for (; i0 < R0.Length; i0++) if (Str == R0[i0].name)
			{
				return R0[i0];
			}
			var h = 0;
			GameObject[] S = this.StructureModules;
			for (; h < S.Length; h++) if (Str == S[h].name)
			{
				return S[h];
			}
			var g = 0;
			GameObject[] B = this.BridgeModules;
			for (; g < B.Length; g++) if (Str == B[g].name)
			{
				return B[g];
			}
			var f = 0;
			GameObject[] S0 = this.ShipAIModules;
			for (; f < S0.Length; f++) if (S0[f] && Str == S0[f].name)
			{
				return S0[f];
			}
			var j = 0;
			GameObject[] A = this.ArmorModules;
			for (; j < A.Length; j++) if (Str == A[j].name)
			{
				return A[j];
			}
			// Returns null when no array holds an entry with that name.
			return null;
		}
	}
	
	/// <summary>
	/// Decodes a code made by FindMe: the text before the first "#" picks the array and the digits
	/// after it index that array. For example, "EngIM#1" gives Ref "EngIM" and index 1, and returns
	/// EngineModules[1]. A round trip works, so FindMe producing "LTM#0" means ReturnObj("LTM#0")
	/// returns LaserTurretModules[0], as long as the arrays are unchanged.
	/// </summary>
	public virtual GameObject ReturnObj (string Str)
	{
		try
		{
			// An empty string skips decoding and ends in null.
			if (Str.Length != 0)
			{
				// A string without "#" makes IndexOf return -1, and Substring(0, -1) throws; the
				// catch below turns that into null.
				var Ref = Str.Substring(0, Str.IndexOf("#"));
				// Text after "#" that is not an integer makes int.Parse throw, and that case also
				// ends in null.
				var index = int.Parse(Str.Substring(Str.IndexOf("#") + 1));
				// The accepted prefixes are those FindMe writes, and the test for each runs in
				// turn until one matches.
				if (Ref == "BridgeIM")
				{
					return this.BridgeModules[(index)];
				}
				else
				{
					if (Ref == "ShipAIIM")
					{
						return this.ShipAIModules[(index)];
					}
					else
					{
						if (Ref == "DGTM")
						{
							return this.DoubleGunTurretModules[(index)];
						}
						else
						{
							if (Ref == "GTM")
							{
								return this.GunTurretModules[(index)];
							}
							else
							{
								if (Ref == "LTM")
								{
									return this.LaserTurretModules[(index)];
								}
								else
								{
									if (Ref == "MTM")
									{
										return this.MissileTurretModules[(index)];
									}
									else
									{
										if (Ref == "PTM")
										{
											return this.PlasmaTurretModules[(index)];
										}
										else
										{
											if (Ref == "PDTM")
											{
												return this.PointDefenceModules[(index)];
											}
											else
											{
												if (Ref == "RTM")
												{
													return this.RadarModules[(index)];
												}
												else
												{
													if (Ref == "CargIM")
													{
														return this.CargoModules[(index)];
													}
													else
													{
														if (Ref == "DronIM")
														{
															return this.DroneModules[(index)];
														}
														else
														{
															if (Ref == "EnergIM")
															{
																return this.EnergyModules[(index)];
															}
															else
															{
																if (Ref == "EngIM")
																{
																	return this.EngineModules[(index)];
																}
																else
																{
																	if (Ref == "FactIM")
																	{
																		return this.FactoriesModules[(index)];
																	}
																	else
																	{
																		if (Ref == "RepairIM")
																		{
																			return this.RepairModules[(index)];
																		}
																		else
																		{
																			if (Ref == "StructIM")
																			{
																				return this.StructureModules[(index)];
																			}
																			else
																			{
																				if (Ref == "ArmM")
																				{
																					return this.ArmorModules[(index)];
																				}
																				else
																				{
																					// An unrecognised prefix returns null even when the
																					// index part parsed.
																					return null;
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		catch (Exception)
		{
			// Every failure becomes null: a null argument, a missing "#", a bad number or an index
			// outside the chosen array.
			return null;
		}
		return null;
	}
}
