/*
 * Plays spoken unit responses for objects whose parent is tagged "Player". Start loads the clip
 * sets from Resources and finds "CombatCamera". Each action method clones this whole GameObject at
 * the camera, names the clone "DroneSound" and sends it PlayAudio with a random clip from its set.
 * The clone plays the clip and destroys itself when it ends. An action does nothing while a
 * "DroneSound" child already sits under the camera, so normally one response plays at a time.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DroneAudioHandler : MonoBehaviour
{
    /// <summary>
    /// Filled by Resources.LoadAll with AudioClip objects. Any of these can be empty, which the
    /// action methods check before picking.
    /// </summary>
    public object[] DroneFullReturn;
    public object[] DroneDestroyed;
    public object[] DroneReturn;
    public object[] DroneUnload;
    public object[] MoveOrders;
    public object[] StopOrders;
    public object[] LootOrders;
    public object[] MineOrders;
    public object[] AttackOrders;
    public object[] DroneSelected;

    public bool isPlaying;

    public GameObject MainCam;
    // Use this for initialization
    public virtual void Start () {
        // Units with a non-player parent skip loading entirely. Every action method repeats this
        // check, because their arrays and MainCam stay unset.
        if(transform.parent.tag != "Player")
            return;
        MainCam = GameObject.Find("CombatCamera");
        MoveOrders = Resources.LoadAll("Sounds/MoveOrders", typeof(AudioClip));
        LootOrders = Resources.LoadAll("Sounds/GatherLootOrders", typeof(AudioClip));
        AttackOrders = Resources.LoadAll("Sounds/AttackOrders", typeof(AudioClip));
        StopOrders = Resources.LoadAll("Sounds/StopOrders", typeof(AudioClip));
        DroneSelected = Resources.LoadAll("Sounds/DroneSelected", typeof(AudioClip));
        DroneUnload = Resources.LoadAll("Sounds/DroneUnload", typeof(AudioClip));

        MineOrders = Resources.LoadAll("Sounds/Drone/MineOrders", typeof(AudioClip));
        DroneFullReturn = Resources.LoadAll("Sounds/Drone/DroneFullReturn", typeof(AudioClip));
        DroneDestroyed = Resources.LoadAll("Sounds/Drone/DroneDestroyed", typeof(AudioClip));
        DroneReturn = Resources.LoadAll("Sounds/Drone/DroneReturn", typeof(AudioClip));
    }

    public virtual void ActionDroneFullReturn () {
        if(transform.parent.tag != "Player")
            return;

        // Finding the "DroneSound" child means a response is still playing, so this request is
        // dropped rather than queued.
        if(MainCam.transform.Find("DroneSound") || DroneFullReturn.Length == 0)
            return;
        // The clone is placed at the camera's position and parented to it so that it follows the
        // view. The name and parent must be set before the next request, or the busy check above
        // would miss it.
        GameObject DroneAudio = (GameObject)Instantiate(this.gameObject, MainCam.transform.position, Quaternion.identity);
        DroneAudio.name = "DroneSound";
        DroneAudio.transform.parent = MainCam.transform;
        DroneAudio.SendMessage("PlayAudio", DroneFullReturn[Random.Range(0,DroneFullReturn.Length)]);
    }

    public virtual void ActionDroneUnload () {
        if(transform.parent.tag != "Player")
            return;

        if(MainCam.transform.Find("DroneSound") || DroneUnload.Length == 0)
            return;
        GameObject DroneAudio = (GameObject)Instantiate(this.gameObject, MainCam.transform.position, Quaternion.identity);
        DroneAudio.name = "DroneSound";
        // This clone is parented to this unit instead of the camera, so the camera's busy check
        // does not see it, and another response can start while it plays.
        DroneAudio.transform.parent = this.transform;
        DroneAudio.SendMessage("PlayAudio", DroneUnload[Random.Range(0,DroneUnload.Length)]);
    }

    public virtual void ActionDroneDestroyed() {
        if(transform.parent.tag != "Player")
            return;
            
        if(MainCam.transform.Find("DroneSound") || DroneDestroyed.Length == 0)
            return;
        GameObject DroneAudio = (GameObject)Instantiate(this.gameObject, MainCam.transform.position, Quaternion.identity);
        DroneAudio.name = "DroneSound";
        DroneAudio.transform.parent = MainCam.transform;
        DroneAudio.SendMessage("PlayAudio", DroneDestroyed[Random.Range(0,DroneDestroyed.Length)]);
    }

    public virtual void ActionDroneReturn () {
        if(transform.parent.tag != "Player")
            return;

        if(MainCam.transform.Find("DroneSound") || DroneReturn.Length == 0)
            return;
        GameObject DroneAudio = (GameObject)Instantiate(this.gameObject, MainCam.transform.position, Quaternion.identity);
        DroneAudio.name = "DroneSound";
        DroneAudio.transform.parent = MainCam.transform;
        DroneAudio.SendMessage("PlayAudio", DroneReturn[Random.Range(0,DroneReturn.Length)]);
    }

    public virtual void ShipSelectedFunc () {
        if(transform.parent.tag != "Player")
            return;
            
        if(MainCam.transform.Find("DroneSound") || DroneSelected.Length == 0)
            return;
        GameObject DroneAudio = (GameObject)Instantiate(this.gameObject, MainCam.transform.position, Quaternion.identity);
        DroneAudio.name = "DroneSound";
        DroneAudio.transform.parent = MainCam.transform;
        DroneAudio.SendMessage("PlayAudio", DroneSelected[Random.Range(0,DroneSelected.Length)]);
    }

    public virtual void Attack () {
        if(transform.parent.tag != "Player")
            return;
        if(MainCam.transform.Find("DroneSound") || AttackOrders.Length == 0)
            return;
            
        GameObject DroneAudio = (GameObject)Instantiate(this.gameObject, MainCam.transform.position, Quaternion.identity);
        DroneAudio.name = "DroneSound";
        DroneAudio.transform.parent = MainCam.transform;
        DroneAudio.SendMessage("PlayAudio", AttackOrders[Random.Range(0,AttackOrders.Length)]);
    }

    public virtual void MineAsteroid () {
        if(transform.parent.tag != "Player")
            return;
        if(MainCam.transform.Find("DroneSound") || MineOrders.Length == 0)
            return;
            
        GameObject DroneAudio = (GameObject)Instantiate(this.gameObject, MainCam.transform.position, Quaternion.identity);
        DroneAudio.name = "DroneSound";
        DroneAudio.transform.parent = MainCam.transform;
        DroneAudio.SendMessage("PlayAudio", MineOrders[Random.Range(0,MineOrders.Length)]);
    }

    public virtual void GatherLoot () {
        if(transform.parent.tag != "Player")
            return;
        if(MainCam.transform.Find("DroneSound") || LootOrders.Length == 0)
            return;
            
        GameObject DroneAudio = (GameObject)Instantiate(this.gameObject, MainCam.transform.position, Quaternion.identity);
        DroneAudio.name = "DroneSound";
        DroneAudio.transform.parent = MainCam.transform;
        DroneAudio.SendMessage("PlayAudio", LootOrders[Random.Range(0,LootOrders.Length)]);
    }

    public virtual void StopMoving () {
        if(transform.parent.tag != "Player")
            return;
        if(MainCam.transform.Find("DroneSound") || StopOrders.Length == 0)
            return;
            
        GameObject DroneAudio = (GameObject)Instantiate(this.gameObject, MainCam.transform.position, Quaternion.identity);
        DroneAudio.name = "DroneSound";
        DroneAudio.transform.parent = MainCam.transform;
        DroneAudio.SendMessage("PlayAudio", StopOrders[Random.Range(0,StopOrders.Length)]);
    }
    
    public virtual void SetMoveState () {
        if(transform.parent.tag != "Player")
            return;
        // Returns when no "CombatCamera" object was found at Start.
        if(!MainCam)
            return;
        if(MainCam.transform.Find("DroneSound") || MoveOrders.Length == 0)
            return;
        GameObject DroneAudio = (GameObject)Instantiate(this.gameObject, MainCam.transform.position, Quaternion.identity);
        DroneAudio.name = "DroneSound";
        DroneAudio.transform.parent = MainCam.transform;
        DroneAudio.SendMessage("PlayAudio", MoveOrders[Random.Range(0,MoveOrders.Length)]);
    }

    /// <summary>
    /// Runs on the clone. It checks every 0.1 seconds and destroys the clone once the clip stops.
    /// </summary>
    public virtual IEnumerator PlayAudio(AudioClip clip1){
        audio.clip = clip1;
        audio.volume = PlayerPrefs.GetFloat("EffectVolume");
        audio.Play();
        while(true)
        {
            if(!audio.isPlaying)
                Destroy(this.gameObject);
            yield return new WaitForSeconds(0.1f);
        }
    }
}
