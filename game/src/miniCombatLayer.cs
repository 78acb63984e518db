/*
 * Hides or shows an object depending on whether any player unit's radar reaches it, and draws a
 * screen label with its text and its distance to the selected unit. Start schedules a
 * tactical-view check every second and, unless AlwaysSeen is set, a radar check every second that
 * sets Seen and moves the object tree to layer 0 or 11. Update places the label and indicator
 * rects while ShowData is on. OnGUI draws them only when ShowData and Seen are both true.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class miniCombatLayer : MonoBehaviour {

public Texture2D Indicator;
public string GuiText="Wrecked ship";
public bool AlwaysSeen;
public int SignalBeyond;
/// <summary>
/// A value of -1 means no unit is selected, and ShowDataGUI then leaves out the distance line.
/// </summary>
public float SelectedDistance = -1;
public UnitManager Unitm;
public bool  AddToHostilUnitDisplay;


public Renderer render;
public Camera cameraC;
public bool Seen;
/// <summary>
/// Starts at -10, a layer that is never requested, so the first StartRecursive call always walks
/// the tree.
/// </summary>
public int LayerNumber =-10;
public bool LootBool;
public bool ShowData;

public GUISkin GuiSkin;
public  Rect GuiRect = new Rect(0,0,200,60);
public Rect IndRect = new Rect(0,0,20,20);
public int xoffset = 10;
public int yoffset = 10;

public void  Start (){
	if(render==null){
		render = gameObject.transform.GetComponentInChildren(typeof(Renderer)) as Renderer;
	}
	cameraC = (GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(SwitchCamera)) as SwitchCamera).MainCamera;
	InvokeRepeating("CheckforTactical",0,1); 
	if(AlwaysSeen==true){
		StartRecursive(transform,0);
		Seen=true;
	}else
		InvokeRepeating("LayerLoop",1,1);
	Unitm = GameObject.Find("UnitManager").GetComponent(typeof(UnitManager)) as UnitManager;
	if(GuiSkin==null)
		GuiSkin = Resources.Load("GUI/AsteroidSkin") as GUISkin;
}

void Update(){
	if(ShowData==true){
	if(cameraC==null)
		cameraC = (GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(SwitchCamera)) as SwitchCamera).MainCamera;
	GuiRect.x =  cameraC.WorldToScreenPoint(transform.position).x+xoffset;
	// Screen points count y upward and GUI rects count it downward, so y is flipped against
	// Screen.height.
	GuiRect.y = Screen.height-cameraC.WorldToScreenPoint(transform.position).y-yoffset;
	IndRect.x = cameraC.WorldToScreenPoint(transform.position).x-IndRect.width/2;
	IndRect.y = Screen.height-cameraC.WorldToScreenPoint(transform.position).y-IndRect.height/2;
	// Keeps the indicator on screen; on an 800-pixel-wide screen, an x of 900 becomes 785.
	if(IndRect.x>(Screen.width-15))
		IndRect.x = Screen.width-15;
	if(IndRect.x<0)
		IndRect.x =0;
	if(IndRect.y>(Screen.height-15))
		IndRect.y = Screen.height-15;
	if(IndRect.y<0)
		IndRect.y =0;
	}
}
public void  LayerLoop (){	
	Seen=false;
	float tempDist = 1000000;float HostileOpacity=0;
	if(Unitm.GetSelected())
		SelectedDistance = Mathf.Floor(Vector3.Distance(Unitm.GetSelected().transform.position,transform.position));
	else
		SelectedDistance =-1;
	float Distance;float radarRange;
	foreach(GameObject unit in UnitManager.GetInstance().PlayerUnitsList){
	if(unit)
		{
			// Subtracting SignalBeyond lets a unit detect the object from farther away: distance
			// 120, SignalBeyond 20 and radar 100 give 100, which counts as in range.
			Distance = (Vector3.Distance(transform.position,unit.transform.position)- SignalBeyond);
			radarRange=(unit.GetComponent(typeof(ShipStats)) as ShipStats).RadarRange;
			if(Distance<= radarRange){
				if(radarRange<tempDist)
				{
					tempDist = radarRange;
					HostileOpacity = Distance/radarRange;
				}
				Seen=true;
				if(AddToHostilUnitDisplay==true)
				{
				if(Seen==true)
				(GameObject.Find("Gui").GetComponent(typeof(UnitDisplayer)) as UnitDisplayer).AddExtraHostileUnits(this.gameObject);
				else
					(GameObject.Find("Gui").GetComponent(typeof(UnitDisplayer)) as UnitDisplayer).RemoveExtraHostileUnits(this.gameObject);
				}
			// The loop stops at the first unit in range, so only that unit's values are used.
			break;
			}}}
	if(Seen==true)
		{StartRecursive(transform,0);}
	else
		StartRecursive(transform,11);
	}
public  void  StartRecursive ( Transform root ,   int newLayer  ){
	// Returns early when the layer is unchanged, so calling this every second does not walk the
	// tree each time.
	if(LayerNumber == newLayer) return;
	LayerNumber = newLayer;	ChangeLayerRecursive(root, newLayer);}
public  void  ChangeLayerRecursive ( Transform root ,   int newLayer  ){
	// Objects on layer 20 keep their layer, but their renderers are still switched on or off.
	if(root.gameObject.layer!=20)root.gameObject.layer = newLayer;
	if(root.gameObject.renderer!=null&&root.gameObject.name!="MuzzleFlash")
	{
	if(newLayer==0){		root.gameObject.renderer.enabled = true;}
	if(newLayer==11){ 		root.gameObject.renderer.enabled = false;}
	}
foreach (Transform i  in root) {
		// Children named InteriorModules or Bridge are skipped, along with their whole subtrees.
		if(i.name!="InteriorModules"&&i.name!="Bridge")
			{ChangeLayerRecursive(i,newLayer);}}
// This runs at every level of the recursion and puts all line renderers under this component's
// object back on layer 0.
foreach ( LineRenderer i  in GetComponentsInChildren(typeof(LineRenderer))) {
i.gameObject.layer=0;}}
	public  void  ShowIndicatorSel(){
			if(cameraC){
				GUI.Label(IndRect,Indicator);}}	
public  void  CheckforTactical (){
	// When LootBool is set, the loot tactical flag decides instead of the plain one. In both cases
	// the renderer must also be visible.
	if(cameraC)
	if(LootBool==false)	
		if((cameraC.GetComponent(typeof(ModifyCamera)) as ModifyCamera).TacticalView==true && render.isVisible==true)
			 ShowData = true;
		else
			 ShowData = false;
	else
		 if((cameraC.GetComponent(typeof(ModifyCamera)) as ModifyCamera).TacticalViewLoot==true && render.isVisible==true)
			ShowData = true;
		else
			 ShowData = false;
}
public  void  OnMouseOver (){	
	ShowData = true;}
/// <summary>
/// The label stays up for one second after the mouse leaves.
/// </summary>
public  IEnumerator OnMouseExit (){
	yield return new WaitForSeconds(1);
	ShowData = false;
}
public  void  OnGUI (){
if(ShowData==true && Seen){
	GUI.skin = GuiSkin;
	ShowDataGUI();
	ShowIndicatorSel();
	}}
public  void  ShowDataGUI (){
	GUILayout.BeginArea(GuiRect);
	GUILayout.BeginVertical();
	GUILayout.Label(GuiText);
	DrawOutline(GUILayoutUtility.GetLastRect(),GuiText,GUI.skin.GetStyle("Label"),Color.black);
	if(SelectedDistance!=-1)
	{
		GUILayout.Label("Distance: "+SelectedDistance);
		DrawOutline(GUILayoutUtility.GetLastRect(),"Distance: "+SelectedDistance,GUI.skin.GetStyle("Label"),Color.black);
	}
	GUILayout.EndVertical();
	GUILayout.EndArea();
}
public  static  void  DrawOutline ( Rect position ,   string  text , GUIStyle  style ,   Color  outColor  )
{
	// GUIStyle is a reference type, so the text color is changed on the shared style and then
	// restored. The text is drawn offset one pixel left, right, up and down in outColor, and then
	// once in the center.
	GUIStyle backupStyle = style;
	Color insideColor = style.normal.textColor;
	style.normal.textColor = outColor;
	position.x -=1;	GUI.Label(position, text, style);	position.x +=2;	GUI.Label(position, text, style);	position.x -=1;	position.y -=1; 	GUI.Label(position, text, style);	position.y +=2;	GUI.Label(position, text, style);	position.y -=1;

	style.normal.textColor = insideColor;
	GUI.Label(position, text, style);
	style = backupStyle;
}
/// <summary>
/// Works the same way, but the center pass uses inColor, and the style is left with inColor as its
/// text color.
/// </summary>
public  static  void  DrawOutline ( Rect position ,   string  text , GUIStyle  style ,  Color  outColor ,  Color  inColor  ){
	GUIStyle backupStyle = style;
	style.normal.textColor = outColor;
	position.x -=1;	GUI.Label(position, text, style);	position.x +=2;	GUI.Label(position, text, style);	position.x -=1;	position.y -=1; 	GUI.Label(position, text, style);	position.y +=2;	GUI.Label(position, text, style);	position.y -=1;

	style.normal.textColor = inColor;
	GUI.Label(position, text, style);
	style = backupStyle;
}

}
