/// <summary>
/// Swaps between two objects on debug keys: F1 hides Gravity and shows targ 3 seconds later, F2
/// does the reverse.
/// </summary>
[System.Serializable]
public class WormholeControlTr : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject targ;

	public UnityEngine.GameObject Gravity;

	public WormholeControlTr()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Each key press starts its own coroutine, so pressing both keys within 3 seconds lets
		// their delayed steps interleave.
		if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.F1))
		{
			StartCoroutine(GravityOff());
		}
		if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.F2))
		{
			StartCoroutine(GravityOn());
		}
	}

	public virtual System.Collections.IEnumerator GravityOn()
	{
		targ.SetActive(false);
		yield return new UnityEngine.WaitForSeconds(3f);
		Gravity.SetActive(true);
	}

	public virtual System.Collections.IEnumerator GravityOff()
	{
		Gravity.SetActive(false);
		yield return new UnityEngine.WaitForSeconds(3f);
		targ.SetActive(true);
	}
}
