/*
 * Picks a random display name for a ship from fixed word lists chosen by faction, hull type and
 * language index, or builds a coded designation for the Hydra factions. GetRandomName is the entry
 * point. It stores the language index in the Language field, then walks a faction switch and,
 * inside it, hull-type checks and a language switch. That selects one static array, and a uniform
 * index is drawn from it with UnityEngine.Random. Languages 0 and 1 read the same Latin-script
 * arrays, language 2 reads the arrays whose names end in 3, and any other index yields null. The
 * Hydra path calls RandomChar, which reads the Language field, so it relies on GetRandomName
 * having set that field first.
 */
using System;
using UnityEngine;

[Serializable]
public class RandomShipNames : MonoBehaviour
{
	/// <summary>
	/// Holds a name for this component, but none of the methods here write to it, since
	/// GetRandomName returns its result instead of storing it.
	/// </summary>
	public string RandomResult;

	/// <summary>
	/// The constructor sets this to Pirates, but GetRandomName takes its faction as a string
	/// parameter of the same name. That parameter hides this field inside the method, so the value
	/// stored here does not steer which list is used.
	/// </summary>
	public FactionOpt Faction;

	/// <summary>
	/// GetRandomName's string parameter ShipType hides this field in the same way, so name
	/// selection never reads it.
	/// </summary>
	public Type ShipType;

	/// <summary>
	/// Last language index passed to GetRandomName. RandomChar reads it to choose between the Latin
	/// and Cyrillic alphabets, so it is state shared by the two methods and must be set before
	/// RandomChar is called.
	/// </summary>
	public int Language;

	/// <summary>
	/// Every list is static, so all instances share one copy, and a change made through any
	/// instance is seen by all. The number in new string[N] must equal the element count or the
	/// code does not compile, so adding or removing a name also means updating that number.
	/// </summary>
	[NonSerialized]
	public static string[] RandomPirateFrigateNames = new string[24]
	{
		"Turbulent", "Drunken", "Errant", "Bawdy", "Lawless", "Rowdy", "Reckless", "Violent", "Daring", "Factious",
		"Mutinous", "Impervious", "Rash", "Defiant", "Uncomplying", "Seditious", "Insurgent", "Undisciplined", "Disobedient", "Fractious",
		"Unruly", "Dissentious", "Carcass", "Deadbeat"
	};

	[NonSerialized]
	public static string[] RandomPirateDestroyerNames = new string[19]
	{
		"Barren", "Vicious", "Unrighteous", "Shameful", "Rotten", "Foul", "Nefarious", "Shiftless", "Wicked", "Worthless",
		"Vagabound", "Drifter", "Roamer", "Hobo", "Vagrant", "Tramp", "Rover", "Floater", "Carcass"
	};

	[NonSerialized]
	public static string[] RandomPirateCruiserNames = new string[17]
	{
		"Hideous", "Omnious", "Villainous", "Scandalous", "Terrible", "Fiendish", "Freakish", "Abysmal", "Atrocious", "Callous",
		"Corrupt", "Monstrous", "Infernal", "Horrendous", "Disheaveled", "Reckless", "Disgruntled"
	};

	[NonSerialized]
	public static string[] RandomTAFrigateNames = new string[42]
	{
		"Kuang Yuan", "Kuang Ching", "Tse Tien", "Tse Hai", "Kuang Wu", "Mao Junjie", "Zou Xiaotong", ",Hui Chao-xing", "Kwong Tu", "Zou Xiaotong",
		"Hsueh Hong", "Kuang Chun", "Xin Wenling", "Wah Lien hua", "Wing Qingge", "Fung Meifeng", "Ng Lihua", "Jia Yanlin", "Kwok Te", "Ching Liling",
		"Hwang Niu", "Zong Wenqian", "Ou Qing", "Yip Yuehai", "Su Jiaying", "Hsu Meixiu", "Kam Xiaoli", "Sheng Ai", "Hum Huan", "Jin Qiaolian",
		"Doo Ying", "Ng China", "Hu Tung", "Siu Xueqin", "Pon Li", "Ngo Xiaobo", "Tong Jinjing", "Tsoi Ming-hua", "Siu Hongqi", "To Fa",
		"Ba Yingjie", "Lu Xiang"
	};

