/*
 * A component whose Start and Update callbacks are empty, so attaching it changes nothing.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SolarMapInstructions : MonoBehaviour {
	
    void  Start (){    }
    void  Update (){    }
}
