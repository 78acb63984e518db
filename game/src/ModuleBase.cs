/*
 * Models one ship module's health, power and per-second effect on the component it drives, and
 * loads its localized name, description and labels. Start finds the owning ShipStats and the
 * component that matches ModuleType, then schedules Interval once a second. Interval recomputes
 * the structure fraction and energy use, scales the component's stats by power percentage, captain
 * modifier and structure, and packs the results into ModuleDataArray. Power moves through PowerSt
 * states: PowerDown sets PowerDown, which Interval turns into Off; PowerUp sets PowerUP, which
 * Interval turns into the PowerON ramp and then ON. Damage drains armor before structure, and at
 * zero structure the module is disabled for a while, exploded, or held at 1 structure.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class ModuleBase : MonoBehaviour
{
    /// <summary>
    /// Start uses ModuleLocation for collider and layer handling, and SetLanguage turns it into
    /// ModuleLocationString.
    /// </summary>
    public ModuleLoc ModuleLocation;
    public ModuleTyp ModuleType;
    public string ModuleName = "BaseModule";
    public string ModuleDescription = "BaseModule";
    public string ModuleLocationString = "";
    public string TypeString = "";
    /// <summary>
    /// Interval divides Structure by MaxStructure into StructurePerc, which scales most of the
    /// module's outputs.
    /// </summary>
    public int Structure = 50;
    public int MaxStructure = 50;
    public int Armor;
    public int MaxArmor;
    public bool LootAble = true;
    public bool Module;
    /// <summary>
    /// Interval recomputes ThreatLevel each tick as OrgThreatLevel times StructurePerc, so 10 at
    /// half structure gives 5.
    /// </summary>
    public int ThreatLevel = 10;
    public int OrgThreatLevel = 10;
    public bool ModuleOn = true;
    public bool FixedExternal;
    public int PriorityOrder;
    /// <summary>
    /// PowerPercentage ramps up during PowerUpPowerInterval, is forced to 0 while Off, and adds a
    /// random damage risk in DamageModuleIfPowerPercOver100 when above 100.
    /// </summary>
    public float PowerPercentage = 100.0f;
    public ModuleSize Size;
    public string SizeString = "";
    public PowerSt PowerState;
    /// <summary>
    /// The Original values are captured in Awake and serve as the base that Interval and
    /// ProgramResetOn rebuild the live values from.
    /// </summary>
    protected int OriginalEnergyPerInterval;
    public int EnergyPerInterval;
    public int EnergySignature;
    protected int OriginalEnergySignature;
    /// <summary>
    /// PowerUpTime is the number of seconds PowerON waits and also the length of the percentage
    /// ramp.
    /// </summary>
    public float PowerUpTime = 1.0f;
    public bool NoPowerDrain;
    public ShipStats ShipStatsScript;
    public bool Destroyable;
    public bool DoDamageEffect = true;
    public GunTurret GT;
    public float ReloadTime;
    public float PP;
    public RayTurret RT;
    public float DamageMod;
    public Engine Eng;
    public EnergyPlant PowerPl;
    public int Thrust;
    public Repair Rep;
    public float ArmorRegenRateSec;
    public float StructRegenRateSec;
    public ModuleRadar Rad;
    public bool AddSwitchMaterToModule = true;
    public int Language;
    public GameObject SmokeDamage;
    /// <summary>
    /// Below50 is a latch, so smoke spawns only once per drop below half structure and is cleared
    /// again above half.
    /// </summary>
    public bool Below50;
    public float StructurePerc;
    /// <summary>
    /// CaptainMod is a percentage where 100 is neutral, and Interval resets it to 100 when there is
    /// no ShipStats.
    /// </summary>
    public float CaptainMod = 100.0f;
    public float pp;
    public float ActiveEnergyCostPerSecond;
    /// <summary>
    /// The 14 slots are rebuilt with these defaults at each Interval tick; slots 0 and 1 stay 0 on
    /// any tick where structure is at or below zero.
    /// </summary>
    public UnityScript.Lang.Array ModuleDataArray = new UnityScript.Lang.Array(new object[]{0, 0, 0, 0, 0, 0, 0, false, false, false, false, false, 0, 0});
    // Indexes into ModuleDataArray, as Interval fills it.
    public enum ModuleInfo
    {
       PowerCapacity = 2,
       Speed = 3,
       RotateSpeed = 4,
       RadarRange = 6,
       RepairTurret = 7,
       RepairM = 8,
       HackingM = 9,
       ThreatScore = 12,
       ActiveEnergyCost = 13
    }
    public float CheckInterval = 1.0f;
    public int MaterialNumber;
    /// <summary>
    /// PowerPercDamage accumulates fractional overpower damage until it reaches a whole point.
    /// </summary>
    public float PowerPercDamage;
    /// <summary>
    /// PowerUpPowerInterval reads StopPower and clears it.
    /// </summary>
    protected bool StopPower;
    /// <summary>
    /// While ManualPowerDown is set, PowerUp does nothing, and Start powers the module down again
    /// after setup.
    /// </summary>
    public bool ManualPowerDown;
    /// <summary>
    /// ChangeStrucFloat accumulates fractional repair until at least 1.0 can be applied to
    /// Structure.
    /// </summary>
    public float ChangeStrucFloat;
    public GameObject expl;
    public GameObject smoke;
    public bool Repairing;

    /// <summary>
    /// Captures the inspector energy values before Interval starts overwriting EnergyPerInterval
    /// and EnergySignature; without this the base values would be lost after the first tick.
    /// </summary>
    public virtual void Awake()
    {
        this.OriginalEnergyPerInterval = this.EnergyPerInterval;
        this.OriginalEnergySignature = this.EnergySignature;
    }

    /// <summary>
    /// For a gun or ray turret that carries FactoryInfo, sets OrgThreatLevel to a tenth of the
    /// dynamic Prize property converted to int, so a Prize of 500 gives 50.
    /// </summary>
    public virtual void CalcThreatScoreForWeapons()
    {
        if( ((RayTurret)this.transform.GetComponent(typeof(RayTurret)))!=null || ((GunTurret)this.transform.GetComponent(typeof(GunTurret)))!=null )
            if( ((FactoryInfo)this.transform.GetComponent(typeof(FactoryInfo)))!=null )
                this.OrgThreatLevel = RuntimeServices.UnboxInt32( RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty( ((FactoryInfo)this.transform.GetComponent(typeof(FactoryInfo))), "Prize"), 0.1f) );
    }

    public virtual IEnumerator Start()
    {
       // The stored language is read with the current field as the default, then applied to all
       // labels.
       Language = PlayerPrefs.GetInt("Language",Language);
       SetLanguage(Language);
       if( ModuleLocation == ModuleLoc.Interior )
       {
          // Interior modules get their collider disabled, and they and all their children move to
          // layer 21.
          if( ((Collider)this.transform.GetComponent(typeof(Collider))) != null )
             ((Collider)this.transform.GetComponent(typeof(Collider))).enabled = false;
          this.gameObject.layer = 21;
          foreach( Transform child  in this.transform.GetComponentsInChildren(typeof(Transform)) )
             child.gameObject.layer = 21;
       }
       // The audio volume of every child AudioSource follows the in-game menu's EffectVolume, but
       // only when that menu object exists.
       if( GameObject.Find("GUIInGameMenu")!=null )
       {
          foreach( AudioSource audioSource  in this.gameObject.GetComponentsInChildren(typeof(AudioSource)) )
             audioSource.volume = ((InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).EffectVolume;
       }
       // ShipStats is searched up the parent chain; if none is found, Interval returns early and
       // WeaponChecker exits.
       ShipStatsScript = (ShipStats)(this.transform.GetComponentInParent(typeof(ShipStats)));
       if( EnergyPerInterval == 0 )
          NoPowerDrain = true;
       // The component cached here must exist for the matching ModuleType, because Interval and
       // WeaponChecker dereference it without checks.
       if( ModuleType == ModuleTyp.GunTurret )
          GT = (GunTurret)(this.transform.GetComponent(typeof(GunTurret)));
       if( ModuleType == ModuleTyp.RayTurret )
          RT = (RayTurret)(this.transform.GetComponent(typeof(RayTurret)));
       if( ModuleType == ModuleTyp.Engine )
          Eng = (Engine)(this.transform.GetComponent(typeof(Engine)));
       if( ModuleType == ModuleTyp.EnergyPlant )
          PowerPl = (EnergyPlant)(this.transform.GetComponent(typeof(EnergyPlant)));
       if( ModuleType == ModuleTyp.Repair )
          Rep = (Repair)(this.transform.GetComponent(typeof(Repair)));
       if( ModuleType == ModuleTyp.Radar )
          Rad = (ModuleRadar)(this.transform.GetComponent(typeof(ModuleRadar)));
       // Interval runs immediately and then every second; Armor modules cancel it straight away on
       // the next line.
       InvokeRepeating("Interval",0,1);
       if( ModuleType == ModuleTyp.Armor )
          CancelInterval();
       if( AddSwitchMaterToModule )
          AddHoloScriptstoExternalMeshes(this.gameObject);
       // Materials, the weapon checker and the manual power-down run half a second after the rest
       // of setup.
       yield return new WaitForSeconds(0.5f);
       StartSetCustomMaterial(MaterialNumber);
       StartCoroutine_Auto(WeaponChecker());
       if( ManualPowerDown )
          PowerDown();
    }

    /// <summary>
    /// On non-player ships whose ShipStats has a true Capt property, the turret is enabled each
    /// second only while the SpaceShip has an Enemy and power is ON, and disabled otherwise. The
    /// coroutine ends at once for player ships, for ships without ShipStats and for ships where
    /// Capt is false.
    /// </summary>
    public virtual IEnumerator WeaponChecker()
    {
       if( ShipStatsScript == null )
          yield break;
       if( ShipStatsScript.transform.tag == "Player" )
          yield break;
       if( !RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(ShipStatsScript,"Capt")) )
          yield break;
       SpaceShip SpaceS = (SpaceShip)(ShipStatsScript.gameObject.transform.GetComponent(typeof(SpaceShip)));
       while( true )
       {
          if( (SpaceS.Enemy != null) && (PowerState == PowerSt.ON) )
          {
             if( ModuleType == ModuleTyp.GunTurret )
                GT.enabled = true;
             if( ModuleType == ModuleTyp.RayTurret )
                RT.enabled = true;
          }
          else
          {
             if( ModuleType == ModuleTyp.GunTurret )
                GT.enabled = false;
             if( ModuleType == ModuleTyp.RayTurret )
                RT.enabled = false;
          }
          yield return new WaitForSeconds(1);
       }
    }

    /// <summary>
    /// Every MeshRenderer under targ gets a SwitchMaterial (reused if one is present) and three
    /// materials: its current one, the HologramFlicker resource, and a transparent cyan-tinted copy
    /// using the same texture. Mymaterials must hold at least three slots.
    /// </summary>
    public virtual void AddHoloScriptstoExternalMeshes( GameObject targ )
    {
       foreach( MeshRenderer meshRenderer  in targ.GetComponentsInChildren(typeof(MeshRenderer)) )
       {
          SwitchMaterial holoScr = null;
          if( !(((SwitchMaterial)meshRenderer.gameObject.GetComponent(typeof(SwitchMaterial))) != null) )
             holoScr = (SwitchMaterial)meshRenderer.gameObject.AddComponent(typeof(SwitchMaterial));
          else
             holoScr = (SwitchMaterial)meshRenderer.gameObject.GetComponent(typeof(SwitchMaterial));
          holoScr.ChangeSpaceShipScriptValue = false;
          holoScr.Mymaterials[0] = meshRenderer.material;
          holoScr.Mymaterials[1] = (Material)Resources.Load("Materials/HologramFlicker");
          Material mat = new Material(Shader.Find("Transparent/Diffuse"));
          mat.mainTexture = meshRenderer.material.mainTexture;
          mat.color = new Color32(0,213,255,255);
          holoScr.Mymaterials[2] = mat;
       }
    }

    public virtual void CancelInterval()
    {
       CancelInvoke("Interval");
    }

    /// <summary>
    /// val selects the file suffix: 0 is the base file, 1 and 2 add "1" and "2". Any other value
    /// fails on the array index. The first pass reads fixed line positions from the labels file.
    /// The second pass finds this module's entry in the modules file and then its long description
    /// in the descriptions file.
    /// </summary>
    public virtual void SetLanguage( int val )
    {
       TextAsset[] ta = new TextAsset[3];
       string path = "TextFiles/Buttons & Labels";
       ta[0] = (TextAsset)(Resources.Load(path, typeof(TextAsset)));
       ta[1] = (TextAsset)(Resources.Load(path+"1", typeof(TextAsset)));
       ta[2] = (TextAsset)(Resources.Load(path+"2", typeof(TextAsset)));
       TextAsset asset = ta[val];
       string mytxtData = asset.text;
       
       Language = val;
       string[] textData = null;
       // Lines are split on '\n' only, so any '\r' left on a line stays in the label strings.
       textData = mytxtData.Split('\n');
       
       string ETMgun = textData[476];
       string ETM = textData[1];
       string WorldDisabled = textData[258];
       string PowerOff = textData[369];
       string PowerRegen = textData[56];
       string Radar = textData[293];
       string Recon = textData[499];
       string Robot = textData[12];
       string Sheild = textData[583];
       string Warp = textData[716];
       string Weapon1 = textData[576];
       string Weapon2 = textData[717];
       string Custom = textData[399];
       string Drive = textData[154];
       string Fighter = textData[187];
       string Gun = textData[575];
       string Interior = textData[246];
       string LocExterior = textData[184];
       string Small = textData[718];
       string Medium = textData[719];
       string Large = textData[720];
       
       if( ModuleLocation == ModuleLoc.Exterior )
          ModuleLocationString = LocExterior;
       if( ModuleLocation == ModuleLoc.Interior )
          ModuleLocationString = Interior;
       if( ModuleLocation == ModuleLoc.Armor )
          ModuleLocationString = Robot;
       if( Size == ModuleSize.Small )
          SizeString = Small;
       if( Size == ModuleSize.Medium )
          SizeString = Medium;
       if( Size == ModuleSize.Large )
          SizeString = Large;
       // Type values without a case, such as 4, 11, 12 or anything above 15, leave TypeString
       // unchanged.
       switch( UnityBuiltins.parseInt((int)ModuleType) )
       {
          case 0:
             TypeString = PowerRegen;
             break;
          case 1:
             TypeString = Weapon2;
             break;
          case 2:
             TypeString = Warp;
             break;
          case 3:
             TypeString = Weapon1;
             break;
          case 5:
             TypeString = Robot;
             break;
          case 6:
             TypeString = Sheild;
             break;
          case 7:
             TypeString = ETMgun;
             break;
          case 8:
             TypeString = Custom;
             break;
          case 9:
             TypeString = Drive;
             break;
          case 10:
             TypeString = Fighter;
             break;
          case 13:
             TypeString = WorldDisabled;
             break;
          case 14:
             TypeString = Gun;
             break;
          case 15:
             TypeString = ETM;
             break;
       }
       ta[0] = null;
       ta[1] = null;
       ta[2] = null;
       
       Language = val;
       System.String fileText = null;
       path = "TextFiles/Modules and ships";
       TextAsset longText = null;
       // If the localized modules file can't be loaded, the base-language file is used instead.
       if( Language == 0 && ((TextAsset)Resources.Load(path, typeof(TextAsset))) != null ) longText = (TextAsset)(Resources.Load(path, typeof(TextAsset)));
       if( Language == 1 && ((TextAsset)Resources.Load(path+"1", typeof(TextAsset))) != null ) longText = (TextAsset)(Resources.Load(path+"1", typeof(TextAsset)));
       if( Language == 2 && ((TextAsset)Resources.Load(path+"2", typeof(TextAsset))) != null ) longText = (TextAsset)(Resources.Load(path+"2", typeof(TextAsset)));
       if( longText == null ) longText = (TextAsset)(Resources.Load(path, typeof(TextAsset)));
       fileText = longText.text;
       textData = fileText.Split('\n');
       int counter = 0;
       // The search key is the object's name, or "Ship AI" when a ShipAI component is attached.
       string t = transform.name;
       if( ((ShipAI)this.transform.GetComponent(typeof(ShipAI)))!=null )
          t = "Ship AI";
       bool found = false;
       System.String searchText = null;
       string[] tmpArray = textData;
       foreach( string tmp in tmpArray )
       {
          try
          {
             // A match needs "TraName" and the key on one line; Ship AI entries also need the
             // FactoryInfo LocalizationID on that line, which tells several AI entries apart.
             if( tmp.Contains("TraName") && tmp.Contains(t) )
             {
                found = true;
                if( tmp.Contains("Ship AI") )
                {
                   found = false;
                   if( tmp.Contains((((FactoryInfo)this.transform.GetComponent(typeof(FactoryInfo))).LocalizationID) + "") )
                      found = true;
                }
                if( found )
                {
                   // The line after the match holds the name after a 7-character prefix, and the
                   // line after that holds the description reference after a 14-character prefix.
                   ModuleName = textData[counter+1].Substring(7);
                   if( ((ShipAI)this.transform.GetComponent(typeof(ShipAI)))!=null )
                      ((ShipAI)this.transform.GetComponent(typeof(ShipAI))).Name = ModuleName;
                   ModuleDescription = "";
                   ModuleDescription = textData[counter+2].Substring(14);
                   path = "TextFiles/Module descriptions";
                   if( Language == 0 ) longText = (TextAsset)(Resources.Load(path, typeof(TextAsset)));
                   if( Language == 1 ) longText = (TextAsset)(Resources.Load(path+"1", typeof(TextAsset)));
                   if( Language == 2 ) longText = (TextAsset)(Resources.Load(path+"2", typeof(TextAsset)));
                   if( longText == null ) longText = (TextAsset)(Resources.Load(path, typeof(TextAsset)));
                   fileText = longText.text;
                   
                   // The reference minus its first 4 characters, trimmed, is the key K; the
                   // description becomes the text between the first "K:" and the next "#", trimmed
                   // and with tabs removed.
                   searchText = ModuleDescription.Substring(4).Trim();
                   System.String searchKey = searchText + ":";
                   int index = fileText.IndexOf( searchKey ) + searchKey.Length;
                   ModuleDescription = fileText.Substring(index);
                   ModuleDescription = ModuleDescription.Substring( 0, ModuleDescription.IndexOf("#") );
                     
                   ModuleDescription = ModuleDescription.Trim();
                   ModuleDescription = ModuleDescription.Replace("\t","");
                   
                   // AIType is taken from the same line as the description reference, after 9
                   // characters, when that line mentions "A.I Type".
                   if( ((ShipAI)this.transform.GetComponent(typeof(ShipAI)))!=null && textData[counter+2].Contains("A.I Type") )
                      ((ShipAI)this.transform.GetComponent(typeof(ShipAI))).AIType = textData[counter+2].Substring(9);
                   if( ((FactoryInfo)this.transform.GetComponent(typeof(FactoryInfo)))!=null )
                   {
                      ((FactoryInfo)this.transform.GetComponent(typeof(FactoryInfo))).Name = ModuleName;
                      ((FactoryInfo)this.transform.GetComponent(typeof(FactoryInfo))).Description = ModuleDescription;
                   }
                   
                   // Only the first matching entry is used.
                   return;
                }
             }
          }
          catch( System.Exception ex )
          {
             Debug.LogError(transform.name + " " + ex);
             MonoBehaviour.print(searchText + " " + transform.name);
          }
          
          counter++;
       }
       // Objects actually named "Ship AI" are exempt from the not-found warning.
       if(transform.name != "Ship AI" )
          Debug.LogWarning("Localiz. error! " + transform.name + " not found");
    }

    /// <summary>
    /// Restores the ON state and the original energy values at once, with no ramp, and re-enables
    /// only a GunTurret.
    /// </summary>
    public virtual void ProgramResetOn()
    {
       ModuleOn = true;
       PowerState = PowerSt.ON;
       EnergyPerInterval = OriginalEnergyPerInterval;
       EnergySignature = OriginalEnergySignature;
       if( this.transform.GetComponent("GunTurret") != null )
          RuntimeServices.SetProperty(this.transform.GetComponent("GunTurret"), "enabled", true);
    }

    /// <summary>
    /// Runs once per second while the InvokeRepeating scheduled in Start is active, and each step
    /// below depends on the StructurePerc computed early in the tick.
    /// </summary>
    public virtual void Interval()
    {
       if( ShipStatsScript==null )
       {
          CaptainMod = 100;
          return;
       }
       // The array is rebuilt from defaults each tick, so consumers see only this tick's flags and
       // values.
       ModuleDataArray = new UnityScript.Lang.Array(new object[]{0, 0, 0, 0, 0, 0, 0, false, false, false, false, false, 0, 0});
       if( ModuleType == ModuleTyp.Armor )
          return;
       // Negative ship energy freezes every module except energy plants, which keep updating.
       if( ShipStatsScript.CurrentEnergy < 0 && ModuleType != ModuleTyp.EnergyPlant )
          return;
       EnergySignature = OriginalEnergySignature;
       if( Structure <= 0 && PowerState == PowerSt.ON )
          PowerDown();
       if( audio!=null )
          audio.volume = PlayerPrefs.GetFloat("EffectVolume");
       // For example, 30 of 50 structure gives 0.6; repair above MaxStructure is clamped to 1.
       StructurePerc = Structure * 1.0f/(MaxStructure * 1.0f);
       if( StructurePerc > 1.0f )
          StructurePerc = 1.0f;
       if( StructurePerc < 0.5f && !Below50 && DoDamageEffect )
       {
          Below50 = true;
          if( SmokeDamage == null && smoke!=null )
          {
             // The smoke is parented to the module's parent, so it outlives the module if the
             // module is destroyed.
             SmokeDamage = (GameObject)Instantiate(smoke, transform.position, transform.rotation);
             SmokeDamage.transform.parent = transform.parent;
          }
       }
       if( Below50 )
       {
          if( StructurePerc > 0.5f )
             Below50 = false;
          // This zero-structure handling is reached only while Below50 is set. The else branches
          // belong to the DisabledOnDestruction check, so nothing happens here when the ship has
          // no SpaceShipDestroyed component.
          if( Structure <= 0 && (((SpaceShipDestroyed)ShipStatsScript.gameObject.GetComponent(typeof(SpaceShipDestroyed))) !=null) )
             if( ((SpaceShipDestroyed)ShipStatsScript.gameObject.GetComponent(typeof(SpaceShipDestroyed))).DisabledOnDestruction )
                StartCoroutine_Auto(PowerDown(((SpaceShipDestroyed)ShipStatsScript.gameObject.GetComponent(typeof(SpaceShipDestroyed))).TimeDisabled));
             else if( Destroyable )
             {
                ShipStatsScript.RemoveModuleFromList();
                Explode();
             }
             else
             {
                StartCoroutine_Auto(PowerDown(240));
                Structure = 1;
             }
       }
       // Energy plants produce in proportion to power. Other modules draw more as power drops: pp
       // is (100 - PowerPercentage) / 100, so 50% power gives 1.5 times the original draw and 150%
       // gives 0.5 times.
       if( EnergyPerInterval <= 0 )
          EnergyPerInterval = (int)(OriginalEnergyPerInterval * PowerPercentage/100 );
       else
       {
          pp = (100 - PowerPercentage)/100;
          if( ModuleType == ModuleTyp.EnergyPlant )
             EnergyPerInterval = (int)(OriginalEnergyPerInterval * PowerPercentage/100);
          else
             EnergyPerInterval = (int)(OriginalEnergyPerInterval * (pp + 1));
       }
       switch( ModuleType )
       {
          case ModuleTyp.GunTurret:
             ReloadTime = GT.OrgReloadTime;
             PP = PowerPercentage/100;
             // Reload time grows as power, captain modifier and structure fall. For example, an
             // OrgReloadTime of 2 at 50% power, CaptainMod 100 and half structure gives 2 / 0.5 /
             // 1 / 0.5 = 8.
             ReloadTime = ReloadTime/PP/(CaptainMod/100.0f);
             GT.reloadTime = ReloadTime/StructurePerc;
             if( CaptainMod > 100 )
             {
                GT.CannonRotateSpeed = GT.OrgCannonRotateSpeed * (CaptainMod/100.0f);
                GT.BaseRotateSpeed = GT.OrgBaseRotateSpeed * (CaptainMod/100.0f);
             }
             // Energy per second is the cost per shot divided by the effective reload time;
             // boosted fire also doubles the per-interval draw.
             ActiveEnergyCostPerSecond = GT.EnergyCostPerFire/GT.reloadTime;
             if( GT.BoostedRateOfFire )
                EnergyPerInterval *= 2;
             break;
          case ModuleTyp.RayTurret:
             DamageMod = RT.OrgDamageMod;
             PP = PowerPercentage/100;
             // Damage is the original value times the power fraction, the captain fraction and
             // structure, so 1 × 0.8 × 1.2 × 0.5 gives 0.48.
             DamageMod = DamageMod * PP * (CaptainMod/100.0f);
             if( CaptainMod > 100 )
             {
                RT.CannonRotateSpeed = RT.OrgCannonRotateSpeed * (CaptainMod/100.0f);
                RT.BaseRotateSpeed = RT.OrgBaseRotateSpeed * (CaptainMod/100.0f);
             }
             RT.DamageMod = DamageMod * StructurePerc;
             // This averages the firing cost over the fire-and-cooldown cycle: 10 per second with
             // FireTime 2 and CoolDown 3 gives 10 × 2 / 5 = 4.
             ActiveEnergyCostPerSecond = RT.EnergyCostFirePerSec * RT.FireTime/(RT.CoolDown + RT.FireTime);
             if( RT.FireT )
                EnergySignature = OriginalEnergySignature * 5;
             break;
          case ModuleTyp.EnergyPlant:
             ModuleDataArray[2] = PowerPl.Capacator;
             break;
          case ModuleTyp.Engine:
             PP = PowerPercentage/100;
             // Thrust is cut to an int twice before structure is applied: an OrgThrust of 100 at
             // 0.75 power gives 75, and 45 at structure 0.6.
             Thrust = (int)(Eng.OrgThrust);
             Thrust = (int)(Thrust * PP);
             Eng.Thrust = Thrust * StructurePerc;
             float tmpThrust = Eng.OrgTRotateThrust;
             tmpThrust *= PP;
             Eng.RotateThrust = tmpThrust * StructurePerc;
             ModuleDataArray[2] = Eng.Capacator;
             // Slot 3 holds thrust scaled by power only, while slot 4 holds rotate thrust that
             // already includes structure.
             ModuleDataArray[3] = (Eng.OrgThrust * PP);
             ModuleDataArray[4] = Eng.RotateThrust;
             break;
          case ModuleTyp.Repair:
             ArmorRegenRateSec = Rep.OrgArmorRegenRateSec;
             PP = PowerPercentage/100;
             Rep.PP = PP;
             // Both regen values are divided by the power and structure fractions, so 50% power
             // doubles them, and the energy cost scales with power.
             ArmorRegenRateSec /= PP;
             Rep.ArmorRegenRateSec = ArmorRegenRateSec/StructurePerc;
             StructRegenRateSec = Rep.OrgStructRegenRateSec;
             PP = PowerPercentage/100;
             StructRegenRateSec /= PP;
             Rep.StructRegenRateSec = StructRegenRateSec/StructurePerc;
             ActiveEnergyCostPerSecond = Rep.EnergyCostPerSec * PP;
             ModuleDataArray[8] = true;
             break;
          case ModuleTyp.Radar:
             float RadarStrength = Rad.OrgRadarStrength;
             PP = PowerPercentage/100;
             RadarStrength *= PP;
             Rad.RadarStrength = RadarStrength * StructurePerc;
             ModuleDataArray[6] = Rad.RadarStrength;
             ModuleDataArray[10] = true;
             break;
          case ModuleTyp.RepairTurret:
             ModuleDataArray[7] = true;
             break;
          case ModuleTyp.Hacking:
             ModuleDataArray[9] = true;
             break;
          case ModuleTyp.Factory:
             ModuleDataArray[11] = true;
             break;
       }
       ThreatLevel = (int)(OrgThreatLevel * StructurePerc);
       ModuleDataArray[12] = ThreatLevel;
       ModuleDataArray[13] = ActiveEnergyCostPerSecond;
       // PowerDown disables the components and becomes Off in the same tick, and Off then forces
       // PowerPercentage to 0 on later ticks. PowerUP starts PowerON, which sets Starting at once,
       // so it launches only once.
       switch( PowerState )
       {
          case PowerSt.PowerDown:
             if( ModuleType == ModuleTyp.GunTurret )
                GT.enabled = false;
             if( ModuleType == ModuleTyp.RayTurret )
             {
                RT.enabled = false;
                RT.FireT = false;
                MonoBehaviour.print("Powering down");
             }
             PowerState = PowerSt.Off;
             if( ModuleType == ModuleTyp.Repair )
                Rep.enabled = false;
             break;
          case PowerSt.PowerUP:
             StartCoroutine_Auto(PowerON());
             break;
          case PowerSt.Off:
             PowerPercentage = 0;
             break;
       }
       if( ModuleType == ModuleTyp.EnergyPlant )
       {
          // A plant's signature follows power, and its output is also scaled by structure after
          // the earlier power scaling.
          EnergySignature = (int)(OriginalEnergySignature * PowerPercentage/100);
          EnergyPerInterval = (int)(EnergyPerInterval * StructurePerc);
       }
       if( Structure <= 0 )
       {
          if( PowerState == PowerSt.ON )
             PowerDown();
       }
       else
       {
          // Energy figures are published, and overpower damage is rolled, only while the module
          // still has structure.
          ModuleDataArray[0] = EnergyPerInterval;
          ModuleDataArray[1] = EnergySignature;
          DamageModuleIfPowerPercOver100();
       }
    }

    /// <summary>
    /// SetCustomMaterial is the receiver for the broadcast sent by StartSetCustomMaterial, so it
    /// only stores the number.
    /// </summary>
    public virtual void SetCustomMaterial( int val )
    {
       MaterialNumber = val;
    }

    public virtual void StartSetCustomMaterial( int val )
    {
       MaterialNumber = val;
       // BroadcastMessage reaches every MonoBehaviour on this object and its descendants,
       // including this one.
       transform.BroadcastMessage("SetCustomMaterial", MaterialNumber);
    }

    /// <summary>
    /// Unlike StructurePerc, this value is not clamped to 1.
    /// </summary>
    public virtual float GetStructurePerc()
    {
       return Structure * 1.0f/(MaxStructure * 1.0f);
    }

    public virtual void DamageModuleIfPowerPercOver100()
    {
       if( PowerPercentage > 100 )
       {
          // Random.Range with ints returns 0 to 99, so at 120% power rolls 0 to 20 succeed, a 21
          // in 100 chance per tick.
          int chanceToDamage = Random.Range(0,100);
          if( chanceToDamage <= PowerPercentage - 100 )
          {
             // Each success adds a random fraction, and every whole point accumulated costs 1
             // structure.
             PowerPercDamage += Random.Range(0,1.0f);
             if( PowerPercDamage >= 1 )
             {
                ApplyDamageToModuleStructure(1);
                PowerPercDamage -= 1;
             }
          }
       }
    }

    public virtual void SetTo100()
    {
       PowerPercentage = 100;
    }

    /// <summary>
    /// Each second, PowerPercentage is set to round(sec / PowerUpTime × 100) before sec counts up.
    /// With PowerUpTime 2 the values go 0, 50, then 100, and the ramp ends. StopPower is checked
    /// before each wait and is cleared only here, so a stop request made while no ramp runs ends
    /// the next ramp at its first check.
    /// </summary>
    public virtual IEnumerator PowerUpPowerInterval()
    {
       int sec = 0;
       while( true )
       {
          if( StopPower )
          {
             StopPower = false;
             yield break;
          }
          yield return new WaitForSeconds(1);
          PowerPercentage = Mathf.Round((sec/PowerUpTime) * 100);
          sec++;
          if( sec >= PowerUpTime + 1 )
          {
             PowerPercentage = 100;
             yield break;
          }
       }
    }

    public virtual void StopPowerUp()
    {
       StopPower = true;
    }

    public virtual bool CheckIfWeapon()
    {
       return (ModuleType == ModuleTyp.GunTurret || ModuleType == ModuleTyp.RayTurret);
    }

    public virtual string GetModuleType()
    {
       return ModuleType + "";
    }

    /// <summary>
    /// Order matters when turning on: ManualPowerDown must be cleared first, because PowerUp
    /// ignores requests while it is set.
    /// </summary>
    public virtual void TogglePower()
    {
       if( ModuleOn )
       {
          PowerDown();
          ManualPowerDown = true;
       }
       else
       {
          ManualPowerDown = false;
          PowerUp();
       }
    }

    /// <summary>
    /// Runs alongside the percentage ramp; after PowerUpTime seconds it enables the turrets or
    /// Repair, sets 100% and ON.
    /// </summary>
    public virtual IEnumerator PowerON()
    {
       PowerState = PowerSt.Starting;
       StartCoroutine_Auto(PowerUpPowerInterval());
       yield return new WaitForSeconds(PowerUpTime);
       ModuleOn = true;
       if( transform.GetComponent("GunTurret") != null )
          RuntimeServices.SetProperty(transform.GetComponent("GunTurret"), "enabled", true);
       if( transform.GetComponent("RayTurret") != null )
          RuntimeServices.SetProperty(transform.GetComponent("RayTurret"), "enabled", true);
       if( ModuleType == ModuleTyp.Repair )
          Rep.enabled = true;
       PowerPercentage = 100.0f;
       PowerState = PowerSt.ON;
    }

    /// <summary>
    /// Unlike PowerDown, this neither disables turrets itself nor skips Armor modules; the next
    /// Interval tick disables them and sets Off.
    /// </summary>
    public virtual void HackingPowerDown()
    {
       ModuleOn = false;
       PowerPercentage = 100.0f;
       PowerState = PowerSt.PowerDown;
       MonoBehaviour.print(transform.root.name + ":  " + transform.name + " Hacked!");
    }

    /// <summary>
    /// Armor modules can't be powered down. PowerPercentage is set to 100 here and then forced to 0
    /// once Interval moves the state to Off.
    /// </summary>
    public virtual void PowerDown()
    {
       if( ModuleType == ModuleTyp.Armor )
          return;
       if( transform.GetComponent("GunTurret") != null )
          RuntimeServices.SetProperty(transform.GetComponent("GunTurret"), "enabled", false);
       if( transform.GetComponent("RayTurret") != null )
          RuntimeServices.SetProperty(transform.GetComponent("RayTurret"), "enabled", false);
       ModuleOn = false;
       PowerPercentage = 100.0f;
       PowerState = PowerSt.PowerDown;
    }

    /// <summary>
    /// Only records the request; the next Interval tick starts PowerON.
    /// </summary>
    public virtual void PowerUp()
    {
       if( !ManualPowerDown )
          PowerState = PowerSt.PowerUP;
    }

    /// <summary>
    /// Bypasses armor. The zero check runs even when Structure was already at or below zero, so
    /// every further hit repeats the outcome. This needs ShipStatsScript and its SpaceShipDestroyed
    /// component.
    /// </summary>
    public virtual void ApplyDamageToModuleStructure( int Damage )
    {
       if( Structure > 0 )
          Structure -= Damage;
       if( Structure <= 0 )
          if( ((SpaceShipDestroyed)ShipStatsScript.transform.GetComponent(typeof(SpaceShipDestroyed))).DisabledOnDestruction )
             StartCoroutine_Auto(PowerDown(((SpaceShipDestroyed)ShipStatsScript.transform.GetComponent(typeof(SpaceShipDestroyed))).TimeDisabled));
          else if( Destroyable )
          {
             ShipStatsScript.RemoveModuleFromList();
             Explode();
          }
          else
          {
             StartCoroutine_Auto(PowerDown(240));
             Structure = 1;
          }
    }

    /// <summary>
    /// Armor absorbs damage first: with Armor 5, a hit of 8 leaves Armor 0 and takes 3 from
    /// Structure. A hit fully absorbed, or a hit of 0, returns early. The zero-structure outcome
    /// matches ApplyDamageToModuleStructure.
    /// </summary>
    public virtual void ApplyDamageToModule( int Damage )
    {
       if( Armor > 0 )
          if( Armor >= Damage )
          {
             Armor -= Damage;
             Damage = 0;
          }
          else
          {
             Damage -= Armor;
             Armor = 0;
          }
       if( Damage == 0 )
          return;
       if( Structure > 0 )
          Structure -= Damage;
       if( Structure <= 0 )
          if( ((SpaceShipDestroyed)ShipStatsScript.transform.GetComponent(typeof(SpaceShipDestroyed))).DisabledOnDestruction )
             StartCoroutine_Auto(PowerDown(((SpaceShipDestroyed)ShipStatsScript.transform.GetComponent(typeof(SpaceShipDestroyed))).TimeDisabled));
          else if( Destroyable )
          {
             ShipStatsScript.RemoveModuleFromList();
             Explode();
          }
          else
          {
             StartCoroutine_Auto(PowerDown(240));
             Structure = 1;
          }
    }

    /// <summary>
    /// After the wait, asks for power back (ignored while ManualPowerDown is set) and restores
    /// structure and armor to half their maximums with integer division, so 51 becomes 25.
    /// </summary>
    public virtual IEnumerator PowerDown( float time )
    {
       PowerDown();
       yield return new WaitForSeconds(time);
       PowerUp();
       SetHitpoints(MaxStructure/2);
       Armor = MaxArmor/2;
    }

    public virtual void SetHitpoints( int NewHitpoints )
    {
       Structure = NewHitpoints;
    }

    /// <summary>
    /// Applies only the whole part once at least 1.0 has built up and then drops the fraction: 40
    /// plus 1.7 becomes 41. On overflow, the whole truncated amount goes to armor, not just the
    /// excess.
    /// </summary>
    public virtual void ChangeStructureFloat( float amount )
    {
       ChangeStrucFloat += amount;
       if( ChangeStrucFloat < 1.0f )
          return;
       if( ChangeStrucFloat + Structure > MaxStructure )
       {
          Structure = MaxStructure;
          ChangeArmor((int)ChangeStrucFloat);
       }
       else
          Structure = (int)(Structure + ChangeStrucFloat);
       ChangeStrucFloat = 0;
    }

    /// <summary>
    /// Any excess above MaxStructure spills into armor: 45 of 50 plus 8 gives 50 and 3 armor.
    /// Negative amounts have no lower bound.
    /// </summary>
    public virtual void ChangeStructure( int amount )
    {
       if( amount + Structure > MaxStructure )
       {
          amount = amount + Structure - MaxStructure;
          Structure = MaxStructure;
          ChangeArmor(amount);
       }
       else
          Structure += amount;
    }

    /// <summary>
    /// Caps armor at MaxArmor; negative amounts are applied without a floor.
    /// </summary>
    public virtual void ChangeArmor( int amount )
    {
       if( amount + Armor > MaxArmor )
          Armor = MaxArmor;
       else
          Armor += amount;
    }

    /// <summary>
    /// Missing armor plus missing structure, so 10 of 20 armor and 30 of 50 structure gives 30.
    /// </summary>
    public virtual int GetDamageAmount()
    {
       return MaxArmor - Armor + (MaxStructure - Structure);
    }

    public virtual int GetStructure()
    {
       return Structure;
    }

    /// <summary>
    /// Spawns the explosion and smoke at the module, parenting the smoke to the module's parent so
    /// it remains after the module's GameObject is destroyed.
    /// </summary>
    public virtual void Explode()
    {
       if( expl!=null )
          Instantiate(expl, transform.position, transform.rotation);
       if( smoke != null )
       {
          GameObject tmpObj = (GameObject)Instantiate(smoke, transform.position, transform.rotation);
          tmpObj.transform.parent = transform.parent;
       }
       Destroy(this.gameObject);
    }

    public virtual bool NeedRepair()
    {
       return Structure < MaxStructure || Armor < MaxArmor;
    }

    public virtual void ResetStructure()
    {
       Structure = MaxStructure;
    }

    public virtual void ResetArmor()
    {
       Armor = MaxArmor;
    }

    public virtual void ResetAll()
    {
       ResetStructure();
       ResetArmor();
    }

    /// <summary>
    /// Repairs structure first and touches armor only once structure is full; any structure
    /// overflow is dropped, not carried into armor, so 48 of 50 plus 5 ends at 50.
    /// </summary>
    public virtual void RepairModule( int amount )
    {
       if( Structure < MaxStructure )
       {
          Structure += amount;
          if( Structure > MaxStructure )
             Structure = MaxStructure;
       }
       else
       {
          if( Armor < MaxArmor )
             Armor += amount;
          if( Armor > MaxArmor )
             Armor = MaxArmor;
       }
    }

}
