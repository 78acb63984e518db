// The skirmish's bank on the object tagged GameController: each side's minerals and what each ship type costs and takes to build.
using System;
using UnityEngine;

[Serializable]
public class GameControl : MonoBehaviour
{
	public int AIMinerals = 1000;
	public int PlayerMinerals = 1000;

	public virtual int GetBuildCost(string Type)
	{
		switch (Type)
		{
			case "Miner":
				return 100;
			case "Corvette":
			case "FriendlyCorvette":
				return 150;
			case "Cruiser":
				return 300;
		}
		return 0;
	}

	public virtual float GetBuildTime(string Type)
	{
		switch (Type)
		{
			case "Miner":
				return 10f;
			case "Corvette":
			case "FriendlyCorvette":
				return 15f;
			case "Cruiser":
				return 30f;
		}
		return 0f;
	}

	// The player's carriers are tagged Player; every other side draws on the AI's minerals.
	public virtual int GetTotalMinerals(string Tag)
	{
		return Tag == "Player" ? PlayerMinerals : AIMinerals;
	}

	public virtual void RemoveMinerals(int Cost, string Tag)
	{
		if (Tag == "Player")
		{
			PlayerMinerals -= Cost;
		}
		else
		{
			AIMinerals -= Cost;
		}
	}
}
