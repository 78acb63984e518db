/*
 * Marks the mission's ship as salvaged when TriggerVal receives the configured value and the
 * fleet's money covers the retrofit cost.
 */
using UnityEngine;

[System.Serializable]
public class sleepingBSalvage : MonoBehaviour {

public Transform MissionTrans;
public int SolarisToRetrofit = 18500;
public int ValueToTrigger = 14;

// Use this for initialization
public void Start () {

}

public void TriggerVal (int val) {


	if(val==ValueToTrigger){
		
		// Money is only compared, never deducted, and an exactly equal amount passes.
		if(SolarisToRetrofit <= GameObject.Find("PlayerFleet").GetComponent<FleetInventory>().Money)
		{
			MissionTrans.GetComponent<SleepingBeautyCtrl>().ShipSalvaged = true;
		}
	
	}

}
}