	[NonSerialized]
	public static string[] RandomTADestroyerNames = new string[29]
	{
		"Moscow", "Saint Petersburg", "Novosibirsk", "Yekaterinburg", "Samara", "Omsk", "Kazan", "Chelyabinsk", "Ufa", "Volgograd",
		"Perm", "Krasnoyarsk", "Izhevsk", "Barnaul", "Irkutsk", "Tyumen", "Orenburg", "Kursk", "Ulan-Ude", "Tver",
		"Cheboksary", "Tambov", "Saransk", "Vologda", "Taganrog", "Bratsk", "Biysk", "Rybinsk", "Pskov"
	};

	[NonSerialized]
	public static string[] RandomTACruiserNames = new string[65]
	{
		"Hansa", "Amberg", "Adorf", "Augsburg", "Bad Ems", "Bad Elster", "Bad Iburg", "Berlin", "Burg", "Cham",
		"Coswig", "Dieburg", "Dreiech", "Enger", "Engen", "Erkner", "Elsfleth", "Florstadt", "Fehmarn", "Freren",
		"Fulda", "Geisa", "Garding", "Goslar", "Hamburg", "Halle", "Hilden", "Halver", "Husum", "Idstein",
		"Isselburg", "Kamen", "Kamenz", "Krautheim", "Konz", "Kronach", "Kerpen", "Laage", "Lorch", "Lich",
		"Laufen", "Lychen", "Magdala", "Malchow", "Moers", "Mylau", "Merzig", "Naila", "Neubukow", "Norden",
		"Nidda", "Neuffen", "Ostritz", "Oelsnitz", "Oelde", "Parseberg", "Potsdam", "Putbus", "Rains", "Radenburg",
		"Rerik", "Roding", "Speyer", "Schotten", "Starnberg"
	};

	[NonSerialized]
	public static string[] RandomTACorvetteNames = new string[61]
	{
		"Solveig", "Fridgunna", "Freythora", "Aga", "Ragnthora", "Vila", "Borgfinna", "Ketilotta", "Borga", "Sveinhelga",
		"Agfasta", "Guthbjorg", "Arnthora", "Aldkatla", "Asgauta", "Aldkatla", "Aldlatha", "Fridgertha", "Dyrgunna", "Eldgaerdh",
		"Ulfvi", "Disrutha", "Freyeitha", "Fridhelga", "Arnleif", "Herthora", "Elderna", "Alffinna", "Hethinkatla", "Borgthora",
		"Hildidis", "Hera", "Gunnthora", "Kolthora", "Finnvi", "Borgaelfa", "Athalbjorg", "Freykatla", "Siggertha", "Gunnkatla",
		"Geirlatha", "Holmaelfa", "Ketilleif", "Holmvi", "Herdis", "Hethinbera", "Hildierna", "Ragngunna", "Gunnfritha", "Aldgaerdh",
		"Ketilbera", "Geirfritha", "Guddis", "Dyrleif", "Diskatla", "Gudotta", "Herbardur", "Steinmotha", "Gunnfasta", "Steinfinna",
		"Fridrutha"
	};

	[NonSerialized]
	public static string[] RandomTABattleCruiserNames = new string[17]
	{
		"Victorious", "Honorable", "Bounty", "Courageous", "Fantastic", "Effortless", "Elegant", "Impressive", "Novel", "Luminous",
		"Reliable", "Spirited", "Terrific", "Thriving", "Worthy", "Unwavering", "Zealous"
	};

	[NonSerialized]
	public static string[] RandomTABattleShipNames = new string[23]
	{
		"Washington", "New York", "Chicago", "Houston", "San Diego", "Dallas", "San Jose", "Austin", "Phoenix", "El Paso",
		"Destroit", "Fort Worth", "San Francisco", "Memphis", "Boston", "Denver", "Portland", "Oklahoma", "Tuscon", "Las Vegas",
		"Miami", "Tulsa", "Arlington"
	};

