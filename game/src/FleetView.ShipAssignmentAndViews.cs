/*
 * Draws the fleet screen's ship grid with immediate-mode GUILayout and lets the player place
 * SelectedCapt on a ship. It also provides the entry points that open the fleet screen on a ship
 * or a construction ship. When an assign button is clicked, AssignShipList reparents SelectedCapt
 * under that ship and notifies ShipStats, CombatLayerChanger and PlayerHandler, then clears
 * AssignShipBool and SelectedCapt. ViewShip and ViewConstructionShip hide other scene GUIs found
 * by name or tag, then set this class's tab flags and selection fields. CloseAllButtons resets the
 * detail-panel flags; all four methods work through fields shared across the partial class.
 */
using UnityEngine;

public partial class FleetView : MonoBehaviour
{
/// <summary>
/// Opens and closes GUILayout groups, so it must run inside a GUI pass; every Begin is matched by
/// an End, including the row groups opened inside the loop.
/// </summary>
public virtual   void  AssignShipList (){
GUILayout.BeginVertical (new UnityEngine.GUILayoutOption []{});
// Counts cells drawn so far so the grid can wrap after every third ship.
var collumn = 0;
GUILayout.BeginHorizontal (new UnityEngine.GUILayoutOption []{});
;
foreach (UnityEngine.GameObject var_ in PlayerShips) {
UnityEngine.GameObject Target = (UnityEngine.GameObject) var_;
// ShipS is a class field overwritten for each ship; the AudioForOrders lookups below use
// ShipS.transform, which is the current Target's transform.
ShipS = (ShipStats)Target.GetComponent(typeof(ShipStats));
GUILayout.BeginVertical (new UnityEngine.GUILayoutOption []{GUILayout.Width (150), GUILayout.Height (80)});
;
GUILayout.Label (ShipS.Name, (UnityEngine.GUIStyle) "Label4", new UnityEngine.GUILayoutOption []{});
// Clicking the ship image points the object named CombatCamera at the ship and sets distance 60
// through SendMessage, so that object must exist in the scene.
if (GUILayout.Button ((((FactoryInfo)Target.GetComponent(typeof(FactoryInfo)))).image, (UnityEngine.GUIStyle) "ShipImage", new UnityEngine.GUILayoutOption []{})){
GameObject.Find("CombatCamera").SendMessage("SetCameraLookatPosition", Target);
;
GameObject.Find("CombatCamera").SendMessage("SetDistance", 60);
;
}
;
GUILayout.BeginHorizontal (new UnityEngine.GUILayoutOption []{});
;
GUILayout.Label (ShipS.ShipTypeString + string.Empty, new UnityEngine.GUILayoutOption []{});
;
GUILayout.Label (ShipS.TypeName + string.Empty, new UnityEngine.GUILayoutOption []{});
;
GUILayout.EndHorizontal ();
;
// Shows the captain's name only when a "Ship Captain" child exists and carries a Captain
// component; a missing child or a child without Captain both show the no-captain text.
if (((bool)Target.transform.Find("Ship Captain") )) {
if (((bool)((Captain)((Captain)Target.transform.Find("Ship Captain").GetComponent(typeof(Captain))) != null) )) {
GUILayout.Label (Cpt_ + " : " + ((Captain)((Captain)Target.transform.Find("Ship Captain").GetComponent(typeof(Captain)))).Name, new UnityEngine.GUILayoutOption []{});
;
}
else{
GUILayout.Label (Nocaptainassigned_, new UnityEngine.GUILayoutOption []{});
;
}
}
else{
GUILayout.Label (Nocaptainassigned_, new UnityEngine.GUILayoutOption []{});
;
}
;
if (((bool)Target.transform.Find("Ship Captain") )) {
var reassign = false ;
// reassign becomes true only when this ship is the player's current ship and PlayerHasCeres is
// set, and it hides the assign button for that ship.
if ((UnityEngine.Object)Target.gameObject == (UnityEngine.Object)((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip.gameObject && ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerHasCeres){
reassign = true ;
}
;
print (reassign);
;
// Thanks to short-circuit evaluation, GUILayout.Button is only called (and drawn) when every
// earlier condition holds. During combat, for a captain with CanBeReAsigned false, or for a ship
// with a TemporaryTagChanger, no button appears at all.
if ((((Captain)Target.transform.Find("Ship Captain").GetComponent(typeof(Captain))) == null || ((Captain)((Captain)Target.transform.Find("Ship Captain").GetComponent(typeof(Captain)))).CanBeReAsigned) && !UnitManager.GetInstance().CombatInProgress() && !reassign && !((bool)((TemporaryTagChanger)Target.GetComponent(typeof(TemporaryTagChanger)))) && GUILayout.Button (Assign_, new UnityEngine.GUILayoutOption []{GUILayout.Width (160)})){
if (((bool)Target.transform.Find("Ship Captain") )) {
if (((bool)((Captain)((Captain)Target.transform.Find("Ship Captain").GetComponent(typeof(Captain))) != null) )) {
((ShipStats)Target.GetComponent(typeof(ShipStats))).RemoveCaptain ();
;
((CombatLayerChanger)Target.GetComponent(typeof(CombatLayerChanger))).RemoveCaptain ();
;
// The evicted captain is kept and parented under this object's "Captains" child rather than
// destroyed, so it can be assigned again later.
Target.transform.Find("Ship Captain").localPosition = this.transform.position;
;
Target.transform.Find("Ship Captain").parent = this.transform.Find("Captains");
;
// The old parent must get RemoveCaptain before the reparent on the next line; afterwards the
// parent is Target and the message would reach the wrong ship. SelectedCapt and its parent must be
// set whenever the button can be clicked. DontRequireReceiver lets a parent without that handler
// pass silently.
SelectedCapt.transform.parent.SendMessage("RemoveCaptain", SendMessageOptions.DontRequireReceiver);
SelectedCapt.transform.parent = Target.transform;
;
SelectedCapt.transform.localPosition = Vector3.zero;
;
((ShipStats)Target.GetComponent(typeof(ShipStats))).SetCaptain ();
;
StartCoroutine(((CombatLayerChanger)Target.GetComponent(typeof(CombatLayerChanger))).SetCaptain());
;
if (((bool)Target.transform.Find("AudioForOrders") )) {
((Transform)((Transform)ShipS.transform.Find("AudioForOrders"))).SendMessage ("SetAudio");
}
;
// When the moved captain is the player character, the player's ship follows it to Target.
if ((UnityEngine.Object)SelectedCapt.transform == (UnityEngine.Object)((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerCharacter){
((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).SetPlayerShip (Target.transform);
;
}
;
}
else{
((ShipStats)Target.GetComponent(typeof(ShipStats))).RemoveCaptain ();
;
((CombatLayerChanger)Target.GetComponent(typeof(CombatLayerChanger))).RemoveCaptain ();
;
print ("Destroying Captain ");
;
// A "Ship Captain" child without a Captain component is destroyed instead of kept; Unity defers
// the actual destruction to the end of the frame.
UnityEngine.Object.Destroy(Target.transform.Find("Ship Captain").gameObject);
;
SelectedCapt.transform.parent.SendMessage("RemoveCaptain", SendMessageOptions.DontRequireReceiver);
SelectedCapt.transform.parent = Target.transform;
;
SelectedCapt.transform.localPosition = Vector3.zero;
;
((ShipStats)Target.GetComponent(typeof(ShipStats))).SetCaptain ();
;
StartCoroutine(((CombatLayerChanger)Target.GetComponent(typeof(CombatLayerChanger))).SetCaptain());
;
if ((UnityEngine.Object)SelectedCapt.transform == (UnityEngine.Object)((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerCharacter){
((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).SetPlayerShip (Target.transform);
;
}
;
if (((bool)Target.transform.Find("AudioForOrders") )) {
((Transform)((Transform)ShipS.transform.Find("AudioForOrders"))).SendMessage ("SetAudio");
}
;
}
}
else{
SelectedCapt.transform.parent.SendMessage("RemoveCaptain", SendMessageOptions.DontRequireReceiver);
SelectedCapt.transform.parent = Target.transform;
;
((ShipStats)Target.GetComponent(typeof(ShipStats))).SetCaptain ();
;
StartCoroutine(((CombatLayerChanger)Target.GetComponent(typeof(CombatLayerChanger))).SetCaptain());
;
if ((UnityEngine.Object)SelectedCapt.transform == (UnityEngine.Object)((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerCharacter){
((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).SetPlayerShip (Target.transform);
;
}
;
}
// Runs after every branch so the ship's bonuses reflect the new captain; BroadcastMessage also
// reaches children, including the just-parented captain.
Target.SendMessage ("CalculateTotalBonus");
;
Target.BroadcastMessage ("SetCaptainVoice");
;
// Clearing both fields ends the assignment, so one click applies it once and the next frame draws
// plain labels.
AssignShipBool = false ;
;
SelectedCapt = null ;
;
}
}
else{
// Ships with no "Ship Captain" child are only blocked during combat; the lock and Ceres checks
// above need an existing captain.
if (!UnitManager.GetInstance().CombatInProgress() && GUILayout.Button (Assign_, new UnityEngine.GUILayoutOption []{GUILayout.Width (160)})){
if (((bool)Target.transform.Find("Ship Captain") )) {
if (((bool)((Captain)((Captain)Target.transform.Find("Ship Captain").GetComponent(typeof(Captain))) != null) )) {
((ShipStats)Target.GetComponent(typeof(ShipStats))).RemoveCaptain ();
;
((CombatLayerChanger)Target.GetComponent(typeof(CombatLayerChanger))).RemoveCaptain ();
;
Target.transform.Find("Ship Captain").localPosition = this.transform.position;
;
Target.transform.Find("Ship Captain").parent = this.transform.Find("Captains");
;
SelectedCapt.transform.parent.SendMessage("RemoveCaptain", SendMessageOptions.DontRequireReceiver);
SelectedCapt.transform.parent = Target.transform;
;
SelectedCapt.transform.localPosition = Vector3.zero;
;
((ShipStats)Target.GetComponent(typeof(ShipStats))).SetCaptain ();
;
StartCoroutine(((CombatLayerChanger)Target.GetComponent(typeof(CombatLayerChanger))).SetCaptain());
;
if (((bool)Target.transform.Find("AudioForOrders") )) {
((Transform)((Transform)ShipS.transform.Find("AudioForOrders"))).SendMessage ("SetAudio");
}
;
if ((UnityEngine.Object)SelectedCapt.transform == (UnityEngine.Object)((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerCharacter){
((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).SetPlayerShip (Target.transform);
;
}
;
}
else{
((ShipStats)Target.GetComponent(typeof(ShipStats))).RemoveCaptain ();
;
((CombatLayerChanger)Target.GetComponent(typeof(CombatLayerChanger))).RemoveCaptain ();
;
print ("Desotroying captain");
;
UnityEngine.Object.Destroy(Target.transform.Find("Ship Captain").gameObject);
;
SelectedCapt.transform.parent.SendMessage("RemoveCaptain", SendMessageOptions.DontRequireReceiver);
SelectedCapt.transform.parent = Target.transform;
;
if (((bool)Target.transform.Find("AudioForOrders") )) {
((Transform)((Transform)ShipS.transform.Find("AudioForOrders"))).SendMessage ("SetAudio");
}
;
SelectedCapt.transform.localPosition = Vector3.zero;
;
((ShipStats)Target.GetComponent(typeof(ShipStats))).SetCaptain ();
;
StartCoroutine(((CombatLayerChanger)Target.GetComponent(typeof(CombatLayerChanger))).SetCaptain());
;
if ((UnityEngine.Object)SelectedCapt.transform == (UnityEngine.Object)((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerCharacter){
((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).SetPlayerShip (Target.transform);
;
}
;
}
}
else{
// There is no previous captain to evict, so only the old parent of SelectedCapt is notified before
// the reparent.
SelectedCapt.transform.parent.SendMessage("RemoveCaptain", SendMessageOptions.DontRequireReceiver);
SelectedCapt.transform.parent = Target.transform;
;
if (((bool)Target.transform.Find("AudioForOrders") )) {
((Transform)((Transform)ShipS.transform.Find("AudioForOrders"))).SendMessage ("SetAudio");
}
;
((ShipStats)Target.GetComponent(typeof(ShipStats))).SetCaptain ();
;
StartCoroutine(((CombatLayerChanger)Target.GetComponent(typeof(CombatLayerChanger))).SetCaptain());
;
if ((UnityEngine.Object)SelectedCapt.transform == (UnityEngine.Object)((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerCharacter){
((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).SetPlayerShip (Target.transform);
;
}
;
}
Target.SendMessage ("CalculateTotalBonus");
;
Target.BroadcastMessage ("SetCaptainVoice");
;
AssignShipBool = false ;
;
SelectedCapt = null ;
;
}
}
;
GUILayout.EndVertical ();
;
++collumn;
;
// With 7 ships, rows close after ships 3 and 6, and ship 7 sits alone in a third row that the
// EndHorizontal after the loop closes.
if ((collumn % 3 == 0 )) {
GUILayout.EndHorizontal ();
;
GUILayout.Space (10);
;
GUILayout.BeginHorizontal (new UnityEngine.GUILayoutOption []{});
;
}
}
;
// Closes the last row even when it is empty, for example after exactly 6 ships.
GUILayout.EndHorizontal ();
;
GUILayout.EndVertical ();
;
}
/// <summary>
/// Collapses every detail panel and drops the selected HP module and any rename in progress.
/// </summary>
public virtual   void  CloseAllButtons (){
ShowInternal = false ;
;
ShowExternal = false ;
;
ShowArmor = false ;
;
ShowArmorTotal = false ;
;
ShowCrew = false ;
;
ShowShipBonus = false ;
;
ShowShipstats = false ;
;
SelectedHPModule = null ;
;
renamingship = false ;
;
}
/// <summary>
/// Opens the fleet screen on the ship tab for Ship. It expects objects named Gui, PointsOfInterest,
/// DataBaseManager and LevelNotifier to exist, since each lookup is dereferenced directly.
/// </summary>
public virtual   void  ViewShip (UnityEngine.Transform Ship){
ToggleView (true);
;
((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).GuiDisabled = true ;
;
((LandMarks)GameObject.Find("PointsOfInterest").transform.GetComponent(typeof(LandMarks))).ToggleView (false);
;
((DataBaseScript)GameObject.Find("DataBaseManager").transform.GetComponent(typeof(DataBaseScript))).ToggleView (false);
;
((LevelNotifierScript)GameObject.Find("LevelNotifier").GetComponent(typeof(LevelNotifierScript))).ToggleView (false);
;
((UnityEngine.MonoBehaviour)GameObject.FindGameObjectWithTag("MissionHandler").GetComponent("MissionHandler")).SendMessage ("ToggleView", false);
;
// GUITest is optional; its object GUI is hidden only when an instance exists.
if (((bool)GUITest.GetInstance() )) {
GUITest.GetInstance().HideObjectGui = true ;
}
;
ShowShips = true ;
;
ShowCaptains = false ;
;
ShowInventory = false ;
;
ToggleShowFormations (false);
;
MoreInfo = true ;
;
// Ship must be non-null; its ShipStats and SpaceShip are cached once here instead of being looked
// up each frame.
SelectedShip = Ship.gameObject;
;
SelectedShipStats = (ShipStats)SelectedShip.GetComponent(typeof(ShipStats));
;
SelectedShipSpace = (SpaceShip)SelectedShip.GetComponent(typeof(SpaceShip));
;
}
/// <summary>
/// Same hiding sequence as ViewShip, but it switches to the construction tab and turns the ship tab
/// off.
/// </summary>
public virtual   void  ViewConstructionShip (UnityEngine.Transform Ship){
ToggleView (true);
;
((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).GuiDisabled = true ;
;
((LandMarks)GameObject.Find("PointsOfInterest").transform.GetComponent(typeof(LandMarks))).ToggleView (false);
;
((DataBaseScript)GameObject.Find("DataBaseManager").transform.GetComponent(typeof(DataBaseScript))).ToggleView (false);
;
((LevelNotifierScript)GameObject.Find("LevelNotifier").GetComponent(typeof(LevelNotifierScript))).ToggleView (false);
;
((UnityEngine.MonoBehaviour)GameObject.FindGameObjectWithTag("MissionHandler").GetComponent("MissionHandler")).SendMessage ("ToggleView", false);
;
if (((bool)GUITest.GetInstance() )) {
GUITest.GetInstance().HideObjectGui = true ;
}
;
ShowShips = false ;
;
ShowCaptains = false ;
;
ShowInventory = false ;
;
ShowConstruction = true ;
;
ToggleShowFormations (false);
;
MoreInfo = true ;
;
// Only the construction selection is set; SelectedShip and its cached components keep their
// previous values.
ConstructionShipSelected = Ship.gameObject;
;
}
}
