		/*
		 * On start, every object in this hierarchy with a Renderer, this one included, gets a
		 * gravity-free Rigidbody of mass 10 and a RandomRotate component.
		 */
		using UnityEngine;
	
		[System.Serializable]
		public class AddScriptToChildren : MonoBehaviour {
	
		// Use this for initialization
		public void Start () {
			
			foreach(Transform t in gameObject.GetComponentsInChildren(typeof(Transform)))
			if(t.GetComponent(typeof(Renderer))) {
				t.gameObject.AddComponent(typeof(Rigidbody));
				t.rigidbody.mass = 10;
				t.rigidbody.useGravity = false;
				t.gameObject.AddComponent(typeof(RandomRotate));
			}
		}
	}