	/// <summary>
	/// Serves both the Independent faction and the default branch, so any faction string that no
	/// case matches, including null, draws from this list or from its language-2 counterpart.
	/// </summary>
	[NonSerialized]
	public static string[] RandomIndieAndCivieNames = new string[74]
	{
		"Explorer", "Emerald Rose", "Simple Pleasures", "Affinity III", "Seashell", "Knot A Clue", "Avalon II", "Quiet One", "Swell", "Frequent Flyer",
		"Maggie", "Eagle Claw", "Southern Girl", "Boomerang", "Star Cruiser", "Outlook", "Drastic Plastic", "Gray Matter", "Rum Runner", "Peace Time",
		"Tropical Attitude", "In Deep", "The Lone Ranger", "Constellation Orion", "Out Of Town", "Long Beach", "Rushing Wind", "Hangin' Out", "Little Sister", "Resolute III",
		"Defiance", "Cha Cha", "Country Lady", "Green Eyed Lady", "Backlash", "Sea Brat", "Distant Star", "Miss Bliss", "Rusty Bucket", "Mixed Blessings",
		"The Challenger", "Old Queen", "Get Fuzzy", "Somewhere", "Rag Jag", "Camelot", "Apphire", "Overhappy", "Good Measure", "Sahara Dust",
		"Soaring Eagle", "Blue Bell", "Screamin'", "Dock A Lot", "Crimson Tide", "Silver Moon", "Monique", "Attitude II", "A line down", "Super Wake",
		"Gypsy Soul", "More Quality Time", "Seascape II", "Wayward Star", "Benchmark", "Off The Rocks", "Dirty Hooker", "Inclination", "The Absolute Solution", "Black Seal",
		"Aways Saturday", "Grape Escape", "Best Medicine", "Irish Fever"
	};

	[NonSerialized]
	public static string[] RandomNewMarsCruiserNames = new string[41]
	{
		"Mumbai", "Delhi", "Bangalore", "Hyderabad", "Chennai", "Kolkata", "Ahmedabad", "Surat", "Pune", "Jaipur",
		"Lucknow", "Patna", "Bhopal", "Thane", "Indore", "Nagpur", "Kanpur", "Agra", "Nashik", "Faridabad",
		"Meerut", "Rajkot", "Vasai-Virar", "Varanasi", "Srinagar", "Aurangabad", "Amritsar", "Dhanbad", "Allahabad", "Ranchi",
		"Howrah", "Kota", "Guwahati", "Chandigarh", "Solapur", "Bareilly", "Salem", "Bikaner", "Guntur", "Saharanpur",
		"Jamshedpur"
	};

	[NonSerialized]
	public static string[] RandomNewMarsFrigateNames = new string[60]
	{
		"Tatini", "Esha", "Surabhi", "Parvani", "Sourabhi", "Jabeen", "Ikshu", "Cauvery", "Subhadra", "Riti",
		"Narois", "Bhanuja", "Vijul", "Harsha", "Kamna", "Alisha", "Kusumlata", "Kadhiroli", "Bhamini", "Ruchira",
		"Ilavalagi", "Vyanjana", "Keya", "Geeti", "Mudra", "Kavita", "Phoolan", "Mahima", "Laboni", "Bhakti",
		"Shyamala", "Raviprabha", "Suhaila", "Adithi", "Vidyul", "Neelabja", "Dhanashri", "Nita", "Manikuntala", "Shefali",
		"Chayana", "Latha", "Jamuna", "Nilima", "Aashika", "Milana", "Lakshmishree", "Nadira", "Elili", "Mitali",
		"Gudiya", "Banhi", "Vasudhara", "Aghanashini", "Karunamayi", "Manisha", "Radhika", "Harita", "Seemanti", "Kalyani"
	};

	/// <summary>
	/// The language-2 counterparts start here, one per Latin-script list, each named with the
	/// suffix 3 and picked only when lang is 2. Every draw uses the chosen array's own Length, so a
	/// list here does not have to match its partner's size.
	/// </summary>
	[NonSerialized]
	public static string[] RandomPirateFrigateNames3 = new string[24]
	{
		"Беспокойный", "Пьяница", "Скиталец", "Вульгарный", "Непокорный", "Буйный", "Беспечный", "Неистовый", "Дерзкий", "Враждебный",
		"Мятежный", "Невосприимчивый", "Безрассудный", "Строптивый", "Неуступчивый", "Бунтарь", "Бушующий", "Непослушный", "Упрямый", "Вздорный",
		"Бешеный", "Сварливый", "Туша", "Тунеядец"
	};

