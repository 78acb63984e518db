[System.Serializable]
[UnityEngine.AddComponentMenu("Ships/UnitStats")]
public partial class ShipStats: UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Its integer value indexes the German and russian name tables. In Awake, any value above 5
    /// also becomes the rigidbody's angular drag.
    /// </summary>
    public Type ShipType;
    public string TypeName;
    public int Speed;
    public float topVelocity;
    public float SpeedModifer;
    public float RotationModifer;
    /// <summary>
    /// Holds the six facing labels. Their order is the index order shared by Armor, MaxArmor,
    /// TotalArmor, RepairArmorBool, ArmorPerc and ArmorPercF, which the constructor all sizes to
    /// six.
    /// </summary>
    public UnityScript.Lang.Array ArmorLocation;
    public float[] ArmorModLoc;
    public UnityEngine.Texture ShipImage;
    public string Name;
    public float regenPercent;
    public float ShipMass;
    public float RigidbodyDrag;
    /// <summary>
    /// Current structure. CheckDamage and SetCaptain keep it no higher than MaxHitpoints, and
    /// CheckDamage treats zero or below as destruction.
    /// </summary>
    public int HitPoints;
    public int MaxHitpoints;
    /// <summary>
    /// Unscaled baseline copied from MaxHitpoints in Awake. SetCaptain and RemoveCaptain measure
    /// the captain scaling against it.
    /// </summary>
    public int OriginalMaxHitpoints;
    public int HackingResistance;
    public bool HackAble;
    public float BaseShipRadarRange;
    public int TotalThreatScore;
    public int ShipThreatScore;
    private bool CheckMovementCost;
    private float lengthTraveled;
    private UnityEngine.Vector3 StartPosition;
    private UnityEngine.Vector3 EndPosition;
    private UnityEngine.Transform DamageArea;
    public float EnergySignature;
    public float EnergySignatureMod;
    public float RateOfFireMod;
    public float RadarRange;
    public float RadarMod;
    public float SeekTargetRange;
    public float RotateSpeed;
    public int[] Armor;
    public int[] MaxArmor;
    public int[] TotalArmor;
    public UnityEngine.Transform MyTransform;
    public UnityEngine.Transform ExteriorModulePL;
    public UnityEngine.Transform InteriorModulePL;
    public UnityEngine.Transform ArmorSlots;
    public int numberOfArmorSlots;
    public string ShipTypeString;
    protected CargoHauler CargoH;
    protected CombatLayerChanger CombLayerCh;
    protected UnitManager UnitM;
    protected ShipCargo ShipC;
    /// <summary>
    /// Running sum built by OnehundredPercentEnergyDemand. That method adds to it without resetting
    /// it first.
    /// </summary>
    public int OneHundrPercEnergyDemand;
    public UnityEngine.AudioSource Struct50percAudio;
    /// <summary>
    /// Set once by CheckDamage when structure runs out. Both checks in that loop read it, so the
    /// destruction messages go out a single time.
    /// </summary>
    protected bool Destroyed;
    public bool RepairStructureBool;
    public bool RepairAllBool;
    /// <summary>
    /// Per-facing repair flags, set by RepairAllArmor and the RepairArmorNumber methods. Valid
    /// indexes are 0 to 5.
    /// </summary>
    public bool[] RepairArmorBool;
    public float TotalArmorPerc;
    public int ArmorStage;
    public UnityEngine.GameObject DamageNotifier;
    public UnityEngine.GameObject DamageNotifierFab;
    public UnityEngine.Transform BridgeMod;
    public ShipDamageControl DamageC;
    public UnityEngine.Transform UnderAttackFrom;
    public int[] DamageByFaction;
    public int TotalRecievedDamage;
    /// <summary>
    /// Rows of (save-game id, damage) pairs. FindHighestDamageDealer treats a row whose id is zero
    /// as empty.
    /// </summary>
    public int[,] DamageBy;
    public bool DisplayDamageArray;
    public UnityEngine.Transform Highest;
    public int HighestDiff;
    public int loc;
    public int CurrentArmorAtloc;
    public int ArmorAtLoc;
    public int MaxArmorAtLoc;
    public int Diff;
    protected UnityEngine.Transform moduleC;
    public int tempdmg;
    public int UnModDamage;
    public float LastDamageTime;
    public float LastStructureDamageTime;
    public float TimeBetweenHitsnotify;
    public int ModStructure;
    public int ModMaxStructure;
    public int DmgStage;
    protected float PerCalc;
    public int TotalThrust;
    public int TotalEnergyProvidedPerInterval;
    public int TotalEnergyDemand;
    public int MaxEnergy;
    public int CurrentEnergy;
    public bool HasFactory;
    public bool HasRepairM;
    public bool HasHackingM;
    public bool HasRepairTurret;
    public bool HasRadar;
    public bool HasLaser;
    public bool HasCannon;
    public bool HasMissile;
    public bool HasPlasma;
    public bool HasTorpedo;
    /// <summary>
    /// Exterior and Interior hold the Transforms of the direct children of the two module
    /// placeholders. Awake concatenates them into Modules.
    /// </summary>
    protected UnityEngine.Component[] Exterior;
    protected UnityEngine.Component[] Interior;
    public UnityEngine.Component[] Modules;
    public UnityScript.Lang.Array ModulesList;
    public UnityScript.Lang.Array ModulesBaseList;
    public UnityScript.Lang.Array StructureModules;
    public ShipCrew SCrew;
    public ShipAI ShipA;
    public Captain Capt;
    public PerkHandler Perks;
    public SpeedTypes SpeedMod;
    public int RadarOnEnergyCost;
    protected bool AllModulesEnabled;
    public bool FriendOrFoe;
    public bool CeresHasReinforced;
    protected float StructureRepairFloat;
    protected float ModuleRepairFloat;
    public int ExtraRadar;
    public int ActiveEnergyCost;
    public int PowerStage;
    protected float LoopTimeManageAll;
    protected float LastPush;
    public bool LongDistanceTravelBoost;
    public bool SpeedBoostBool;
    public bool PowerAllDown;
    public UnityEngine.GameObject CeresOnBoard;
    public bool ActiveScan;
    public float perc;
    public float Struct;
    protected int i;
    public string[] ArmorPerc;
    public float[] ArmorPercF;
    public int damageConstant;
    public float DamageMangnitude;
    public float ForceMagnitude;
    /// <summary>
    /// Sets the inspector defaults. With these values HitPoints starts above MaxHitpoints, so the
    /// clamp at the end of SetCaptain pulls it down to MaxHitpoints during Awake unless the
    /// inspector values differ.
    /// </summary>
    public ShipStats() {
        this.TypeName = "AWS";
        this.Speed = 10;
        this.SpeedModifer = 1F;
        this.RotationModifer = 1F;
        this.ArmorLocation = new UnityScript.Lang.Array(new object[] {
                    "Forward",
                    "Rear",
                    "Left",
                    "Right",
                    "Above",
                    "Below"});
        this.ArmorModLoc = new float[6];
        this.Name = "Ship";
        this.regenPercent = 1F;
        this.ShipMass = 200;
        this.RigidbodyDrag = 1F;
        this.HitPoints = 100;
        this.MaxHitpoints = 10;
        this.OriginalMaxHitpoints = 10;
        this.HackingResistance = 10;
        this.HackAble = true;
        this.BaseShipRadarRange = 400F;
        this.CheckMovementCost = true;
        this.EnergySignature = 10F;
        this.EnergySignatureMod = 1F;
        this.RateOfFireMod = 1F;
        this.RadarRange = 1F;
        this.RadarMod = 1F;
        this.SeekTargetRange = 1F;
        this.RotateSpeed = 1F;
        this.Armor = new int[6];
        this.MaxArmor = new int[6];
        this.TotalArmor = new int[6];
        this.ShipTypeString = string.Empty;
        this.RepairArmorBool = new bool[6];
        this.TotalArmorPerc = 1;
        this.DamageByFaction = new int[10];
        // Builds a 100 by 2 int array, the same as new int[100, 2], with every entry zero.
        this.DamageBy = ((int[,])(System.Array.CreateInstance(typeof(int), new int[] {
                        100,
                        2})));
        this.LastDamageTime = -30F;
        this.LastStructureDamageTime = -30F;
        this.TimeBetweenHitsnotify = 30F;
        this.TotalThrust = 1000;
        this.MaxEnergy = 100;
        this.ModulesList = new UnityScript.Lang.Array();
        this.ModulesBaseList = new UnityScript.Lang.Array();
        this.StructureModules = new UnityScript.Lang.Array();
        this.SpeedMod = SpeedTypes.Full;
        this.RadarOnEnergyCost = 3;
        this.AllModulesEnabled = true;
        this.LoopTimeManageAll = 0.1F;
        this.LastPush = -10F;
        this.PowerAllDown = true;
        this.ArmorPerc = new string[6];
        this.ArmorPercF = new float[6];
        this.damageConstant = 1;
        this.DamageMangnitude = 5F;
        this.ForceMagnitude = 5;
    }
    /// <summary>
    /// Indexed by (int)ShipType when the Language preference is 2. Entry n names the enum member
    /// whose value is n, so the twelve entries must follow the Type enum order. Any ShipType value
    /// of 12 or more would index past the end.
    /// </summary>
    [System.NonSerialized()]
    public static string[] russian = new string[] {
            "Робот",
            "Истребитель",
            "Турель",
            "Корвет",
            "Грузовой",
            "Фрегат",
            "Эсминец",
            "Крейсер",
            "Линейный крейсер",
            "Транспорт",
            "Станция",
            "Линкор"};
    /// <summary>
    /// Same layout as russian, used when the Language preference is 1.
    /// </summary>
    [System.NonSerialized()]
    public static string[] German = new string[] {
            "Drohne",
            "Jäger",
            "Geschütz",
            "Korvette",
            "Frachter",
            "Fregatte",
            "Zerstörer",
            "Kreuzer",
            "Schlachtkreuzer",
            "Träger",
            "Station",
            "Schlachtschiff"};
    /// <summary>
    /// Caches this ship's components and named child transforms, then builds the module list. After
    /// that it records the hitpoint baseline, applies captain scaling, sums energy demand and sets
    /// hitpoints, in that order.
    /// </summary>
    public virtual void Awake() {
        // parseInt of an int gives the same int back. A ship type with value 8, for example, gets
        // an angular drag of 8, while types 0 to 5 keep the drag they already had. This line needs
        // a Rigidbody on the object.
        if (UnityScript.Lang.UnityBuiltins.parseInt(((int)(this.ShipType))) > 5) {
            this.rigidbody.angularDrag = UnityScript.Lang.UnityBuiltins.parseInt(((int)(this.ShipType)));
        }
        this.MyTransform = this.transform;
        this.ShipTypeString = this.ShipType.ToString();
        this.PowerAllDown = false;
        // Only ships that are neither fighters nor drones, and that also carry a
        // ShipDamageControl, get DamageC.
        if (((ShipDamageControl)this.transform.GetComponent(typeof(ShipDamageControl))) && (this.ShipType != Type.Fighter && this.ShipType != Type.Drone)) {
            this.DamageC = ((ShipDamageControl)this.transform.GetComponent(typeof(ShipDamageControl)));
        }
        if ((bool)(this.MyTransform.Find("ExteriorModules"))) {
            this.ExteriorModulePL = this.MyTransform.Find("ExteriorModules");
        }
        if ((bool)(this.MyTransform.Find("InteriorModules"))) {
            this.InteriorModulePL = this.MyTransform.Find("InteriorModules");
        }
        int n = 0;
        if ((bool)(this.ExteriorModulePL)) {
            this.Exterior = (new UnityEngine.Component[this.ExteriorModulePL.childCount]);
            n = 0;
            while (n < this.ExteriorModulePL.childCount) {
                this.Exterior[n] = this.ExteriorModulePL.GetChild(n);
                ++n;
            }
        }
        if ((bool)(this.InteriorModulePL)) {
            this.Interior = (new UnityEngine.Component[this.InteriorModulePL.childCount]);
            n = 0;
            while (n < this.InteriorModulePL.childCount) {
                this.Interior[n] = this.InteriorModulePL.GetChild(n);
                ++n;
            }
        }
        // Modules is only built when both placeholders exist. It lists Exterior first and Interior
        // after. For example, 3 exterior and 2 interior children give 5 entries, with the interior
        // ones at indexes 3 and 4.
        if (((bool)(this.InteriorModulePL)) && (bool)(this.ExteriorModulePL)) {
            this.Modules = (((UnityEngine.Component[])(Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(UnityEngine.Component), this.Exterior, this.Interior))));
        }
        this.ArmorSlots = this.MyTransform.Find("ArmorSlots");
        if ((bool)(this.ArmorSlots)) {
            this.numberOfArmorSlots = ArmorSlots.childCount;
        }
        if ((bool)(((CargoHauler)(this.MyTransform.GetComponent(typeof(CargoHauler)))))) {
            this.CargoH = ((CargoHauler)(this.MyTransform.GetComponent(typeof(CargoHauler))));
        }
        if ((bool)(((ShipCargo)(this.MyTransform.GetComponent(typeof(ShipCargo)))))) {
            this.ShipC = ((ShipCargo)(this.MyTransform.GetComponent(typeof(ShipCargo))));
        }
        if ((bool)(UnityEngine.GameObject.Find("UnitManager"))) {
            this.UnitM = ((UnitManager)(UnityEngine.GameObject.Find("UnitManager")).GetComponent(typeof(UnitManager)));
        }
        // Stores the transform of the BridgeModule component found under the Bridge child, which
        // can be a deeper object than Bridge itself.
        if (((bool)(this.MyTransform.Find("Bridge")) && (bool)(((BridgeModule)(this.MyTransform.Find("Bridge").GetComponentInChildren(typeof(BridgeModule))))))) {
            this.BridgeMod = ((BridgeModule)(this.MyTransform.Find("Bridge").GetComponentInChildren(typeof(BridgeModule)))).transform;
        }
        // Must run before SetCaptain, which rescales MaxHitpoints starting from this copy.
        this.OriginalMaxHitpoints = this.MaxHitpoints;
        this.SetCaptain();
        this.StartPosition = MyTransform.position;
        // Reads Modules, so it has to come after the block that builds it.
        this.OnehundredPercentEnergyDemand();
        this.DamageArea = MyTransform.Find("DamageAreas");
        // Receives HitPoints after SetCaptain has already scaled and clamped it.
        this.SetHitpoints(this.HitPoints);
        if ((bool)(this.GetComponent(typeof(CombatLayerChanger)))) {
            this.CombLayerCh = ((CombatLayerChanger)(this.GetComponent(typeof(CombatLayerChanger))));
        }
    }
    /// <summary>
    /// Clears coroutines and invokes, then starts the ship's repeating loops. These are language
    /// polling every 3 s, damage polling every 0.5 s, either module gathering or armor management,
    /// an armor recalculation, and ManageDamageArea once per second. Three seconds later it
    /// switches ActiveScan off.
    /// </summary>
    public virtual System.Collections.IEnumerator Start() {
        this.DamageNotifierFab = ((UnityEngine.GameObject)(UnityEngine.Resources.Load("Other/DamagePopup", typeof(UnityEngine.GameObject))));
        this.SpeedBoostBool = false;
        // StopAllCoroutines also stops the RecalucateArmor(0) that SetCaptain started during
        // Awake. That is why Start launches RecalucateArmor again below.
        this.StopAllCoroutines();
        this.CancelInvoke();
        this.StartCoroutine_Auto(this.CheckLanguage());
        // Copies the six Armor values into TotalArmor before the armor coroutines start reading
        // them.
        this.BaseArmor();
        this.CheckRigidbodyMass();
        this.StartCoroutine_Auto(this.CheckDamage());
        this.SCrew = ((ShipCrew)this.transform.GetComponent(typeof(ShipCrew)));
        this.SetAI();
        // A ship with modules goes through GatherModules. One with none goes straight to
        // ManageArmor.
        if (UnityScript.Lang.Extensions.get_length(Modules) > 0) {
            this.StartCoroutine_Auto(this.GatherModules());
        }
        else {
            this.StopCoroutine("ManageArmor");
            this.StartCoroutine_Auto(this.ManageArmor());
        }
        this.StartCoroutine_Auto(this.RecalucateArmor(0.10F));
        // Replaces the damage table, so the damage records kept for kill credit begin empty from
        // Start.
        this.DamageBy = ((int[,])(System.Array.CreateInstance(typeof(int), new int[] {
                        100,
                        2})));
        this.InvokeRepeating("ManageDamageArea", 1, 1);
        yield return new UnityEngine.WaitForSeconds(3);
        this.ActiveScan = false;
    }
    /// <summary>
    /// Every 3 seconds, retranslates Name and resets ShipTypeString. Language 0, which is also what
    /// PlayerPrefs returns when the key is missing, gives the enum name. 1 gives the German entry
    /// and 2 the russian entry. Any other value leaves the enum name set by the line before the
    /// checks.
    /// </summary>
    public virtual System.Collections.IEnumerator CheckLanguage() {
        while (true) {
            int Language = UnityEngine.PlayerPrefs.GetInt("Language");
            this.GetTranslatedSpecificShipName(Language);
            this.ShipTypeString = this.ShipType.ToString();
            if (Language == 0) {
                this.ShipTypeString = this.ShipType.ToString();
            }
            if (Language == 1) {
                this.ShipTypeString = ShipStats.German[UnityScript.Lang.UnityBuiltins.parseInt(((int)(this.ShipType)))];
            }
            if (Language == 2) {
                this.ShipTypeString = ShipStats.russian[UnityScript.Lang.UnityBuiltins.parseInt(((int)(this.ShipType)))];
            }
            yield return new UnityEngine.WaitForSeconds(3);
        }
    }
    /// <summary>
    /// Does a single pass of the CheckLanguage loop body, with no waiting.
    /// </summary>
    public virtual void CheckLanguageOnce() {
        int Language = UnityEngine.PlayerPrefs.GetInt("Language");
        this.GetTranslatedSpecificShipName(Language);
        this.ShipTypeString = this.ShipType.ToString();
        if (Language == 0) {
            this.ShipTypeString = this.ShipType.ToString();
        }
        if (Language == 1) {
            this.ShipTypeString = ShipStats.German[UnityScript.Lang.UnityBuiltins.parseInt(((int)(this.ShipType)))];
        }
        if (Language == 2) {
            this.ShipTypeString = ShipStats.russian[UnityScript.Lang.UnityBuiltins.parseInt(((int)(this.ShipType)))];
        }
    }
    /// <summary>
    /// Loads two text assets whose lines are aligned, so line i of one is the counterpart of line i
    /// of the other. Language 1 is folded into 0. For 0, any line of the second file that contains
    /// Name replaces Name with the same-index line of the first file. Language 2 does the reverse.
    /// Other values change nothing.
    /// </summary>
    public virtual void GetTranslatedSpecificShipName(int val) {
        if (val == 1) {
            val = 0;
        }
        UnityEngine.TextAsset DefaultAsset = null;
        UnityEngine.TextAsset SecondAsset = null;
        DefaultAsset = ((UnityEngine.TextAsset)(UnityEngine.Resources.Load("TextFiles/Ships&Stations NPC", typeof(UnityEngine.TextAsset))));
        SecondAsset = ((UnityEngine.TextAsset)(UnityEngine.Resources.Load("TextFiles/Ships&Stations NPC2", typeof(UnityEngine.TextAsset))));
        string Script = DefaultAsset.text;
        string ScriptSecond = SecondAsset.text;
        string[] DefaultArray = ((string[])(Script.Split(new char[] {
                        "\n"[0]})));
        string[] SecondArray = ((string[])(ScriptSecond.Split(new char[] {
                        "\n"[0]})));
        int i = 0;
        if (val == 0) {
            i = 0;
            // Indexing one file's array with the other's index means the first file needs at least
            // as many lines as the second, and the reverse for language 2. Because the scan keeps
            // going after a match, later lines are tested against the already replaced Name.
            while (i < UnityScript.Lang.Extensions.get_length(SecondArray)) {
                if (SecondArray[i].Contains(this.Name)) {
                    this.Name = DefaultArray[i];
                }
                ++i;
            }
        }
        if (val == 2) {
            i = 0;
            while (i < UnityScript.Lang.Extensions.get_length(DefaultArray)) {
                if (DefaultArray[i].Contains(this.Name)) {
                    this.Name = SecondArray[i];
                }
                ++i;
            }
        }
    }
    /// <summary>
    /// Drones and fighters get no AI, and ShipA is left as it was. Other ships get an empty "Ship
    /// AI" holder under the ship, with the prefab instance under it, giving ship/Ship AI/Ship AI.
    /// The Find check makes later calls, from SetCaptain and RemoveCaptain, reuse that holder
    /// instead of building another.
    /// </summary>
    public virtual void SetAI() {
        if (this.ShipType == Type.Drone || this.ShipType == Type.Fighter) {
            return;
        }
        if (!((bool)(transform.Find("Ship AI")))) {
            UnityEngine.GameObject ShipAI = new UnityEngine.GameObject("Ship AI");
            UnityEngine.GameObject aiobject = ((UnityEngine.GameObject)(UnityEngine.MonoBehaviour.Instantiate(UnityEngine.Resources.Load("Modules/Ship AI/Ship AI"), transform.position, transform.rotation)));
            ShipAI.name = "Ship AI";
            ShipAI.transform.parent = transform;
            aiobject.name = "Ship AI";
            aiobject.transform.parent = ShipAI.transform;
            this.ShipA = ((global::ShipAI)((aiobject).GetComponentInChildren(typeof(global::ShipAI))));
        }
        else {
            this.ShipA = ((ShipAI)(((UnityEngine.Component)(this.transform.Find("Ship AI"))).GetComponentInChildren(typeof(ShipAI))));
        }
    }
    /// <summary>
    /// Undoes the captain scaling of the maximum and shifts current structure by the same amount.
    /// For example, with original 100, max 120 and HitPoints 90, Total is -20, so max becomes 100
    /// and HitPoints becomes 70. SetCaptain then runs again and reapplies any "Ship Captain" child
    /// still present plus the AI scaling.
    /// </summary>
    public virtual void RemoveCaptain() {
        this.Capt = null;
        this.Perks = null;
        int Total = this.OriginalMaxHitpoints - this.MaxHitpoints;
        this.MaxHitpoints = this.OriginalMaxHitpoints;
        this.HitPoints += Total;
        this.SetCaptain();
    }
    /// <summary>
    /// Rescales structure from the captain's StructuralEngineer skill, read as a percentage, then
    /// hands this component to the captain's perks. It then applies the AI's structure skill,
    /// clamps HitPoints to the new maximum, and recalculates armor.
    /// </summary>
    public virtual void SetCaptain() {
        this.SetAI();
        if ((bool)(transform.Find("Ship Captain"))) {
            this.Capt = ((Captain)(((UnityEngine.Component)(this.transform.Find("Ship Captain"))).GetComponent(typeof(Captain))));
            if ((bool)(this.Capt)) {
                // Total is how far the maximum was already moved from its baseline. It is added
                // back to HitPoints after the skill scaling.
                int Total = this.OriginalMaxHitpoints - this.MaxHitpoints;
                this.HitPoints = ((int)(this.HitPoints * (this.Capt.GetSkill("StructuralEngineer") / 100)));
                this.HitPoints += Total;
                // OriginalMaxHitpoints is multiplied before dividing by 100, so with a baseline of
                // 100 and a skill of 120, MaxHitpoints becomes 120. Starting from the baseline
                // keeps repeated calls from compounding.
                this.MaxHitpoints = ((int)(this.OriginalMaxHitpoints * this.Capt.GetSkill("StructuralEngineer") / 100));
            }
            this.Perks = ((PerkHandler)(((UnityEngine.Component)(this.transform.Find("Ship Captain"))).GetComponent(typeof(PerkHandler))));
            if ((bool)(this.Perks)) {
                // Perk components under the captain receive this ShipStats through SetShipStats.
                // No receiver is required.
                this.Perks.BroadcastMessage("SetShipStats", this, UnityEngine.SendMessageOptions.DontRequireReceiver);
            }
        }
        if ((bool)(this.ShipA)) {
            // Current and maximum structure get the same factor, built from the AI's tenth skill
            // value.
            this.HitPoints *= 1 + this.ShipA.SkillValues[9] / 100;
            this.MaxHitpoints *= 1 + this.ShipA.SkillValues[9] / 100;
        }
        // Needed because the captain and AI scaling can leave HitPoints above the new maximum.
        if (this.HitPoints > this.MaxHitpoints) {
            this.HitPoints = this.MaxHitpoints;
        }
        this.StartCoroutine_Auto(this.RecalucateArmor(0));
    }
    /// <summary>
    /// Can only raise the SpaceShip's MaxFireRange, to val - 20. With a current range of 450, val
    /// 500 sets 480, while val 460 gives 440 and changes nothing. The component is read before the
    /// check, so the ship needs a SpaceShip.
    /// </summary>
    public virtual void SetMaximumFireRange(float val) {
        float range = ((SpaceShip)this.transform.GetComponent(typeof(SpaceShip))).MaxFireRange;
        if (!((float)(val - 20) <= range)) {
            if ((bool)(((SpaceShip)this.transform.GetComponent(typeof(SpaceShip))))) {
                ((SpaceShip)this.transform.GetComponent(typeof(SpaceShip))).MaxFireRange = ((int)(val - 20));
            }
        }
    }
    /// <summary>
    /// Can only lower FireRange, to 90% of val, and only when val is below 90% of the current
    /// range. With FireRange 200, val 150 is under 180 and sets 135, while val 190 leaves it at
    /// 200.
    /// </summary>
    public virtual void SetMinimumFireRange(float val) {
        float range = ((SpaceShip)this.transform.GetComponent(typeof(SpaceShip))).FireRange;
        if (!((float)(val) >= range * 0.90F)) {
            if ((bool)(((SpaceShip)this.transform.GetComponent(typeof(SpaceShip))))) {
                ((SpaceShip)this.transform.GetComponent(typeof(SpaceShip))).FireRange = ((int)(val * 0.90F));
            }
        }
    }
    /// <summary>
    /// Walks Modules. For each Transform tagged "Module" whose ModuleBase has ModuleOn true, it
    /// adds EnergyPerInterval to OneHundrPercEnergyDemand only when that value is negative. Both
    /// properties are looked up dynamically by name. Modules drawing -5 and -3 beside one producing
    /// +10 add -8 to the total.
    /// </summary>
    public virtual void OnehundredPercentEnergyDemand() {
        UnityEngine.Component[] items = this.Modules;
        int i = 0;
        int moduleCount = UnityScript.Lang.Extensions.get_length(items);
        while (i < moduleCount) {
            UnityEngine.Component item = items[i];
            if (((UnityEngine.Transform)(item)).tag == "Module" && Boo.Lang.Runtime.RuntimeServices.ToBool(UnityScript.Lang.UnityRuntimeServices.GetProperty(((UnityEngine.Transform)(item)).GetComponent("ModuleBase"), "ModuleOn"))) {
                object energyUse = UnityScript.Lang.UnityRuntimeServices.GetProperty(((UnityEngine.Transform)(item)).GetComponent("ModuleBase"), "EnergyPerInterval");
                if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", energyUse, 0))) {
                    this.OneHundrPercEnergyDemand = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", this.OneHundrPercEnergyDemand, energyUse));
                }
            }
            ++i;
        }
        return;
    }
    /// <summary>
    /// Copies each facing's Armor value into TotalArmor, index for index.
    /// </summary>
    public virtual void BaseArmor() {
        this.TotalArmor[0] = this.Armor[0];
        this.TotalArmor[1] = this.Armor[1];
        this.TotalArmor[2] = this.Armor[2];
        this.TotalArmor[3] = this.Armor[3];
        this.TotalArmor[4] = this.Armor[4];
        this.TotalArmor[5] = this.Armor[5];
    }
    /// <summary>
    /// Polls every half second. It plays the low-structure sound while HitPoints is below a quarter
    /// of MaxHitpoints, so 49 of 200 plays it and 50 stops it. It also clamps HitPoints to the
    /// maximum each pass. Once structure is at or below zero on an enabled component, it raises
    /// destruction a single time and credits a killer.
    /// </summary>
    public virtual System.Collections.IEnumerator CheckDamage() {
        while (true) {
            if (this.Destroyed) {
                yield break;
            }
            if ((bool)(this.Struct50percAudio)) {
                if (this.HitPoints < (this.MaxHitpoints * 0.25F)) {
                    if (!this.Struct50percAudio.isPlaying) {
                        this.Struct50percAudio.Play();
                    }
                }
                else if (this.Struct50percAudio.isPlaying) {
                    this.Struct50percAudio.Stop();
                }
            }
            if (this.HitPoints <= 0 && this.enabled) {
                if (this.Destroyed) {
                    yield break;
                }
                if (this.MyTransform.tag == "Player") {
                    UnityEngine.GameObject.Find("EventGManager").SendMessage("EventHappening", EventTyp.ShipDestroyed);
                }
                this.Destroyed = true;
                UnityEngine.MonoBehaviour.print("Destruction CheckDestruction");
                // The amount sent is the overkill. HitPoints of -15 sends 15, and exactly 0 sends
                // 0.
                this.SendMessage("Destruction", -this.HitPoints);
                // The unit with the most recorded damage is told of the kill and its captain gets
                // AwardKill. With no match, the ship sends NotifyDestruction to itself instead.
                UnityEngine.Transform highest = this.FindHighestDamageDealer();
                if ((bool)(highest)) {
                    UnityEngine.MonoBehaviour.print("Highest Killer of " + this.transform.name + " " + highest.name);
                    highest.BroadcastMessage("EnemyDestroyed", UnityEngine.SendMessageOptions.DontRequireReceiver);
                    if ((bool)(highest.Find("Ship Captain"))) {
                        highest.Find("Ship Captain").SendMessage("AwardKill", UnityEngine.SendMessageOptions.DontRequireReceiver);
                    }
                }
                else {
                    this.SendMessage("NotifyDestruction", UnityEngine.SendMessageOptions.DontRequireReceiver);
                }
            }
            if (this.HitPoints > this.MaxHitpoints) {
                this.HitPoints = this.MaxHitpoints;
            }
            yield return new UnityEngine.WaitForSeconds(0.50F);
        }
    }
    /// <summary>
    /// The first pass keeps the id with the largest damage among rows with a non-zero id. For rows
    /// (7, 40), (3, 90) and (9, 90) it picks 3, because a tie does not replace an earlier row. The
    /// second pass returns the transform of the first unit in UnitManager's list whose SaveGameID
    /// matches, or null when none does.
    /// </summary>
    public virtual UnityEngine.Transform FindHighestDamageDealer() {
        int SaveGID = 0;
        int DamNumber = 0;
        UnityEngine.MonoBehaviour.print("Finding Highest");
        int p = 0;
        while (p < 100) {
            // If no row has a positive damage value, SaveGID stays zero.
            if (this.DamageBy[p, 0] != 0 && this.DamageBy[p, 1] > DamNumber) {
                DamNumber = this.DamageBy[p, 1];
                SaveGID = this.DamageBy[p, 0];
                UnityEngine.MonoBehaviour.print(SaveGID + "  " + DamNumber);
            }
            ++p;
        }
        UnityScript.Lang.Array UnitList = UnitManager.GetInstance().allUnitsList;
        p = 0;
        while (p < UnitList.length) {
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(UnitList[p]) && Boo.Lang.Runtime.RuntimeServices.ToBool(UnityScript.Lang.UnityRuntimeServices.Invoke(UnitList[p], "GetComponent", new object[] { typeof(SaveGameID) }, typeof(UnityEngine.MonoBehaviour))) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.Invoke(UnitList[p], "GetComponent", new object[] { typeof(SaveGameID) }, typeof(UnityEngine.MonoBehaviour)), "SaveGID"), SaveGID)) {
                object unitTransform = UnityScript.Lang.UnityRuntimeServices.GetProperty(UnitList[p], "transform");
                if (!(unitTransform is UnityEngine.Transform)) {
                    unitTransform = Boo.Lang.Runtime.RuntimeServices.Coerce(unitTransform, typeof(UnityEngine.Transform));
                }
                return ((UnityEngine.Transform)(unitTransform));
            }
            ++p;
        }
        return null;
    }
    /// <summary>
    /// Rigidbody mass comes straight from ShipMass, so changing ShipMass later has no effect until
    /// this runs again.
    /// </summary>
    public virtual void CheckRigidbodyMass() {
        this.rigidbody.mass = this.ShipMass;
    }
    /// <summary>
    /// Flips structure repair. Ships tagged "Player" that have an "AudioForOrders" child also play
    /// the Start or Stop voice order to match the new state.
    /// </summary>
    public virtual void RepairStructure() {
        this.RepairStructureBool = !this.RepairStructureBool;
        if (this.RepairStructureBool) {
            if ((bool)(this.transform.Find("AudioForOrders")) && this.MyTransform.tag == "Player") {
                ((ShipAudioHandler)(transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler)))).RepairOrders("Start");
            }
        }
        else if ((bool)(this.transform.Find("AudioForOrders")) && this.MyTransform.tag == "Player") {
            ((ShipAudioHandler)(transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler)))).RepairOrders("Stop");
        }
    }
    /// <summary>
    /// Plays Start only when repair goes from off to on. The else branch covers both a false
    /// request and a true request while repair is already on. The stored flag always ends as the
    /// requested value.
    /// </summary>
    public virtual void RepairStructure(bool @bool) {
        if (!this.RepairStructureBool && @bool != false) {
            if ((bool)(this.transform.Find("AudioForOrders")) && this.MyTransform.tag == "Player") {
                if (@bool) {
                    if (((bool)(transform.Find("AudioForOrders")))) {
                        if ((bool)(transform.Find("AudioForOrders")) && (bool)(((ShipAudioHandler)(transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))))))
                          ((ShipAudioHandler)(transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler)))).RepairOrders("Start");
                    }
                }
            }
        }
        else if ((bool)(this.transform.Find("AudioForOrders")) && this.MyTransform.tag == "Player" && (bool)(((ShipAudioHandler)(this.transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler)))))) {
            ((ShipAudioHandler)(transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler)))).RepairOrders("Stop");
        }
        this.RepairStructureBool = @bool;
    }
    /// <summary>
    /// Sets the overall flag and all six facing flags to the same value. The loop's work happens in
    /// its increment clause, and its body is empty. A player ship with an "AudioForOrders" child
    /// then plays Start or Stop to match.
    /// </summary>
    public virtual void RepairAllArmor(bool boo) {
        this.RepairAllBool = boo;
        for (int n = 0; n < 6; this.RepairArmorBool[n] = boo, ++n ) ;
        if (boo) {
            if ((bool)(this.transform.Find("AudioForOrders")) && this.MyTransform.tag == "Player") {
                if (boo) {
                    if (((bool)(transform.Find("AudioForOrders")))) {
                        if ((bool)(transform.Find("AudioForOrders")) && (bool)(((ShipAudioHandler)(transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))))))
                          ((ShipAudioHandler)(transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler)))).RepairOrders("Start");
                    }
                }
            }
        }
        else if ((bool)(this.transform.Find("AudioForOrders")) && this.MyTransform.tag == "Player" && (bool)(((ShipAudioHandler)(this.transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler)))))) {
            ((ShipAudioHandler)(transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler)))).RepairOrders("Stop");
        }
    }
    /// <summary>
    /// Toggles one facing's repair flag and plays the matching order for a player ship. i must be 0
    /// to 5.
    /// </summary>
    public virtual void RepairArmorNumber(int i) {
        bool repairOn = this.RepairArmorBool[i] = !this.RepairArmorBool[i];
        if (repairOn) {
            if ((bool)(this.transform.Find("AudioForOrders")) && this.MyTransform.tag == "Player") {
                ((ShipAudioHandler)(transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler)))).RepairOrders("Start");
            }
        }
        else if ((bool)(this.transform.Find("AudioForOrders")) && this.MyTransform.tag == "Player") {
            ((ShipAudioHandler)(transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler)))).RepairOrders("Stop");
        }
    }
    /// <summary>
    /// Forces one facing's repair on and plays Start on a player ship, even if repair was already
    /// on.
    /// </summary>
    public virtual void RepairArmorNumberTrue(int i) {
        this.RepairArmorBool[i] = true;
        if ((bool)(this.transform.Find("AudioForOrders")) && this.MyTransform.tag == "Player") {
            ((ShipAudioHandler)(transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler)))).RepairOrders("Start");
        }
    }
    /// <summary>
    /// Forces one facing's repair off and plays Stop on a player ship, even if repair was already
    /// off.
    /// </summary>
    public virtual void RepairArmorNumberFalse(int i) {
        this.RepairArmorBool[i] = false;
        if ((bool)(this.transform.Find("AudioForOrders")) && this.MyTransform.tag == "Player") {
            ((ShipAudioHandler)(transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler)))).RepairOrders("Stop");
        }
    }
    /// <summary>
    /// Audio plays only when the facing was off and the request is true, on a player ship with an
    /// "AudioForOrders" child. Every other combination stays silent. The flag is then set to the
    /// request either way.
    /// </summary>
    public virtual void RepairArmorNumberBool(int i, bool @bool) {
        if (!this.RepairArmorBool[i]) {
            if (@bool && transform.Find("AudioForOrders")) {
                if (@bool && this.MyTransform.tag == "Player") {
                    if (@bool) {
                        ((ShipAudioHandler)(transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler)))).RepairOrders("Start");
                    }
                    else {
                        ((ShipAudioHandler)(transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler)))).RepairOrders("Stop");
                    }
                }
            }
        }
        this.RepairArmorBool[i] = @bool;
    }
}
