/*
 * Serializable enum of three movement states: Idle, Walking and Running.
 */
using UnityEngine;

[System.Serializable] public enum HeronStatus {
	Idle,
	Walking,
	Running 
}