	[NonSerialized]
	public static string[] RandomPirateDestroyerNames3 = new string[19]
	{
		"Пустой", "Злобный", "Неправедный", "Позорный", "Испорченный", "Бесчестный", "Подлый", "Беспомощный", "Нечестивый", "Ничтожный",
		"Блуждающий", "Бродяга", "Скиталец", "Бездомный", "Странник", "Путник", "Кочевник", "Перекати-поле", "Туша"
	};

	[NonSerialized]
	public static string[] RandomPirateCruiserNames3 = new string[17]
	{
		"Отвратительный", "Грозный", "Злодей", "Скандалист", "Ужасный", "Враждебный", "Капризный", "Отвратительный", "Свирепый", "Бесчувственный",
		"Испорченный", "Чудовищный", "Адский", "Устрашающий", "Растрепанный", "Беспечный", "Недовольный"
	};

	[NonSerialized]
	public static string[] RandomTAFrigateNames3 = new string[42]
	{
		"Куан Юань", "Куан Чинг", "Цзе Тянь", "Цзе Хай", "Куан Ву", "Мао Цзюньцзе", "Цзоу Сяотун", "Хуэй Чао-син", "Квонг Ту", "Цзоу Сяотун",
		"Сюэ Хун", "Куан Чунь", "Синь Венлинг", "Ва Лиен Хуа", "Винг Циньце", "Фунг Мэйфэн", "Нг Лихуа", "Цзя Яньлинь", "Квок Тэ", "Чинг Лилин",
		"Хван Ню", "Цзун Вэньцянь", "Оу Цин", "Ип Юэхай", "Су Цзяин", "Сю Мэйсю", "Кам Сяоли", "Шэн Аи", "Хум Хуань", "Цзинь Цяолянь",
		"Ду Ин", "Нг Чина", "Ху Тун", "Цао Сюэцинь", "Пон Ли", "Нго Сяобо", "Тун Цзиньцзин", "Цой Минг-хуа", "Цао Хунци", "То Фа",
		"Ба Инцзе", "Лу Сян"
	};

	[NonSerialized]
	public static string[] RandomTADestroyerNames3 = new string[29]
	{
		"Москва", "Санкт- Петербург", "Новосибирск", "Екатеринбург", "Самара", "Омск", "Казань", "Челябинск", "Уфа", "Волгоград",
		"Пермь", "Красноярск", "Ижевск", "Барнаул", "Иркутск", "Тюмень", "Оренбург", "Курск", "Улан-Удэ", "Тверь",
		"Чебоксары", "Тамбов", "Саранск", "Вологда", "Таганрог", "Братск", "Бийск", "Рыбинск", "Псков"
	};

	[NonSerialized]
	public static string[] RandomTACruiserNames3 = new string[65]
	{
		"Ганза", "Амберг", "Адорф", "Аугсбург", "Бад-Эмс", "Бад-Эльстер", " Бад-Ибург", "Берлин", "Бург", "Кам",
		"Косвиг", "Дибург", "Драйайх", "Энгер", "Энген", "Эркнер", "Эльсфлет", "Флорштадт", "Фемарн", "Фререн",
		"Фульда", "Гайза", "Гардинг", "Гослар", "Гамбург", "Галле", "Хильден", "Хальфер", "Хузум", "Идштайн",
		"Иссельбург", "Камен", "Каменц", "Краутхайм", "Конц", "Кронах", "Керпен", "Лаге", "Лорх", "Лих",
		"Лауфен", "Лихен", "Магдала", "Мальхов", "Мерс", "Милау", "Мерциг", "Найла", "Нойбуков", "Норден",
		"Нидда", "Нойффен", "Остриц", "Эльсниц", "Эльде", "Парсберг", "Потсдам", "Путбус", "Райнс", "Радебург",
		"Рерик", "Родинг", "Шпайер", "Шоттен", "Штарнберг"
	};

