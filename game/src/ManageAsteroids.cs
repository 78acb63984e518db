/*
 * Keeps the colliders of this object's child asteroids switched on only while an asteroid is on
 * screen or within radar range of a Player-tagged ship carrying ShipStats. Start caches each
 * child's Transform, Collider and first child Renderer in three parallel arrays. It then schedules
 * LoopAsteroids every five seconds, and that method checks one asteroid per frame. Update also
 * runs in the editor and reports each child whose x scale is below size, optionally deleting it.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class ManageAsteroids : MonoBehaviour
{
	public Transform[] Asteroids;
	public Collider[] AstColl;
	public Renderer[] AstRend;
	public bool DestroyMulti;
	public float size;
	public bool NearPlayerShip;
	public float distanceToEvent;
	public ManageAsteroids () {
		size = 50;
		distanceToEvent = 50000f;
	}
	public virtual void Start ()
	{
		AddAsteroidsToList();
		InvokeRepeating("LoopAsteroids", 0, 5);
	}
	public virtual void Update ()
	{
		// With DestroyMulti set, at most one undersized child is deleted per frame. The loop
		// breaks right after, because DestroyImmediate alters the child list being enumerated.
		foreach (Transform a in transform) {
			if (a.localScale.x < size) {
				print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(a.name, " Scale below "), size));
				if (DestroyMulti) {
					DestroyImmediate(a.gameObject);
					break;
				}
			}
		}
	}
	public virtual IEnumerator LoopAsteroids ()
	{
		int i = 0;
		int index = 0;
		Transform[] items = Asteroids;
		int count = items.Length;
		while (index < count) {
			// i and index advance together, so every iteration reads the same slot from all three
			// arrays.
			if (CheckifNearPlayer(items[index]) || AstRend[i].isVisible) AstColl[i].enabled = true;
			else AstColl[i].enabled = false;
			i++;
			yield return null;
			index++;
		}
	}
	public virtual void AddAsteroidsToList ()
	{
		Asteroids = new Transform[transform.childCount];
		AstColl = new Collider[transform.childCount];
		AstRend = new Renderer[transform.childCount];
		int i = 0;
		Transform ast;
		foreach (object item in transform) {
			object current = item;
			if (!(current is Transform)) current = RuntimeServices.Coerce(current, typeof(Transform));
			ast = (Transform)current;
			Asteroids[i] = ast;
			AstColl[i] = (Collider) ast.GetComponent(typeof(Collider));
			AstRend[i] = (Renderer) ast.GetComponentInChildren(typeof(Renderer));
			i++;
		}
	}
	public virtual bool CheckifNearPlayer ( Transform obj )
	{
		GameObject[] ps = null;
		distanceToEvent = 50000f;
		float dist;
		dist = 0;
		ps = GameObject.FindGameObjectsWithTag("Player");
		if (ps != null) foreach (GameObject ship in ps) {
			if (ship && ship.GetComponent(typeof(ShipStats))) {
				dist = Vector3.Distance(obj.position,ship.transform.position);
				if (dist < ((ShipStats) ship.GetComponent(typeof(ShipStats))).RadarRange) return true;
			}
		}
		return false;
	}
	public virtual void Main() {}
}
