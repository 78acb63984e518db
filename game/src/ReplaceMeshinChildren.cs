/*
 * Gives each direct child that has a MeshFilter the mesh aMesh and renames it AsteroidSolar, once
 * at Start.
 */
using UnityEngine;

[System.Serializable]
public class ReplaceMeshinChildren : MonoBehaviour
{

public Mesh aMesh;

public void Start ()  {
	replace();
}

public void replace(){

	foreach (Transform child in transform) {
		if(child.GetComponent<MeshFilter>() )
			{
			child.GetComponent<MeshFilter>().mesh = aMesh;
			child.name = "AsteroidSolar";
			}
	}

}
}
