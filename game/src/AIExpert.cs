/*
 * Holds a perk's description, target tag and damage bonus, and flags the perk active once
 * PerkTaken runs.
 */
using UnityEngine;

[System.Serializable]
public class AIExpert : MonoBehaviour
{

    public bool PerkActive;

    public string Description = "Speed is King";

    public string TagBenefitAgainst = "Pirate";

    public float DamageBonus = 10.0f;

    public virtual void Start()
    {

    }

    public virtual void PerkTaken()
    {
        PerkActive = true;
    }
}
