// Marks a pickup that goes whole into the player's inventory (PlayerInventory) instead of being read as Loot or a module.
using System;
using UnityEngine;

[Serializable]
public class MoveToInventory : MonoBehaviour
{
}
