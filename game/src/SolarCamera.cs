using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SolarCamera : MonoBehaviour
{
    public bool MouseOverMenu;
    public DataBaseScript DataBase;      // Contains all planet and moon data
    public FleetView FleetV;             // Contains all fleet data
    public MissionHandler MissionH;      // Keeps track of all fleet missions
    public InGameGUI InGameG;            // Contains data and public variables for the In-Game GUI.
    /// <summary>
    /// Starts far in the past so the first click after load never counts as a double click.
    /// </summary>
    public float doubleClickStart = -10;  // Double click time check
    public virtual void MouseOver2dGUI()
    {
    }

    /// <summary>
    /// Input stays off for 2 seconds, then is enabled on this object and its children.
    /// </summary>
    public virtual IEnumerator Start()
    {
        DataBase = ((DataBaseScript)(UnityEngine.GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))));
        FleetV = ((FleetView)(UnityEngine.GameObject.Find("PlayerFleet").GetComponent(typeof(FleetView))));
        MissionH = ((MissionHandler)(UnityEngine.GameObject.Find("MissionHandler").GetComponent(typeof(MissionHandler))));
        InGameG = ((InGameGUI)(UnityEngine.GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))));
        // Start camera inputs after 2 seconds
        yield return new WaitForSeconds(2f);
        transform.BroadcastMessage("ToggleInput", true);
    }

    public virtual void LateUpdate()
    {
        // If you are mouse-over (UnityGUI) any menu, the main menu will not be shown
        if (this.DataBase.ShowInfo || this.FleetV.ShowFleet || this.MissionH.ShowMissions || this.InGameG.showGUI)
        {
            MouseOverMenu = true;
        }
        else
        {
            MouseOverMenu = false;
        }

        // If you are not mouse-over (UnityGUI or OnMouseEnter) any menu/Planet,
        // clicking will reset camera to overview
        if (UnityEngine.Input.GetMouseButtonUp(0) && !MouseOverMenu)
        {
            this.Mouse1Up(UnityEngine.Input.mousePosition);
        }
        // Check for H and F button presses
        // H = Overview
        // F = FleetOverview
        if (UnityEngine.Input.GetKeyUp("h") || UnityEngine.Input.GetKeyUp("f"))
        {
            SendMessage("SetCameraLookatPosition", UnityEngine.GameObject.Find("0_SUN"));
            BroadcastMessage("SetDistance", 400);
        }
        if (UnityEngine.Input.GetKeyUp("f"))
        {
            SendMessage("SetCameraLookatPosition", UnityEngine.GameObject.Find("SolarPlayerFleet"));
            BroadcastMessage("SetDistance", 150);
        }
    }

    public virtual void Mouse1Up(UnityEngine.Vector2 screenPosition)
    {
        // Double click to go to planet/moon/unit
        if (UnityEngine.Time.time - doubleClickStart < 0.3f)
        {
            UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
            // Focus moves only if the ray hits a collider, the sun's SolarSystem allows data
            // display and the in-game menu is closed.
            if (UnityEngine.Physics.Raycast(camera.ScreenPointToRay(UnityEngine.Input.mousePosition), out hit) && (bool)hit.collider && ((SolarSystem)(UnityEngine.GameObject.Find("0_SUN").GetComponent(typeof(SolarSystem)))).DataShowAllowed && !((InGameGUI)(UnityEngine.GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI)))).showGUI)
            {
                SendMessage("SetCameraLookatPosition", hit.collider.gameObject);
                BroadcastMessage("SetDistance", 150);
            }
            // Puts the next click outside the window, so a third quick click starts a new pair.
            doubleClickStart = -1;
        }
        else
        {
            doubleClickStart = UnityEngine.Time.time;
        }
    }

    public virtual void Main()
    {
    }
}
