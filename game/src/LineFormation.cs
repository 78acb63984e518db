using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class LineFormation : MonoBehaviour
{


    Array ShipArray = new Array();
    /// <summary>
    /// FormationArray is never cleared, so each call appends to the previous markers and returns
    /// them all.
    /// </summary>
    Array FormationArray = new Array();
    private GameObject GameO;


	// Use this for initialization
	public virtual void Start (){
	}

    /// <summary>
    /// Ships must be an Array of GameObjects. Markers are placed one unit apart along local x from
    /// the origin in world space, then parented.
    /// </summary>
    public virtual Array CreateFormation(object Ships)
    {
        float xx = 0;
        float yy = 0;
        float zz = 0;

        // Get Array
        ShipArray = ((Array)(Ships));
        // loop through array
        foreach (GameObject go in ShipArray)
        {
            // Create px, py, pz from xx, yy and zz
            Vector3 position = new Vector3(xx, yy, zz);

            // create game object
            GameO = new GameObject("Position");
            //place game object at px,py,pz
            GameO.transform.position = position;
            // Make it a child of this object
            GameO.transform.parent = transform;
            // Store this game object in an Array
            FormationArray.push(GameO);

            // Increment Xpos
            xx += 1;
        }
        // return the array to the previous calling function
        return FormationArray;


    }
}
