/*
 * Makes this object a trigger zone that applies a cloud's effects to rigidbodies inside it. On
 * entry it attaches or reconfigures a CloudConstantEffects component on the body's object for
 * periodic damage and energy change. It also messages drag, energy-signature and radar modifiers
 * to the body, and on exit it sends the matching reset messages. Mouse hover sets ShowData, which
 * ShowGUI and ShowDataGUI use to show the cloud's name.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class CloudBehaviorCombat : UnityEngine.MonoBehaviour
{
	public  string CloudName;
	public  bool SlowTravel;
	public  float SlowTravelDrag;
	public  bool CauseDamage;
	/// <summary>
	/// Passed unchanged to CloudConstantEffects.SetDamage, which repeats every x seconds and sends
	/// y as the damage amount.
	/// </summary>
	public  UnityEngine.Vector2 DamageSecAndAmount;
	public  bool ChangeEnergy;
	/// <summary>
	/// Same layout for energy: interval x, amount y.
	/// </summary>
	public  UnityEngine.Vector2 ChangeEffectIntervalAndAmount;
	public  bool LimitEnergySignature;
	public  float EnergySignatureMod;
	public  bool LimitRadarRange;
	public  float RadarLimitSign;
	public  UnityScript.Lang.Array Shipswithin;
	public  SwitchCamera CCam;
	/// <summary>
	/// Set in Start. Effect components store it as ParentCloud, and exit messages pass it to pick
	/// which component to remove.
	/// </summary>
	protected UnityEngine.Transform MyTransform;
	public  CloudBehaviourCombatGUI CloudG;
	public  bool ShowData;
	/// <summary>
	/// Label box offset in pixels from the cloud's screen point; xx and yy are the box's size.
	/// </summary>
	public  int xoffset;
	public  int yoffset;
	public  int xx;
	public  int yy;
	public  int x;
	public  int y;
	public CloudBehaviorCombat() {
		this.CloudName = string.Empty;
		this.SlowTravelDrag = 1f;
		this.DamageSecAndAmount = new UnityEngine.Vector2(1f, 1f);
		this.ChangeEffectIntervalAndAmount = new UnityEngine.Vector2(1f, 1f);
		this.EnergySignatureMod = 1f;
		this.RadarLimitSign = 1f;
		this.Shipswithin = new UnityScript.Lang.Array();
		this.xoffset = 10;
		this.yoffset = 10;
		this.xx = 120;
		this.yy = 20;
	}
	public virtual void Start() {
		this.MyTransform = this.transform;
		this.CCam = (SwitchCamera) (UnityEngine.GameObject.FindGameObjectWithTag((string) ((object) "GUI")).GetComponent(typeof(SwitchCamera)));
		// Layer 2 is Unity's built-in Ignore Raycast layer, so the cloud's collider does not block
		// raycasts.
		this.gameObject.layer = 2;
	}
	public virtual void OnTriggerEnter(UnityEngine.Collider other) {
		if (!other.collider.attachedRigidbody) {
			return;
		}
		if (this.CauseDamage) {
			if ((CloudConstantEffects)(other.collider.attachedRigidbody.gameObject.GetComponent(typeof(CloudConstantEffects))))
			{
				// A component owned by another cloud is left untouched, so a ship keeps only the
				// effects of the cloud that added it.
				if ((((CloudConstantEffects) (other.collider.attachedRigidbody.gameObject.GetComponent(typeof(CloudConstantEffects)))).ParentCloud == this.MyTransform)) {
					((CloudConstantEffects) (other.collider.attachedRigidbody.gameObject.GetComponent(typeof(CloudConstantEffects)))).SetDamage(this.DamageSecAndAmount, this.CauseDamage, this.MyTransform);
				}
			}
			else {
				other.collider.attachedRigidbody.gameObject.AddComponent(typeof(CloudConstantEffects));
				((CloudConstantEffects) (other.collider.attachedRigidbody.gameObject.GetComponent(typeof(CloudConstantEffects)))).SetDamage(this.DamageSecAndAmount, this.CauseDamage, this.MyTransform);
			}
		}
		// With both effects on, the damage branch has just added a component owned by this cloud,
		// so this branch reconfigures that one.
		if (this.ChangeEnergy) {
			if ((CloudConstantEffects)(other.collider.attachedRigidbody.gameObject.GetComponent(typeof(CloudConstantEffects))))
			{
				if ((((CloudConstantEffects) (other.collider.attachedRigidbody.gameObject.GetComponent(typeof(CloudConstantEffects)))).ParentCloud == this.MyTransform)) {
					((CloudConstantEffects) (other.collider.attachedRigidbody.gameObject.GetComponent(typeof(CloudConstantEffects)))).SetEnergy(this.ChangeEffectIntervalAndAmount, this.ChangeEnergy, this.MyTransform);
				}
			}
			else {
				other.collider.attachedRigidbody.gameObject.AddComponent(typeof(CloudConstantEffects));
				((CloudConstantEffects) (other.collider.attachedRigidbody.gameObject.GetComponent(typeof(CloudConstantEffects)))).SetEnergy(this.ChangeEffectIntervalAndAmount, this.ChangeEnergy, this.MyTransform);
			}
		}
		if (this.LimitEnergySignature) {
			other.collider.attachedRigidbody.SendMessage("ChangeSignatureMod", this.EnergySignatureMod, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		if (this.SlowTravel) {
			other.collider.attachedRigidbody.SendMessage("SetRigidbodyDrag", this.SlowTravelDrag, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		if (this.LimitRadarRange) {
			other.attachedRigidbody.SendMessage("ChangeRadarMod", this.RadarLimitSign, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}
	public virtual void OnTriggerExit(UnityEngine.Collider other) {
		if (!other.collider.attachedRigidbody) {
			return;
		}
		if ((this.ChangeEnergy || this.CauseDamage)) {
			other.collider.attachedRigidbody.SendMessage("DestroyMe", this.MyTransform, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		if (this.LimitEnergySignature) {
			// Entry sends EnergySignatureMod and exit sends 0, while radar is reset to 1 instead.
			other.collider.attachedRigidbody.SendMessage("ChangeSignatureMod", (float) 0, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		if (this.SlowTravel) {
			other.collider.attachedRigidbody.SendMessage("ResetRigidbodyDrag", UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		if (this.LimitRadarRange) {
			other.collider.attachedRigidbody.SendMessage("ChangeRadarMod", 1f, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}
	public virtual void OnMouseOver() {
		this.ShowData = true;
	}
	/// <summary>
	/// Runs as a coroutine, so the label stays visible one second after the cursor leaves.
	/// </summary>
	public virtual System.Collections.IEnumerator OnMouseExit() {
		yield return new UnityEngine.WaitForSeconds(1);
		this.ShowData = false;
	}
	/// <summary>
	/// Enables CloudG only while hovered and when the cloud has a non-empty name; otherwise it
	/// stays disabled.
	/// </summary>
	public virtual void ShowGUI() {
		this.CloudG .enabled = false;
		if ((this.ShowData && this.CloudName.Length > 0)) {
			this.CloudG .enabled = true;
		}
	}
	public virtual void EnableData(bool bol) {
		this.ShowData = bol;
	}
	public virtual void ShowDataGUI() {
		this.x = (int) (((this.CCam.currentCam.WorldToScreenPoint(this.transform.position).x + this.xoffset)));
		// Screen points count y from the bottom while GUI rects count from the top. For a
		// 600-pixel-high screen, a point at (300, 400) with offsets of 10 gives a box at (310,
		// 190).
		this.y = (int) ((((UnityEngine.Screen.height - this.CCam.currentCam.WorldToScreenPoint(this.transform.position).y) - this.yoffset)));
		UnityEngine.GUI.Box(new UnityEngine.Rect(x, y, xx, yy), string.Empty);
		UnityEngine.GUILayout.BeginArea(new UnityEngine.Rect(x, y, xx, yy));
		UnityEngine.GUILayout.Label(this.CloudName, new UnityEngine.GUILayoutOption[]{});
		UnityEngine.GUILayout.EndArea();
	}
}
