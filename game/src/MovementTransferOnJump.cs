/*
 * Serializable enum of four values for movement transfer on jumping.
 */
using UnityEngine;
[System.Serializable] public enum MovementTransferOnJump {
	None,
	InitTransfer,
	PermaTransfer,
	PermaLocked
}
