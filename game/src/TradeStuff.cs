/*
 * Holds static lookup tables for trade goods, prices, drones, modules, armor sides and skills,
 * filled once by the static constructor. Each instance also carries per-good textures and a
 * resource count array. GetInstance caches the first TradeStuff found in the scene and shares it.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class TradeStuff : MonoBehaviour
{
	/// <summary>
	/// Unity's overloaded == treats a destroyed component as null, so GetInstance searches again
	/// after the cached one is destroyed.
	/// </summary>
	[NonSerialized]
	private static TradeStuff instance;

	public Texture2D[] TradeImage;

	public Texture2D[] TradeImageSmall;

	[NonSerialized]
	public static string[] TradeNameString;

	/// <summary>
	/// Holds one count per TradeName entry at the same index.
	/// </summary>
	public int[] TradeResources;

	[NonSerialized]
	public static Array TradeName;

	[NonSerialized]
	public static Array TradeName1;

	[NonSerialized]
	public static Array TradeName2;

	[NonSerialized]
	public static Array TradeValue;

	[NonSerialized]
	public static int[] MunitionsCost;

	[NonSerialized]
	public static int[] DronePrice;

	[NonSerialized]
	public static Array ModulesName;

	[NonSerialized]
	public static string[] droneTextList;

	[NonSerialized]
	public static string[] droneTextList1;

	[NonSerialized]
	public static string[] droneTextList2;

	[NonSerialized]
	public static string[] ArmorLocations;

	[NonSerialized]
	public static string[] ArmorLocations1;

	[NonSerialized]
	public static string[] ArmorLocations2;

	[NonSerialized]
	public static string[] Skills;

	[NonSerialized]
	public static string[] Skills1;

	[NonSerialized]
	public static string[] Skills2;

	public TradeStuff()
	{
		// The static constructor finishes before any instance constructor, so TradeName is filled
		// here and the array gets 12 elements.
		TradeResources = new int[TradeName.length];
	}

	static TradeStuff()
	{
		TradeName = new Array(new object[12]
		{
			"Water",
			"Minerals",
			"Rare metals",
			"Radioactives",
			"Food",
			"Robotics",
			"Luxuries",
			"Slaves",
			"Narcotics",
			"Computer parts",
			"fusion fuel",
			"Biotech"
		});
		// Tables with suffix 1 hold German text and suffix 2 Russian, each in the same order as
		// the unsuffixed English table, so one index selects the same item in every language.
		TradeName1 = new Array(new object[12]
		{
			"Wasser",
			"Mineralien",
			"Edelmetalle",
			"Radioaktive Stoffe",
			"Lebensmittel",
			"Robotik",
			"Luxusgüter",
			"Sklaven",
			"Betäubungsmittel",
			"Computerteile",
			"Fusionstreibstoff",
			"Biotech"
		});
		TradeName2 = new Array(new object[12]
		{
			"Вода",
			"Минералы",
			"Редкоземельные металлы",
			"Радиоактивные вещества",
			"Еда",
			"Робототехника",
			"Предметы роскоши",
			"Рабы",
			"Наркотики",
			"Детали компьютеровs",
			"Ядерное топливо",
			"Биотехнологии"
		});
		// Holds 14 boxed ints in a UnityScript Array, so readers get object values that need a
		// cast.
		TradeValue = new Array(new object[14]
		{
			15,
			5,
			15,
			20,
			20,
			13,
			15,
			10,
			25,
			20,
			35,
			25,
			13,
			14
		});
		// Four munition costs, indexed 0 to 3.
		MunitionsCost = new int[4]
		{
			300,
			50,
			10,
			2
		};
		// Eight prices, one per drone; index 5 costs 150 and names Plasma Drone in droneTextList.
		DronePrice = new int[8]
		{
			25,
			100,
			30,
			50,
			75,
			150,
			25,
			250
		};
		// Module kinds exist only in English, five entries indexed 0 to 4.
		ModulesName = new Array(new object[5]
		{
			"Drone",
			"Radar",
			"Engine",
			"PowerPlant",
			"Turret"
		});
		droneTextList = new string[8]
		{
			"Utility Drone",
			"PD Drone",
			"Cannon Drone",
			"Missile Drone",
			"Laser Drone",
			"Plasma Drone",
			"Recon Drone",
			"Boarding Drone"
		};
		droneTextList1 = new string[8]
		{
			"Hilfs drohnene",
			"Punktverteidigungs drohne",
			"Geschütz drohne",
			"Missile Drone",
			"Laser drohne",
			"Plasma Drohne ",
			"Aufklärungs drohne",
			"Enter drohne"
		};
		droneTextList2 = new string[8]
		{
			"Универсальный робот",
			"Робот точечной обороны",
			"Пушечный робот",
			"Ракетный робот",
			"Лазерный робот",
			"Плазменный робот",
			"Разведывательный робот",
			"Абордажный робот"
		};
		// Six armor sides in the order forward, rear, left, right, above, below; the German and
		// Russian tables follow that order.
		ArmorLocations = new string[6]
		{
			"Forward",
			"Rear",
			"Left",
			"Right",
			"Above",
			"Below"
		};
		ArmorLocations1 = new string[6]
		{
			"Front",
			"Heck",
			"Links",
			"Rechts",
			"Oberseite",
			"Unterseite"
		};
		ArmorLocations2 = new string[6]
		{
			"Передний",
			"Задний",
			"Левый",
			"Правый",
			"Верхний",
			"Нижний"
		};
		// Twelve skills, with the same order kept in Skills1 and Skills2.
		Skills = new string[12]
		{
			"Leadership",
			"Hacking",
			"Power Management",
			"Sensors",
			"Beam Weapons",
			"Kinetic Weapon",
			"Guided Weapon",
			"Other Weapon",
			"Cargo Organizer",
			"Propulsion Engineer",
			"Structural Engineer",
			"Trader"
		};
		Skills1 = new string[12]
		{
			"Führungsqualität",
			"Hacken",
			"Energieverwaltung",
			"Sensoren",
			"Strahlen Waffen",
			"Kinetische Waffen",
			"Lenk Waffen",
			"Sonstige Waffen",
			"Fracht Organisation",
			"Maschineningenieur",
			"Strukturingenieur",
			"Händler"
		};
		Skills2 = new string[12]
		{
			"Лидерство",
			"Взлом",
			"Энергетика",
			"Радары",
			"Лучевые орудия",
			"Кинетические орудия",
			"Наводящиеся орудия",
			"Прочие орудия",
			"Логистика",
			"Инженер-двигателист",
			"Инженер-конструктор",
			"Торговец"
		};
	}

	public static TradeStuff GetInstance()
	{
		if (instance == null)
		{
			// FindObjectOfType returns an active loaded TradeStuff or null, so with none in the
			// scene this returns null and the search repeats on the next call.
			instance = (TradeStuff)UnityEngine.Object.FindObjectOfType(typeof(TradeStuff));
		}
		return instance;
	}

	public virtual void Main()
	{
	}
}
