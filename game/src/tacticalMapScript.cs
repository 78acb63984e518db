/*
 * Draws a ship's movement and targeting guide lines in the tactical combat view. A LineRenderer on
 * the ship's own object shows the path to the ordered destination: LateUpdate keeps it anchored to
 * the ship while the ship is selected and moving, and hides it and the destination marker
 * otherwise. A coroutine keeps a child "AttackLine" stretched from player ships to
 * SpaceShip.Enemy, and a child "MovePlaneLine" drops a vertical line to the PlaneSelector height
 * during move orders. Hovering adds radar and weapon range children, which are destroyed 1.5
 * seconds after the pointer leaves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class tacticalMapScript : MonoBehaviour
{
	public Color c1 = Color.yellow;
	public Color c2 = Color.yellow;
	public Color CurrentColor;
	public Color AttackC1 = Color.yellow;
	public Color AttackC2 = Color.yellow;
	public float width = 0.2F;
	public int lengthOfLineRenderer = 2;
	public bool DrawLine; 
	public bool DrawLineMove;
	public SpaceShip SSScript; 
	public  CombatLayerChanger CombatLC;
	public  CargoContainerHuge CargC;
	public Vector3 DestPos = Vector3.zero;
	public CameraClickLookAt2 CC;
	protected LineRenderer lineRenderer;
	protected Transform MyTransform;
	public Transform PlaneSel; 
	public bool TempDrawLine; 
	public bool TacticalBool; 
	
	public Transform MovePl; 
	public bool Seen; 
	public LineRenderer LineR; 
	public float LineOffset = 1; 
	
	public virtual void Start()
	{
		if(!MovePl && transform.tag=="Player")
		AddMovePlane(); 
		
		// These assignments override whatever c1, c2 and width were set to in the inspector.
		c1 = new Color32(100,170,255,255);
		c2 = new Color32(0,152,152,255);
		width = 2;
		MyTransform = transform;
		SSScript = (SpaceShip)GetComponent(typeof(SpaceShip));
		CombatLC = (CombatLayerChanger)GetComponent(typeof(CombatLayerChanger));
		CargC = (CargoContainerHuge)GetComponent(typeof(CargoContainerHuge));
		CC = (CameraClickLookAt2)GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(CameraClickLookAt2));
		if(MyTransform.tag=="Player")
			StartCoroutine(DrawAttackLine());
		if(GameObject.Find("PlaneSelector"))
		PlaneSel = GameObject.Find("PlaneSelector").transform;
	}		
	
	
	public virtual void AddMovePlane()
	{
		// Returns early when a child named MovePlane already exists, so this method never adds a
		// second one.
		if(transform.Find("MovePlane"))
			return; 
		
		GameObject Pl = (GameObject)Instantiate((GameObject)Resources.Load("Other/MovePlane", typeof(GameObject)));
		MovePl = Pl.transform; 
		MovePl.name = "MovePlane"; 
		MovePl.transform.parent = transform; 
		// Render queue 4000 puts both marker parts after normal and transparent geometry, so they
		// stay visible.
		MovePl.transform.GetChild(0).renderer.material.renderQueue = 4000; 
		MovePl.transform.GetChild(1).renderer.material.renderQueue = 4000; 
		// The marker stays hidden until DisplayDestinaton activates it.
		MovePl.gameObject.active = false; 
	}

 	public virtual void LateUpdate()
	{
		if(Application.loadedLevelName == "SolarSystem")
			return; 
		
		// The else below binds to the inner if, so the line is hidden only when a renderer exists,
		// no temporary line is showing, and the ship is unselected or not moving.
		if(lineRenderer && !TempDrawLine)
			if(SSScript.ShipSelected && DrawLineMove)
				{
					if(!lineRenderer.enabled)
						lineRenderer.enabled = true;
					lineRenderer.SetPosition(0, transform.position);
					// A four-point line from DoLine(Vector3) ends back at the ship, so its last
					// point must follow the ship too.
					if(lengthOfLineRenderer == 4){
						lineRenderer.SetPosition(3,transform.position); 
					}
					DisplayDestinaton(DestPos);
				}
		
			else{
					// Collapsing to two points with the end on the ship clears any old four-point
					// path before the renderer is disabled.
					lengthOfLineRenderer=2;
					lineRenderer.SetVertexCount(lengthOfLineRenderer);
					lineRenderer.SetPosition(1,transform.position);
					lineRenderer.enabled = false;
					if(MovePl && MovePl.gameObject.activeSelf)
						MovePl.gameObject.SetActive(false);

				}
		DoLineToMovePlane(); 
	}
	
 
	
	/// <summary>
	/// TempDrawLine keeps LateUpdate from touching the line, and WaitForSecs clears it after one
	/// second, which ends the loop below.
	/// </summary>
	public virtual IEnumerator ShowTemporaryDirection(Vector3 DestPoint) 
	{
		
		DoLine(DestPoint);
		
		TempDrawLine=true;	
		CurrentColor=c1; 
		StartCoroutine(WaitForSecs(1));
		DoLine();
		// Each frame until the flag clears, the straight line from DestPoint to the ship is
		// redrawn over whatever DoLine() set, and the move marker is hidden.
		while(TempDrawLine)
		{
			lengthOfLineRenderer=2;
			lineRenderer.SetVertexCount(lengthOfLineRenderer);
			lineRenderer.SetPosition(0, DestPoint);
			lineRenderer.SetPosition(1, transform.position);
			lineRenderer.enabled=true;
			if(MovePl)
			MovePl.gameObject.SetActive(false);
			
			yield return null; 
		}
	}
	
	
	public virtual IEnumerator WaitForSecs(float time)
	{
		yield return new WaitForSeconds(time);
		TempDrawLine=false; 
	}
	
	
	public virtual void StopMoving()
	{
		DrawLineMove=false; 
		if(lineRenderer)
		{
			lengthOfLineRenderer=2;
			lineRenderer.SetVertexCount(lengthOfLineRenderer);
			lineRenderer.SetPosition(1, transform.position);
			lineRenderer.enabled = false;
		}
	}
	
	
	public virtual void LinerenderToFalse()
	{
		DrawLineMove = false; 
	}
	
	
	public virtual void SetDirection()
	{

	}
	
	public virtual void LookAt()
	{
		DrawLineMove = false; 

		if(lineRenderer)
		{
			lengthOfLineRenderer=2;
			lineRenderer.SetVertexCount(lengthOfLineRenderer);
			lineRenderer.SetPosition(1, transform.position);
			lineRenderer.enabled = false;
		}
	}
	
	
	/// <summary>
	/// Runs for the object's lifetime once Start begins it for player ships. The child is looked up
	/// by name each frame, so a line made on an earlier pass is reused.
	/// </summary>
	public virtual IEnumerator DrawAttackLine() 
	{
		GameObject AttackLine = null;
		while(true)
		{

			GameObject Enemy=SSScript.Enemy; 
			
			if(Enemy && TacticalBool){
				if(!MyTransform.Find("AttackLine")){
					AttackLine = new GameObject("AttackLine"); 
					AttackLine.transform.parent = MyTransform; 
				}
				else
					AttackLine = MyTransform.Find("AttackLine").gameObject;
				
				// This local shadows the LineR field that DoLineToMovePlane uses.
				LineRenderer LineR = null;
				if(!(LineRenderer)AttackLine.GetComponent(typeof(LineRenderer)))
				{
					// Material, colours and width are set only when the component is first added,
					// so later changes to AttackC1, AttackC2 or width don't reach an existing
					// line.
					AttackLine.AddComponent(typeof(LineRenderer));
					LineR = (LineRenderer)AttackLine.GetComponent(typeof(LineRenderer));
					LineR.material = new Material (Shader.Find("Transparent/Cutout/Soft Edge Unlit"));
					LineR.SetColors(AttackC1, AttackC2);
					LineR.SetWidth(width, width);
					LineR.SetVertexCount(2);
				}
				else
					LineR = (LineRenderer)AttackLine.GetComponent(typeof(LineRenderer));
				
					// Both ends are refreshed every frame so the line follows both ships.
					lengthOfLineRenderer=2;
					LineR.SetVertexCount(lengthOfLineRenderer);
					LineR.SetPosition(0, MyTransform.position);
					LineR.SetPosition(1, Enemy.transform.position);			
			}
			else if(AttackLine)
				Destroy(AttackLine);
			
			yield return null; 
		}
	}
	
	public virtual void OnMouseEnter()
	{ 
		if(Application.loadedLevelName == "Solar System")
			return; 
		
			DrawLine=true;
		// A ship with an active move line keeps the c1 colour that MoveDestinationTexture set.
		if(!DrawLineMove)
			CurrentColor=c2; 
		

		// The range displays appear only while the main camera's ModifyCamera reports tactical
		// view.
		if(((ModifyCamera)((SwitchCamera)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(SwitchCamera))).MainCamera.GetComponent(typeof(ModifyCamera))).TacticalView)
		{
			// Radar range needs a CombatLayerChanger with DetectLvl of 2 or more. The Find checks
			// stop repeated enters from stacking copies.
			if(((CombatLayerChanger)transform.GetComponent(typeof(CombatLayerChanger))) && 
				(int)((CombatLayerChanger)transform.GetComponent(typeof(CombatLayerChanger))).DetectLvl >=2 &&
				!transform.Find("RadarRange"))
				DisplayRadarRange();
			
			if(!transform.Find("WeaponRange"))
				DisplayMaxWeaponRange();
		}
	}
	
	
	public virtual IEnumerator OnMouseExit()
	{
		if(Application.loadedLevelName == "Solar System")
			yield break; 
		
		DrawLine=false;
		
		// Delays the removal of both range displays by 1.5 seconds after the pointer leaves.
		yield return new WaitForSeconds(1.5f);
		
		if(transform.Find("RadarRange"))
			 Destroy(transform.Find("RadarRange").gameObject);
		if(transform.Find("WeaponRange"))
			 Destroy(transform.Find("WeaponRange").gameObject);
	}
	
	
	
	public virtual void DisplayRadarRange()
	{
		// The child is parented with zero local position so it moves with the ship, and
		// SetMaxScale sizes it from ShipStats.RadarRange.
		GameObject RRange = (GameObject) Instantiate(Resources.Load("Effects/RadarRange", typeof(GameObject)) , transform.position, Quaternion.identity);
		RRange.name = "RadarRange";
		RRange.transform.parent = transform; 
		RRange.transform.localPosition = Vector3.zero; 
		RRange.BroadcastMessage("SetMaxScale", ((ShipStats)transform.GetComponent(typeof(ShipStats))).RadarRange);
	}
	
	public virtual void DisplayMaxWeaponRange()
	{
		if(!transform.Find("ExteriorModules"))
			return; 
		
		GameObject RRange = (GameObject) Instantiate(Resources.Load("Effects/WeaponRange", typeof(GameObject)) , transform.position, Quaternion.identity);
		RRange.name = "WeaponRange";
		RRange.transform.parent = transform; 
		RRange.transform.localPosition = Vector3.zero; 
		// The modules are messaged before MaxFireRange is read, so any receiver that updates the
		// SpaceShip does so before the scale is set.
		transform.Find("ExteriorModules").SendMessage("SetMinMaxRangeToSpaceShip", SendMessageOptions.DontRequireReceiver);
		RRange.BroadcastMessage("SetMaxScale", ((SpaceShip)transform.GetComponent(typeof(SpaceShip))).MaxFireRange);
	}
	
	
	public virtual void SetTargetDirection(Vector3 point)
	{
		DrawLineMove=false; 
	}
	
	
	
	public virtual void DisplayDestinaton(Vector3 DestPos)
	{
		if(MovePl)
		{
			MovePl.gameObject.SetActive(true);
			MovePl.transform.position = DestPos;
			// Setting the world rotation to identity keeps the marker flat even though its parent
			// ship rotates.
			MovePl.transform.rotation = Quaternion.identity;

		}
	}
	
	public virtual  void DoLine()
	{
		if(!(LineRenderer)GetComponent(typeof(LineRenderer)))
		{
			lineRenderer = (LineRenderer)gameObject.AddComponent(typeof(LineRenderer));
			lineRenderer.material = new Material (Shader.Find("Transparent/Cutout/Soft Edge Unlit")); 
			lineRenderer.material.renderQueue = 4000;
			lineRenderer.material.color = CurrentColor;
			lineRenderer.SetWidth(width , width); 
			lineRenderer.SetVertexCount(lengthOfLineRenderer);	

		}





		// This overload aims the line at the ship's own move position, not at a passed point.
		Vector3 MovePos = SSScript.GetMovePosition();

		lengthOfLineRenderer=2;
		lineRenderer.SetVertexCount(lengthOfLineRenderer);
		lineRenderer.SetPosition(0, transform.position);
		lineRenderer.SetPosition(1, MovePos);
	}
	
	public virtual void IsSelected()
	{
		
	}
	
	
	public virtual void MoveDestinationTexture(Vector3 DestPoint)
	{

		// The colour is set before DoLine so a newly created renderer picks up c1. DrawLineMove
		// then lets LateUpdate keep the line and marker updated.
		CurrentColor=c1; 
		DoLine(DestPoint);
		DrawLineMove=true; 
		DisplayDestinaton(DestPoint);

	}
	
	
	public virtual void DoLineToMovePlane()
	{
		
		if(Application.loadedLevelName == "Solar System")
			return; 
		
		// Seen is recomputed only in the move-order branch below, so once it is false this method
		// returns here on later frames until Seen is set true from elsewhere.
		if(!Seen)
		return; 
		
		if(!CC.MoveOrder)
		{
			if(transform.Find("MovePlaneLine"))
				Destroy(transform.Find("MovePlaneLine").gameObject);
		}	
		else
		{
			Seen=false; 
			if(((CombatLayerChanger)transform.GetComponent(typeof(CombatLayerChanger))))
				Seen = ((CombatLayerChanger)transform.GetComponent(typeof(CombatLayerChanger))).GetSeen(); 

				// With no PlaneSelector the drop line is removed. A selected ship draws no drop
				// line but keeps an existing one.
				if(!GameObject.Find("PlaneSelector"))
				{
					if(transform.Find("MovePlaneLine"))
						Destroy(transform.Find("MovePlaneLine").gameObject);
					return; 
				}
				else{
			if(SSScript && SSScript.ShipSelected)
						return; 
				}
						
				
				if(!Seen && !transform.Find("MovePlaneLine"))
				return; 

				GameObject PlaneLine;
				if(!transform.Find("MovePlaneLine"))
				{
					
					PlaneLine = new GameObject("MovePlaneLine");
					PlaneLine.transform.parent = transform; 
					PlaneLine.transform.localPosition = Vector3.zero;
					LineR = (LineRenderer)PlaneLine.AddComponent(typeof(LineRenderer));
					LineR.material = new Material (Shader.Find("Transparent/Cutout/Soft Edge Unlit"));
					LineR.material.mainTexture = Resources.Load("LaserLine", typeof(Texture)) as Texture;
					LineR.SetColors(c1, c2);
					LineR.SetWidth(width, width);
					lengthOfLineRenderer=2;
					LineR.SetVertexCount(lengthOfLineRenderer);			

				}
				// Projects the ship straight down or up to the selector height: a ship at (5,12,3)
				// with the selector at y 0 gives a line to (5,0,3).
				Vector3 Pos = transform.position;
				Pos.y = PlaneSel.transform.position.y;
				LineR.SetPosition(0,transform.position);
				LineR.SetPosition(1, Pos);
			
						
		}
		
		
		

	}
	
	public virtual void DoLine(Vector3 positionD)
	{
		if(!(LineRenderer)GetComponent(typeof(LineRenderer)))
		{
			lineRenderer = (LineRenderer)gameObject.AddComponent(typeof(LineRenderer));
			lineRenderer.material = new Material (Shader.Find("Transparent/Cutout/Soft Edge Unlit")); 
			lineRenderer.material.renderQueue = 4000;
			lineRenderer.material.color = CurrentColor;
			lineRenderer.SetWidth(width , width); 
			lineRenderer.material.mainTexture = Resources.Load("LaserLine", typeof(Texture)) as Texture;
		}
		
		// DestPos is stored for LateUpdate, which passes it to DisplayDestinaton each frame.
		DestPos = positionD; 
		
		// Heights are rounded before comparing. A ship at y 10.4 and a destination at y 14.4 give
		// 10 and 14, a difference of 4, so the line is straight. A destination at y 14.6 rounds to
		// 15, a difference of 5, so the four-point path is used.
		if(Mathf.Abs(Mathf.Round(transform.position.y)-Mathf.Round(DestPos.y)) < 5)
		{
			lengthOfLineRenderer=2;
			lineRenderer.SetVertexCount(lengthOfLineRenderer);
			lineRenderer.SetPosition(0, transform.position);
			lineRenderer.SetPosition(1, DestPos);
			lineRenderer.material.color = CurrentColor;
		}
		else{
			// Red marks a destination below the ship, and white one above it.
			if(transform.position.y > DestPos.y)
				lineRenderer.material.SetColor("_Color", Color.red);
			else
				lineRenderer.material.SetColor("_Color", Color.white);


			// The points run from the ship to the destination's position at ship height, down or
			// up to the destination, then back to the ship, drawing a triangle.
			lengthOfLineRenderer=4;
			lineRenderer.SetVertexCount(lengthOfLineRenderer);
			lineRenderer.SetPosition(0, transform.position);
			lineRenderer.SetPosition(1, new Vector3 (DestPos.x, transform.position.y, DestPos.z));
			lineRenderer.SetPosition(2,DestPos);
			lineRenderer.SetPosition(3, transform.position);
			
		}
	}
	
	public virtual void Main(){}
}
