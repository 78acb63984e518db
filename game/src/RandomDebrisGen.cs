// RANDOM DEBRIS GENERATOR
using UnityEngine;
using System.Collections;

public class RandomDebrisGen : MonoBehaviour
{
	public GameObject[] Objects;		// Our debris model
	public int NumberToGenerate = 10;	// The max amount of objects to spawn
	public float SphereSize = 100;		// The size of the sphere to spawn inside
	public float ObjectRadius = 10;		// The radius of the individual object
	public bool GenerateOnStart;		// Enable generation at game start or delay it for later
	public float ChanceOfLoot = 0.5f;	// How likely would you like the loot to spawn?
	public bool randomMercantileType;	// Should this be a merchant or random loot container?
	protected int MaxTries = 1000;		// Max amount of tries for finding a new spawn position before bailing
	
	// Call our seeding coroutine if we want it to happen on GameStart
    public virtual void Start()
	{
		if (GenerateOnStart) StartCoroutine(Generate());
	}
	
	// Our seed!
	public virtual IEnumerator Generate()
	{
		// Cleared so that Start, if it runs after a manual call, does not launch a second pass.
		GenerateOnStart = false;
		
		// Show this was one of the ones we generated
		int count = 0;
		
		Vector3 pos = new Vector3();
		
		int tries = 0;
		bool forceSeed = false;
		
		GameObject go = null;
		
		// Find the parent object for this so we don't clog up the hierarchy
		Transform parent = GameObject.Find("GeneratedDebris").transform;
		
		for (int i = 0; i < NumberToGenerate; i++)
		{
			// Find position inside sphere with no collisions
			pos = Random.insideUnitSphere * SphereSize + transform.position;
			tries = 0;
			forceSeed = false;
			
			// Find a free space
			while (Physics.CheckSphere(pos, ObjectRadius))
			{
				pos = Random.insideUnitSphere * SphereSize + transform.position;
				tries ++;
				
				// After we try so many times without success, give up on this one
				if (tries > MaxTries)
				{
					forceSeed = true;
					break;
				}
				else
				{
					// Skip a frame so we don't cause lag while trying to find a free space
					yield return null;
				}
			}
			
			// Seed this object
			if (!forceSeed)
			{
				// Pick which model to instantiate
				int pickModel = Random.Range(0, Objects.Length);
				
				// Actually instantiate the model
				go = Instantiate(Objects[pickModel], pos, Quaternion.identity) as GameObject;
				
				// Change the name so we know which object we chose
				go.name = Objects[pickModel].name;
				
				// Set the parent for this object so we can keep the hierarchy varyingly clean
				go.transform.parent = parent;
				
				// Give this container some loot based on a chance?
				if (Random.Range(0f, 1f) <= ChanceOfLoot)
				{
					Loot objectLoot = (Loot) go.AddComponent(typeof(Loot));
					objectLoot.RandomLoot = true;
					objectLoot.RandomTrade = randomMercantileType;
				}
				
				count ++;
			}
		}
		
		yield return null;
	}
	
	// Show the generated sphere in the editor
	public virtual void OnDrawGizmos()
    {
		Gizmos.color = Color.yellow;
		// Drawn with SphereSize as its radius to match the spawn area.
		Gizmos.DrawWireSphere(transform.position, SphereSize);
	}
}
