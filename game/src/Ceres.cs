/*
 * Adds the skill and attribute values of other parts' ShipAI components into this object's own
 * ShipAI, and converts the found flags to and from an eleven-element bool array. Start must run
 * first, because AddToCeres and GetArmorData both use the CeresAI that Start caches.
 */
using System;
using UnityEngine;

[Serializable]
public class Ceres : MonoBehaviour
{
	public Texture Image;

	public Texture CeresImg;

	public Texture JunoImg;

	public Texture VestaImg;

	public Texture DianaImg;

	public Texture VenusImg;

	public Texture MinervaImg;

	public Texture MarsImg;

	public Texture MercuryImg;

	public Texture JupiterImg;

	public Texture NeptuneImg;

	public Texture VulvanImg;

	public Texture ApolloImg;

	public bool JunoFound;

	public bool VestaFound;

	public bool DianaFound;

	public bool VenusFound;

	public bool MinervaFound;

	public bool MarsFound;

	public bool MercuryFound;

	public bool JupiterFound;

	public bool VulvanFound;

	public bool ApolloFound;

	public ShipAI CeresAI;

	public virtual void Start()
	{
		// Finds the ShipAI on the same object, which every other method then uses.
		CeresAI = (ShipAI)transform.GetComponent(typeof(ShipAI));
		CeresImg = CeresAI.Image;
	}

	public virtual void AddToCeres(Transform PartAI)
	{
		ShipAI shipAI = (ShipAI)PartAI.GetComponent(typeof(ShipAI));
		// The loop runs to the added part's array length, so CeresAI's arrays must be at least as
		// long; for example, if slot 3 holds 2 and the part adds 5, slot 3 becomes 7.
		for (int i = 0; i < shipAI.SkillValues.Length; i++)
		{
			CeresAI.SkillValues[i] = CeresAI.SkillValues[i] + shipAI.SkillValues[i];
		}
		for (int j = 0; j < shipAI.AttributeValues.Length; j++)
		{
			CeresAI.AttributeValues[j] = CeresAI.AttributeValues[j] + shipAI.AttributeValues[j];
		}
	}

	/// <summary>
	/// The armour percentage Ceres gives its ship: 100 plus its gathered structural engineering.
	/// </summary>
	public virtual int GetArmorData()
	{
		// For example, if slot 10 holds 25, this returns 125.
		return 100 + CeresAI.SkillValues[10];
	}

	public virtual bool[] GatherBoolData()
	{
		// Slot order must match the reads in UploadBoolData so that an array passes through both
		// unchanged.
		bool[] foundFlags = new bool[11];
		foundFlags[0] = JunoFound;
		foundFlags[1] = VestaFound;
		foundFlags[2] = DianaFound;
		foundFlags[3] = VenusFound;
		foundFlags[4] = MinervaFound;
		foundFlags[5] = MarsFound;
		foundFlags[6] = MercuryFound;
		foundFlags[7] = JupiterFound;
		foundFlags[8] = VulvanFound;
		foundFlags[9] = MarsFound;
		foundFlags[10] = ApolloFound;
		return foundFlags;
	}

	public virtual void UploadBoolData(bool[] booldata)
	{
		// The array must have at least eleven elements, or indexing throws
		// IndexOutOfRangeException.
		JunoFound = booldata[0];
		VestaFound = booldata[1];
		DianaFound = booldata[2];
		VenusFound = booldata[3];
		MinervaFound = booldata[4];
		MarsFound = booldata[5];
		MercuryFound = booldata[6];
		JupiterFound = booldata[7];
		VulvanFound = booldata[8];
		MarsFound = booldata[9];
		ApolloFound = booldata[10];
	}

	public virtual void Main()
	{
	}

	// Shows or hides Ceres's model aboard its ship (the fleet view hides it while open).
	public virtual bool ShowCeres
	{
		set
		{
			// Switches renderers on this object and its children, which hides the model while its
			// scripts keep running.
			foreach (Renderer r in GetComponentsInChildren(typeof(Renderer)))
			{
				r.enabled = value;
			}
		}
	}
}
