/*
 * Holds the captain voice lines as one AudioClip array per kind of event, plus the text assets
 * that go with them. The arrays start with whatever the Unity inspector assigned. SetVoice
 * replaces them with clips loaded at runtime from Resources subfolders of the voice that
 * VoiceIndex picks. VoiceIndex must be set before SetVoice is called, and anything that reads the
 * arrays afterwards sees the reloaded clips.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Serializable MonoBehaviour, so the public arrays and VoiceIndex are saved with the component and
/// can be edited in the inspector until SetVoice overwrites them.
/// </summary>
[Serializable]
public class CaptainAudioCtrl : MonoBehaviour
{
	public AudioClip[] MoveOrders;

	public AudioClip[] StopOrders;

	public AudioClip[] LookOrders;

	public AudioClip[] LootOrders;

	public AudioClip[] MineOrders;

	public AudioClip[] AttackOrders;

	public AudioClip[] EnemySpotted;

	/// <summary>
	/// SetVoice never reloads this array, so it keeps only what the inspector assigned.
	/// </summary>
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

	/// <summary>
	/// SetVoice fills this with every TextAsset under the voice's root folder rather than per
	/// category, so nothing here ties a text asset to a particular clip array.
	/// </summary>
	public TextAsset[] TextForAudio;

	/// <summary>
	/// These are folder names under Sounds/VoiceRecordings/Captains in Resources, and each is
	/// concatenated into the load path, so it must match a folder name exactly. There are eleven
	/// entries, so the valid VoiceIndex values are 0 through 10.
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

	/// <summary>
	/// SetVoice reads this as an index into VoiceChoices. It defaults to 0, the first entry, and
	/// any value outside 0..10 makes SetVoice throw IndexOutOfRangeException before anything is
	/// loaded.
	/// </summary>
	public int VoiceIndex;

	public virtual void SetVoice()
	{
		// The lookup comes first, so a bad index fails before any array has been replaced. For
		// example, VoiceIndex 1 gives "Terran1F", and the first path becomes
		// "Sounds/VoiceRecordings/Captains/Terran1F/MoveOrders".
		string voiceName = VoiceChoices[VoiceIndex];
		// LoadAll with a type filter returns only AudioClip objects under that Resources path, so
		// the cast in the loop succeeds. When nothing is found the result is empty and the field
		// becomes a zero-length array, so any code that indexes into it must handle length 0.
		UnityEngine.Object[] loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName + "/MoveOrders", typeof(AudioClip));
		// The copy loops share i, and it is reset to 0 before each one. Without the reset, if
		// MoveOrders loaded 3 clips, the first Negative write would go to index 3 and throw for a
		// Negative array of 3 or fewer.
		int i = 0;
		// Each field gets a fresh array sized to its load result, which discards any
		// inspector-assigned clips.
		MoveOrders = new AudioClip[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			MoveOrders[i] = (AudioClip)asset;
			i++;
		}
		loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName + "/Negative", typeof(AudioClip));
		i = 0;
		Negative = new AudioClip[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			Negative[i] = (AudioClip)asset;
			i++;
		}
		// Folder names do not always match field names. LootOrders comes from GatherLootOrders,
		// and further down EnemyDestroyObj comes from EnemyDestroyed, ShipDestroyed from
		// Damage/Destruction, ScanOrders from Radar/Scanning and OutOfCargoSpace from Cargo/Full.
		loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName + "/GatherLootOrders", typeof(AudioClip));
		i = 0;
		LootOrders = new AudioClip[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			LootOrders[i] = (AudioClip)asset;
			i++;
		}
		loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName + "/AttackOrders", typeof(AudioClip));
		i = 0;
		AttackOrders = new AudioClip[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			AttackOrders[i] = (AudioClip)asset;
			i++;
		}
		loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName + "/StopOrders", typeof(AudioClip));
		i = 0;
		StopOrders = new AudioClip[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			StopOrders[i] = (AudioClip)asset;
			i++;
		}
		loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName + "/LookOrders", typeof(AudioClip));
		i = 0;
		LookOrders = new AudioClip[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			LookOrders[i] = (AudioClip)asset;
			i++;
		}
		loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName + "/MineOrders", typeof(AudioClip));
		i = 0;
		MineOrders = new AudioClip[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			MineOrders[i] = (AudioClip)asset;
			i++;
		}
		loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName + "/EnemySpotted", typeof(AudioClip));
		i = 0;
		EnemySpotted = new AudioClip[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			EnemySpotted[i] = (AudioClip)asset;
			i++;
		}
		loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName + "/EnemyDestroyed", typeof(AudioClip));
		i = 0;
		EnemyDestroyObj = new AudioClip[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			EnemyDestroyObj[i] = (AudioClip)asset;
			i++;
		}
		// This folder name contains a space, and the path must match it exactly or the array comes
		// back empty.
		loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName + "/Ship Selected", typeof(AudioClip));
		i = 0;
		ShipSelected = new AudioClip[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			ShipSelected[i] = (AudioClip)asset;
			i++;
		}
		// The damage arrays come from nested folders under Damage, each loaded on its own, so a
		// clip sits only in the array for its exact subfolder.
		loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName + "/Damage/Armor", typeof(AudioClip));
		i = 0;
		ArmorDamage = new AudioClip[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			ArmorDamage[i] = (AudioClip)asset;
			i++;
		}
		loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName + "/Damage/Structure", typeof(AudioClip));
		i = 0;
		StructureDamage = new AudioClip[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			StructureDamage[i] = (AudioClip)asset;
			i++;
		}
		loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName + "/Damage/Structure50", typeof(AudioClip));
		i = 0;
		StructureDamage50 = new AudioClip[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			StructureDamage50[i] = (AudioClip)asset;
			i++;
		}
		loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName + "/Damage/Structure25", typeof(AudioClip));
		i = 0;
		StructureDamage25 = new AudioClip[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			StructureDamage25[i] = (AudioClip)asset;
			i++;
		}
		loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName + "/Damage/General", typeof(AudioClip));
		i = 0;
		GeneralDamage = new AudioClip[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			GeneralDamage[i] = (AudioClip)asset;
			i++;
		}
		// RepairStructure, RepairGeneral and RepairStop come from subfolders of RepairOrders, and
		// the General starting and stopping clips live in separate folders.
		loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName + "/RepairOrders/Structure", typeof(AudioClip));
		i = 0;
		RepairStructure = new AudioClip[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			RepairStructure[i] = (AudioClip)asset;
			i++;
		}
		loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName + "/Armor", typeof(AudioClip));
		i = 0;
		RepairArmor = new AudioClip[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			RepairArmor[i] = (AudioClip)asset;
			i++;
		}
		loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName + "/RepairOrders/General/Starting", typeof(AudioClip));
		i = 0;
		RepairGeneral = new AudioClip[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			RepairGeneral[i] = (AudioClip)asset;
			i++;
		}
		loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName + "/RepairOrders/General/Stopping", typeof(AudioClip));
		i = 0;
		RepairStop = new AudioClip[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			RepairStop[i] = (AudioClip)asset;
			i++;
		}
		loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName + "/OutOfRange", typeof(AudioClip));
		i = 0;
		OutOfRange = new AudioClip[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			OutOfRange[i] = (AudioClip)asset;
			i++;
		}
		loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName + "/OutOfPower", typeof(AudioClip));
		i = 0;
		OutOfPower = new AudioClip[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			OutOfPower[i] = (AudioClip)asset;
			i++;
		}
		loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName + "/Damage/Destruction", typeof(AudioClip));
		i = 0;
		ShipDestroyed = new AudioClip[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			ShipDestroyed[i] = (AudioClip)asset;
			i++;
		}
		loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName + "/Radar/Scanning", typeof(AudioClip));
		i = 0;
		ScanOrders = new AudioClip[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			ScanOrders[i] = (AudioClip)asset;
			i++;
		}
		loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName + "/Cargo/Full", typeof(AudioClip));
		i = 0;
		OutOfCargoSpace = new AudioClip[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			OutOfCargoSpace[i] = (AudioClip)asset;
			i++;
		}
		// This load runs on the voice's root folder with a TextAsset filter, so the audio clips in
		// the same tree are left out and only text assets fill TextForAudio.
		loaded = Resources.LoadAll("Sounds/VoiceRecordings/Captains/" + voiceName, typeof(TextAsset));
		i = 0;
		TextForAudio = new TextAsset[loaded.Length];
		foreach (UnityEngine.Object asset in loaded)
		{
			TextForAudio[i] = (TextAsset)asset;
			i++;
		}
	}

	/// <summary>
	/// Has an empty body, so calling it has no effect.
	/// </summary>
	public virtual void Main()
	{
	}
}
