/*
 * Keeps this object at a target's position. When a Rotate component is found on the target or its
 * parent, it also faces that component's RotateAroundObject, then shifts yaw by AngleY (subtracted
 * when Left) and pitch by AngleX. Start and SetNewTarget resolve the Rotate lookup, and LateUpdate
 * applies the placement each frame.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityScript.Lang;

#pragma warning disable 219, 414

[Serializable]
public class SetSameTransform : MonoBehaviour
{
	public Transform Target;

	public Rotate rot;

	public bool Left;

	public int AngleY;

	public int AngleX;

	public SetSameTransform()
	{
		this.AngleY = 90;
		this.AngleX = 90;
	}

	public virtual void Start()
	{
		if (Target)
		{
			this.rot = (Rotate)this.Target.GetComponent("Rotate");
		}
		// Falls back to the parent only when the target itself has no Rotate.
		if (!this.rot && this.Target && this.Target.parent)
		{
			this.rot = (Rotate)this.Target.parent.GetComponent("Rotate");
		}
		this.SetAngleY(this.AngleY);
	}

	public virtual void LateUpdate()
	{
		if (!this.Target)
		{
			return;
		}
		this.transform.position = this.Target.position;
		if (this.rot)
		{
			this.transform.LookAt(this.rot.RotateAroundObject.transform);
			if (this.Left)
			{
				// Example: if LookAt leaves yaw at 30 and AngleY is 90, Left gives -60 and
				// otherwise 120.
				float y = -this.AngleY + this.transform.eulerAngles.y;
				Vector3 vector = this.transform.eulerAngles;
				vector.y = y;
				this.transform.eulerAngles = vector;
			}
			else
			{
				float y2 = this.AngleY + this.transform.eulerAngles.y;
				Vector3 vector2 = this.transform.eulerAngles;
				vector2.y = y2;
				this.transform.eulerAngles = vector2;
			}
			// The pitch offset is added whichever way Left is set.
			float x = this.AngleX + this.transform.eulerAngles.x;
			Vector3 vector3 = this.transform.eulerAngles;
			vector3.x = x;
			this.transform.eulerAngles = vector3;
		}
	}

	public virtual void SetNewTarget(Transform Targ)
	{
		this.Target = Targ;
		this.rot = (Rotate)this.Target.GetComponent("Rotate");
		if (!this.rot && this.Target.parent)
		{
			this.rot = (Rotate)this.Target.parent.GetComponent("Rotate");
		}
	}

	public virtual void FlipDirection()
	{
		this.Left = !this.Left;
	}

	public virtual void FlipDirectionBool(bool Bool)
	{
		this.Left = Bool;
	}

	public virtual void SetAngleY(int numb)
	{
		this.AngleY = numb;
	}
}
