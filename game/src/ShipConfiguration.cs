/*
 * Lets the player fit and remove turrets on a ship's exterior module slots with the keyboard.
 * Start waits one second, then reads the slot list and the occupancy list from the ShipModules
 * component on the ship's ExteriorModules child. Each frame, Update uses q and w to move a
 * selection index within the slots. O and p place a gun or missile turret on an empty selected
 * slot. Space destroys whatever occupies the selected slot and clears it.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class ShipConfiguration : MonoBehaviour
{
    public GameObject MoveObject;

    public GameObject Ship;

    public GameObject GunTurret;

    public GameObject MissileTurret;

    public Transform ExtMod;

    /// <summary>
    /// Slot transforms used for turret position and rotation; ModPresent runs parallel to it,
    /// holding each slot's turret or an empty value.
    /// </summary>
    public Array Mods;

    public Array ModPresent;

    /// <summary>
    /// Index into both Mods and ModPresent, kept between 0 and Mods.length-1 by the q/w handling.
    /// </summary>
    public int SelectNumb;

    public ShipConfiguration()
    {
        this.Mods = new Array();
        this.ModPresent = new Array();
    }
    public virtual IEnumerator Start()
    {
        // The one-second delay runs before the lookup; until then Mods and ModPresent are the
        // empty arrays from the constructor.
        yield return new WaitForSeconds(1);
        ExtMod = Ship.transform.Find("ExteriorModules");
        object modsValue = UnityRuntimeServices.GetProperty(ExtMod.GetComponent("ShipModules"), "Mods");
        Mods = modsValue is Array ? (Array)modsValue : (Array)RuntimeServices.Coerce(modsValue, typeof(Array));
        object modPresentValue = UnityRuntimeServices.GetProperty(ExtMod.GetComponent("ShipModules"), "ModPresent");
        ModPresent = modPresentValue is Array ? (Array)modPresentValue : (Array)RuntimeServices.Coerce(modPresentValue, typeof(Array));
    }

    public virtual void Update()
    {
        if (Input.GetKeyUp("q"))
        {
            // With 4 slots, q moves the index up to 3 at most, and w moves it down to 0 at most.
            if (SelectNumb < Mods.length - 1)
            {
                SelectNumb++;
            }
        }
        if (Input.GetKeyUp("w"))
        {
            if (SelectNumb > 0)
            {
                SelectNumb--;
            }
        }
        if (Input.GetKeyUp("o"))
        {
            // An empty slot entry converts to false, so a turret is placed only where the slot is
            // not already occupied.
            if (!RuntimeServices.ToBool(ModPresent[SelectNumb]))
            {
                GameObject gun = (GameObject)Instantiate(GunTurret, (Vector3)UnityRuntimeServices.GetProperty(Mods[SelectNumb], "position"), (Quaternion)UnityRuntimeServices.GetProperty(Mods[SelectNumb], "rotation"));
                gun.name = "Gun Turret";
                object slot = Mods[SelectNumb];
                // The gun is parented to the slot transform itself, so it follows that slot.
                gun.transform.parent = slot is Transform ? (Transform)slot : (Transform)RuntimeServices.Coerce(slot, typeof(Transform));
                RuntimeServices.SetProperty(gun.transform.GetComponent("GunTurret"), "BaseShip", Ship.transform);
                ModPresent[SelectNumb] = gun;
                // Setting localScale after parenting makes the turret take on its parent's scale
                // exactly.
                gun.transform.localScale = Vector3.one;
            }
        }
        if (Input.GetKeyUp("p"))
        {
            if (!RuntimeServices.ToBool(ModPresent[SelectNumb]))
            {
                GameObject missile = (GameObject)Instantiate(MissileTurret, (Vector3)UnityRuntimeServices.GetProperty(Mods[SelectNumb], "position"), (Quaternion)UnityRuntimeServices.GetProperty(Mods[SelectNumb], "rotation"));
                missile.name = "Missile Turret";
                // Unlike the gun, the missile turret is parented to the ship rather than to the
                // slot.
                missile.transform.parent = Ship.transform;
                // The missile turret is also looked up through a component named GunTurret to
                // receive its BaseShip.
                RuntimeServices.SetProperty(missile.transform.GetComponent("GunTurret"), "BaseShip", Ship.transform);
                ModPresent[SelectNumb] = missile;
                missile.transform.localScale = Vector3.one;
            }
        }
        if (Input.GetKeyUp(KeyCode.Space))
        {
            object o = ModPresent[SelectNumb];
            // Destroys the occupant of the selected slot and then clears the entry so o or p can
            // fill the slot again.
            Destroy(o is UnityEngine.Object ? (UnityEngine.Object)o : (UnityEngine.Object)RuntimeServices.Coerce(o, typeof(UnityEngine.Object)));
            ModPresent[SelectNumb] = null;
        }
    }
}
