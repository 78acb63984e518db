/*
 * Applies a cloud's ongoing effects to the object it is attached to by sending it damage and
 * energy messages at fixed intervals until it is removed.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class CloudConstantEffects : UnityEngine.MonoBehaviour
{
	protected UnityEngine.Transform MyTransform;
	public  UnityEngine.Transform ParentCloud;
	public  bool CauseDamage;
	public  UnityEngine.Vector2 DamageEffectIntervalAndAmount;
	public  bool ChangeEnergy;
	public  UnityEngine.Vector2 ChangeEffectIntervalAndAmount;
	public CloudConstantEffects() {
		this.DamageEffectIntervalAndAmount = new UnityEngine.Vector2(1f, 1f);
		this.ChangeEffectIntervalAndAmount = new UnityEngine.Vector2(1f, 1f);
	}
	/// <summary>
	/// Values from SetDamage and SetEnergy must be in place before Start runs, since the repeating
	/// calls read the interval only here.
	/// </summary>
	public virtual void Start() {
		this.MyTransform = this.transform;
		if (this.CauseDamage) {
			this.InvokeRepeating("CauseDamageFunc", 0, this.DamageEffectIntervalAndAmount.x);
		}
		if (this.ChangeEnergy) {
			this.InvokeRepeating("ChangeEnergyFunc", 0, this.ChangeEffectIntervalAndAmount.x);
		}
	}
	/// <summary>
	/// Overwrites ParentCloud, so whichever setter ran last decides which cloud's DestroyMe can
	/// remove this component.
	/// </summary>
	public virtual void SetDamage(UnityEngine.Vector2 DataVector, bool  @bool, UnityEngine.Transform parentCl) {
		this.CauseDamage = @bool;
		this.DamageEffectIntervalAndAmount = DataVector;
		this.ParentCloud = parentCl;
	}
	public virtual void SetEnergy(UnityEngine.Vector2 DataVector, bool  @bool, UnityEngine.Transform parentCl) {
		this.ChangeEnergy = @bool;
		this.ChangeEffectIntervalAndAmount = DataVector;
		this.ParentCloud = parentCl;
	}
	public virtual void ChangeEnergyFunc() {
		if ((UnityEngine.Application.loadedLevelName == (string) ((object) "Solar Systen"))) {
			// Destroy takes effect after the current frame, so the message below is still sent
			// once.
			UnityEngine.Object.Destroy(this);
		}
		MyTransform.SendMessage("ChangeCurrentEnergy", this.ChangeEffectIntervalAndAmount.y, UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
	public virtual void CauseDamageFunc() {
		if ((UnityEngine.Application.loadedLevelName == (string) ((object) "Solar Systen"))) {
			UnityEngine.Object.Destroy(this);
		}
		// The amount is y of the stored vector, so the default (1, 1) sends one unit every second.
		MyTransform.SendMessage("ApplyCloudDamage", this.DamageEffectIntervalAndAmount.y, UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
	public virtual void DestroyMe(UnityEngine.Transform parentcl) {
		// Ignores exit messages from other clouds.
		if ((parentcl == this.ParentCloud)) {
			UnityEngine.Object.Destroy(this);
		}
	}
}
