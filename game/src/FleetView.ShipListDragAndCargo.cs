using UnityEngine ;

public partial class FleetView : MonoBehaviour 
{
	public virtual void ShipList2()
	{	// ongoing indexing for ships, starting at 1
		var ShipIndexer = 1 ;										
		GUILayout.BeginHorizontal() ;
		
			GUILayout.BeginVertical() ; // Main vertical division
				// lets initialize some stuff
				var H = null as GameObject ;		// Used for ships
				// Hover state is rebuilt on every GUI pass, so a drop target only counts while the
				// mouse is over it in this pass.
				OverShip = null ;					// "Ship on which a ship is hovering"
				EmptySlot = false ;					// An Empty slot
				// Location and size of the fleet
				GUILayout.BeginArea( FleetShipBox ) ;
				
				// iterate through the total number of ships
				for( var i = 0 ; i < MaxNumberOfShips ; i++ )
				{	// Use the playerships array if present, otherwise null
					// Slots past the end of PlayerShips render as empty slots, so MaxNumberOfShips
					// slots are always drawn.
					if( PlayerShips.length > i )
						H = PlayerShips[i] as GameObject ;
					else
						H = null ;
					// If there's a ship object
					if( H )
					{	// A nice yellow background to make it obvious which ship is in preview mode...
						// The selected ship gets the "ShipSlotSelected" style; this compares
						// object identity with SelectedShip.
						if( SelectedShip == H )
							GUILayout.BeginHorizontal( "ShipSlotSelected" ) ;
						else
							GUILayout.BeginHorizontal( "EmptyShipSlot" ) ;
						GUILayout.BeginVertical( GUILayout.Height(3) ) ;
						GUILayout.EndHorizontal() ;
						
						// Find the captain
						Captain C ;
						if( H.transform.Find( "Ship Captain" ) )
							C = H.transform.Find( "Ship Captain" ).GetComponent( "Captain" ) as Captain ;
						else
							C = null ;
						// Get the SHipStats
						ShipS = H.GetComponent( "ShipStats" ) as ShipStats ;
						
						// Display a captain image in a box if present, an empty box otherwise
						if( C )
							GUILayout.Label( C.Image , "CaptainImage" ) ;
						else
							GUILayout.Label( "" , "NoCaptainImage" ) ;
						
						// Vertical division
						GUILayout.BeginVertical() ;
						
						// Display the Ship Image. If pressed, enter previewmode :)
						if( GUILayout.Button( ( H.GetComponent( "FactoryInfo" ) as FactoryInfo ).image , "ShipImage" ) )
						{	// Toggle previewmode for the selected ship
							// Clicking the selected ship again clears the selection and all three
							// cached references, so none of them outlive the selection.
							if( SelectedShip == H )
							{	MoreInfo = false ;
								SelectedShip = null ;
								SelectedShipStats = null ;
								SelectedShipSpace = null ;
							}
							else
							{	MoreInfo = true ;
								SelectedShip = H ;
								SelectedShipStats = H.GetComponent( "ShipStats" ) as ShipStats ;
								SelectedShipSpace = H.GetComponent( "SpaceShip" ) as SpaceShip ;
							}
						}
						
						// Info needed for the dragging mechanism ;)
						Rect r = GUILayoutUtility.GetLastRect() ;
						// GetLastRect is relative to the enclosing area, so the box offsets are
						// added to turn it into screen space for the mouse test. Mouse y is
						// flipped with Screen.height because Input.mousePosition has its origin at
						// bottom left and GUI at top left.
						r.x += FleetBox.x + FleetShipBox.x ;
						r.y += FleetBox.y + FleetShipBox.y + BarHeight + ShipYMod;
						// Verify if where you're dragging your object on, to drop it. IF so, set some parameter to know where the ship's being dropped on..
						if( r.Contains( new Vector2( Input.mousePosition.x, Screen.height - (Input.mousePosition.y) ) ) )
						{	if( this.DragObject && CanAccessReserves && ! ( H.GetComponent( "TemporaryTagChanger" ) as TemporaryTagChanger ) )
									OverShip = H ;
							// A ship becomes the drag candidate just by hovering while nothing is
							// being dragged. Ships with a TemporaryTagChanger are never picked up
							// or used as targets.
							if( ! DraggingObject && CanAccessReserves && ! ( H.GetComponent( "TemporaryTagChanger" ) as TemporaryTagChanger ) )
							{	DragOrigin = "Fleet" ;
								// Ah set the object and its image eh?
								this.DragObject = H ;
								DragImage = ( DragObject.GetComponent( "FactoryInfo" ) as FactoryInfo ).image ;
							}
						}
						
						// Display a name for the ship, and its role
						GUILayout.Label( ShipS.ShipTypeString , "LabelShipText" ) ;
						// ShipS comes from GetComponent without a check, so every listed ship must
						// carry ShipStats.
						GUILayout.Label( ShipS.Name , "LabelShipText" ) ;
						
						GUILayout.EndVertical() ;
						
						// Other Vertical Division
						GUILayout.BeginVertical() ;
						// Captain info, and if playership and captain to be shown bold..
						if( ( GameObject.Find( "PlayerManager" ).GetComponent( "PlayerHandler" ) as PlayerHandler ).PlayerShip )
							if( C )
								if( ( GameObject.Find( "PlayerManager" ).GetComponent( "PlayerHandler" ) as PlayerHandler ).PlayerCharacter == C.transform )
									GUILayout.Label( Cpt_ + ":" + C.Name , "PlayerCaptainSmall") ;
								else
									if( C )
										GUILayout.Label( Cpt_ + " :" + C.Name ) ;
									else
										GUILayout.Label( NoCaptain_ ) ;
							else
								GUILayout.Label( NoCaptain_ ) ;
						
						else
							if( C )
									GUILayout.Label( Cpt_ + " :" + C.Name ) ;
							else
								GUILayout.Label( NoCaptain_ ) ;
						// Cargo info; Used/Maximum slots....
						GUILayout.Label( CargoCapacity_ + " :" + ( H.GetComponent( "ShipCargo" ) as ShipCargo ).UsedCargoSpace + "/" + ( H.GetComponent( "ShipCargo" ) as ShipCargo ).TotalCargoSpace ) ;
						// ShipCargo is also read without a check, so each ship needs that
						// component too.
						CargolistForShip( H.GetComponent( "ShipCargo" ) as ShipCargo ) ;
						
						GUILayout.EndVertical() ;
						
						// End Horizontal which started with the background (box for ship...)
						GUILayout.EndHorizontal() ;
						
						// Ship Index Counter
						ShipIndexer++ ;
					}
					
					else
					{	// If no ship, show the E for Empty slot and see whether it can be dropped
						GUILayout.Button( EmtpySlot , "EmptyShipSlot" ) ;
						// Info for the dragging to be able to drop in an empty slot
						Rect r = GUILayoutUtility.GetLastRect() ;
						// The empty slot is converted to screen space with the same offsets as an
						// occupied slot.
						r.x += FleetBox.x + FleetShipBox.x ;
						r.y += FleetBox.y + FleetShipBox.y + BarHeight + ShipYMod;
						
						if( r.Contains( new Vector2( Input.mousePosition.x, Screen.height - (Input.mousePosition.y) ) ) )
							if( this.DragObject )
								EmptySlot = true ;
					}
				}
				// End the box with ships...
				GUILayout.EndArea() ;
				
			GUILayout.EndVertical() ;
		
		// The detail panel needs both the flag and the cached stats. Deselecting clears both.
		if( MoreInfo && SelectedShipStats )
			MoreInfoFunc2() ;
		
		GUILayout.BeginArea( FleetReserveBox , "" , "FleetBox" ) ;
		GUILayout.BeginVertical() ;
		
		if( CanAccessReserves )
			GUILayout.Label( Shipsinreserve_ ) ;
		else
			GUILayout.Label( Shipsinaccessible_ ) ;
		// Scrollview just in case
		scrollViewReserve = GUILayout.BeginScrollView(scrollViewReserve);
		
		// Grey it out...
		if( ! CanAccessReserves){
			// Half alpha greys out every reserve entry drawn below while reserves cannot be
			// reached.
			float temp_c = 0.5f ;
			Color v = GUI.color ;
			v.a = temp_c ;
			GUI.color = v ;
		}
		
		// Display all ships in reserve :)
		foreach( GameObject go in ShipsInReserve )
		{	if( go )
			{	// Image for the ship :)
				if( GUILayout.Button( ( go.GetComponent( "FactoryInfo" ) as FactoryInfo ).image , "ShipImage") )
				{
				}
				
				// Info for the dragging...
				Rect r = GUILayoutUtility.GetLastRect();
				r.x += FleetReserveBox.x + FleetBox.x - scrollViewReserve.x ;
				// This rect is offset by the reserve box, the fleet box and the bar height, less the
				// scroll position, so it lines up with the mouse in screen space.
				r.y += FleetReserveBox.y + FleetBox.y + BarHeight + 57.5f - scrollViewReserve.y ;
				
				// ah, need to set the object ready to be dragged :)
				if(r.Contains(new Vector2(Input.mousePosition.x , Screen.height - (Input.mousePosition.y))))
				{	if( ! DraggingObject && CanAccessReserves){
						// Reserve ships become drag candidates only when reserves are reachable,
						// which matches the greyed-out display.
						this.DragObject = go;
						DragImage = ( go.GetComponent( "FactoryInfo" ) as FactoryInfo ).image ;
						DragOrigin = "Reserves" ;
					}
				}
			}
			
		}
		// Put opacity back to opaque
		float tempV4 = 1.0f ;
		// Alpha is set back to 1 whether or not it was lowered, so GUI drawn after this stays
		// opaque.
		Color v2 = GUI.color ;
		v2.a = tempV4 ;
		GUI.color = v2 ;
		
		// End box with ship images
		GUILayout.EndScrollView() ;
		
		GUILayout.EndVertical() ;
		
		GUILayout.EndArea() ;
		GUILayout.EndHorizontal() ;
	}
	// Function for the dragging... mechanism
	public virtual void DragingFunc()
	{	if( ! CanAccessReserves )
			return ;
		
		// A click outside both the reserve box and the fleet box drops the current drag candidate.
		if(Input.GetMouseButtonDown(0))
			if( this.DragObject )
					if(FleetReserveBox.Contains( new Vector2( Input.mousePosition.x, Screen.height - (Input.mousePosition.y) ) ) )
				{	
				}
					else
				if(FleetShipBox.Contains( new Vector2( Input.mousePosition.x, Screen.height - (Input.mousePosition.y) ) ) )
				{	
				}
					else
				{	this.DragObject = null;
					DragImage = null;
				}
		
		// Info where the mouse currently is...
		if(Input.GetMouseButton(0))
			if( this.DragObject)
			{	Vector2 mousePos = new Vector2( Input.mousePosition.x , Screen.height - Input.mousePosition.y );
				// Centres the drag image on the cursor. It is then made relative to FleetBox. For
				// example, with the mouse at 300 and a width of 64, x becomes 268 minus
				// FleetBox.x.
				DragObjRect.x = mousePos.x - DragObjRect.width / 2;
				DragObjRect.y = mousePos.y - DragObjRect.height / 2 ;
				DragObjRect.x -= FleetBox.x ;
				DragObjRect.y -= FleetBox.y ;
				DraggingObject = true;
			}

		// The dragging flag is cleared before the drop logic below, which tests the button release
		// on its own.
		if(Input.GetMouseButtonUp(0))
			DraggingObject = false;
		
		// If you want to put a ship back in the reserves :) 
		if( this.DragObject )
			if(Input.GetMouseButtonUp(0))
			if( this.DragObject.transform != ( GameObject.Find( "PlayerManager" ).GetComponent( "PlayerHandler" ) as PlayerHandler ).PlayerShip )
				if( ( this.DragObject.GetComponent( "SpaceShip" ) as SpaceShip ).Sellable )
				{	if( DragOrigin != "Fleet" )
							if( OverShip && ! ( OverShip.GetComponent( "SpaceShip" ) as SpaceShip ).TemporaryControlOverShip && ! ( OverShip.GetComponent( "TemporaryTagChanger" ) as TemporaryTagChanger ) )
								ReplaceShip( this.DragObject , OverShip ) ;
							else
							if( EmptySlot )
								StartCoroutine( EnableShip( this.DragObject , (Vector3)GetPos() ) ) ;
							else
								GameObject.Find("FailureClickSound").SendMessage("PlayAudio") ;
								
						
							// Only ships that came from the fleet can be stored. A ship dragged
							// out of the reserves and dropped back there does nothing.
							if( FleetReserveBox.Contains( new Vector2( Input.mousePosition.x - FleetBox.x, Screen.height - (Input.mousePosition.y) - FleetBox.y ) ) )
									if( DragOrigin != "Reserves" )
							{	UnitManager.GetInstance().ClearUnitFromListALL(DragObject);
								ShipsInReserve.Add(DragObject);
								// Remove captain...
								this.DragObject.SendMessage("RemoveCaptain" , SendMessageOptions.DontRequireReceiver );
								// The captain is moved under the fleet's "Captains" holder before
								// the ship is disabled, so it stays active.
								if( this.DragObject.transform.Find("Ship Captain"))
									this.DragObject.transform.Find("Ship Captain").parent = GameObject.FindGameObjectWithTag("PlayerFleet").transform.Find("Captains") ;
								DisableShip(this.DragObject);
							}
					
					// Any release of a sellable, non-player ship ends the drag, whether or not a
					// drop happened.
					this.DragObject = null;
					DragImage = null;
				}
		
		// These lines keep DragImage consistent: it is cleared with no object, refilled from
		// FactoryInfo, and hidden when no drag is in progress.
		if( ! this.DragObject )			DragImage = null ;
		if( ! DragImage && this.DragObject )	DragImage = ( DragObject.GetComponent( "FactoryInfo" ) as FactoryInfo ).image ;
		if( DragImage && ! DraggingObject )	DragImage = null ; 
	}
	// Where to put the ship so it doesn't overlap... or well, doesn't collide. Somehow this sucks since this one's actually not for
	// the causeway :( The causeway is, and in my defense... it's still quicker to do it this way :(
	[Boo.Lang.DuckTyped]
	public virtual object GetPos()
	{	Vector3 j ;	// the position for the ship
		// get our player ship...
		Transform k = ( GameObject.Find( "PlayerManager" ).GetComponent( "PlayerHandler" ) as PlayerHandler ).PlayerShip ; 
		// Candidate spots start one step to the right of the player ship, never on it. Each step
		// is 80 units. A spot is taken if any unit is within 70 of it. With count 1 the spot is
		// +80; if that is occupied, count 2 tries +160, and so on.
		int count = 1 ;
		bool pos = false;
		
		// ... as long as there's a playership
		if(k)
		{	while(true)
			{	pos = false;
				// iterate through all player units
				foreach(GameObject i in UnitManager.GetInstance().allUnitsList)
					// If distance to the ship is < 70, it collides and a new spot needs to be found. Using another method than
					// standard OverlapCircle, because let's say... that isn't quite cutting it, the distances used there are too
					// small, and won't detect whether the localisation needs to change.. It sucks...)
					if (i)
							if(Vector3.Distance(i.transform.position,k.position + Vector3.right * 80 * count) < 70)
				{	pos=true;
					break;
				}
				// The loop ends only once a spot is found with no unit within 70.
				if(pos) count++;
				else {break;}
			}
			// final position...
			j = k.position + Vector3.right*80*count;
		}
		// this may NEVER be used :P It's safeguard if there is no playership ( or incase of other mishaps...)
		else j = ( UnitManager.GetInstance().PlayerUnitsList[0] as GameObject ).transform.position + Vector3.right*60;
		
		return j;
	}
	// Insert a replaced ship :)
	public virtual void ReplaceShip( GameObject ship2 , GameObject ship1 )
	{	
		// Here ship2 is the incoming ship and ship1 is the outgoing one.
		print("replacing ship " + ship1 + " " + ship2 );
		// location of the old ship
		Vector3 oldPosition = ship1.transform.position ;
		// get old captain..
		Transform captain = ship1.transform.Find( "Ship Captain" ) ;
		// The captain moves to ship2 before ship1 is deactivated. Otherwise it would be disabled
		// along with ship1.
		if(captain)
		{	// set the new petrson to go to the new ship
			// If this captain is the player character, PlayerShip is pointed at ship2 so player
			// control follows the swap.
			captain.parent = ship2.transform ;
			// screw it :P
			captain.localPosition = Vector3.zero ;
			// reset the sound thing for orders
			if( ship2.transform.Find( "AudioForOrders" ) )
			( ship2.transform.Find( "AudioForOrders") ).SendMessage( "SetAudio" , SendMessageOptions.DontRequireReceiver ) ;
			// If it's the player character, move him directly to the new ship!
			if( captain.gameObject == ( GameObject.Find( "PlayerManager" ).GetComponent( "PlayerHandler" ) as PlayerHandler ).PlayerCharacter.gameObject )
				( GameObject.Find( "PlayerManager" ).GetComponent( "PlayerHandler" ) as PlayerHandler ).PlayerShip = ship2.transform ;
		}
		// Set the camera if it's focusing on the ship being swapped
		GameObject.FindWithTag("MainCamera").SendMessage("SetCameraLookatPosition", ship2);
		// Refocuses the camera on the incoming ship at a fixed distance of 120.
		GameObject.FindWithTag("MainCamera").BroadcastMessage("SetDistance",120);
		// Remove unit from list of active ships in space
		UnitManager.GetInstance().ClearUnitFromListALL(ship1);
		// Put it in reserve
		ship1.transform.parent = GameObject.Find("ShipReserves").transform ;
		ship1.transform.localPosition = Vector3.zero ;
		// ship1 is parented under ShipReserves and reset to the origin before being deactivated,
		// so it can be brought back from ShipsInReserve.
		ship1.SetActive(false);
		// Add it to the array, so it can be reinserted through the fleet command
		ShipsInReserve.Add( ship1 );
		// Put the new ship in the fleet...
		StartCoroutine( EnableShip( ship2 , oldPosition )) ;
		
	}
	// A function to display the images of the ammount of various resources a ship has... in a quick n dirty manner :)
	public virtual void CargolistForShip( ShipCargo ShipC )
	{	GUILayout.BeginHorizontal() ;
		// TradeImages, TradeNamesStr and ShipC.TradeAmount are indexed together, so they must have
		// at least as many entries as TradeImages.
		for( var g = 0 ; g < TradeImages.Length ; g++ )
		{	GUILayout.BeginHorizontal( GUILayout.Width(MercWidth) ) ;
			Texture2D img = TradeImages[g] ;
			string str = TradeNamesStr[g] as string ;
			GUILayout.Label( new GUIContent(img, str) , "TradeImage" ) ;
			// Display with a potato scale :)
			if( ShipC.TradeAmount[g] > 999 )
				GUILayout.Label( 999 + "" , "TradeString") ;
			else
				GUILayout.Label( ShipC.TradeAmount[g] + "" , "TradeString") ;
			// Amounts above 999 are shown as 999, which keeps the label width fixed.
			GUILayout.EndHorizontal() ;
				// 4 Px/row
				if( g == 3 || g == 7 )
				{	GUILayout.EndHorizontal() ;
					// A new row starts after items 3 and 7, giving four per row. Twelve items give
					// three rows.
					GUILayout.BeginHorizontal() ;
				}
		}
		// whether it has a standard tooltip to work with...
		if( Event.current.type == EventType.Repaint )
		if( UseToolTips )
		{	ToolTipTextSt = GUI.tooltip ;
		}
		// GUI.tooltip is read only on Repaint, when it reflects the hovered control.
		GUILayout.EndHorizontal() ;
	}
}
