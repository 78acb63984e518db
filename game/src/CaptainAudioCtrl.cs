using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CaptainAudioCtrl : MonoBehaviour
{
	public AudioClip[] MoveOrders;

	public AudioClip[] StopOrders;

	public AudioClip[] LookOrders;

	public AudioClip[] LootOrders;

	public AudioClip[] MineOrders;

	public AudioClip[] AttackOrders;

	/// <summary>
	/// ContactSpotted, LootOrders-style fields not loaded in SetVoice keep whatever the Inspector
	/// assigned.
	/// </summary>
	public AudioClip[] EnemySpotted;

	public AudioClip[] ContactSpotted;

	public AudioClip[] ArmorDamage;

	public AudioClip[] StructureDamage;

	public AudioClip[] StructureDamage50;

	public AudioClip[] StructureDamage25;

	public AudioClip[] GeneralDamage;

	public AudioClip[] RepairStructure;

	public AudioClip[] RepairArmor;

	public AudioClip[] RepairGeneral;

	public AudioClip[] RepairStop;

	public AudioClip[] OutOfRange;

	public AudioClip[] EnemyDestroyObj;

	public AudioClip[] ShipSelected;

	public AudioClip[] ShipDestroyed;

	public AudioClip[] ScanOrders;

	public AudioClip[] OutOfPower;

	public AudioClip[] OutOfCargoSpace;

	public AudioClip[] Negative;

	public TextAsset[] TextForAudio;

	/// <summary>
	/// Entries are folder names under Sounds/VoiceRecordings/Captains and are selected by
	/// VoiceIndex; reordering them changes which voice an existing index picks.
	/// </summary>
	protected string[] VoiceChoices = new string[11]
	{
		"Terran1M",
		"Terran1F",
		"Gen1F",
		"Gen1M",
		"Gen2F",
		"Gen2M",
		"Pirate1M",
		"Pirate2M",
		"Pirate1F",
		"Mechanical1M",
		"Mechanical1F"
	};

	public int VoiceIndex;

	/// <summary>
	/// Replaces every loaded category array with the clips found for the selected voice. Call it
	/// again after changing VoiceIndex; the arrays do not follow the index by themselves.
	/// </summary>
	public virtual void SetVoice()
	{
		// VoiceIndex must be in 0..10; any other value throws IndexOutOfRangeException before any
		// array is replaced, so the previous voice's clips stay loaded.
		string text = VoiceChoices[VoiceIndex];
		// Resources.LoadAll returns an empty array for a missing folder, so a voice lacking a
		// category gets an empty array rather than null, and callers must check Length before
		// picking a clip.
		UnityEngine.Object[] array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text + "/MoveOrders", typeof(AudioClip));
		int num = 0;
		// Each category array is rebuilt at the loaded size, so switching voices drops any clips
		// assigned in the Inspector; an array with 6 clips is replaced by one sized to the new
		// folder's count, for example 4.
		MoveOrders = new AudioClip[array.Length];
		foreach (UnityEngine.Object obj in array)
		{
			// The cast always succeeds because LoadAll was filtered by typeof(AudioClip).
			MoveOrders[num] = (AudioClip)obj;
			num++;
		}
		array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text + "/Negative", typeof(AudioClip));
		num = 0;
		Negative = new AudioClip[array.Length];
		foreach (UnityEngine.Object obj2 in array)
		{
			Negative[num] = (AudioClip)obj2;
			num++;
		}
		array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text + "/GatherLootOrders", typeof(AudioClip));
		num = 0;
		LootOrders = new AudioClip[array.Length];
		foreach (UnityEngine.Object obj3 in array)
		{
			LootOrders[num] = (AudioClip)obj3;
			num++;
		}
		array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text + "/AttackOrders", typeof(AudioClip));
		num = 0;
		AttackOrders = new AudioClip[array.Length];
		foreach (UnityEngine.Object obj4 in array)
		{
			AttackOrders[num] = (AudioClip)obj4;
			num++;
		}
		array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text + "/StopOrders", typeof(AudioClip));
		num = 0;
		StopOrders = new AudioClip[array.Length];
		foreach (UnityEngine.Object obj5 in array)
		{
			StopOrders[num] = (AudioClip)obj5;
			num++;
		}
		array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text + "/LookOrders", typeof(AudioClip));
		num = 0;
		LookOrders = new AudioClip[array.Length];
		foreach (UnityEngine.Object obj6 in array)
		{
			LookOrders[num] = (AudioClip)obj6;
			num++;
		}
		array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text + "/MineOrders", typeof(AudioClip));
		num = 0;
		MineOrders = new AudioClip[array.Length];
		foreach (UnityEngine.Object obj7 in array)
		{
			MineOrders[num] = (AudioClip)obj7;
			num++;
		}
		array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text + "/EnemySpotted", typeof(AudioClip));
		num = 0;
		EnemySpotted = new AudioClip[array.Length];
		foreach (UnityEngine.Object obj8 in array)
		{
			EnemySpotted[num] = (AudioClip)obj8;
			num++;
		}
		array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text + "/EnemyDestroyed", typeof(AudioClip));
		num = 0;
		EnemyDestroyObj = new AudioClip[array.Length];
		foreach (UnityEngine.Object obj9 in array)
		{
			EnemyDestroyObj[num] = (AudioClip)obj9;
			num++;
		}
		// The folder name contains a space and must match the asset folder exactly; Resources
		// paths are not fuzzy-matched.
		array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text + "/Ship Selected", typeof(AudioClip));
		num = 0;
		ShipSelected = new AudioClip[array.Length];
		foreach (UnityEngine.Object obj10 in array)
		{
			ShipSelected[num] = (AudioClip)obj10;
			num++;
		}
		array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text + "/Damage/Armor", typeof(AudioClip));
		num = 0;
		ArmorDamage = new AudioClip[array.Length];
		foreach (UnityEngine.Object obj11 in array)
		{
			ArmorDamage[num] = (AudioClip)obj11;
			num++;
		}
		array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text + "/Damage/Structure", typeof(AudioClip));
		num = 0;
		StructureDamage = new AudioClip[array.Length];
		foreach (UnityEngine.Object obj12 in array)
		{
			StructureDamage[num] = (AudioClip)obj12;
			num++;
		}
		array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text + "/Damage/Structure50", typeof(AudioClip));
		num = 0;
		StructureDamage50 = new AudioClip[array.Length];
		foreach (UnityEngine.Object obj13 in array)
		{
			StructureDamage50[num] = (AudioClip)obj13;
			num++;
		}
		array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text + "/Damage/Structure25", typeof(AudioClip));
		num = 0;
		StructureDamage25 = new AudioClip[array.Length];
		foreach (UnityEngine.Object obj14 in array)
		{
			StructureDamage25[num] = (AudioClip)obj14;
			num++;
		}
		array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text + "/Damage/General", typeof(AudioClip));
		num = 0;
		GeneralDamage = new AudioClip[array.Length];
		foreach (UnityEngine.Object obj15 in array)
		{
			GeneralDamage[num] = (AudioClip)obj15;
			num++;
		}
		array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text + "/RepairOrders/Structure", typeof(AudioClip));
		num = 0;
		RepairStructure = new AudioClip[array.Length];
		foreach (UnityEngine.Object obj16 in array)
		{
			RepairStructure[num] = (AudioClip)obj16;
			num++;
		}
		// This path sits beside the category folders, not under RepairOrders like the structure
		// and general repair lines, so only clips in the voice's top-level Armor folder land here.
		array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text + "/Armor", typeof(AudioClip));
		num = 0;
		RepairArmor = new AudioClip[array.Length];
		foreach (UnityEngine.Object obj17 in array)
		{
			RepairArmor[num] = (AudioClip)obj17;
			num++;
		}
		array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text + "/RepairOrders/General/Starting", typeof(AudioClip));
		num = 0;
		RepairGeneral = new AudioClip[array.Length];
		foreach (UnityEngine.Object obj18 in array)
		{
			RepairGeneral[num] = (AudioClip)obj18;
			num++;
		}
		array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text + "/RepairOrders/General/Stopping", typeof(AudioClip));
		num = 0;
		RepairStop = new AudioClip[array.Length];
		foreach (UnityEngine.Object obj19 in array)
		{
			RepairStop[num] = (AudioClip)obj19;
			num++;
		}
		array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text + "/OutOfRange", typeof(AudioClip));
		num = 0;
		OutOfRange = new AudioClip[array.Length];
		foreach (UnityEngine.Object obj20 in array)
		{
			OutOfRange[num] = (AudioClip)obj20;
			num++;
		}
		array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text + "/OutOfPower", typeof(AudioClip));
		num = 0;
		OutOfPower = new AudioClip[array.Length];
		foreach (UnityEngine.Object obj21 in array)
		{
			OutOfPower[num] = (AudioClip)obj21;
			num++;
		}
		array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text + "/Damage/Destruction", typeof(AudioClip));
		num = 0;
		ShipDestroyed = new AudioClip[array.Length];
		foreach (UnityEngine.Object obj22 in array)
		{
			ShipDestroyed[num] = (AudioClip)obj22;
			num++;
		}
		array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text + "/Radar/Scanning", typeof(AudioClip));
		num = 0;
		ScanOrders = new AudioClip[array.Length];
		foreach (UnityEngine.Object obj23 in array)
		{
			ScanOrders[num] = (AudioClip)obj23;
			num++;
		}
		array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text + "/Cargo/Full", typeof(AudioClip));
		num = 0;
		OutOfCargoSpace = new AudioClip[array.Length];
		foreach (UnityEngine.Object obj24 in array)
		{
			OutOfCargoSpace[num] = (AudioClip)obj24;
			num++;
		}
		// Loads every TextAsset directly under the voice folder and its subfolders, so text files
		// from all categories end up in one array with no link to a particular clip.
		array = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + text, typeof(TextAsset));
		num = 0;
		TextForAudio = new TextAsset[array.Length];
		foreach (UnityEngine.Object obj25 in array)
		{
			TextForAudio[num] = (TextAsset)obj25;
			num++;
		}
	}

	/// <summary>
	/// Left empty; it runs nothing when called.
	/// </summary>
	public virtual void Main()
	{
	}
}
