/*
 * Announces the area once the player's ship exists. It waits for PlayerHandler to report a ship,
 * loads the area names for the saved language, optionally points the combat camera at the ship,
 * and queues the two name lines as a notification.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class CaesarEnterArea : MonoBehaviour
{
    public float OrbitDist;
    public float XCam;
    public float YCam;
    public bool ControlCamera;
    public string Line1;
    public string Line2;
    public int Line1Numb;
    public int Line2Numb;
    public CaesarEnterArea()
    {
        OrbitDist = 100;
        XCam = 45;
        YCam = 300;
        ControlCamera = true;
        Line1 = string.Empty;
        Line2 = string.Empty;
    }

    public virtual void Start()
    {
        StartCoroutine_Auto(EnteringArea());
    }
    public virtual IEnumerator EnteringArea()
    {
        print("Start Enter Area  ");
        // This is checked once per frame until PlayerShip is set.
        while (!((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip) 
        {
            yield return null;
        }
        // PlayerPrefs.GetInt returns 0 when the key is absent, which selects the base AreaNames
        // file.
        SetLanguage(PlayerPrefs.GetInt("Language"));
        GameObject PlayerStartShip = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip.gameObject;
        if (ControlCamera) {
            GameObject.Find("CombatCamera").transform.SendMessage("SmoothMoveToo", PlayerStartShip, SendMessageOptions.DontRequireReceiver);
            ((MouseOrbit)GameObject.Find("CombatCamera").transform.GetComponent(typeof(MouseOrbit))).TargetDistance = OrbitDist;
            ((MouseOrbit)GameObject.Find("CombatCamera").transform.GetComponent(typeof(MouseOrbit))).SetSelfXY(XCam, YCam, true);
        }
        ((NotifierQueuer)GameObject.Find("NotifierQ").GetComponent(typeof(NotifierQueuer))).AddMessageToQueue(Line1, Line2);
    }
    public virtual void SetLanguage(int val)
    {
        TextAsset[] AreaNameFile = null;
        AreaNameFile = new TextAsset[3];
        AreaNameFile.SetValue(Resources.Load("TextFiles/AreaNames", typeof(TextAsset)), 0);
        AreaNameFile.SetValue(Resources.Load("TextFiles/AreaNames" + "1", typeof(TextAsset)), 1);
        AreaNameFile.SetValue(Resources.Load("TextFiles/AreaNames" + "2", typeof(TextAsset)), 2);
        // val must be 0, 1 or 2 to index the three loaded files.
        TextAsset txt = AreaNameFile[val];
        string[] lines = null;
        // "\n"[0] is the newline character, so each line of the file holds one name.
        lines = txt.text.Split("\n"[0]);
        // A line number of -1 or below keeps the current text, which is empty by default.
        if (Line1Numb > -1) 
        {
            Line1 = lines[Line1Numb];
        }
        if (Line2Numb > -1) 
        {
            Line2 = lines[Line2Numb];
        }
    }
    public void Main()
    {
    }
}
