/// <summary>
/// Watches the player's units near this object, sends a one-time warning, then has UnitManager
/// check hostility between this owner and the player in both directions. Start schedules
/// CheckPlayerShips every second; it compares each unit's distance with two radii and calls
/// SendWarningMessage and SetToHostileToPlayer, each guarded by a flag so it acts once. Both put
/// text in Message and set ShowGui, which OnGUI reads to draw a closable window.
/// </summary>
[System.Serializable]
public class RestrictedArea : UnityEngine.MonoBehaviour {
	public string TagOwner;
	public float ProtectedAreaRange;
	public float AttackAreaRange;
	public bool WithinWarningRange;
	public bool WithinAttackRange;
	public bool HostilitySet;
	public string AttackMessage;
	public bool WarningMessageSent;
	public string WarningMessage;
	public UnityEngine.GUISkin SkinG;
	public bool ShowGui;
	public string Message;
	public UnityEngine.Rect windowRect;
	
	public RestrictedArea() {
		this.TagOwner = string.Empty;
		this.ProtectedAreaRange = 2000f;
		// Smaller than ProtectedAreaRange, so a unit approaching from outside crosses the warning
		// ring first.
		this.AttackAreaRange = 1500f;
		this.AttackMessage = "Commander, you were warned. We will now engage you in hostilities.";
		this.WarningMessage = "Warning! You gave entered a restricted area. Turn back now! Or we will be forced to attack!";
		this.Message = string.Empty;
		this.windowRect = new UnityEngine.Rect(200, 200, 350, 200);
	}
	
	public  virtual  void  Start () {
		// Called by method name, first after one second, then every second.
		this.InvokeRepeating("CheckPlayerShips", 1f, 1f);
	}
	
	public  virtual  void  CheckPlayerShips () {
		// Reset on every pass so they reflect only the latest check; the once-only flags are never
		// reset.
		this.WithinWarningRange = false;
		this.WithinAttackRange = false;
		UnityEngine.GameObject playerTransform = null;
		{
			System.Collections.IEnumerator playerIterator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList);
			while (playerIterator.MoveNext()) {
				UnityEngine.GameObject playerTarget = ((UnityEngine.GameObject)(Boo.Lang.Runtime.RuntimeServices.Coerce(playerIterator.Current, typeof(UnityEngine.GameObject))));
				{
					playerTransform = playerTarget;
					// Skips null or destroyed entries, which Unity objects report as false.
					if (playerTransform) {
						if (UnityEngine.Vector3.Distance(playerTransform.transform.position, this.transform.position) < this.ProtectedAreaRange) {
							this.WithinWarningRange = true;
							this.SendWarningMessage();
						}
						// Tested independently of the warning ring: a unit that appears inside
						// 1500 in one tick triggers both, and the attack text overwrites the
						// warning in Message.
						if (UnityEngine.Vector3.Distance(playerTransform.transform.position, this.transform.position) < this.AttackAreaRange) {
							this.WithinAttackRange = true;
							this.SetToHostileToPlayer();
						}
					}
				}
			}
		}
	}
	
	public  virtual  void  SetToHostileToPlayer () {
		if (this.HostilitySet) return;
		this.HostilitySet = true;
		UnitManager.GetInstance().CheckForHostility(this.TagOwner, "Player");
		UnitManager.GetInstance().CheckForHostility("Player", this.TagOwner);
		this.Message = this.AttackMessage;
		this.ShowGui = true;
	}
	
	public  virtual  void  SendWarningMessage () {
		if (this.WarningMessageSent) return;
		this.WarningMessageSent = true;
		this.Message = this.WarningMessage;
		this.ShowGui = true;
	}
	
	public  virtual  void  OnGUI () {
		if (this.ShowGui) {
			UnityEngine.GUI.skin = this.SkinG;
			this.windowRect = UnityEngine.GUI.Window(103211, this.windowRect, new UnityEngine.GUI.WindowFunction(this.EventGoWindow), "Automated message");
		}
	}
	
	public  virtual  void  EventGoWindow ( int windowID ) {
		UnityEngine.GUILayout.BeginVertical();
		UnityEngine.GUILayout.Label(this.Message);
		UnityEngine.GUILayout.FlexibleSpace();
		UnityEngine.GUILayout.BeginHorizontal();
		UnityEngine.GUILayout.FlexibleSpace();
		// Closing only hides the window; the sent flags stay set, so neither message returns.
		if (UnityEngine.GUILayout.Button("Close message")) this.ShowGui = false;
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.EndVertical();
	}
	
	public  virtual  void  OnDrawGizmosSelected () {
		UnityEngine.Gizmos.color = UnityEngine.Color.yellow;
		UnityEngine.Gizmos.DrawWireSphere(this.transform.position, this.ProtectedAreaRange);
		UnityEngine.Gizmos.color = UnityEngine.Color.red;
		UnityEngine.Gizmos.DrawWireSphere(this.transform.position, this.AttackAreaRange);
	}
	
	public  virtual  void  Main () {
	}
}
