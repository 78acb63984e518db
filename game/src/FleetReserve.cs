/*
 * Empty component; its only method, Main, has no body.
 */
using UnityEngine;
public class FleetReserve : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
