/*
 * Draws a 100-pixel-wide panel at the top left holding a label and a grid of ten rows by two
 * 25-pixel TestImage buttons. A click only prints a message.
 */
using UnityScript.Lang;
using System;
using UnityEngine;
[Serializable]
public class GUIFleetHandler : MonoBehaviour
{
	public UnityScript.Lang.Array PlayerOwnedModules = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array EquipedModules = new UnityScript.Lang.Array();
	public int Xinterval = 5;
	public int Yinterval = 5;
	public Texture TestImage;
	public virtual void OnGUI()
	{
		GUILayout.BeginArea(new Rect(10, 10, 100, Screen.height));
		GUILayout.Label("Available Modules", new GUILayoutOption[]{});
		// Each row opens and closes its own vertical and horizontal group, keeping the Begin and
		// End calls balanced.
		for(int row = 0; row < 10; row++)
		{
			GUILayout.BeginVertical(new GUILayoutOption[]{});
			GUILayout.BeginHorizontal(new GUILayoutOption[]{});
			for(int column = 0; column < 2; column++)
			{
				if(GUILayout.Button(TestImage, new GUILayoutOption[]{GUILayout.Width(25) }))
				{
					MonoBehaviour.print("ww");
				}
			}
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
		}
		GUILayout.EndArea();
	}

	public virtual void Main()
	{
	}

}
