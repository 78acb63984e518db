/*
 * Relays Unity's OnGUI to the CloudBehaviorCombat on the same object, invoking its GUIDATA member
 * by name on each GUI pass.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class CloudBehaviourCombatGUI : UnityEngine.MonoBehaviour
{
	public  CloudBehaviorCombat CloudB;
	public virtual void Start() {
		this.CloudB = (CloudBehaviorCombat) (this.GetComponent(typeof(CloudBehaviorCombat)));
	}
	public virtual void OnGUI() {
		UnityScript.Lang.UnityRuntimeServices.Invoke(this.CloudB, "GUIDATA", new object[]{}, typeof(UnityEngine.MonoBehaviour));
	}
}