	[NonSerialized]
	public static string[] RandomTACorvetteNames3 = new string[61]
	{
		"Сольвейг", "Фридгунна", "Фрейтора", "Ага", "Рагнтора", "Вила", "Боргфинна", "Кетилотта", "Борга", "Свенхельга",
		"Агфаста", "Гутбьорг", "Арнтора", "Альдкатла", "Асгаута", "Альдкатла", "Альдлата", "Фридгерта", "Дюргунна", "Эльдгерд",
		"Ульфви", "Дисрута", "Фрейфйта", "Фридхельга", "Арнляйф", "Хертора", "Эльдерна", "Альффинна", "Хетинкатла", "Боргтора",
		"Хильдидис", "Хера", "Гуннтора", "Кольтора", "Финнчи", "Боргаэльфа", "Атальбьорг", "Фрейкатла", "Сиггерта", "Гуннкатла",
		"Гейрлата", "Хольмаэльфа", "Кетиллейф", "Хольмви", "Хердис", "Хетинбера", "Хильдиерна", "Рагнагунна", "Гуннфрита", "Альдгерда",
		"Кетильбера", "Гейрфрита", "Гуддис", "Дюрлейф", "Дискатла", "Гудотта", "Гербардур", "Штайнмота", "Гуннфаста", "Штейнфаста",
		"Фридрута"
	};

	[NonSerialized]
	public static string[] RandomTABattleCruiserNames3 = new string[17]
	{
		"Победоносный", "Достопочтенный", "Щедрый", "Отважный", "Фантастичный", "Непринужденный", "Изящный", "Впечатляющий", "Новый", "Светоносный",
		"Надежный", "Энергичный", "Прекрасный", "Процветающий", "Достойный", "Стойкий", "Усердный"
	};

	[NonSerialized]
	public static string[] RandomTABattleShipNames3 = new string[23]
	{
		"Вашингтон", "Нью-Йорк", "Чикаго", "Хьюстон", "Сан-Диего", "Даллас", "Сан-Хосе", "Остин", "Финикс", "Эль-Пасо",
		"Детройт", "Форт-Уэрт", "Сан-Франциско", "Мемфис", "Бостон", "Денвер", "Портланд", "Оклахома", "Тусон", "Лас-Вегас",
		"Майами", "Талса", "Арлингтон"
	};

	[NonSerialized]
	public static string[] RandomIndieAndCivieNames3 = new string[74]
	{
		"Исследователь", "Изумрудная роза", "Простые удовольствия", "Близость III", "Моллюск", "Путеводная нить", "Авалон II", "Тихушник", "Стиляга", "Летун",
		"Мэгги", "Орлиный коготь", "Южанка", "Бумеранг", "Звездный крейсер", "Бдительный", "Пластичный пластик", "Серое вещество", "Бутлегер", "Мир",
		"Тропики", "Глубина", "Одинокий рейнджер", "Созвездие Ориона", "За город", "Лонг-Бич", "Ураган", "Тусовка", "Сестричка", "Решительный III",
		"Вызов", "Ча-ча-ча", "Селянка", "Зеленоглазка", "Обратная реакция", "Взморье", "Далекая звезда", "Госпожа Блаженство", "Ржавое ведро", "Сомнительные достоинства",
		"Челленджер", "Королева-старушка", "Размытость", "Где-то там", "Прореха", "Камелот", "Сапфир", "Счастье", "Ровный счет", "Пыль Сахары",
		"Парящий орел", "Колокольчик", "Вопящий", "Докер", "Багровый прилив", "Серебряная луна", "Моника", "Отношение II", "На связи", "Пробуждение",
		"Цыганская душа", "Свободное время", "Марина II", "Путеводная звезда", "Мерило", "На скалах", "Старая лодочка", "Предпочтение", "Абсолютное решение", "Черный котик",
		"Вечная суббота", "Виноградный побег", "Лучшее лекарство", "Ирландская лихорадка"
	};

	[NonSerialized]
	public static string[] RandomNewMarsCruiserNames3 = new string[41]
	{
		"Мумбай", "Дели", "Бангалор", "Хайдарабад", "Ченнаи", "Калькутта", "Ахмадабад", "Суран", "Пуна", "Джайпур",
		"Лакхнау", "Патна", "Бхопал", "Тхане", "Индур", "Нагпур", "Канпур", "Агра", "Насик", "Фаридабад",
		"Мирут", "Раджкот", "Васаи-Вирар", "Варанаси", "Срингар", "Аурангабад", "Аритсар", "Дханбад", "Аллахабад", "Ранчи",
		"Ховрах", "Кота", "Гувахати", "Чандигарх", "Солапур", "Барели", "Селам", "Биканер", "Гунтур", "Сахаранпур",
		"Джамшедпур"
	};

