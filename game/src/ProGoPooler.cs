/*
 * Pre-creates inactive copies of a bullet prefab and a missile prefab under this object, then
 * hands them out round-robin by prefab name. Slots are reused in turn whether or not their
 * previous use has ended, and callers must activate what they receive.
 */
using UnityEngine;

public class ProGoPooler : MonoBehaviour {
	
	//Bullets
	public GameObject[] Bullets;
	public GameObject BulletPref;
	public int numberofBullets = 300;
	public int BulletNr = 0;

	//MissilesA
	public GameObject[] MissilesA;
	public GameObject MissileAPref;
	public int numberofMissilesA = 200;
	public int MissileANr = 0;	

public virtual void Start ()
{
	CreateBullets();

	CreateMissilesA();
}

public virtual GameObject GetProjectile (string name)
{
	// Matching is by prefab name, and any other name returns null.
	if (name == BulletPref.name) { return GetBullet();}
	else if (name == MissileAPref.name) { return GetMissileA();}
	else return null;
}

public virtual void CreateBullets ()
{
	Bullets = new GameObject[numberofBullets];
	for (int i=0;i<Bullets.Length;i++) 
	{
		Bullets[i] = Instantiate(BulletPref, transform.position, Quaternion.identity) as GameObject; //create gameobjects	
		Bullets[i].transform.parent = this.transform;
		// Pooled objects start inactive until handed out.
		Bullets[i].SetActive(false);
	}
}


public virtual GameObject GetBullet ()
{
	BulletNr++;
	// The counter advances before reading, so the first call returns slot 1, and slot 0 comes up
	// only after a full wrap.
	if (BulletNr >= numberofBullets) BulletNr = 0;
	return Bullets[BulletNr];
}

public virtual void CreateMissilesA ()
{
	MissilesA = new GameObject[numberofMissilesA];
	for (int i=0;i<MissilesA.Length;i++) 
	{
		MissilesA[i] = Instantiate(MissileAPref, transform.position, Quaternion.identity) as GameObject; //create gameobjects	
		MissilesA[i].transform.parent = this.transform;
		MissilesA[i].SetActive(false);
	}
}


public virtual GameObject GetMissileA ()
{
	MissileANr++;
	if (MissileANr >= numberofMissilesA) MissileANr = 0;
	return MissilesA[MissileANr];
}
}
