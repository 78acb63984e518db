/*
 * Handles the end of an object's life. When TimeExplosion is set, Kill runs timeOut seconds after
 * Start: it stops a child particle emitter, spawns the explosion prefab, scatters debris carrying
 * Loot and destroys the object. Both coroutines wait frame by frame until a UnitManager component
 * is found before reporting to it. At Start, objects with SaveGameID ask whether they were
 * destroyed, and Kill marks the object as not to be loaded.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class ObjectDestroy : MonoBehaviour
{
	public int timeOut;
	public bool TimeExplosion;
	public GameObject Explosion;
	public int typenumb;
	public ObjectDestroy () {
		timeOut = 3;
	}
	public virtual void Start ()
	{
		StartCoroutine(Checkifdestroyed());
		if (TimeExplosion) Invoke("Kill", timeOut);
	}
	public virtual IEnumerator Checkifdestroyed ()
	{
		UnitManager UnitM = null;
		if ((bool) ((SaveGameID) transform.GetComponent(typeof(SaveGameID)))) {
			while (!UnitM) {
				UnitM = (UnitManager) GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
				yield return null;
			}
			UnitM.AmIDestroyed(gameObject);
		}
	}
	public virtual IEnumerator MarkAsDestroyed ()
	{
		UnitManager UnitM = null;
		while (!UnitM) {
			UnitM = (UnitManager) GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
			if (!UnitM) yield return null;
		}
		UnitM.MarkAsNotToLoad(transform);
	}
	public virtual void Kill ()
	{
		StartCoroutine(MarkAsDestroyed());
		ParticleEmitter Emitter = (ParticleEmitter) GetComponentInChildren(typeof(ParticleEmitter));
		if (Emitter) Emitter.emit = false;
		if (Explosion) Instantiate(Explosion,transform.position,transform.rotation);
		CreateDebris();
	}
	public virtual void CreateDebris ()
	{
		object[] debrisitems = Resources.LoadAll("Debris",typeof(GameObject));
		// The integer Random.Range excludes its maximum, so it returns 1 and amount equals
		// typenumb. For example, typenumb 3 yields three debris pieces.
		int amount = UnityEngine.Random.Range(1,2) * typenumb;
		for (int i = 0; i < amount; i++) {
			object prefab = debrisitems[UnityEngine.Random.Range(0,debrisitems.Length)];
			if (!(prefab is UnityEngine.Object)) prefab = RuntimeServices.Coerce(prefab, typeof(UnityEngine.Object));
			object instance = Instantiate((UnityEngine.Object)prefab,transform.position,transform.rotation);
			if (!(instance is GameObject)) instance = RuntimeServices.Coerce(instance, typeof(GameObject));
			GameObject debris = (GameObject)instance;
			debris.name = "Debris";
			debris.AddComponent("Loot");
			Loot Loo = (Loot) debris.GetComponent(typeof(Loot));
			Loo.TimerDesctruct = true;
			Loo.TradeTypeNumber = 1;
			// Each piece holds 3 to 9 units, because the integer maximum is excluded, and is
			// flagged with TimerDesctruct.
			Loo.Amount = UnityEngine.Random.Range(3,10);
			// The force has magnitude 1000 along the normalized difference between the piece's
			// position and a random offset vector. It is applied at a point up to 10 units from
			// this object on each axis.
			Vector3 relativePoint = (debris.rigidbody.transform.position - new Vector3(UnityEngine.Random.Range(-10,10),UnityEngine.Random.Range(-10,10),UnityEngine.Random.Range(-10,10)));
			debris.rigidbody.AddForceAtPosition(relativePoint.normalized * 1000,transform.position - new Vector3(UnityEngine.Random.Range(-10,10),UnityEngine.Random.Range(-10,10),UnityEngine.Random.Range(-10,10)));
		}
		Destroy(gameObject);
	}
	public virtual void Main() {}
}
