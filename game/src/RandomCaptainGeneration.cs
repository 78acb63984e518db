/*
 * Sets which skills count as primary from the chosen Profession when the component starts, then
 * levels the character up once each time TestLevelGain is switched on. A level-up runs as a
 * coroutine: primary skills are raised in turns until primaryskillincrease points are spent, and
 * whatever is left of TotalpointsPerLevel goes to random skills, one point per frame.
 * SkillPrimaryBool and Skills are parallel arrays, so the same index names the same skill in both.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RandomCaptainGeneration : MonoBehaviour {

	public ProfessionOpts Profession;

	/// <summary>
	/// One flag per entry of Skills; a true flag makes that skill primary.
	/// </summary>
	public bool[] SkillPrimaryBool = new bool[11];


	public int[] Skills = new int[] { 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30 };
	
	public int PlayerCharacterLevel;
	public int primaryskillincrease = 6;
	public int secondaryskillincrease = 1;
	public int TotalpointsPerLevel = 10;
	public int CharLevel;
	
	public bool TestLevelGain;
	
	// Use this for initialization
	public virtual void Start () {
	    SelectPrimaryFromProfession();
	}
	
	public virtual void SelectPrimaryFromProfession () {
		// Custom keeps whatever flags were set in the Inspector, because only the other
		// professions clear the array before setting their own.
		if (Profession != ProfessionOpts.Custom) {
			int i = 0;
			for (i = 0; i < SkillPrimaryBool.Length; i++) {
				SkillPrimaryBool[i] = false;
			}
		}

		switch (Profession) {
			case ProfessionOpts.Pirate:
				SkillPrimaryBool[3] = true;
				SkillPrimaryBool[5] = true;
				break;
			case ProfessionOpts.TerranAlliance:
				SkillPrimaryBool[1] = true;
				SkillPrimaryBool[4] = true;
				SkillPrimaryBool[0] = true;
				break;
			case ProfessionOpts.NewMars:
				SkillPrimaryBool[1] = true;
				SkillPrimaryBool[4] = true;
				break;
			case ProfessionOpts.Mercenary:
				SkillPrimaryBool[1] = true;
				SkillPrimaryBool[7] = true;
				SkillPrimaryBool[5] = true;
				break;
			case ProfessionOpts.Trader:
				SkillPrimaryBool[8] = true;
				SkillPrimaryBool[7] = true;
				SkillPrimaryBool[10] = true;
				break;
			case ProfessionOpts.CargoRunner:
				SkillPrimaryBool[8] = true;
				SkillPrimaryBool[7] = true;
				SkillPrimaryBool[10] = true;
				break;
			case ProfessionOpts.Tinkerer:
				SkillPrimaryBool[8] = true;
				SkillPrimaryBool[2] = true;
				SkillPrimaryBool[10] = true;
				break;
			case ProfessionOpts.DataAnalyst:
				SkillPrimaryBool[9] = true;
				SkillPrimaryBool[2] = true;
				break;
			case ProfessionOpts.Smuggler:
				SkillPrimaryBool[2] = true;
				SkillPrimaryBool[8] = true;
				SkillPrimaryBool[3] = true;
				break;
			default:
				break;
		}
	}

	public virtual void Update () {
		if(TestLevelGain){
			// The flag is cleared at once, so one toggle starts only one coroutine.
			StartCoroutine(GainLevel());
			TestLevelGain = false;
		}
	}

	public virtual IEnumerator GainLevel () {
		CharLevel++;

		var skillcount = TotalpointsPerLevel;
		var pskillcnt = primaryskillincrease;

		// If no skill is primary this is false, and all the level's points go to random skills.
		var I = System.Array.IndexOf(SkillPrimaryBool, true) >= 0;
		while(I){

			// Each primary gets one point per pass until pskillcnt reaches zero. For example, a
			// Pirate (primaries 3 and 5) with increase 6 finishes after three passes: each primary
			// gains 3, and 4 of the 10 points remain.
			for(int i = 0; i < SkillPrimaryBool.Length; i++){
				if(SkillPrimaryBool[i]){
					Skills[i]++;
					skillcount--;
					pskillcnt--;

				}
				if(pskillcnt <= 0){
					I = false;
					break;
				}
			}
			yield return null;
		}
		
		// The integer Random.Range excludes its upper bound, so any index of Skills can be picked,
		// primaries included.
		while(skillcount > 0){
			var rand = Random.Range(0, Skills.Length);
			Skills[rand]++;
			skillcount--;
			yield return null;
		}
	}

	public virtual void GetPerks () {
		
	}
}
