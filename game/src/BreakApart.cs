[System.Serializable]
public class BreakApart : UnityEngine.MonoBehaviour
{

	public UnityEngine.Rigidbody[] Rigid;

	public UnityEngine.Transform CenterTrans;

	public float Force;

	public bool Done;

	public BreakApart()
	{
		this.Force = 30;
	}

	/// <summary>
	/// Skipped when Done is set, so restored wrecks do not burst again.
	/// </summary>
	public virtual void Start()
	{
		if (this.Done)
		{
			return;
		}
		UnityEngine.Vector3 Direct = default(UnityEngine.Vector3);
		for (int i = 0; i < this.Rigid.Length; i++)
		{
			UnityEngine.Rigidbody r = this.Rigid[i];
			// Each piece is pushed straight out from CenterTrans with an impulse of Force, 30 by
			// default.
			Direct = (r.transform.position - this.CenterTrans.position).normalized;
			r.AddForce(Direct * this.Force, UnityEngine.ForceMode.Impulse);
		}
		this.Done = true;
		StartCoroutine_Auto(CheckParts());
	}

	/// <summary>
	/// Polls once a second and destroys the wreck once every piece is gone.
	/// </summary>
	public virtual System.Collections.IEnumerator CheckParts()
	{
		for (; ; )
		{
			bool AllGone = true;
			foreach (UnityEngine.Rigidbody r in Rigid)
			{
				if ((bool)r)
				{
					AllGone = false;
				}
			}
			if (AllGone)
			{
				UnityEngine.Object.Destroy(this.gameObject);
			}
			yield return new UnityEngine.WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// Each live piece's position goes in its own slot; slots for destroyed pieces stay zero
	/// vectors.
	/// </summary>
	public virtual UnityEngine.Vector3[] SaveLocations()
	{
		UnityEngine.Vector3[] SaveLocs = new UnityEngine.Vector3[UnityScript.Lang.Extensions.get_length(Rigid)];
		for (int i = 0; i < Rigid.Length; i++)
		{
			UnityEngine.Rigidbody r = Rigid[i];
			if ((bool)r)
			{
				SaveLocs[i] = r.transform.localPosition;
			}
		}
		return SaveLocs;
	}

	/// <summary>
	/// Puts each piece at its own slot's position, destroys the pieces whose slot is zero (gone
	/// when saved) and marks the wreck as already burst.
	/// </summary>
	public virtual void LoadLocations(UnityEngine.Vector3[] Loc)
	{
		this.Done = true;
		for (int i = 0; i < this.Rigid.Length; i++)
		{
			UnityEngine.Rigidbody r = this.Rigid[i];
			if (Loc[i] == UnityEngine.Vector3.zero)
			{
				UnityEngine.Object.Destroy(r.gameObject);
				continue;
			}
			r.transform.localPosition = Loc[i];
		}
	}

	public virtual void Main()
	{
	}
}
