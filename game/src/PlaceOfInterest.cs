using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class PlaceOfInterest : MonoBehaviour
{
	public SwitchCamera CCam;
	protected Transform MyTransform;
	
	public bool WeirdAsteroids;
	public bool ShowData= false;
	public bool ScanObjectScriptBool;
	public string Description = string.Empty;
	public string[] DescriptionArray = new string[3];
	public string Text = string.Empty;
	public string[] TextArray = new string[3];
	public int Language;
	public int CustomEnergySign;
	
	int PlaneSelector = 256;
//The mask put into the rayCast function
	int IgnoreRaycast = 4;
	int Bullet = 512;
	int IgnoreColl = 1024;
	int CombinedMask; 
	public int xx = 120;
	//defines guibox width
	public int yy = 20;
	protected int x;
	//used to position the guibox
	protected int y;
	//ditto
	public bool DoLayerLoop = true;
	//turn off layer checking once it is found.
	public bool Discovered;
	//if found by player , displayed on mini maps.
	public UnitManager Unitm;
	public RaycastHit[] hits;
	//the raycast info
	public bool Seen;
	//if it is seen
	public float Dist;
	//distance between place and this object
	public float ShipDist;
	//distance can see
	public Vector3 Fwd;
	//used for raycasting
	protected ShipStats Ship2Stats;
	
	[HideInInspector]
	public GameObject[] Children;//holds the children if seen, used to disable when not seen
	[HideInInspector]
	public Vector3 CamEuler = new Vector3(15f,0f,0f);
	//gui to be seen from when message is given..
	[HideInInspector]
	public int MessageZoom = 100;
	//should we show tempgui... true when message is given that this is discovered.
	[HideInInspector]
	public bool ShowTempGui;
	[HideInInspector]
	public bool MouseOver;
	[HideInInspector]
	public int LayerNumber = -10;
	public GUISkin skin;
	public bool ShowOverview;
	public bool SeenByCam;
	public Vector3 cameraRelative;
	
	public PlaceOfInterest()
	{
		// Bit values 256|4|512|1024 give 1796, which covers layers 8, 2, 9 and 10. The raycast
		// below passes ~CombinedMask, so colliders on those layers never block line of sight.
		CombinedMask = PlaneSelector | IgnoreRaycast | Bullet | IgnoreColl;
	}
	

    public virtual IEnumerator Start()
    {
        MyTransform = transform;
		// Scan objects skip the Looper2 polling below, and OnMouseOver ignores them.
		if(MyTransform.GetComponent(typeof(ScanObject))){//if this object is a scan objecect, also then don't layerloop.
			ScanObjectScriptBool = true;}
		CCam = (SwitchCamera)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(SwitchCamera));
		Unitm = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
		
		UnitManager.GetInstance().AddToPOIArray(this);
		
		if(transform.name.Equals("Weird Asteroids"))
		{//for the achievments for blazar..
			WeirdAsteroids = true;
			Seen = true;
		}
		// The skin load, children setup and LayerLoop all begin only after this 2 second wait.
		yield return new WaitForSeconds(2f);
		if(!skin){
			skin = (GUISkin) Resources.Load("GUI/PlaceOfinterestSkin", typeof(GUISkin));}
		
		if(!Discovered){
			AddChildren();
			StartCoroutine(LayerLoop());
			// Looper2 clears ShowData every 2 seconds, then sets it again only for tactical or
			// grid view while Seen. This keeps the label from staying on after the mouse leaves.
			if(!ScanObjectScriptBool){InvokeRepeating("Looper2",0,2f);}}//but also showdatatoner the mouse is over this gameobject, colliders ect, so no gui gets stuck on when same as no unit is discoverd, but already discoverd....
		//if found already when added
		if(Seen){AddChildren();ActiveChildren(true);}

		// The saved preference wins. The inspector value is used only when no "Language" key
		// exists.
		Language = PlayerPrefs.GetInt("Language", Language);
		SetLanguage(Language);
    }
	/// <summary>
	/// Slot 0 falls back to the inspector Text and Description, so single-language setups still
	/// work. val must be a valid index into both arrays (0..2 with the default length of 3). Any
	/// other value throws. A language slot left empty gives an empty label.
	/// </summary>
	public virtual void SetLanguage(int val){
		if(DescriptionArray[0].Length == 0){
			DescriptionArray[0] = Description;
		}
		if(TextArray[0].Length == 0){
			TextArray[0] = Text;
		}
		Text = TextArray[val];
		Description = DescriptionArray[val];
	
	}
	/// <summary>
	/// This is a snapshot of the direct children at call time. Children added later are not shown
	/// or hidden by ActiveChildren.
	/// </summary>
	public virtual void AddChildren()
	{
		Children = new GameObject[transform.childCount];int i = 0;
		foreach(Transform ChildTrans in transform ){
			Children[i] = ChildTrans.gameObject;
			i++;}
		
		//so they are never on when added, in case found already when added.
		ActiveChildren(false);
	}
	public virtual void ActiveChildren(bool stat)
	{
		// Destroyed children are skipped. Hidden children go to layer 11 and visible ones to layer
		// 0.
		foreach(GameObject ChildObj in Children ){if(ChildObj){
			if(stat){
				ChildObj.layer = 0;}//not ignore raycast
			else{ChildObj.layer = 11;}//ignore raycast
			ChildObj.SetActive(stat);
			if(stat){
				// The children's Start is re-sent after activation so their own setup runs again
				// each time they are shown.
				ChildObj.SendMessage("Start", SendMessageOptions.DontRequireReceiver);}}}
	}
	/// <summary>
	/// This runs every 2 seconds once scheduled in Start, and resets ShowData first each time.
	/// </summary>
	public virtual void Looper2()
	{//
		ShowData = false;
		if(!CCam){
			CCam = (SwitchCamera)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(SwitchCamera));}
		//if still no cam is found,return.but it will try again anyways...
		if(!CCam){return;}
		//if in tactical view do this ... only display if seen.
		if(((ModifyCamera)CCam.MainCamera.GetComponent(typeof(ModifyCamera))).TacticalView && Seen){
			ShowData = true;}
		//if in gridview, and it is not on already.
		if(CCam.GridView.active && Seen && !ShowData){
			ShowData = true;}	
	}
	
	public virtual IEnumerator LayerLoop(){
	// Range checks start 5 seconds after this coroutine begins.
	yield return new WaitForSeconds(5);//wait a couple seconds, so distance scripts get added to carriers.
	for(;;){//so it is automatically turned back off after the detection.
		if(DoLayerLoop){//so it can be called a diff way.
		// When DoLayerLoop is false the loop keeps running but only waits 1 second per pass.
		Seen = false;//hide in case it was seen befor and not now.
		//do layer stuff on distance only.
		foreach(GameObject Ship2 in Unitm.PlayerUnitsList ){
		
			// Once any ship sees this place, the remaining ships are skipped. One sighting is
			// enough.
			if(Ship2&&!Seen){//Seen when found, so stop..
				
			Dist = Vector3.Distance(transform.position, Ship2.transform.position );
			Ship2Stats = (ShipStats) Ship2.GetComponent(typeof(ShipStats));
			if(Ship2Stats.Perks){//if explorer
				// Explorer perk ships see 1.5 times their radar range. Example: RadarRange 100 and
				// CustomEnergySign 20 give 170 for an explorer and 120 otherwise. A negative
				// CustomEnergySign shrinks the range.
				if(Ship2Stats.Perks.ExplorerBool){ShipDist = ((Ship2Stats.RadarRange*1.5f) +CustomEnergySign);}else{ShipDist = (Ship2Stats.RadarRange+CustomEnergySign);}}else{ShipDist = (Ship2Stats.RadarRange+CustomEnergySign);}
			//only continue if the player ship is closer to this object, than this object is to its systems radar rang.
			
			if(Dist <= ShipDist){//continue with raycast
				Fwd = Ship2.transform.position-transform.position;
				Fwd.Normalize();
				//raycast all objects between this object and the player ship.
				hits = Physics.RaycastAll(transform.position, Fwd, Dist, ~CombinedMask);
				//start off seen as true, assume it is seen since we found there is no planets between
				//this object and the player ship..
				Seen = true;//reset seen before each scan, will be true if non of the three tests fails..
				// Only colliders with a rigidbody belonging to another object block the view. Hits
				// on the tested ship, on this object, or on colliders without a rigidbody leave
				// Seen true.
				for(int IntH = 0; IntH < hits.Length; IntH++)
				{//this should not be needed to search for all, not sure if it is better to stop sooner,, ignore raycasts are ignored????
					if(hits[IntH].collider.attachedRigidbody != null  && hits[IntH].collider.attachedRigidbody.gameObject != Ship2 && hits[IntH].collider.attachedRigidbody.gameObject != gameObject)
				{//mean it is a unit, but it is not the player that we are testing, since that unit belongs to the player.
					//so we can test if this poi is in view of the player.
					Seen = false;//if hit anything, set it as unseen, no need to test for more...
				}}
			}
		}
		if(Seen){
			//active children does work, on purpose
			
			ActiveChildren(true);
		// Notification, map point and camera view are added only on the first sighting. A
		// Discovered flag set beforehand, for example from a save, skips all three.
		if(!Discovered){//for addition of new poi/ launch of gui explaining it
			Discovered = true;
			//notifier start
			Transform MissionTextC = GameObject.Find("Gui").transform.Find("NotifierQ");
			if(Language == 0)((NotifierQueuer)MissionTextC.transform.GetComponent(typeof(NotifierQueuer))).AddMessageToQueue("Place of interest detected!", Text);
			if(Language == 1)((NotifierQueuer)MissionTextC.transform.GetComponent(typeof(NotifierQueuer))).AddMessageToQueue("Ort von Interesse entdeckt!", Text);
			if(Language == 2)((NotifierQueuer)MissionTextC.transform.GetComponent(typeof(NotifierQueuer))).AddMessageToQueue("Обнаружено место интереса!", Text);
			
			//add to lanmark script
			if(transform.gameObject.GetComponent(typeof(SaveGameID)))
				((LandMarks)GameObject.Find("PointsOfInterest").GetComponent(typeof(LandMarks))).AddPoint(transform.position,Text, ((SaveGameID)transform.GetComponent(typeof(SaveGameID))).SaveGID);
			else
				((LandMarks)GameObject.Find("PointsOfInterest").GetComponent(typeof(LandMarks))).AddPoint(transform.position,Text);
			
			//add a new, unique camera view
			((SwitchCamera)GameObject.Find("Gui").GetComponent(typeof(SwitchCamera))).AddNewView(transform, MessageZoom, CamEuler);

			//most of this is for the launch of the gui, exept the poi script that needs to save
		}//!(is set to true)
		//show data gui inside,means that it will only showonce, so it is saved
		//now start world/ScreenData
		StartCoroutine(DisplayForSomeTime());
		
		// Together with the yield break below, this ends detection for good after the first
		// sighting. Children stay active and are never hidden again by this loop.
		DoLayerLoop = false;//so the layer loop stops...
		if(WeirdAsteroids && GameObject.Find("SteamStuff")){
			GameObject.Find("SteamStuff").SendMessage("WeirdAsteroidFound");}
		yield break;}}}
		yield return new WaitForSeconds(1);}
	}
	public virtual IEnumerator DisplayForSomeTime(){
		//start of code after notifier coroutine complete
		
		ShowTempGui = true;
		// This is how long the label shows after the first sighting, regardless of mouse or view.
		yield return new WaitForSeconds(10);//how long the data should be displayed when first discovered.
		ShowTempGui = false;
	}
	
	
	public virtual void OnMouseOver(){
	if(Seen && !ScanObjectScriptBool){
	// Mouse-over data is suppressed while the encounter controller turns it off, or while the
	// fleet inventory is open.
	if(GameObject.FindGameObjectWithTag("GameController") && !((EncounterScript)GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(EncounterScript))).displayMouseOverShipsData){return;}
	if(GameObject.Find("FleetInventoryAndMod") && ((InventoryAndMod)GameObject.Find("FleetInventoryAndMod").GetComponent(typeof(InventoryAndMod))).ShowInventory){return;}
	// In the "SolarSystem" scene the label is not shown on hover, but MouseOver is still set.
	if(Application.loadedLevelName != "SolarSystem")//solar hangr is just as bad...
	{ShowData = true;}//but also showdatatoner the mouse is over this gameobject, colliders ect, so no gui gets stuck on when same as no unit is discoverd, but already discoverd....
	MouseOver = true;
	}
	}//used with on mouse up, do a look loop check insted.
	public virtual IEnumerator OnMouseExit(){
	// With timeScale at 0, WaitForSeconds would never finish, so the label is hidden at once.
	// MouseOver is left unchanged in that case.
	if(Time.timeScale == 0){
	ShowData = false;yield break;
	}
	yield return new WaitForSeconds(1);
	ShowData = false;
	MouseOver = false;
	}
	public virtual void StartRecursive(Transform root, int newLayer)
    {//simply stops, two of these running in case not discoverd through mouse but discoverd by distance alwasy works...
		// LayerNumber starts at -10, so the first call always applies. Repeated calls with the
		// same layer do nothing.
		if(LayerNumber == newLayer){return;}
		LayerNumber = newLayer;
		ChangeLayerRecursive(root, newLayer);
    }
    
    public virtual void ChangeLayerRecursive(Transform root, int newLayer)
    {
		
		// Only layers 0 and 11 switch renderers on or off. Other values only recurse. Objects
		// named "MuzzleFlash" keep their renderer state.
		if(root.gameObject.renderer && root.gameObject.name != "MuzzleFlash")
		{
			if(newLayer == 0){root.gameObject.renderer.enabled = (true);}
			if(newLayer == 11){root.gameObject.renderer.enabled = (false);}}
			foreach (Transform child in root)
            {
                ChangeLayerRecursive(child, newLayer);
            }
		if(newLayer == 0){//a bit like a reset.
			// LineRenderers are looked up under this component's object, not under root. This also
			// runs once per recursion level.
			foreach(LineRenderer line in GetComponentsInChildren(typeof(LineRenderer))){line.gameObject.layer = 0;}
		}else{
			foreach(LineRenderer line in GetComponentsInChildren(typeof(LineRenderer))){line.gameObject.layer = 11;}
		}
    }
	
	public virtual void OnGUI()
{
	// Labels are drawn only when the object is in front of the current camera, as computed in
	// LateUpdate.
	if(SeenByCam){//should be culled anyways when not seen by cam, check if that is true...
	if(ShowData ||ShowTempGui)
	{	GUI.skin = skin;
		ShowDataGUI();
	}else if ( Discovered && ShowOverview){	GUI.skin = skin;ShowDataGUI();}
	}//don't show when not seen at all....
}
	public virtual void LateUpdate()
	{
		//this is so that the pointer
		//http://docs.unity3d.com/Documentation/ScriptReference/Camera.WorldToViewportPoint.html
		cameraRelative = CCam.currentCam.transform.InverseTransformPoint(MyTransform.position);
		// If z <= 0 the point is behind the camera, and WorldToScreenPoint would give mirrored
		// coordinates.
		if (!(cameraRelative.z <= 0))
		{SeenByCam = true;}else{SeenByCam = false;}
		if(SeenByCam)
		{
			x = (int)CCam.currentCam.WorldToScreenPoint(MyTransform.position).x;
			// GUI coordinates have their origin at the top left, while screen space has it at the
			// bottom left, so y is flipped.
			y = (int)(Screen.height - CCam.currentCam.WorldToScreenPoint(MyTransform.position).y);
		}
		
	}
  	public virtual void EnableData(bool bol)
	{
		// An unseen place cannot be turned on from outside.
		if(Seen){//to stop this point of interest being displayed through the other poi's gui on map
		ShowData = bol;}
	}
	
	public virtual void ShowDataGUI()
	{
		GUI.Box(new Rect(x, y, xx, yy), string.Empty);
		GUILayout.BeginArea(new Rect(x, y, xx, yy));
		{	//with outlines.
			GUILayout.Label(Text);
			DrawOutline(GUILayoutUtility.GetLastRect(), Text, GUI.skin.GetStyle("Label"), Color.black);
		}GUILayout.EndArea();
	}
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor)
	{
		// GUIStyle is a reference type, so the caller's style is changed directly. Only textColor
		// is restored at the end. The outline is the text drawn 1 pixel left, right, up and down,
		// then once in the original colour on top.
		var backup = style;
		// Backup the normal color of the text
		//save the normal state of the foreground (text).
		var textColor = style.normal.textColor;
		// Set the normal state of the foregournd to our defined color.
		style.normal.textColor = outColor;
		// Offset position by -1 on the X axis
		position.x--;
		// Redraw the text for the new position and outline
		GUI.Label(position, text, style);
		// Offset position by 2 on the X axis
		position.x += 2;
		// Redraw the text for the new position and outline
		GUI.Label(position, text, style);
		// Offset position by -1 on the X axis (original position)
		position.x--;
		// Offset position by -1 on the Y axis
		position.y--;
		// Redraw the text for the new position and outline
		GUI.Label(position, text, style);
		// Offset position by 2 on the Y axis
		position.y += 2;
		// Redraw the text for the new position and outline
		GUI.Label(position, text, style);
		// Offset position by -1 on the Y axis (original position)
		position.y--;
		//now set the draw text color to the color defined.
		//fg is defined (above), when it the function was called , untill you overided it by printing text, you print for the second time, which is the "actual color" of the text which is originaly set on creation..
		//we just drew are outline color now we draw are preset color....
		style.normal.textColor = textColor;
		// Redraw the text for the original position.
		GUI.Label(position, text, style);
		style = backup;
	}public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)//for systemnotifier
	{
		// Unlike the overload above, this one leaves the style's text colour set to inColor.
		var backup = style;
		style.normal.textColor = outColor;
		position.x--;
		GUI.Label(position, text, style);
		position.x += 2;
		GUI.Label(position, text, style);
		position.x--;
		position.y--;
		GUI.Label(position, text, style);
		position.y += 2;
		GUI.Label(position, text, style);
		position.y--;
		style.normal.textColor = inColor;
		GUI.Label(position, text, style);style = backup;
	
	}


}
