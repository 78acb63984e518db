/*
 * Installs and removes ship modules on the refit screen, and draws the player's stock of trade
 * goods. PlaceModule chooses the slot, evicts any module already there through
 * RemoveModuleFromShip, then parents the new module. It then waits two 0.2-second real-time pauses
 * before re-enabling the module and sending it messages. RemoveModuleFromShip parks a module,
 * inactive, under Modules and tells the ship stats to rebuild. PlayerMinerals uses GUILayout, so
 * it only works when called from OnGUI.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class InventoryAndMod2 : MonoBehaviour
{
	public virtual System.Collections.IEnumerator PlaceModule(Transform HPS, Transform module)
	{
		// Unity's implicit Object test also treats destroyed objects as missing, so either one
		// ends the coroutine before anything changes.
		if (!(HPS && module))
		{
			yield break;
		}
		Transform oldModule = null;
		if (((ModuleBase)module.GetComponent(typeof(ModuleBase))).ModuleType == ModuleTyp.Bridge)
		{
			// Bridge and AI modules ignore the hardpoint passed in and always go to a fixed named
			// child of the selected ship.
			HPS = SelectedShip.transform.Find("Bridge");
		}
		if (((ModuleBase)module.GetComponent(typeof(ModuleBase))).ModuleType == ModuleTyp.AI)
		{
			HPS = SelectedShip.transform.Find("Ship AI");
		}
		if (((ModuleBase)module.GetComponent(typeof(ModuleBase))).ModuleLocation == ModuleLoc.Armor)
		{
			if (HPS.childCount > 0)
			{
				var enumerator = UnityRuntimeServices.GetEnumerator(HPS);
				// oldModule ends up as the last child that carries a ModuleBase. It is removed
				// only after enumeration, because removing it reparents a child of HPS.
				while (enumerator.MoveNext())
				{
					Transform mod = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
					if (mod.GetComponent(typeof(ModuleBase)))
					{
						oldModule = mod;
						UnityRuntimeServices.Update(enumerator, mod);
					}
				}
				if ((bool)oldModule)
				{
					RemoveModuleFromShip(oldModule);
				}
			}
			module.position = HPS.position;
			module.parent = HPS;
			module.localRotation = Quaternion.identity;
			// Placing armor also makes it the selected hardpoint module, clears moduleShow, and
			// has the ship's armor totals recomputed in a coroutine.
			SelectedHPModule = module;
			ArmorLoc = true;
			moduleShow = null;
			((Armor)module.GetComponent(typeof(Armor))).RecalculateArmor(1f);
			StartCoroutine(SelectedShipStats.RecalucateArmor(0f));
		}
		else
		{
			if (((ModuleBase)module.GetComponent(typeof(ModuleBase))).ModuleType == ModuleTyp.AI)
			{
				print("Installing AI");
				Transform parent = SelectedShip.transform.Find("Ship AI");
				// HPS was already reassigned to "Ship AI" above, so parent and HPS are the same
				// transform, and any module under it is evicted first.
				if ((bool)((ModuleBase)HPS.GetComponentInChildren(typeof(ModuleBase))))
				{
					RemoveModuleFromShip(((ModuleBase)HPS.GetComponentInChildren(typeof(ModuleBase))).transform);
				}
				module.parent = parent;
				module.localRotation = Quaternion.identity;
				module.localPosition = Vector3.zero;
			}
			else
			{
				if (HPS.childCount > 0)
				{
					var enumerator = UnityRuntimeServices.GetEnumerator(HPS);
					while (enumerator.MoveNext())
					{
						Transform mod = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
						if (mod.GetComponent(typeof(ModuleBase)))
						{
							oldModule = mod;
							UnityRuntimeServices.Update(enumerator, mod);
						}
					}
					if ((bool)oldModule)
					{
						RemoveModuleFromShip(oldModule);
					}
				}
				module.position = HPS.position;
				module.parent = HPS;
				module.localRotation = Quaternion.identity;
			}
		}
		if (((ModuleBase)module.GetComponent(typeof(ModuleBase))).ModuleType == ModuleTyp.Bridge)
		{
			// Caches the new bridge and re-runs Start on the ShipCrew component of the stats
			// object.
			SelectedShipBridge = (BridgeModule)module.GetComponent(typeof(BridgeModule));
			((ShipCrew)SelectedShipStats.transform.GetComponent(typeof(ShipCrew))).Start();
		}
		StartCoroutine(SelectedShipStats.GatherModules2());
		PlayInstallSound();
		// realtimeSinceStartup is not scaled by Time.timeScale, so the 0.2-second wait still ends
		// while the game is paused.
		float StartTime = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < StartTime + 0.2f)
		{
			yield return null;
		}
		// If the ship was deselected during the wait, the new module is taken back off.
		if ((bool)SelectedShip)
		{
			SelectedShip.SendMessage("GatherDroneModulesFromInterior", SendMessageOptions.DontRequireReceiver);
			EnableRenderers(module, true);
			// Armor modules do not get Start sent again; they were already handled by
			// RecalculateArmor above.
			if (((ModuleBase)module.GetComponent(typeof(ModuleBase))).ModuleLocation != ModuleLoc.Armor)
			{
				module.SendMessage("Start");
			}
			StartTime = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup < StartTime + 0.2f)
			{
				yield return null;
			}
			AddHoloScriptstoExternalMeshes(module);
			module.BroadcastMessage("SetToRefitLayer", SendMessageOptions.DontRequireReceiver);
			module.SendMessage("HoldFireOff", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			RemoveModuleFromShip(module);
		}
	}

	public virtual void RemoveModuleFromShip(Transform current)
	{
		if (!current)
		{
			return;
		}
		// Armor is recalculated while the piece is still attached, before it is moved away.
		if ((bool)((Armor)current.GetComponent(typeof(Armor))))
		{
			((Armor)current.GetComponent(typeof(Armor))).RecalculateArmor(1f);
		}
		// Removed modules are stored inactive at the local origin of Modules rather than
		// destroyed.
		current.parent = Modules.transform;
		current.transform.localPosition = Vector3.zero;
		current.gameObject.SetActive(false);
		if ((bool)SelectedShip)
		{
			SelectedShipStats.RemoveModuleFromList();
			SelectedShip.SendMessage("GetDroneModuleData", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void EnableRenderers(Transform root, bool @bool)
	{
		// Recurses over every descendant. MeshRenderers follow the flag except on objects named
		// MuzzleFlash, Lights are always switched off, and each object's active state follows the
		// flag.
		if ((bool)((MeshRenderer)root.gameObject.GetComponent(typeof(MeshRenderer))) && root.gameObject.name != "MuzzleFlash")
		{
			((MeshRenderer)root.gameObject.GetComponent(typeof(MeshRenderer))).enabled = @bool;
		}
		if ((bool)((Light)root.gameObject.GetComponent(typeof(Light))))
		{
			((Light)root.gameObject.GetComponent(typeof(Light))).enabled = false;
		}
		root.gameObject.SetActive(@bool);
		Transform child;
		var enumerator = UnityRuntimeServices.GetEnumerator(root);
		while (enumerator.MoveNext())
		{
			child = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
			EnableRenderers(child, @bool);
			UnityRuntimeServices.Update(enumerator, child);
		}
	}

	public virtual void PlayerMinerals()
	{
		GameObject playerFleet = PlayerFleet;
		if (!(bool)((FleetInventory)playerFleet.GetComponent(typeof(FleetInventory))))
		{
			return;
		}
		// Entry i of TradeAmount is shown beside entry i of TradeName.
		Array TradeAmount = (Array)((FleetInventory)playerFleet.GetComponent(typeof(FleetInventory))).GetTradeAmount();
		Array TradeName = TradeStuff.TradeName;
		GUI.Box(PlayerMineralsRect, string.Empty);
		GUILayout.BeginArea(PlayerMineralsRect, string.Empty, "AreaBox");
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal(GUILayout.Width(HorizontalWidth));
		GUILayout.Label(InStock_ + string.Empty, GUILayout.Width(PrizeSize));
		GUILayout.Label(Name_ + string.Empty, GUILayout.Width(MineralSize));
		GUILayout.EndHorizontal();
		for (int i = 0; i < TradeAmount.length; i++)
		{
			int quantity = RuntimeServices.UnboxInt32(TradeAmount[i]);
			// Goods with a zero or negative amount get no row; for amounts [0, 5], only the second
			// good is listed.
			if (quantity > 0)
			{
				GUILayout.BeginHorizontal(GUILayout.Width(HorizontalWidth));
				if (GUILayout.Button(Eject_, GUILayout.Width(ButtonSize)))
				{
					print("Ejecting Stuff");
				}
				// The array elements are untyped, so the label is built by dynamic invocation, and
				// adding string.Empty turns the element into text.
				UnityRuntimeServices.Invoke(typeof(GUILayout), "Label", new object[2]
				{
					RuntimeServices.InvokeBinaryOperator("op_Addition", TradeName[i], string.Empty),
					GUILayout.Width(MineralSize)
				}, typeof(MonoBehaviour));
				UnityRuntimeServices.Invoke(typeof(GUILayout), "Label", new object[2]
				{
					RuntimeServices.InvokeBinaryOperator("op_Addition", TradeAmount[i], string.Empty),
					GUILayout.Width(PrizeSize)
				}, typeof(MonoBehaviour));
				GUILayout.EndHorizontal();
			}
		}
		GUILayout.EndVertical();
		GUILayout.EndArea();
	}
}
