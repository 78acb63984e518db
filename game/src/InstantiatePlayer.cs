using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class InstantiatePlayer : MonoBehaviour {
	public GameObject ShipToInstantiate;

	public virtual void Start() {
	}

	public virtual void Update() {
		if ((Input.GetKey(KeyCode.Q) && (Input.GetKeyDown(KeyCode.I) && (Application.isEditor && !((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip)))) {
			CreatePlayer();
		}
	}

	public virtual void CreatePlayer() {
		var position = GameObject.Find("CameraLookAt").transform.position;
		var playerShip = (GameObject)Instantiate(ShipToInstantiate, position, Quaternion.identity);
		// Copying the prefab name keeps the "(Clone)" suffix off the instance.
		playerShip.name = ShipToInstantiate.name;
		playerShip.tag = "Player";
		GameObject.Find("PlayerManager").SendMessage("SetPlayerShip", playerShip.transform);
	}
}
