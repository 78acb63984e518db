/*
 * Collects every object tagged "Player" into PlayerFriends and every object tagged "Enemy" into
 * PlayerEnemies, then sends each an "AddToUnitManager" message. Start and Main are empty, so
 * registration happens only when another script calls LoadAlliesAndTargets.
 */
using System;
using UnityEngine;

[Serializable]
public class EncounterScript : MonoBehaviour
{
    public GameObject[] PlayerEnemies;
    public bool TestStart;
    public GameObject[] PlayerFriends;
    public bool displayMouseOverShipsData;

    public EncounterScript()
    {
        // Public fields are serialized, so a value saved in the inspector overrides this default.
        displayMouseOverShipsData = true;
    }

    public virtual void Start()
    {
    }

    public virtual void LoadAlliesAndTargets()
    {
        PlayerFriends = GameObject.FindGameObjectsWithTag("Player");
        PlayerEnemies = GameObject.FindGameObjectsWithTag("Enemy");
        GameObject gameObject;
        int i;

        for (i = 0; i < PlayerFriends.Length; i++)
        {
            gameObject = PlayerFriends[i];
            gameObject.SendMessage("AddToUnitManager");
        }

        for (i = 0; i < PlayerEnemies.Length; i++)
        {
            gameObject = PlayerEnemies[i];
            gameObject.SendMessage("AddToUnitManager");
        }
    }

    public virtual void Main()
    {
    }
}
