/*
 * MonoBehaviour with no behaviour beyond an empty Main method.
 */
using UnityEngine;

[System.Serializable]
public class InternalShipModules : MonoBehaviour {

		public virtual void  Main (){}
}
