/*
 * Draws part of a ship control panel with Unity's immediate-mode GUI and turns English tooltip
 * keys into translated text. NewRotate draws a roll dial that sets the ship's up vector from a
 * click, plus four lateral thruster buttons. The two armor methods tint one overlay per hull
 * location by the selected ship's health fractions. The large version also draws repair toggles at
 * positions that ArmorRectCalc computes. Repair buttons talk to the single selected ship when
 * exactly one unit is selected, and otherwise to UnitManager, with this class's own flags holding
 * the group state. SetLanguage loads a line-per-entry translation file and a line-aligned English
 * file, which GetToolTip matches by shared line index.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

public partial class ShipGUI2 : MonoBehaviour
{
	/// <summary>
	/// Draws the roll dial for SpaceS. A click on the outer ring sets Angle and SpaceS.RotateUp,
	/// the inner texture follows SpaceS.ShipZAngle, four repeat buttons fire lateral thrust while
	/// held, and an arrow shows the last clicked Angle. Angle is a field, so the arrow keeps its
	/// heading across frames until the next click.
	/// </summary>
	public  virtual  void  NewRotate ()
	{
		// Nothing is drawn without SpaceS, since the dial both reads and writes its values.
		if( !(SpaceS != null ) )
		{
			return ;
		}
		UnityEngine.GUI.DrawTexture( NewRotateRect, RotationBackGr );



		// An empty label that carries only a tooltip; while it is hovered, GUI.tooltip takes this
		// text and the tooltip pass later in the frame can draw it.
		UnityEngine.GUI.Label( NewRotateRect, new UnityEngine.GUIContent( string.Empty, "Rotate Ship forward axis" ) );



		Vector2 mousePos = ( ( Vector2 )UnityEngine.Input.mousePosition );


		// Input.mousePosition has its origin at the bottom-left, while GUI rects are measured from
		// the top, so y is flipped; on a 1080 pixel high screen a raw y of 1000 becomes 80.
		mousePos.y = UnityEngine.Screen.height - mousePos.y;
		// The mouse is in screen space, so the ring rect is shifted by Rect1's position to bring
		// its center, the pivot, into that same space; the button below still uses the unshifted
		// rect in the current GUI space.
		Rect outerRect = RotateOuterRect;
		outerRect.x = RotateOuterRect.x + Rect1.x;
		outerRect.y = RotateOuterRect.y + Rect1.y;
		Vector2 pivotPoint = new Vector2( outerRect.x + outerRect.width * 0.5f, outerRect.y + outerRect.height * 0.5f );
		Vector2 thisAngleVector ;
		// GUI.Button is true only on the frame of the click, so Angle and RotateUp change once per
		// click, not while the button is held.
		if( UnityEngine.GUI.Button( RotateOuterRect, RotationOuter, ( ( GUIStyle )"RotationTexture" ) ) )
		{
			thisAngleVector = pivotPoint - mousePos;
			// Atan2 takes x first, so the angle is measured from the vertical, then converted to
			// degrees and rounded. With pivot minus mouse, a mouse straight above the center gives
			// (0, +d) and 0 degrees, to the right gives (-d, 0) and -90, to the left +90, and
			// below 180.
			Angle = UnityEngine.Mathf.Round( ( ( float )Mathf.Atan2( thisAngleVector.x, thisAngleVector.y ) * ( float )57.29577951308232 ) );
			// The roll is around the selected ship's own forward axis, and RotateUp receives world
			// up turned by that roll.
			Quaternion roll = UnityEngine.Quaternion.AngleAxis( Angle,
					ShipSelected.transform.forward );
			SpaceS.RotateUp = roll * Vector3.up;
		}

		// The rest of the drawing rotates around the center of NewRotateRect, not around the
		// ring's pivot.
		pivotPoint = new Vector2( NewRotateRect.x + NewRotateRect.width * 0.5f, NewRotateRect.y + NewRotateRect.height * 0.5f );
		Matrix4x4 savedMatrix;
		// Each RotateAroundPivot changes GUI.matrix for all later GUI calls, so the original is
		// kept and restored after each rotated draw.
		savedMatrix = UnityEngine.GUI.matrix;
		UnityEngine.GUIUtility.RotateAroundPivot( SpaceS.ShipZAngle, pivotPoint );
		UnityEngine.GUI.DrawTexture( RotateInnerRect, RotationInner );
		UnityEngine.GUI.matrix = savedMatrix;

		// A 15 by 32.2 rect placed on the left edge of NewRotateRect and centered vertically; the
		// x and y given to the constructor are overwritten right away.
		Rect thrusterRect = new Rect( pivotPoint.x, pivotPoint.y, 15, ( float )32.2f );
		thrusterRect.x = NewRotateRect.x;
		thrusterRect.y = NewRotateRect.y + NewRotateRect.height / 2 - thrusterRect.height / 2;
		// RepeatButton returns true on every frame it is held, so thrust is applied continuously
		// rather than once per click.
		if( UnityEngine.GUI.RepeatButton( thrusterRect, new UnityEngine.GUIContent( string.Empty, "Lateral thruster" ), ( ( GUIStyle )"SideThrust" ) ) )
			UnitManager.GetInstance().SideTopThrust( Vector3.right );
		// The rotations add up to 90, 180 and 270 degrees, so the one rect is drawn at four
		// quarter-turn positions around the center; the thrust directions in drawing order are
		// right, down, left and up.
		UnityEngine.GUIUtility.RotateAroundPivot(90, pivotPoint );
		if( UnityEngine.GUI.RepeatButton( thrusterRect, new UnityEngine.GUIContent( string.Empty, "Lateral thruster" ), ( ( GUIStyle )"SideThrust" ) ) )
			UnitManager.GetInstance().SideTopThrust( Vector3.up * -1);
		UnityEngine.GUIUtility.RotateAroundPivot(90, pivotPoint );
		if( UnityEngine.GUI.RepeatButton( thrusterRect, new UnityEngine.GUIContent( string.Empty, "Lateral thruster" ), ( ( GUIStyle )"SideThrust" ) ) )
			UnitManager.GetInstance().SideTopThrust( Vector3.right * -1);
		UnityEngine.GUIUtility.RotateAroundPivot(90, pivotPoint );
		if( UnityEngine.GUI.RepeatButton( thrusterRect, new UnityEngine.GUIContent( string.Empty, "Lateral thruster" ), ( ( GUIStyle )"SideThrust" ) ) )
			UnitManager.GetInstance().SideTopThrust( Vector3.up );
		// Undoes the three quarter turns; savedMatrix still holds the matrix from before the
		// inner-ring rotation.
		UnityEngine.GUI.matrix = savedMatrix;
		pivotPoint = new Vector2( RotateOuterRect.x + RotateOuterRect.width * 0.5f, RotateOuterRect.y + RotateOuterRect.height * 0.5f );
		savedMatrix = UnityEngine.GUI.matrix;
		// The arrow is turned by the negated Angle, so a click to the right of center (Angle -90)
		// turns it by +90.
		UnityEngine.GUIUtility.RotateAroundPivot( -Angle, pivotPoint );
		UnityEngine.GUI.DrawTexture( RotationArrowRect, RotationArrow );
		UnityEngine.GUI.matrix = savedMatrix;
	}

	/// <summary>
	/// Draws the small hull diagram: a background, then one overlay per location, each tinted
	/// between ColorZero and ColorMax by that location's fraction. The ArmorPercF indices used are
	/// 0 front, 1 back, 2 left, 3 right, 4 top and 5 bottom, the same mapping the repair buttons
	/// use.
	/// </summary>
	public  virtual  void  NewSetArmorLocationColors ()
	{
		if( !(ShipSt != null ) )
		{
			return ;
		}
		// GUI.color tints every later draw, so the caller's color is saved here and put back at
		// the end.
		Color col = UnityEngine.GUI.color;
		UnityEngine.GUI.DrawTexture( newArmorLocRect, BackgroundArmor );


		// Multiplying by 1f makes this a float division. Lerp clamps its factor to 0..1, so 30 of
		// 120 hit points gives 0.25, a quarter of the way from ColorZero to ColorMax, and any
		// value above the maximum shows as ColorMax.
		UnityEngine.GUI.color = Color.Lerp( ColorZero, ColorMax, ShipSt.HitPoints * 1f / ShipSt.MaxHitpoints * 1f );
		UnityEngine.GUI.DrawTexture( newArmorLocRect, newArmStruct );


		UnityEngine.GUI.color = Color.Lerp( ColorZero, ColorMax, ShipSt.ArmorPercF[0] );
		UnityEngine.GUI.DrawTexture( newArmorLocRect, newArmFront );


		UnityEngine.GUI.color = Color.Lerp( ColorZero, ColorMax, ShipSt.ArmorPercF[1] );
		UnityEngine.GUI.DrawTexture( newArmorLocRect, newArmBack );


		UnityEngine.GUI.color = Color.Lerp( ColorZero, ColorMax, ShipSt.ArmorPercF[3] );
		UnityEngine.GUI.DrawTexture( newArmorLocRect, newArmRight );


		UnityEngine.GUI.color = Color.Lerp( ColorZero, ColorMax, ShipSt.ArmorPercF[2] );
		UnityEngine.GUI.DrawTexture( newArmorLocRect, newArmLeft );


		UnityEngine.GUI.color = Color.Lerp( ColorZero, ColorMax, ShipSt.ArmorPercF[4] );
		UnityEngine.GUI.DrawTexture( newArmorLocRect, newArmTop );


		UnityEngine.GUI.color = Color.Lerp( ColorZero, ColorMax, ShipSt.ArmorPercF[5] );
		UnityEngine.GUI.DrawTexture( newArmorLocRect, newArmBottom );

		UnityEngine.GUI.color = col;
	}

	/// <summary>
	/// Positions the repair indicator rects from the armor location rects. Centering uses x +
	/// width/2 - iconWidth/2: a structure rect at x 0 with width 60 and a 20 wide RepairIconRect
	/// puts the icon at x 20. It reads RepairIconRectArr up to index 6, so that array must hold at
	/// least seven rects.
	/// </summary>
	public  virtual  void  ArmorRectCalc ()
	{
		// The structure icon sits in the top-right corner of the structure rect, 2 pixels in from
		// its right edge.
		RepairStructIconRect.x = newArmorLocRectStruct.x + newArmorLocRectStruct.width - RepairStructIconRect.width - 2;
		RepairStructIconRect.y = newArmorLocRectStruct.y;
		RepairIconRect.x = newArmorLocRectBig.x + newArmorLocRectBig.width - RepairIconRect.width - 2;
		RepairIconRect.y = newArmorLocRectBig.y;
		// The repair-all icon is centered on the structure rect.
		RepairIconRect.x = newArmorLocRectStruct.x + ( newArmorLocRectStruct.width / 2 ) - ( RepairIconRect.width / 2 );
		RepairIconRect.y = newArmorLocRectStruct.y + ( newArmorLocRectStruct.height / 2 ) - ( RepairIconRect.height / 2 );
		// Array slots map to locations as 0 bottom, 1 top, 2 left, 3 right, 4 front and 5 back,
		// matching the labels drawn in NewSetArmorLocationColorsBig.
		RepairIconRectArr[0].x = newArmorLocRectBottom.x + ( newArmorLocRectBottom.width / 2 ) - ( RepairIconRectArr[1].width / 2 );
		RepairIconRectArr[0].y = newArmorLocRectBottom.y + ( newArmorLocRectBottom.height / 2 ) - ( RepairIconRectArr[1].height / 2 );
		RepairIconRectArr[1].x = newArmorLocRectTop.x + ( newArmorLocRectTop.width / 2 ) - ( RepairIconRectArr[2].width / 2 );
		RepairIconRectArr[1].y = newArmorLocRectTop.y + ( newArmorLocRectTop.height / 2 ) - ( RepairIconRectArr[2].height / 2 );
		RepairIconRectArr[2].x = newArmorLocRectLeft.x + ( newArmorLocRectLeft.width / 2 ) - ( RepairIconRectArr[3].width / 2 );
		RepairIconRectArr[2].y = newArmorLocRectLeft.y + ( newArmorLocRectLeft.height / 2 ) - ( RepairIconRectArr[3].height / 2 );
		RepairIconRectArr[3].x = newArmorLocRectRight.x + ( newArmorLocRectRight.width / 2 ) - ( RepairIconRectArr[4].width / 2 );
		RepairIconRectArr[3].y = newArmorLocRectRight.y + ( newArmorLocRectRight.height / 2 ) - ( RepairIconRectArr[4].height / 2 );
		RepairIconRectArr[4].x = newArmorLocRectFront.x + ( newArmorLocRectFront.width / 2 ) - ( RepairIconRectArr[5].width / 2 );
		RepairIconRectArr[4].y = newArmorLocRectFront.y + ( newArmorLocRectFront.height / 2 ) - ( RepairIconRectArr[5].height / 2 );
		RepairIconRectArr[5].x = newArmorLocRectBack.x + ( newArmorLocRectBack.width / 2 ) - ( RepairIconRectArr[6].width / 2 );
		RepairIconRectArr[5].y = newArmorLocRectBack.y + ( newArmorLocRectBack.height / 2 ) - ( RepairIconRectArr[6].height / 2 );
	}

	/// <summary>
	/// Large hull diagram with repair controls. The tinting matches NewSetArmorLocationColors
	/// except that no background is drawn. The repair buttons, indicator labels and tooltip are
	/// then laid out inside an area over newArmorLocRectBig, so their rects are relative to its
	/// top-left corner.
	/// </summary>
	public  virtual  void  NewSetArmorLocationColorsBig ()
	{
		// The early return comes before BeginArea, so every path that opens the area also reaches
		// EndArea.
		if( !(ShipSt != null ) )
		{
			return ;
		}
		Color col = UnityEngine.GUI.color;


		// Same tinting as the small diagram, drawn into the larger rect.
		UnityEngine.GUI.color = Color.Lerp( ColorZero, ColorMax, ShipSt.HitPoints * 1f / ShipSt.MaxHitpoints * 1f );
		UnityEngine.GUI.DrawTexture( newArmorLocRectBig, newArmStruct );


		UnityEngine.GUI.color = Color.Lerp( ColorZero, ColorMax, ShipSt.ArmorPercF[0] );
		UnityEngine.GUI.DrawTexture( newArmorLocRectBig, newArmFront );


		UnityEngine.GUI.color = Color.Lerp( ColorZero, ColorMax, ShipSt.ArmorPercF[1] );
		UnityEngine.GUI.DrawTexture( newArmorLocRectBig, newArmBack );


		UnityEngine.GUI.color = Color.Lerp( ColorZero, ColorMax, ShipSt.ArmorPercF[3] );
		UnityEngine.GUI.DrawTexture( newArmorLocRectBig, newArmRight );


		UnityEngine.GUI.color = Color.Lerp( ColorZero, ColorMax, ShipSt.ArmorPercF[2] );
		UnityEngine.GUI.DrawTexture( newArmorLocRectBig, newArmLeft );


		UnityEngine.GUI.color = Color.Lerp( ColorZero, ColorMax, ShipSt.ArmorPercF[4] );
		UnityEngine.GUI.DrawTexture( newArmorLocRectBig, newArmTop );


		UnityEngine.GUI.color = Color.Lerp( ColorZero, ColorMax, ShipSt.ArmorPercF[5] );
		UnityEngine.GUI.DrawTexture( newArmorLocRectBig, newArmBottom );

		UnityEngine.GUI.color = col;
		// Rects inside the area are offset by its origin; the area must be closed by the EndArea
		// at the end.
		UnityEngine.GUILayout.BeginArea( newArmorLocRectBig );

		


		// With exactly one selected unit, the repair state is read from and sent to that ship.
		// With any other count, zero included, this class's own flags track the group state and
		// UnitManager applies the change.
		if( UnitManager.GetInstance().selectedPlayerUnitsList.length == 1 )
		{
			if( ShipSt.RepairAllBool )
			{
				// The style reflects the current state, and a click sends the inverse of
				// RepairAllBool.
				if( UnityEngine.GUI.Button( RepairIconRect, new UnityEngine.GUIContent( string.Empty, "Repair All Armor" ), ( ( GUIStyle )"RepairAll" ) ) )
					ShipSt.RepairAllArmor( !ShipSt.RepairAllBool );
			}
			else if( UnityEngine.GUI.Button( RepairIconRect, new UnityEngine.GUIContent( string.Empty, "Repair All Armor" ), ( ( GUIStyle )"RepairAllOn" ) ) )
				ShipSt.RepairAllArmor( !ShipSt.RepairAllBool );
		}
		else if( RepairAllArmor )
		{
			if( UnityEngine.GUI.Button( RepairIconRect, new UnityEngine.GUIContent( string.Empty, "Repair All Armor" ), ( ( GUIStyle )"RepairAll" ) ) )
			{
				// In the group case, turning repair-all off also clears all six ArmorLoc flags, so
				// the per-location buttons match the group state.
				UnitManager.GetInstance().RepairAllArmor( false );
				RepairAllArmor = !RepairAllArmor;
				ArmorLoc0 = RepairAllArmor;
				ArmorLoc1 = RepairAllArmor;
				ArmorLoc2 = RepairAllArmor;
				ArmorLoc3 = RepairAllArmor;
				ArmorLoc4 = RepairAllArmor;
				ArmorLoc5 = RepairAllArmor;
			}
		}
		else if( UnityEngine.GUI.Button( RepairIconRect, new UnityEngine.GUIContent( string.Empty, "Repair All Armor" ), ( ( GUIStyle )"RepairAllOn" ) ) )
		{
			// Turning repair-all on sets all six ArmorLoc flags, so every location button shows
			// its indicator.
			UnitManager.GetInstance().RepairAllArmor( true );
			RepairAllArmor = !RepairAllArmor;
			ArmorLoc0 = RepairAllArmor;
			ArmorLoc1 = RepairAllArmor;
			ArmorLoc2 = RepairAllArmor;
			ArmorLoc3 = RepairAllArmor;
			ArmorLoc4 = RepairAllArmor;
			ArmorLoc5 = RepairAllArmor;
		}
		// Resets the repair-all rect to its 20 by 17 default after drawing; ArmorRectCalc has to
		// run again before the next draw to place it.
		RepairIconRect = new UnityEngine.Rect(0, 0, 20, 17);
		if( UnitManager.GetInstance().selectedPlayerUnitsList.length == 1 )
		{
			if( ShipSt.RepairStructureBool )
			{
				// The structure button has no text, only a tooltip built from ShipSt.Struct plus a
				// percent sign, for example "75%".
				if( UnityEngine.GUI.Button( newArmorLocRectStruct, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.Struct, "%" ) ) ) )
					ShipSt.RepairStructure( false );
				// The indicator label is drawn after the button so it shows on top, and only while
				// structure repair is on.
				UnityEngine.GUI.Label( RepairStructIconRect, string.Empty, ( ( GUIStyle )"BigRepairBtn" ) );
			}
			else if( UnityEngine.GUI.Button( newArmorLocRectStruct, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.Struct, "%" ) ) ) )
				ShipSt.RepairStructure( true );
		}
		else if( RepairStructure )
		{
			if( UnityEngine.GUI.Button( newArmorLocRectStruct, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.Struct, "%" ) ) ) )
			{
				// The flag is set directly rather than toggled, so the button state follows what
				// was last sent to UnitManager.
				UnitManager.GetInstance().RepairStruct( false );
				RepairStructure = false;
			}
			UnityEngine.GUI.Label( RepairStructIconRect, string.Empty, ( ( GUIStyle )"BigRepairBtn" ) );
		}
		else if( UnityEngine.GUI.Button( newArmorLocRectStruct, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.Struct, "%" ) ) ) )
		{
			UnitManager.GetInstance().RepairStruct( true );
			RepairStructure = true;
		}

		if( UnitManager.GetInstance().selectedPlayerUnitsList.length == 1 )
		{
			// Each location button sends the same RepairArmorNumber call whether or not its
			// RepairArmorBool flag is set; the flag only decides whether the indicator label is
			// drawn.
			if( ShipSt.RepairArmorBool[5] )
			{
				if( UnityEngine.GUI.Button( newArmorLocRectBottom, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.ArmorPerc[5], "%" ) ) ) )
					ShipSt.RepairArmorNumber( 5 );
				UnityEngine.GUI.Label( RepairIconRectArr[0], string.Empty, ( ( GUIStyle )"BigRepairBtn" ) );
			}
			else if( UnityEngine.GUI.Button( newArmorLocRectBottom, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.ArmorPerc[5], "%" ) ) ) )
				ShipSt.RepairArmorNumber( 5 );
			if( ShipSt.RepairArmorBool[4] )
			{
				if( UnityEngine.GUI.Button( newArmorLocRectTop, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.ArmorPerc[4], "%" ) ) ) )
					ShipSt.RepairArmorNumber( 4 );
				UnityEngine.GUI.Label( RepairIconRectArr[1], string.Empty, ( ( GUIStyle )"BigRepairBtn" ) );
			}
			else if( UnityEngine.GUI.Button( newArmorLocRectTop, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.ArmorPerc[4], "%" ) ) ) )
				ShipSt.RepairArmorNumber( 4 );
			if( ShipSt.RepairArmorBool[2] )
			{
				if( UnityEngine.GUI.Button( newArmorLocRectLeft, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.ArmorPerc[2], "%" ) ) ) )
					ShipSt.RepairArmorNumber( 2 );
				UnityEngine.GUI.Label( RepairIconRectArr[2], string.Empty, ( ( GUIStyle )"BigRepairBtn" ) );
			}
			else if( UnityEngine.GUI.Button( newArmorLocRectLeft, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.ArmorPerc[2], "%" ) ) ) )
				ShipSt.RepairArmorNumber( 2 );
			if( ShipSt.RepairArmorBool[3] )
			{
				if( UnityEngine.GUI.Button( newArmorLocRectRight, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.ArmorPerc[3], "%" ) ) ) )
					ShipSt.RepairArmorNumber( 3 );
				UnityEngine.GUI.Label( RepairIconRectArr[3], string.Empty, ( ( GUIStyle )"BigRepairBtn" ) );
			}
			else if( UnityEngine.GUI.Button( newArmorLocRectRight, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.ArmorPerc[3], "%" ) ) ) )
				ShipSt.RepairArmorNumber( 3 );
			if( ShipSt.RepairArmorBool[0] )
			{
				if( UnityEngine.GUI.Button( newArmorLocRectFront, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.ArmorPerc[0], "%" ) ) ) )
					ShipSt.RepairArmorNumber( 0 );
				UnityEngine.GUI.Label( RepairIconRectArr[4], string.Empty, ( ( GUIStyle )"BigRepairBtn" ) );
			}
			else if( UnityEngine.GUI.Button( newArmorLocRectFront, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.ArmorPerc[0], "%" ) ) ) )
				ShipSt.RepairArmorNumber( 0 );
			if( ShipSt.RepairArmorBool[1] )
			{
				if( UnityEngine.GUI.Button( newArmorLocRectBack, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.ArmorPerc[1], "%" ) ) ) )
					ShipSt.RepairArmorNumber( 1 );
				UnityEngine.GUI.Label( RepairIconRectArr[5], string.Empty, ( ( GUIStyle )"BigRepairBtn" ) );
			}
			else if( UnityEngine.GUI.Button( newArmorLocRectBack, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.ArmorPerc[1], "%" ) ) ) )
				ShipSt.RepairArmorNumber( 1 );
		}

		else
		{
			// In the group case, each location's ArmorLoc flag chooses between
			// RepairArmorNumberFalse and RepairArmorNumberTrue on UnitManager and is flipped along
			// with the call; the repair-all branch above also writes these flags.
			if( ArmorLoc5 )
			{
				if( UnityEngine.GUI.Button( newArmorLocRectBottom, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.ArmorPerc[5], "%" ) ) ) )
				{
					UnitManager.GetInstance().RepairArmorNumberFalse( 5 );
					ArmorLoc5 = false;
				}
				UnityEngine.GUI.Label( RepairIconRectArr[0], string.Empty, ( ( GUIStyle )"BigRepairBtn" ) );
			}
			else if( UnityEngine.GUI.Button( newArmorLocRectBottom, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.ArmorPerc[5], "%" ) ) ) )
			{
				UnitManager.GetInstance().RepairArmorNumberTrue( 5 );
				ArmorLoc5 = true;
			}
			if( ArmorLoc4 )
			{
				if( UnityEngine.GUI.Button( newArmorLocRectTop, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.ArmorPerc[4], "%" ) ) ) )
				{
					UnitManager.GetInstance().RepairArmorNumberFalse( 4 );
					ArmorLoc4 = false;
				}
				UnityEngine.GUI.Label( RepairIconRectArr[1], string.Empty, ( ( GUIStyle )"BigRepairBtn" ) );
			}
			else if( UnityEngine.GUI.Button( newArmorLocRectTop, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.ArmorPerc[4], "%" ) ) ) )
			{
				UnitManager.GetInstance().RepairArmorNumberTrue( 4 );
				ArmorLoc4 = true;
			}
			if( ArmorLoc2 )
			{
				if( UnityEngine.GUI.Button( newArmorLocRectLeft, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.ArmorPerc[2], "%" ) ) ) )
				{
					UnitManager.GetInstance().RepairArmorNumberFalse( 2 );
					ArmorLoc2 = false;
				}
				UnityEngine.GUI.Label( RepairIconRectArr[2], string.Empty, ( ( GUIStyle )"BigRepairBtn" ) );
			}
			else if( UnityEngine.GUI.Button( newArmorLocRectLeft, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.ArmorPerc[2], "%" ) ) ) )
			{
				UnitManager.GetInstance().RepairArmorNumberTrue( 2 );
				ArmorLoc2 = true;
			}
			if( ArmorLoc3 )
			{
				if( UnityEngine.GUI.Button( newArmorLocRectRight, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.ArmorPerc[3], "%" ) ) ) )
				{
					UnitManager.GetInstance().RepairArmorNumberFalse( 3 );
					ArmorLoc3 = false;
				}
				UnityEngine.GUI.Label( RepairIconRectArr[3], string.Empty, ( ( GUIStyle )"BigRepairBtn" ) );
			}
			else if( UnityEngine.GUI.Button( newArmorLocRectRight, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.ArmorPerc[3], "%" ) ) ) )
			{
				UnitManager.GetInstance().RepairArmorNumberTrue( 3 );
				ArmorLoc3 = true;
			}
			if( ArmorLoc0 )
			{
				if( UnityEngine.GUI.Button( newArmorLocRectFront, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.ArmorPerc[0], "%" ) ) ) )
				{
					UnitManager.GetInstance().RepairArmorNumberFalse( 0 );
					ArmorLoc0 = false;
				}
				UnityEngine.GUI.Label( RepairIconRectArr[4], string.Empty, ( ( GUIStyle )"BigRepairBtn" ) );
			}
			else if( UnityEngine.GUI.Button( newArmorLocRectFront, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.ArmorPerc[0], "%" ) ) ) )
			{
				UnitManager.GetInstance().RepairArmorNumberTrue( 0 );
				ArmorLoc0 = true;
			}
			if( ArmorLoc1 )
			{
				if( UnityEngine.GUI.Button( newArmorLocRectBack, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.ArmorPerc[1], "%" ) ) ) )
				{
					UnitManager.GetInstance().RepairArmorNumberFalse( 1 );
					ArmorLoc1 = false;
				}
				UnityEngine.GUI.Label( RepairIconRectArr[5], string.Empty, ( ( GUIStyle )"BigRepairBtn" ) );
			}
			else if( UnityEngine.GUI.Button( newArmorLocRectBack, new UnityEngine.GUIContent( string.Empty, RuntimeServices.op_Addition( ShipSt.ArmorPerc[1], "%" ) ) ) )
			{
				UnitManager.GetInstance().RepairArmorNumberTrue( 1 );
				ArmorLoc1 = true;
			}
		}


		// GUI.tooltip holds the tooltip of whichever control earlier in the pass is under the
		// mouse, so the tooltip is drawn last, and only in the Repaint event, when drawing takes
		// effect.
		if( ( UnityEngine.Event.current.type == UnityEngine.EventType.Repaint ))
		{
			DrawOutline( ToolTipRect, UnityEngine.GUI.tooltip, ( ( GUIStyle )"TooTipStr" ), Color.black );
			// GUI.depth orders this script's OnGUI output against other scripts; lower values draw
			// on top.
			UnityEngine.GUI.depth = 0;
		}
		UnityEngine.GUILayout.EndArea();
	}

	public  virtual  void  ShowtoopTipsBool ( bool  @bool  )
	{
		ShowToolTips = @bool ;
	}

	/// <summary>
	/// Switches the UI language: val 0, 1 or 2 picks the trade name table and the matching
	/// translation file. Any other val leaves TradeName unchanged and then fails at the array
	/// index. The English file is always loaded too, because GetToolTip finds a tooltip's line
	/// there and reads the same line from the translated file, so all files must keep the same line
	/// order.
	/// </summary>
	public  virtual  void  SetLanguage ( int  val  )
	{
		if( val == 0 )
		{
			TradeName = TradeStuff.TradeName;
		}
		if( val == 1 )
		{
			TradeName = TradeStuff.TradeName1;
		}
		if( val == 2 )
		{
			TradeName = TradeStuff.TradeName2;
		}
		// All three files are loaded on each call, though only the one at index val is read.
		TooltipsFiles = new TextAsset[3];
		TooltipsFiles[0] = ( ( TextAsset )UnityEngine.Resources.Load( "TextFiles/Buttons & Labels", typeof( TextAsset ) ) );
		TooltipsFiles[1] = ( ( TextAsset )UnityEngine.Resources.Load( "TextFiles/Buttons & Labels1", typeof( TextAsset ) ) );
		TooltipsFiles[2] = ( ( TextAsset )UnityEngine.Resources.Load( "TextFiles/Buttons & Labels2", typeof( TextAsset ) ) );
		string file = TooltipsFiles[val].text;
		Language = val;
		// "\n"[0] is the newline char, so each line becomes one entry; a carriage return before
		// it, if the file has one, stays at the end of that entry.
		ToolTipFile = file.Split( "\n"[0] );
		// These are fixed line positions in the translated file; it needs at least 749 lines, or
		// these lookups throw.
		Console_ = ToolTipFile[665];
		Messages_ = ToolTipFile[664];
		Slugs_ = ToolTipFile[461];
		Missiles_ = ToolTipFile[297];
		Torpedoes_ = ToolTipFile[500];
		Nukes_ = ToolTipFile[350];
		CargoSpace_ = ToolTipFile[70];
		DropAmount_ = ToolTipFile[748];
		Cpt_ = ToolTipFile[101];
		Drones_ = ToolTipFile[154];
		string file1 = ( ( TextAsset )UnityEngine.Resources.Load( "TextFiles/Buttons & Labels English", typeof( TextAsset ) ) ).text;
		ToolTipEnglish = file1.Split( "\n"[0] );
	}

	/// <summary>
	/// Returns the translated text for an English tooltip. The input comes back unchanged when it
	/// is shorter than four characters, is not found in the English table, or has an empty
	/// translation. Null or empty input gives an empty string. Some commands get their bound key
	/// text from cInput, prefixed in parentheses.
	/// </summary>
	public  virtual  string GetToolTip (string str)
	{
		string finalString;
		if( string.IsNullOrEmpty( str ) )
		{
			finalString = string.Empty;
		}
		else if( str.Length == 0 )
		{
			finalString = null ;
		}
		else
		{
			// Strings shorter than four characters skip the lookup and are returned as they are.
			if( str.Length < 4 )
			{
				finalString = str;
			}
			else
			{
				int result = 0;
				// Linear search; if str is not found, result ends equal to ToolTipEnglish.Length,
				// which the next check treats as "not found".
				for( int totint = 0, len = ToolTipEnglish.Length; totint < len; totint++ )
				{
					if( ToolTipEnglish[totint].Equals(str))
					{
						break;
					}
					result++;
				}
				// The index is usable only if the English text was found and the translated file
				// is long enough to hold that line.
				if( result > ToolTipFile.Length - 1 || result >= ToolTipEnglish.Length )
				{
					finalString = str;
				}
				else
				{
					// An empty translated line falls back to the English input.
					if( !(string.IsNullOrEmpty(ToolTipFile[result])) &&result < ToolTipFile.Length  )
					{
						// The first matching test wins. Some tests need the whole line to match,
						// others only a substring, so any English line containing "Look" gets the
						// LookOrder key. For example, "Attack" found at line k returns "(" plus
						// cInput's text for AttackOrder plus ")" and then translated line k, with
						// no space after the parenthesis.
						if( ToolTipEnglish[result] == "Move Ship" )
						{
							finalString = RuntimeServices.op_Addition( RuntimeServices.op_Addition( RuntimeServices.op_Addition( "(", cInput.GetText( "MoveOrder" ) ), ")" ), ToolTipFile[result] );
						}
						else if( ToolTipEnglish[result].Contains( "Gather Loot" ) )
						{
							finalString = RuntimeServices.op_Addition( RuntimeServices.op_Addition( RuntimeServices.op_Addition( "(", cInput.GetText( "GatherLoot" ) ), ")" ), ToolTipFile[result] );
						}
						else if( ToolTipEnglish[result] == "Stop Ship" )
						{
							finalString = RuntimeServices.op_Addition( RuntimeServices.op_Addition( RuntimeServices.op_Addition( "(", cInput.GetText( "StopOrder" ) ), ")" ), ToolTipFile[result] );
						}
						else if( ToolTipEnglish[result].Contains( "Look" ) )
						{
							finalString = RuntimeServices.op_Addition( RuntimeServices.op_Addition( RuntimeServices.op_Addition( "(", cInput.GetText( "LookOrder" ) ), ")" ), ToolTipFile[result] );
						}
						else if( ToolTipEnglish[result] == "Attack" )
						{
							finalString = RuntimeServices.op_Addition( RuntimeServices.op_Addition( RuntimeServices.op_Addition( "(", cInput.GetText( "AttackOrder" ) ), ")" ), ToolTipFile[result] );
						}
						else if( ToolTipEnglish[result] == "Hold Attack" )
						{
							finalString = RuntimeServices.op_Addition( RuntimeServices.op_Addition( RuntimeServices.op_Addition( "(", cInput.GetText( "HoldAttack" ) ), ")" ), ToolTipFile[result] );
						}
						else if( ToolTipEnglish[result].Contains( "Target module" ) )
						{
							finalString = RuntimeServices.op_Addition( RuntimeServices.op_Addition( RuntimeServices.op_Addition( "(", cInput.GetText( "TargetModule" ) ), ")" ), ToolTipFile[result] );
						}
						else if( ToolTipEnglish[result] == "Hack Target" )
						{
							finalString = RuntimeServices.op_Addition( RuntimeServices.op_Addition( RuntimeServices.op_Addition( "(", cInput.GetText( "HackTarget" ) ), ")" ), ToolTipFile[result] );
						}
						else if( ToolTipEnglish[result].Contains( "Active Scan" ) )
						{
							finalString = RuntimeServices.op_Addition( RuntimeServices.op_Addition( RuntimeServices.op_Addition( "(", cInput.GetText( "ActiveScan" ) ), ")" ), ToolTipFile[result] );
						}
						else
						{
							// Lines with no bound command return the translation alone.
							finalString = ToolTipFile[result];
						}
					}
					else
					{
						finalString = str ;
					}
				}
			}
		}
		return finalString ;
	}
}
