/*
 * Shows a draggable tutorial window with the text MovementText held at Start, drawn each GUI pass
 * while ShowMessage is true. Its close button hides the window and destroys the whole game object.
 */
using System;
using UnityEngine;

[Serializable]
public class Tutorial : MonoBehaviour
{
    public int IDnumb = 99;

    public string MovementText ;
    public bool ShowMessage;
    protected string WindowMessage;
    public Rect windowRect = new Rect(200, 200, 600, 600);


    public virtual void Start()
    {

        WindowMessage = MovementText;
    }


    public virtual void OnGUI()
    {


        // The returned rect is stored back so a dragged window keeps its new position on the next
        // pass.
        if (ShowMessage)
            windowRect = GUI.Window(IDnumb, windowRect,
                                    DoMyWindow, "Tutorial Message");
    }


    public virtual void DoMyWindow(int windowID)
    {

        GUILayout.BeginVertical();
        GUILayout.Label(WindowMessage);
        if (GUILayout.Button("Close message"))
        {
            ShowMessage = false;
            Destroy(gameObject);
        }
        GUILayout.EndVertical();
        GUI.DragWindow();
    }
}
