/*
 * Spawns copies of the FighterObj prefab at LaunchPos, one every LaunchSpeed seconds, until
 * NumberToLaunch have been made, then sends "LaunchingDone" to its own GameObject. LaunchFighters
 * and LaunchFightersNoTarget both start the LauncheLooper coroutine. The LaunchingFighters flag
 * makes any later call return at once, and this class never sets it back to false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[System.Serializable()]
public class FigtherLauncher : MonoBehaviour
{
    public string TagToAdd = "Pirates";
    public Texture FactionImage;
    public GameObject FighterObj;
    public int FighersOnBoard = 10;
    public Transform LaunchPos;
    public int NumberToLaunch;
    public int NumberLaunched;
    public float LaunchSpeed = 2;
    public float StartVelocity = 500;
    protected bool LaunchingFighters;
    public virtual void Start()
    {
    }
    
    public virtual void LaunchFighters(GameObject Target)
    {
        if (LaunchingFighters) 
        {
            return;
        }
        StartCoroutine_Auto(LauncheLooper(Target));
        LaunchingFighters = true;
    }
    public virtual void LaunchFightersNoTarget()
    {
        if (LaunchingFighters) 
        {
            return;
        }
        StartCoroutine(LauncheLooper(null));
        LaunchingFighters = true;
    }
    public virtual IEnumerator LauncheLooper(GameObject Target)
    {
        // The counter restarts at zero on each run; with NumberToLaunch at 0, LaunchingDone is
        // sent at once and nothing is spawned.
        NumberLaunched = 0;
        while (true)
        {
            if (NumberLaunched >= NumberToLaunch)
            {
                transform.SendMessage("LaunchingDone", SendMessageOptions.DontRequireReceiver);
                yield break;
            }
            GameObject ship = (GameObject)Instantiate(FighterObj, LaunchPos.position, LaunchPos.rotation);
            // Each copy loses its SaveGameID component and takes this launcher's tag. Its name
            // becomes the prefab's name instead of the clone name, and it gets FactionImage when
            // both the image and a CombatLayerChanger are present.
            if (( (bool) (ship.GetComponent(typeof(SaveGameID))) )) 
            {
                Destroy((SaveGameID)ship.GetComponent(typeof(SaveGameID)));
            }
            if ( (bool) (FactionImage) && ( (bool) (ship.GetComponent(typeof(CombatLayerChanger))) )) 
            {
                ((CombatLayerChanger)ship.GetComponent(typeof(CombatLayerChanger))).FactionImage = FactionImage;
            }
            ship.tag = TagToAdd;
            ship.name = FighterObj.name;
            if ( (bool) (Target)) 
            {
                // SendMessage is called without DontRequireReceiver, so a fighter with no Attack
                // method logs an error.
                ship.SendMessage("Attack", Target);
            }
            // The fighter must have a rigidbody; it leaves along LaunchPos's forward axis at
            // StartVelocity, 500 units per second by default.
            ship.rigidbody.velocity = LaunchPos.forward * StartVelocity;
            NumberLaunched++;
            yield return new WaitForSeconds(LaunchSpeed);
        }
    }
    public virtual void Main()
    {
    }
}
