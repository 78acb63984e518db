/*
 * Serializable enum of ten profession choices, ending with a Custom option.
 */
using UnityEngine;


[System.Serializable] public enum ProfessionOpts {
	Pirate,
	TerranAlliance,
	NewMars,
	Mercenary,
	Trader,
	CargoRunner,
	Tinkerer,
	DataAnalyst,
	Smuggler,
	Custom
}
