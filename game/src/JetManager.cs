using UnityEngine;

[System.Serializable]
public class JetManager : MonoBehaviour
{



    public Transform[] children;

	// Use this for initialization
    public virtual void Start()
    {
        // The array is sized once at Start; children added later are not messaged.
        children = new Transform[transform.GetChildCount()];
        int number = 0;


        // Loop through child objects and add them to the list
        foreach (Transform t in transform)
        {

            children[number] = t;
            number++;
        }
    }

    public virtual void Emitt(SpeedTypes SpeedMod)
    {
        int number = 0;

        // Loop through THE children and inform them to emit TFX
        foreach (Transform t in children)
        {
            // SendMessage requires a receiver, so every child needs an Emitt method or an error is
            // logged.
            children[number].SendMessage("Emitt", SpeedMod);
            number++;
        }
    }

    public virtual void StopEmitting()
    {
        int number = 0;

        // Loop through THE children and inform them to stop emitting TFX
        foreach (Transform t in children)
        {
            children[number].SendMessage("StopEmitting");
            number++;
        }
    }
}
