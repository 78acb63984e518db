/*
 * Runs as a coroutine state machine that mounts the module transform fho into the slot fhn on the
 * selected ship. The install step first removes any module already in that slot. It then waits 0.2
 * s of real time, activates the module, waits another 0.2 s and switches it to the refit layer.
 * The timestamp fhm is shared by both waits, and _state records which step the next MoveNext call
 * resumes at.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

public partial class InventoryAndMod2 : MonoBehaviour {
	internal sealed partial class MountModuleGenerator : GenericGenerator<object> {
		internal sealed partial class MountModuleEnumerator : GenericGeneratorEnumerator<object>, System.Collections.IEnumerator {
			/// <summary>
			/// States 2 and 3 re-enter the timed waits and state 1 means finished; any other value,
			/// such as on the first call, runs the install.
			/// </summary>
			public override bool MoveNext() {
				switch (_state) {
				case 1:
					return false;
				case 2:
					return WaitBeforeActivating();
				case 3:
					return WaitBeforeRefitLayer();
				default:
					return InstallModule();
				}
			}

			private bool InstallModule() {
				// If the slot or the module is missing, the enumeration ends at once without
				// yielding.
				if (!fhn || !fho) return false;
				fhg = null;
				// Bridge and AI modules ignore the given slot and use the ship's own "Bridge" or
				// "Ship AI" child instead.
				if (((ModuleBase)fho.GetComponent(typeof(ModuleBase))).ModuleType == ModuleTyp.Bridge) fhn = fhp.SelectedShip.transform.Find("Bridge");
				if (((ModuleBase)fho.GetComponent(typeof(ModuleBase))).ModuleType == ModuleTyp.AI) fhn = fhp.SelectedShip.transform.Find("Ship AI");
				if (((ModuleBase)fho.GetComponent(typeof(ModuleBase))).ModuleLocation == ModuleLoc.Armor) {
					if (fhn.childCount > 0) {
						fhi = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(fhn);
						// The loop keeps only the last child that has a ModuleBase, so with
						// several such children only that one is removed.
						while (fhi.MoveNext()) {
							object b = fhi.Current;
							if (!(b is Transform)) b = Boo.Lang.Runtime.RuntimeServices.Coerce(b, typeof(Transform));
							fhh = (Transform)b;
							if ((ModuleBase)fhh.GetComponent(typeof(ModuleBase))) {
								fhg = fhh;
								UnityScript.Lang.UnityRuntimeServices.Update(fhi, fhh);
							}
						}
						if (fhg) fhp.RemoveModuleFromShip(fhg);
					}
					fho.position = fhn.position;
					fho.parent = fhn;
					fho.localRotation = Quaternion.identity;
					fhp.SelectedHPModule = fho;
					fhp.ArmorLoc = true;
					fhp.moduleShow = null;
					((Armor)fho.GetComponent(typeof(Armor))).RecalculateArmor(1f);
					fhp.StartCoroutine_Auto(fhp.SelectedShipStats.RecalucateArmor(0f));
				}
				else if (((ModuleBase)fho.GetComponent(typeof(ModuleBase))).ModuleType == ModuleTyp.AI) {
					print("Installing AI");
					fhj = fhp.SelectedShip.transform.Find("Ship AI");
					// Any ModuleBase found under the AI slot is removed. The new module is then
					// placed at zero local position rather than at the slot's world position.
					if ((ModuleBase)fhn.GetComponentInChildren(typeof(ModuleBase))) fhp.RemoveModuleFromShip(((ModuleBase)fhn.GetComponentInChildren(typeof(ModuleBase))).transform);
					fho.parent = fhj;
					fho.localRotation = Quaternion.identity;
					fho.localPosition = Vector3.zero;
				}
				else {
					if (fhn.childCount > 0) {
						fhl = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(fhn);
						while (fhl.MoveNext()) {
							object d = fhl.Current;
							if (!(d is Transform)) d = Boo.Lang.Runtime.RuntimeServices.Coerce(d, typeof(Transform));
							fhk = (Transform)d;
							if ((ModuleBase)fhk.GetComponent(typeof(ModuleBase))) {
								fhg = fhk;
								UnityScript.Lang.UnityRuntimeServices.Update(fhl, fhk);
							}
						}
						if (fhg) fhp.RemoveModuleFromShip(fhg);
					}
					fho.position = fhn.position;
					fho.parent = fhn;
					fho.localRotation = Quaternion.identity;
				}
				if (((ModuleBase)fho.GetComponent(typeof(ModuleBase))).ModuleType == ModuleTyp.Bridge) {
					fhp.SelectedShipBridge = (BridgeModule)fho.GetComponent(typeof(BridgeModule));
					((ShipCrew)fhp.SelectedShipStats.transform.GetComponent(typeof(ShipCrew))).Start();
				}
				fhp.StartCoroutine_Auto(fhp.SelectedShipStats.GatherModules2());
				fhp.PlayInstallSound();
				// Real time is used, so both waits still run out when Time.timeScale is zero.
				fhm = Time.realtimeSinceStartup;
				return WaitBeforeActivating();
			}

			private bool WaitBeforeActivating() {
				// With fhm at 10.0, calls before 10.2 yield with state 2, so the next MoveNext
				// comes back here.
				if (Time.realtimeSinceStartup < fhm + 0.2f) return YieldDefault(2);
				// If the selected ship is gone after the wait, the new module is taken off again
				// instead of being activated.
				if (!fhp.SelectedShip) {
					fhp.RemoveModuleFromShip(fho);
					return Finish();
				}
				fhp.SelectedShip.SendMessage("GatherDroneModulesFromInterior", SendMessageOptions.DontRequireReceiver);
				fhp.EnableRenderers(fho, true);
				// Armor modules get no Start message; their armor was already recalculated during
				// the install.
				if (((ModuleBase)fho.GetComponent(typeof(ModuleBase))).ModuleLocation != ModuleLoc.Armor) fho.SendMessage("Start");
				fhm = Time.realtimeSinceStartup;
				return WaitBeforeRefitLayer();
			}

			private bool WaitBeforeRefitLayer() {
				if (Time.realtimeSinceStartup < fhm + 0.2f) return YieldDefault(3);
				fhp.AddHoloScriptstoExternalMeshes(fho);
				fho.BroadcastMessage("SetToRefitLayer", SendMessageOptions.DontRequireReceiver);
				fho.SendMessage("HoldFireOff", SendMessageOptions.DontRequireReceiver);
				return Finish();
			}

			private bool Finish() {
				// Records state 1 so any later MoveNext returns false at once.
				YieldDefault(1);
				return false;
			}
		}
	}
}
