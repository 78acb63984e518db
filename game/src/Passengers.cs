/*
 * Tracks how many passengers are aboard. Callers subtract directly through RemovePassenger.
 * ApplyDamage waits half a second after a hit and may then remove one passenger, more likely the
 * lower the ship's hitpoints are.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class Passengers : MonoBehaviour
{


    public int PassengerNumber = 25;


    public int MaxNumberOfDrones = 3;
    public ShipStats ShipSt;

    public virtual bool RemovePassenger(int numb)
    {
        bool returnVal;

        // Refuses once the count is zero or below. Otherwise it subtracts numb in full.
        if (PassengerNumber <= 0) returnVal = false;
        else
        {
            PassengerNumber -= numb ;
            returnVal = true ;
        }



        return returnVal;

    }

    public virtual IEnumerator ApplyDamage(Array DamageArray)
    {

        if (!ShipSt) ShipSt = ((ShipStats)(GetComponent(typeof(ShipStats))));

        yield return new WaitForSeconds(0.5f);

        if (ShipSt.HitPoints < ShipSt.MaxHitpoints)
        {
            // At 30 of 100 hitpoints, perc is 0.3, so a passenger is lost about 70% of the time.
            float perc = ShipSt.HitPoints * 1.0f / (ShipSt.MaxHitpoints * 1.0f);

            if (Random.Range(0, 1.0f) <= perc)
            {

            }
            else
            {
                PassengerNumber--;
            }
        }

    }
}
