/*
 * Serializable enum with three selection values: Start, Exit and Continue.
 */
using UnityEngine;

[System.Serializable] public enum selectionBox {Start, Exit, Continue}
