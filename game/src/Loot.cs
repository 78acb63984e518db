/*
 * A Unity component for a floating loot crate that carries a trade good, money, a module, drones
 * or ammo, along with hit points and an on-screen label. Start runs as a coroutine. It registers
 * the crate with the save manager, waits, picks random contents, starts the repeating ShowGUI,
 * LayerLoop and CheckforTactical calls, and builds GuiText. LayerLoop checks player radar ranges
 * and sets Seen and the render layer. CheckforTactical and the mouse handlers set ShowData, and
 * ShowGUI and GUIDATA draw the label only when all visibility flags agree. The damage methods
 * lower hitPoints once EnableDestroy has cleared UnableToDestroy, and Detonate spawns an explosion
 * and destroys the crate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class Loot : MonoBehaviour
{
	public int hitPoints;

	public GameObject explosion;

	public GameObject BigExplosion;

	public int maxAmount;

	public int Amount;

	/// <summary>
	/// Index into TradeName, and the value GetLootType returns; Start resets any value of 12 or
	/// more to 1.
	/// </summary>
	public int TradeTypeNumber;

	public Array TradeName;

	public LootType LootName;

	public bool MoneyLoot;

	public bool RandomLoot;

	public bool RandomTrade;

	public bool Module;

	public int ModulesNumber;

	public string ModuleName;

	public string ModuleN;

	public GameObject ModuleT;

	/// <summary>
	/// Prefabs that a random module crate picks from in Start; each entry is cast to GameObject.
	/// </summary>
	public object[] Modules;

	/// <summary>
	/// Asset paths that must contain "Resources"; ModulesNumber picks the entry that GetModule and
	/// GetModuleName resolve.
	/// </summary>
	public string[] ModuleFiles;

	public bool RandomMeshOnStart;

	protected Renderer render;

	public UnitManager Unitm;

	public SwitchCamera CamM;

	public int[] Drones;

	public bool DroneCrate;

	public bool AmmoCrate;

	public int Torpedoes;

	public int Slugs;

	public int Missiles;

	public int NukeAmmo;

	public bool HideGui;

	public Camera Cam;

	public bool DoNotStart;

	/// <summary>
	/// Starts true so that damage is ignored until EnableDestroy clears it, about four seconds
	/// after Start begins.
	/// </summary>
	public bool UnableToDestroy;

	/// <summary>
	/// Vector3.zero means unset, and Awake then fills it with the spawn position.
	/// </summary>
	public Vector3 OriginPlace;

	public int Language;

	public GameObject DamageNotifier;

	public GameObject DamageNotifierFab;

	public bool TimerDesctruct;

	protected int MinutesTillSelfDestruct;

	/// <summary>
	/// Seconds counted so far in the current minute by CountDown, in 0.1 steps.
	/// </summary>
	public float numb;

	public bool DoLayerLoop;

	protected float Dist;

	protected float ShipDist;

	protected float LowestDis;

	protected float LowesPerc;

	/// <summary>
	/// Starts at -10, which matches neither 0 nor 11, so the first StartRecursive call always
	/// applies a layer.
	/// </summary>
	public int LayerNumber;

	public string AmmoCrateLabel;

	public int xoffset;

	public int yoffset;

	public int xx;

	public int yy;

	public int x;

	public int y;

	public Rect lootRect;

	public string GuiText;

	public bool SeenByCam;

	public bool ShowData;

	public LootGui LootG;

	protected bool Seen;

	public Loot()
	{
		hitPoints = 10;
		maxAmount = 50;
		TradeTypeNumber = 1;
		TradeName = new Array(50);
		ModuleName = string.Empty;
		Drones = new int[8];
		UnableToDestroy = true;
		OriginPlace = Vector3.zero;
		MinutesTillSelfDestruct = 30;
		DoLayerLoop = true;
		LowestDis = 1E+06f;
		LayerNumber = -10;
		AmmoCrateLabel = string.Empty;
		xoffset = 10;
		yoffset = 10;
		xx = 200;
		yy = 200;
		lootRect = new Rect(0f, 0f, xx, yy);
		GuiText = string.Empty;
	}

	public virtual void Awake()
	{
		if (OriginPlace == Vector3.zero)
		{
			OriginPlace = transform.position;
		}
	}

	/// <summary>
	/// Ticks every 0.1 s, and about 600 ticks make one minute, so the default 30 minutes gives
	/// roughly 30 minutes before Detonate.
	/// </summary>
	public virtual IEnumerator CountDown()
	{
		numb = 0.0f;
		while (true)
		{
			numb += 0.1f;
			if (!(numb < 60.0f))
			{
				MinutesTillSelfDestruct--;
				numb = 0.0f;
			}
			if (MinutesTillSelfDestruct <= 0)
			{
				Detonate();
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	public virtual IEnumerator Start()
	{
		if (Application.loadedLevelName == "Solar System")
			Destroy(gameObject);
		DamageNotifierFab = (GameObject)Resources.Load("Other/DamagePopup", typeof(GameObject));
		LootG = (LootGui)gameObject.GetComponent(typeof(LootGui));
		if (!LootG)
			LootG = (LootGui)gameObject.AddComponent(typeof(LootGui));
		if ((bool)GameObject.Find("SaveGameManager"))
			((SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).AddToLootList(gameObject);
		// The rest of setup runs three seconds after the crate appears.
		yield return new WaitForSeconds(3f);
		CheckIfInsideCollider();
		if (TimerDesctruct)
			StartCoroutine_Auto(CountDown());
		Unitm = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
		Language = PlayerPrefs.GetInt("Language", Language);
		if (Language == 0)
			TradeName = TradeStuff.TradeName;
		if (Language == 1)
			TradeName = TradeStuff.TradeName1;
		if (Language == 2)
			TradeName = TradeStuff.TradeName2;
		if (RandomLoot && !Module)
		{
			// Unity's integer Range excludes its upper bound, so RandN lies in 0..length-2 and
			// Amount in 10..maxAmount-1, for example 10..49 with the default of 50.
			int RandN = UnityEngine.Random.Range(0, TradeName.length - 1);
			Amount = UnityEngine.Random.Range(10, maxAmount);
			if (RandomTrade)
				TradeTypeNumber = RandN;
			if (TradeTypeNumber >= 12)
				TradeTypeNumber = 1;
		}
		else if (RandomLoot && Module)
		{
			ModuleT = (GameObject)Modules[UnityEngine.Random.Range(0, Modules.Length)];
			if ((bool)ModuleT)
				ModuleName = ((FactoryInfo)ModuleT.GetComponent(typeof(FactoryInfo))).Name;
		}
		// Crates parented under an object named Cargo are untagged and deactivated, so they stay
		// hidden inside a ship's hold.
		if ((bool)transform.parent && transform.parent.name == "Cargo")
		{
			tag = "Untagged";
			gameObject.active = false;
		}
		// Module crates resolve ModuleN from the file list, while other crates get the one-second
		// Amount floor from CheckIfZero.
		if (Module)
			GetModule();
		else
			StartCoroutine_Auto(CheckIfZero());
		InvokeRepeating("ShowGUI", 1f, 1f);
		if (RandomMeshOnStart)
			StartCoroutine_Auto(RandomMesh());
		StartCoroutine_Auto(EnableDestroy());
		yield return new WaitForSeconds(1f);
		// A second one-second wait comes before the renderer lookup, and a MeshRenderer on a child
		// is preferred over one on the crate itself.
		render = (MeshRenderer)transform.GetComponentInChildren(typeof(MeshRenderer));
		if (!render)
			render = (MeshRenderer)transform.GetComponent(typeof(MeshRenderer));
		// CheckforTactical reads render, so these repeating calls start only after render has been
		// looked up.
		InvokeRepeating("LayerLoop", 1f, 1f);
		InvokeRepeating("CheckforTactical", 0f, 2f);
		StartCoroutine_Auto(CheckIfLootedOrDestroyed());
		// The checks run in sequence, so a crate holding several ammo kinds shows the last one:
		// missiles beat slugs, and slugs beat torpedoes.
		if (AmmoCrate)
		{
			if (Torpedoes > 0)
			{
				if (Language == 0)
					AmmoCrateLabel = "Torpedoes: " + Torpedoes;
				if (Language == 1)
					AmmoCrateLabel = "Torpedoes: " + Torpedoes;
				if (Language == 2)
					AmmoCrateLabel = "Torpedoes: " + Torpedoes;
			}
			if (Slugs > 0)
			{
				if (Language == 0)
					AmmoCrateLabel = "Slugs: " + Slugs;
				if (Language == 1)
					AmmoCrateLabel = "Slugs: " + Slugs;
				if (Language == 2)
					AmmoCrateLabel = "Slugs: " + Slugs;
			}
			if (Missiles > 0)
			{
				if (Language == 0)
					AmmoCrateLabel = "Missiles: " + Missiles;
				if (Language == 1)
					AmmoCrateLabel = "Missiles: " + Missiles;
				if (Language == 2)
					AmmoCrateLabel = "Missiles: " + Missiles;
			}
		}
		CamM = (SwitchCamera)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(SwitchCamera));
		if (TradeTypeNumber >= 12)
			TradeTypeNumber = 1;
		// Later assignments win, so the label order is trade good, then money, then module name,
		// then drones, and finally a ModuleN longer than two characters.
		if (TradeName != null && !Module)
			GuiText = TradeName[TradeTypeNumber] + " : " + Amount;
		if (MoneyLoot && !Module)
			GuiText = "Solaris: " + Amount;
		if (Module)
			GuiText = GetModuleName();
		if (DroneCrate)
		{
			if (Language == 0)
				GuiText = "Drones";
			if (Language == 1)
				GuiText = "Drones";
			if (Language == 2)
				GuiText = "Drones";
		}
		if ((bool)transform.Find("LootMesh"))
		{
			if (!((MeshFilter)transform.Find("LootMesh").GetComponent(typeof(MeshFilter))).mesh)
				StartCoroutine_Auto(RandomMesh());
		}
		// droneCounts refers to the same array as Drones, so negative counts are clamped to zero
		// in place.
		int[] droneCounts = Drones;
		for (int n = 0; n < droneCounts.Length; n++)
		{
			if (droneCounts[n] < 0)
				droneCounts[n] = 0;
		}
		if (!string.IsNullOrEmpty(ModuleN) && ModuleN.Length > 2)
			GuiText = ModuleN;
	}

	public virtual IEnumerator CheckIfZero()
	{
		yield return new WaitForSeconds(1f);
		if (Amount < 1)
			Amount = 1;
	}

	public virtual void CheckIfInsideCollider()
	{
		if (!(transform.position.x > 100000f) && !(transform.position.y > 100000f) && !(transform.position.z > 100000f) && transform.position == OriginPlace)
		{
		}
	}

	/// <summary>
	/// A damage popup appears for every accepted hit. Example: with 10 hit points and hits of 4,
	/// the values go 6, then 2, then -2, and the last hit calls Detonate.
	/// </summary>
	public virtual void ApplyCloudDamage(int dmg)
	{
		if (!UnableToDestroy)
		{
			DamageNotifier = (GameObject)Instantiate(DamageNotifierFab, transform.position, Quaternion.identity);
			DamageNotifier.SendMessage("Display", dmg);
			if (hitPoints > 0f)
			{
				hitPoints -= dmg;
				if (hitPoints <= 0f)
					Detonate();
			}
		}
	}

	/// <summary>
	/// Same rule as ApplyCloudDamage, used for lightning clouds.
	/// </summary>
	public virtual void ApplyLightningCloudDamage(int dmg)
	{
		if (!UnableToDestroy)
		{
			DamageNotifier = (GameObject)Instantiate(DamageNotifierFab, transform.position, Quaternion.identity);
			DamageNotifier.SendMessage("Display", dmg);
			if (hitPoints > 0f)
			{
				hitPoints -= dmg;
				if (hitPoints <= 0f)
					Detonate();
			}
		}
	}

	/// <summary>
	/// Same rule as ApplyCloudDamage, used for pressure damage.
	/// </summary>
	public virtual void ApplyPressureDamage(int dmg)
	{
		if (!UnableToDestroy)
		{
			DamageNotifier = (GameObject)Instantiate(DamageNotifierFab, transform.position, Quaternion.identity);
			DamageNotifier.SendMessage("Display", dmg);
			if (hitPoints > 0f)
			{
				hitPoints -= dmg;
				if (hitPoints <= 0f)
					Detonate();
			}
		}
	}

	public virtual IEnumerator EnableDestroy()
	{
		yield return new WaitForSeconds(1f);
		UnableToDestroy = false;
	}

	/// <summary>
	/// After 0.3 s the crate passes itself to UnitManager's do-not-load check.
	/// </summary>
	public virtual IEnumerator CheckIfLootedOrDestroyed()
	{
		yield return new WaitForSeconds(0.3f);
		Unitm.CheckIfInDoNotLoadList(gameObject);
	}

	public virtual void Update()
	{
		// Mirrors the global hide flag on every frame.
		if (GUITest.GetInstance().HideObjectGui)
			HideGui = true;
		else
			HideGui = false;
		if (Amount < 0)
			Amount = 1;
		if (ShowData && Seen)
		{
			x = (int)(CamM.currentCam.WorldToScreenPoint(transform.position).x + xoffset);
			// Screen coordinates count y from the bottom while GUI counts from the top, so y is
			// flipped; the offsets place the label 10 px right and 10 px up by default.
			y = (int)(Screen.height - CamM.currentCam.WorldToScreenPoint(transform.position).y - yoffset);
			CalcGuiPos();
			lootRect.x = x;
			lootRect.y = y;
		}
		// While unparented, the root object's layer is forced back to 0 on every frame.
		if (!(bool)transform.parent)
			gameObject.layer = 0;
	}

	/// <summary>
	/// Path example: "Assets/Resources/Modules/Engine.prefab" becomes "/Modules/Engine.prefab"
	/// after the "Resources" cut, then "/Modules/Engine" without the extension, then
	/// "Modules/Engine". Any exception, such as a bad index or a missing prefab, returns null.
	/// </summary>
	public virtual string GetModuleName()
	{
		try
		{
			string filePath = ModuleFiles[ModulesNumber];
			string resourcePath = filePath;
			resourcePath = filePath.Substring(filePath.IndexOf("Resources") + 9);
			resourcePath = resourcePath.Substring(0, resourcePath.LastIndexOf("."));
			resourcePath = resourcePath.Substring(1);
			resourcePath = resourcePath.Replace("\\", "/");
			GameObject prefab = (GameObject)Resources.Load(resourcePath);
			// Starts the prefab's SetLanguage coroutine on this component before reading the name.
			StartCoroutine_Auto(((FactoryInfo)prefab.GetComponent(typeof(FactoryInfo))).SetLanguage(PlayerPrefs.GetInt("Language")));
			ModuleN = ((FactoryInfo)prefab.GetComponent(typeof(FactoryInfo))).Name;
			print(ModuleN);
			return ((FactoryInfo)prefab.GetComponent(typeof(FactoryInfo))).Name;
		}
		catch (Exception)
		{
		}
		return null;
	}

	/// <summary>
	/// Uses the same path steps as GetModuleName. It sets ModuleN and returns the Resources path,
	/// or null on any exception.
	/// </summary>
	public virtual string GetModule()
	{
		try
		{
			string filePath = ModuleFiles[ModulesNumber];
			string resourcePath = filePath;
			resourcePath = filePath.Substring(filePath.IndexOf("Resources") + 9);
			resourcePath = resourcePath.Substring(0, resourcePath.LastIndexOf("."));
			resourcePath = resourcePath.Substring(1);
			resourcePath = resourcePath.Replace("\\", "/");
			GameObject prefab = (GameObject)Resources.Load(resourcePath);
			ModuleN = ((FactoryInfo)prefab.GetComponent(typeof(FactoryInfo))).Name;
			return resourcePath;
		}
		catch (Exception)
		{
		}
		return null;
	}

	/// <summary>
	/// Returns null when the path cannot be resolved or the prefab does not load. Otherwise it
	/// spawns the module at the crate's position, named ModuleN.
	/// </summary>
	public virtual GameObject CreateModule()
	{
		string module = GetModule();
		print(module);
		if (!string.IsNullOrEmpty(module))
		{
			GameObject prefab = (GameObject)Resources.Load(module);
			if (!prefab)
			{
				return null;
			}
			GameObject spawned = (GameObject)Instantiate(prefab, transform.position, Quaternion.identity);
			spawned.name = ModuleN;
			return spawned;
		}
		return null;
	}

	/// <summary>
	/// The first element of the array is the damage value, still boxed.
	/// </summary>
	public virtual void ApplyDamage(Array DamageArray)
	{
		if (!UnableToDestroy)
		{
			object damage = DamageArray[0];
			DamageNotifier = (GameObject)Instantiate(DamageNotifierFab, transform.position, Quaternion.identity);
			DamageNotifier.SendMessage("Display", damage);
			if (hitPoints > 0f)
			{
				// Boo's runtime operator dispatch subtracts whatever numeric type arrived, and the
				// result is unboxed to int.
				hitPoints = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Subtraction", hitPoints, damage));
				if (hitPoints <= 0f)
					Detonate();
			}
		}
	}

	/// <summary>
	/// After 0.2 s, replaces any LootMesh child with a random mesh from the LootMeshList on the
	/// object named HeadshotList.
	/// </summary>
	public virtual IEnumerator RandomMesh()
	{
		yield return new WaitForSeconds(0.2f);
		if ((bool)transform.Find("LootMesh"))
			Destroy(transform.Find("LootMesh").gameObject);
		GameObject[] LootMeshes = ((LootMeshList)GameObject.Find("HeadshotList").GetComponent(typeof(LootMeshList))).LootMeshes;
		GameObject original = LootMeshes[UnityEngine.Random.Range(0, LootMeshes.Length)];
		GameObject lootMesh = (GameObject)Instantiate(original, transform.position, Quaternion.identity);
		lootMesh.name = "LootMesh";
		lootMesh.transform.parent = transform;

		// The three writes leave the mesh at local rotation (270, 0, 0).
		Vector3 localEulerAngles = lootMesh.transform.localEulerAngles;
		localEulerAngles.x = 270f;
		lootMesh.transform.localEulerAngles = localEulerAngles;
		Vector3 localEulerAngles2 = lootMesh.transform.localEulerAngles;
		localEulerAngles2.y = 0f;
		lootMesh.transform.localEulerAngles = localEulerAngles2;
		Vector3 localEulerAngles3 = lootMesh.transform.localEulerAngles;
		localEulerAngles3.z = 0f;
		lootMesh.transform.localEulerAngles = localEulerAngles3;
	}

	/// <summary>
	/// Runs every 2 s. While Cam is unset, a call only fetches the main camera, so ShowData starts
	/// updating on the following call. While hovering, OnMouseOver sets ShowData back to true on
	/// every frame.
	/// </summary>
	public virtual void CheckforTactical()
	{
		if ((bool)Cam)
		{
			if (((ModifyCamera)Cam.GetComponent(typeof(ModifyCamera))).TacticalViewLoot && render.isVisible)
				ShowData = true;
			else
				ShowData = false;
		}
		else
			Cam = ((SwitchCamera)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(SwitchCamera))).MainCamera;
	}

	public virtual void Detonate()
	{
		print(name + " Detonate");
		// Records this crate in UnitManager's not-to-load list before it is destroyed.
		UnitManager.GetInstance().MarkAsNotToLoad(transform);
		// Ammo crates prefer BigExplosion and fall back to explosion; other crates use explosion
		// alone.
		if (AmmoCrate)
		{
			if ((bool)BigExplosion)
				Instantiate(BigExplosion, transform.position, transform.rotation);
			else if ((bool)explosion)
				Instantiate(explosion, transform.position, transform.rotation);
		}
		else if ((bool)explosion)
			Instantiate(explosion, transform.position, transform.rotation);
		Destroy(gameObject);
	}

	/// <summary>
	/// Sets only LootName and leaves TradeTypeNumber unchanged.
	/// </summary>
	public virtual void SetLootType(int numb)
	{
		LootName = (LootType)numb;
	}

	public virtual int GetLootType()
	{
		return TradeTypeNumber;
	}

	public virtual int GetAmount()
	{
		return Amount;
	}

	public virtual void AddAmount(int amount)
	{
		// If the total drops below zero, Update resets it to 1 on the next frame.
		Amount += amount;
	}

	public virtual void ActivateColliders()
	{
		print("Activating colliders");
		// Time 0 means the collider is re-enabled right away, after an impulse of force 60.
		StartCoroutine_Auto(ActivateColliders(0f, 60));
	}

	public virtual void ActivateColliders(float time)
	{
		// Disables the collider first, so it stays off for the given number of seconds.
		transform.collider.enabled = false;
		StartCoroutine_Auto(ActivateColliders(time, 60));
	}

	public virtual IEnumerator ActivateColliders(float time, int force)
	{
		transform.localScale = new Vector3(1f, 1f, 1f);
		// Each impulse component is a random value in [-1, 1] times force, so with force 60 each
		// axis gets up to 60.
		this.rigidbody.AddForce(new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)) * force, ForceMode.Impulse);
		yield return new WaitForSeconds(time);
		transform.tag = "Loot";
		transform.collider.enabled = true;
	}

	/// <summary>
	/// Runs every second. The first player unit whose radar range covers the crate sets Seen and
	/// layer 0; if no unit covers it, the crate moves to layer 11. Example: a radar range of 500 at
	/// a distance of 200 gives LowestDis 500 and LowesPerc 0.4. Null entries in the list are
	/// skipped.
	/// </summary>
	public virtual void LayerLoop()
	{
		Seen = false;
		LowestDis = 1E+06f;
		LowesPerc = 0f;
		foreach (GameObject playerUnits in UnitManager.GetInstance().PlayerUnitsList)
		{
			if (!playerUnits)
				continue;
			Dist = Vector3.Distance(transform.position, playerUnits.transform.position);
			ShipDist = ((ShipStats)playerUnits.GetComponent(typeof(ShipStats))).RadarRange;
			if (!(Dist > ShipDist))
			{
				if (!(ShipDist >= LowestDis))
				{
					LowestDis = ShipDist;
					LowesPerc = Dist / ShipDist;
				}
				Seen = true;
				StartRecursive(transform, 0);
				return;
			}
		}
		StartRecursive(transform, 11);
	}

	/// <summary>
	/// Walks the hierarchy only when the layer actually changes, so repeated calls on the same
	/// layer cost nothing.
	/// </summary>
	public virtual void StartRecursive(Transform root, int newLayer)
	{
		if (LayerNumber != newLayer)
		{
			LayerNumber = newLayer;
			ChangeLayerRecursive(root, newLayer);
		}
	}

	/// <summary>
	/// Objects already on layer 20 keep that layer. Renderers, except those named MuzzleFlash, are
	/// turned on for layer 0 and off for layer 11. Children named InteriorModules or Bridge are not
	/// entered.
	/// </summary>
	public virtual void ChangeLayerRecursive(Transform root, int newLayer)
	{
		if (root.gameObject.layer != 20)
			root.gameObject.layer = newLayer;
		if ((bool)root.gameObject.renderer && root.gameObject.name != "MuzzleFlash")
		{
			if (newLayer == 0)
				root.gameObject.renderer.enabled = true;
			if (newLayer == 11)
				root.gameObject.renderer.enabled = false;
		}
		foreach (Transform item in root)
		{
			if (!(item.name == "InteriorModules") && !(item.name == "Bridge"))
			{
				ChangeLayerRecursive(item, newLayer);
			}
		}
		// Runs at every level of the recursion and moves all LineRenderers under this crate to
		// layer 0.
		Component[] componentsInChildren = GetComponentsInChildren(typeof(LineRenderer));
		foreach (LineRenderer component in componentsInChildren)
		{
			component.gameObject.layer = 0;
		}
	}

	public virtual void ShowAmmoCrateGUI()
	{
		if (!Module)
			DrawOutline(lootRect, AmmoCrateLabel, GUI.skin.GetStyle("Label"), Color.black);
		else
			DrawOutline(lootRect, ModuleN, GUI.skin.GetStyle("Label"), Color.black);
	}

	/// <summary>
	/// A positive z in the camera's local space means the crate is in front of the camera, which
	/// keeps points behind it from producing mirrored screen positions.
	/// </summary>
	public virtual void CalcGuiPos()
	{
		if (CamM.currentCam.transform.InverseTransformPoint(transform.position).z > 0f)
			SeenByCam = true;
		else
			SeenByCam = false;
	}

	public virtual void ShowDataGUI()
	{
		DrawOutline(lootRect, GuiText, GUI.skin.GetStyle("Label"), Color.black);
	}

	public virtual void OnMouseOver()
	{
		ShowData = true;
	}

	public virtual void OnMouseEnter()
	{
		GameObject.Find("Cameras").SendMessage("OverMinerable", true);
		GameObject.Find("Cameras").SendMessage("SetCursorToGather", true);
	}

	/// <summary>
	/// Unity runs this as a coroutine, so ShowData is cleared one second after the cursor leaves.
	/// </summary>
	public virtual IEnumerator OnMouseExit()
	{
		GameObject.Find("Cameras").SendMessage("OverMinerable", false);
		GameObject.Find("Cameras").SendMessage("SetCursorToStandard");
		yield return new WaitForSeconds(1f);
		ShowData = false;
	}

	/// <summary>
	/// Runs once per second. LootGui is enabled only when the GUI is not hidden, the data is
	/// requested, the crate is in radar range and it is in front of the camera.
	/// </summary>
	public virtual void ShowGUI()
	{
		LootG.enabled = false;
		if (!HideGui && ShowData && Seen && SeenByCam)
		{
			LootG.enabled = true;
		}
	}

	/// <summary>
	/// Uses the same four-flag gate as ShowGUI; ammo crates show the ammo label instead of GuiText.
	/// </summary>
	public virtual void GUIDATA()
	{
		if (!HideGui && ShowData && Seen && SeenByCam)
		{
			if (!AmmoCrate)
				ShowDataGUI();
			else
				ShowAmmoCrateGUI();
		}
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if ((bool)audio)
		{
			// If the EffectVolume preference is unset, PlayerPrefs returns 0.
			audio.volume = PlayerPrefs.GetFloat("EffectVolume");
			if (!audio.isPlaying)
				audio.Play();
		}
	}

	/// <summary>
	/// Draws the text offset by one pixel left, right, up and down in outColor, then once at the
	/// original position in the style's original color. The Rect is a copy, so the caller's Rect
	/// does not change, but the GUIStyle is shared and is changed temporarily.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor)
	{
		GUIStyle gUIStyle = style;
		Color textColor = style.normal.textColor;
		style.normal.textColor = outColor;
		position.x--;
		GUI.Label(position, text, style);
		position.x += 2f;
		GUI.Label(position, text, style);
		position.x--;
		position.y--;
		GUI.Label(position, text, style);
		position.y += 2f;
		GUI.Label(position, text, style);
		position.y--;
		style.normal.textColor = textColor;
		GUI.Label(position, text, style);
		style = gUIStyle;
	}

	/// <summary>
	/// Draws the same outline, but uses inColor for the centre text, and the shared style's normal
	/// text color stays set to inColor afterwards.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
	{
		GUIStyle gUIStyle = style;
		style.normal.textColor = outColor;
		position.x--;
		GUI.Label(position, text, style);
		position.x += 2f;
		GUI.Label(position, text, style);
		position.x--;
		position.y--;
		GUI.Label(position, text, style);
		position.y += 2f;
		GUI.Label(position, text, style);
		position.y--;
		style.normal.textColor = inColor;
		GUI.Label(position, text, style);
		style = gUIStyle;
	}

	public virtual void Main()
	{
	}
}
