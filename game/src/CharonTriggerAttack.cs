/*
 * Turns Charon hostile when the player enters this trigger. After a three-second arming delay, a
 * player-tagged rigidbody makes Independent and Player check hostility both ways and sets Charon
 * aggressive.
 */
using System.Collections;
using UnityEngine;
public class CharonTriggerAttack : MonoBehaviour
{
    public Transform Charon;
    public bool TriggerActive;
    public IEnumerator Start()
    {
        yield return new WaitForSeconds(3);
        TriggerActive = true;
    }
    public void OnTriggerEnter(Collider other)
    {
		if(!TriggerActive) return;
		if(other.collider.attachedRigidbody.tag == "Player")
		{
			UnitManager.GetInstance().CheckForHostility("Independent", "Player");
			UnitManager.GetInstance().CheckForHostility("Player", "Independent");
			((SpaceShip)Charon.GetComponent(typeof(SpaceShip))).CicleStance(WStance.Aggressive);
		}
    }
}