	[NonSerialized]
	public static string[] RandomNewMarsFrigateNames3 = new string[60]
	{
		"Татини", "Иша", "Сурабхи", "Парвати", "Сорабхи", "Джабин", "Икшу", "Ковери", "Субхадра", "Рити",
		"Нароис", "Бхануджа", "Виджул", "Харша", "Камна", "Алиша", "Кусумлата", "Кадхироли", "Бхамини", "Ручира",
		"Иливалаги", "Вияньяна", "Кейя", "Гити", "Мудра", "Кавита", "Фулан", "Махима", "Лабони", "Бхати",
		"Шьямала", "РАвипрабха", "Суайла", "Адити", "Видьюл", "Нилабья", "Дханашри", "Нита", "Мникунтала", "Шефали",
		"Чайана", "Латха", "Ямуна", "Нилима", "Аашика", "Милана", "Лакшмишри", "Надира", "Илили", "Митали",
		"Гудья", "Банхи", "Васудхара", "Агханашини", "Карунамайи", "Маниша", "Радика", "Харита", "Симанти", "Кальяни"
	};

	/// <summary>
	/// Holds six Cyrillic words with no Latin-script partner, and GetRandomName's Hydra branch
	/// builds coded designations without reading this array.
	/// </summary>
	[NonSerialized]
	public static string[] RandomHydraNames = new string[6] { "Нарушитель", "Поборник", "Мучитель", "Сотрясатель", "Опустошитель", "Перебежчик" };

	/// <summary>
	/// Alphabet that RandomChar samples for languages 0 and 1.
	/// </summary>
	private string characters;

	/// <summary>
	/// Alphabet that RandomChar samples for language 2.
	/// </summary>
	private string characters2;

	/// <summary>
	/// RandomChar indexes both alphabet strings without a null check, so it depends on this
	/// constructor having assigned them.
	/// </summary>
	public RandomShipNames()
	{
		Faction = FactionOpt.Pirates;
		characters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
		characters2 = "АБбВГДЕЁЖЗИЙКЛМНОПРСТУФХЦЧШЩЪЫЬЭЮЯ";
	}

	/// <summary>
	/// Unity calls Start once before the component's first update, and the body is empty, so names
	/// are produced only when GetRandomName is called.
	/// </summary>
	public virtual void Start()
	{
	}

