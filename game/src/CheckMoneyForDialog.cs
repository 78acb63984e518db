/*
 * Charges the player fleet a fixed fee when a dialog trigger reports value 0. It then switches the
 * linked dialog tree to one of two branches, depending on whether the fleet could pay.
 */
using System;

[Serializable]
public class CheckMoneyForDialog : UnityEngine.MonoBehaviour
{
	public int Amount;

	public UnityEngine.Transform Dialog;

	public CheckMoneyForDialog()
	{
		Amount = 500;
	}

	public virtual void Start()
	{
	}

	/// <summary>
	/// Only val 0 acts; any other value is ignored. The fleet is looked up by the PlayerFleet tag
	/// on every call, so that object and its FleetInventory must exist at this point.
	/// </summary>
	public virtual void TriggerVal(int val)
	{
		if (val == 0)
		{
			int money = ((FleetInventory)UnityEngine.GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory))).Money;
			// Payment goes through when money equals Amount exactly. For example, with the default
			// 500 and 500 money, the fleet is left with 0, and string 0, dialog 0 and response set
			// 0 are enabled while index 1 is disabled. Otherwise nothing is charged and the
			// index-1 branch is shown instead.
			if (money >= Amount)
			{
				((FleetInventory)UnityEngine.GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory))).Money = money - Amount;
				((DialogTreeScript)Dialog.GetComponent(typeof(DialogTreeScript))).toggleDialogStringAvailable(0, true);
				((DialogTreeScript)Dialog.GetComponent(typeof(DialogTreeScript))).toggleDialogStringAvailable(1, false);
				((DialogTreeScript)Dialog.GetComponent(typeof(DialogTreeScript))).SetDialogNumber(0);
				((DialogTreeScript)Dialog.GetComponent(typeof(DialogTreeScript))).toggleResponeOptionsAvailable(0, true);
				((DialogTreeScript)Dialog.GetComponent(typeof(DialogTreeScript))).toggleResponeOptionsAvailable(1, false);
			}
			else
			{
				((DialogTreeScript)Dialog.GetComponent(typeof(DialogTreeScript))).toggleDialogStringAvailable(1, true);
				((DialogTreeScript)Dialog.GetComponent(typeof(DialogTreeScript))).toggleDialogStringAvailable(0, false);
				((DialogTreeScript)Dialog.GetComponent(typeof(DialogTreeScript))).SetDialogNumber(1);
				((DialogTreeScript)Dialog.GetComponent(typeof(DialogTreeScript))).toggleResponeOptionsAvailable(1, true);
				((DialogTreeScript)Dialog.GetComponent(typeof(DialogTreeScript))).toggleResponeOptionsAvailable(0, false);
			}
		}
	}

	public virtual void Main()
	{
	}
}