	/// <summary>
	/// Returns a random name, or null when the language index is outside 0 to 2, or when Pirates or
	/// TerranAlliance get a hull type their branch does not list. Faction and ShipType are compared
	/// with ==, which for strings is ordinal and case-sensitive, so "frigate" does not match
	/// "Frigate". Each draw calls Random.Range(0, array.Length), whose integer form excludes the
	/// upper bound. With 24 pirate frigate names, for example, the index lies in 0 to 23.
	/// </summary>
	public virtual string GetRandomName(string Faction, string ShipType, int lang)
	{
		// Must come before the switch, because the Hydra branch and RandomChar read this field
		// rather than the lang parameter.
		Language = lang;
		// A switch on a null string in C# falls through to default, so a null faction gets a
		// civilian name instead of an exception.
		switch (Faction)
		{
		// Independent names ignore ShipType entirely, so any hull string, even an unknown one,
		// still gets a name.
		case "Independent":
			switch (lang)
			{
			// Cases 0 and 1 are identical and both read the Latin-script list, and only case 2
			// switches to the Cyrillic list.
			case 0:
				return RandomIndieAndCivieNames[UnityEngine.Random.Range(0, RandomIndieAndCivieNames.Length)];
			case 1:
				return RandomIndieAndCivieNames[UnityEngine.Random.Range(0, RandomIndieAndCivieNames.Length)];
			case 2:
				return RandomIndieAndCivieNames3[UnityEngine.Random.Range(0, RandomIndieAndCivieNames3.Length)];
			default:
				return null;
			}
		case "Pirates":
			if (ShipType == "Frigate")
			{
				switch (lang)
				{
				case 0:
					return RandomPirateFrigateNames[UnityEngine.Random.Range(0, RandomPirateFrigateNames.Length)];
				case 1:
					return RandomPirateFrigateNames[UnityEngine.Random.Range(0, RandomPirateFrigateNames.Length)];
				case 2:
					return RandomPirateFrigateNames3[UnityEngine.Random.Range(0, RandomPirateFrigateNames3.Length)];
				default:
					return null;
				}
			}
			if (ShipType == "Destroyer")
			{
				switch (lang)
				{
				case 0:
					return RandomPirateDestroyerNames[UnityEngine.Random.Range(0, RandomPirateDestroyerNames.Length)];
				case 1:
					return RandomPirateDestroyerNames[UnityEngine.Random.Range(0, RandomPirateDestroyerNames.Length)];
				case 2:
					return RandomPirateDestroyerNames3[UnityEngine.Random.Range(0, RandomPirateDestroyerNames3.Length)];
				default:
					return null;
				}
			}
			// Pirates have no separate lists for larger hulls, so cruiser, battlecruiser, carrier
			// and battleship all share the cruiser list. The test spells "Battleship" with a
			// lower-case s, while the Terran Alliance branch tests "BattleShip", and because
			// comparison is case-sensitive each branch accepts only its own spelling.
			if (ShipType == "Cruiser" || ShipType == "BattleCruiser" || ShipType == "Carrier" || ShipType == "Battleship")
			{
				switch (lang)
				{
				case 0:
					return RandomPirateCruiserNames[UnityEngine.Random.Range(0, RandomPirateCruiserNames.Length)];
				case 1:
					return RandomPirateCruiserNames[UnityEngine.Random.Range(0, RandomPirateCruiserNames.Length)];
				case 2:
					return RandomPirateCruiserNames3[UnityEngine.Random.Range(0, RandomPirateCruiserNames3.Length)];
				default:
					return null;
				}
			}
			// Reached for any pirate hull type not listed above, such as "Corvette", which the
			// Terran Alliance branch does accept.
			return null;
		// Terran Alliance checks run in order Frigate, Destroyer, Cruiser, Corvette, BattleCruiser,
		// BattleShip. The first match returns, and a hull that matches none of them gets null.
		case "TerranAlliance":
			// Terran Alliance has a separate list for each of its six hull types, and "Carrier",
			// which the pirate branch accepts, matches none of them.
			if (ShipType == "Frigate")
			{
				switch (lang)
				{
				case 0:
					return RandomTAFrigateNames[UnityEngine.Random.Range(0, RandomTAFrigateNames.Length)];
				case 1:
					return RandomTAFrigateNames[UnityEngine.Random.Range(0, RandomTAFrigateNames.Length)];
				case 2:
					return RandomTAFrigateNames3[UnityEngine.Random.Range(0, RandomTAFrigateNames3.Length)];
				default:
					return null;
				}
			}
			if (ShipType == "Destroyer")
			{
				switch (lang)
				{
				case 0:
					return RandomTADestroyerNames[UnityEngine.Random.Range(0, RandomTADestroyerNames.Length)];
				case 1:
					return RandomTADestroyerNames[UnityEngine.Random.Range(0, RandomTADestroyerNames.Length)];
				case 2:
					return RandomTADestroyerNames3[UnityEngine.Random.Range(0, RandomTADestroyerNames3.Length)];
				default:
					return null;
				}
			}
			// Only the exact string "Cruiser" reaches this list, since "BattleCruiser" has its own
			// check further down.
			if (ShipType == "Cruiser")
			{
				switch (lang)
				{
				case 0:
					return RandomTACruiserNames[UnityEngine.Random.Range(0, RandomTACruiserNames.Length)];
				case 1:
					return RandomTACruiserNames[UnityEngine.Random.Range(0, RandomTACruiserNames.Length)];
				case 2:
					return RandomTACruiserNames3[UnityEngine.Random.Range(0, RandomTACruiserNames3.Length)];
				default:
					return null;
				}
			}
			if (ShipType == "Corvette")
			{
				switch (lang)
				{
				case 0:
					return RandomTACorvetteNames[UnityEngine.Random.Range(0, RandomTACorvetteNames.Length)];
				case 1:
					return RandomTACorvetteNames[UnityEngine.Random.Range(0, RandomTACorvetteNames.Length)];
				case 2:
					return RandomTACorvetteNames3[UnityEngine.Random.Range(0, RandomTACorvetteNames3.Length)];
				default:
					return null;
				}
			}
			if (ShipType == "BattleCruiser")
			{
				switch (lang)
				{
				case 0:
					return RandomTABattleCruiserNames[UnityEngine.Random.Range(0, RandomTABattleCruiserNames.Length)];
				case 1:
					return RandomTABattleCruiserNames[UnityEngine.Random.Range(0, RandomTABattleCruiserNames.Length)];
				case 2:
					return RandomTABattleCruiserNames3[UnityEngine.Random.Range(0, RandomTABattleCruiserNames3.Length)];
				default:
					return null;
				}
			}
			if (ShipType == "BattleShip")
			{
				switch (lang)
				{
				case 0:
					return RandomTABattleShipNames[UnityEngine.Random.Range(0, RandomTABattleShipNames.Length)];
				case 1:
					return RandomTABattleShipNames[UnityEngine.Random.Range(0, RandomTABattleShipNames.Length)];
				case 2:
					return RandomTABattleShipNames3[UnityEngine.Random.Range(0, RandomTABattleShipNames3.Length)];
				default:
					return null;
				}
			}
			// For example, "Carrier" or a lower-case "Battleship" ends here with null.
			return null;
		// Both Hydra factions share one generator and draw from no word list.
		case "Hydra":
		case "RogueHydra":
			// Tests the field, which was set from lang at the top of this method, so here it
			// equals lang.
			if (Language == 0 || Language == 1)
			{
				// Builds "H", a digit, "-", a letter, a digit, "-", a letter, a digit, "-" and a
				// digit, for example "H3-K7-B2-5". Random.Range(0, 9) excludes 9, so each digit is
				// 0 to 8. The concatenation evaluates left to right, so the random calls run in
				// the order written.
				return "H" + UnityEngine.Random.Range(0, 9) + "-" + RandomChar() + UnityEngine.Random.Range(0, 9) + "-" + RandomChar() + UnityEngine.Random.Range(0, 9) + "-" + UnityEngine.Random.Range(0, 9);
			}
			if (Language == 2)
			{
				// Same pattern, but with a Cyrillic leading letter, and RandomChar draws from the
				// Cyrillic alphabet because it sees Language 2.
				return "Х" + UnityEngine.Random.Range(0, 9) + "-" + RandomChar() + UnityEngine.Random.Range(0, 9) + "-" + RandomChar() + UnityEngine.Random.Range(0, 9) + "-" + UnityEngine.Random.Range(0, 9);
			}
			// Language indexes other than 0, 1 and 2 give no designation.
			return null;
		default:
			// Uses the same language mapping as the Independent case, so unrecognised factions are
			// named like civilians.
			switch (lang)
			{
			case 0:
				return RandomIndieAndCivieNames[UnityEngine.Random.Range(0, RandomIndieAndCivieNames.Length)];
			case 1:
				return RandomIndieAndCivieNames[UnityEngine.Random.Range(0, RandomIndieAndCivieNames.Length)];
			case 2:
				return RandomIndieAndCivieNames3[UnityEngine.Random.Range(0, RandomIndieAndCivieNames3.Length)];
			default:
				return null;
			}
		}
	}

	/// <summary>
	/// Draws one letter from the alphabet that matches the Language field, whatever that field
	/// holds at the moment of the call. GetRandomName sets it just before its Hydra branch calls
	/// this method.
	/// </summary>
	public virtual char RandomChar()
	{
		if (Language == 0 || Language == 1)
		{
			// The upper bound passed is Length - 1, and Random.Range excludes it, so the index
			// runs from 0 to Length - 2. With this 26-letter string that is 0 to 24, which covers
			// A through Y.
			return characters[UnityEngine.Random.Range(0, characters.Length - 1)];
		}
		if (Language == 2)
		{
			// The same Length - 1 bound applies here, so indices run from 0 to characters2.Length
			// - 2.
			return characters2[UnityEngine.Random.Range(0, characters2.Length - 1)];
		}
		// Returned for any other language index. The Hydra branch of GetRandomName calls this
		// method only for 0, 1 and 2, so that path never receives it.
		return '\0';
	}

	public virtual void Main()
	{
	}
}
