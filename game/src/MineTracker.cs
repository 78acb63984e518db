/*
 * Keeps the resource counts for a mining mission and writes them into the sibling MissionScript's
 * text. Start reads the saved language, falling back to the serialized Language, and SetLanguage
 * loads that language's label file and trade names. Once the mission is accepted, FactUpdate sets
 * MissionText to MissionTextOrg followed by a heading and one line per resource with a positive
 * count. SetData only stores counts, so the text changes on the next FactUpdate.
 */
using UnityEngine;


[System.Serializable]
public class MineTracker : MonoBehaviour {

	public int Language;
	
	public int OrgMineWater;
	public int OrgMineMinerals;
	public int OrgMineRareMinerals;
	public int OrgMineFission;
	public int OrgMineCombust;
	public int OrgMineFood;
	public int OrgMineRobotics;
	public int OrgMineLuxuries;
	public int OrgMineSlaves;
	public int OrgMineNarcotics;
	public int OrgMineComputerparts;
	public int OrgMineBioTech;

	public string Mineralsleft_ = "Minerals left";
	public string Water_, Minerals_,Rareminerals_,Fission_,Combustables_,Food_,Robotics_,Luxuries_,Slaves_,Narcotics_,Biotech_;

	// Use this for initialization
	public void Start () {
		Language = PlayerPrefs.GetInt("Language", Language);
		
		SetLanguage(Language);
		
		FactUpdate();
		
	}
	
	public void SetLanguage(int val) {
		Language = val;
		// Only the chosen language's slot is filled, and txtAsset[val] is read below, so val must
		// be 0, 1 or 2.
		TextAsset[] txtAsset = new TextAsset[3];	
		
		string[] tradeNames = null;	
		
		// Language 0 loads this file; languages 1 and 2 load it with a 1 or 2 appended.
		string path = "TextFiles/"+"Buttons & Labels";
		if(Language == 0) {
			txtAsset[0] = (TextAsset) Resources.Load(path, typeof(TextAsset));
			tradeNames = (string[])TradeStuff.TradeName.ToBuiltin(typeof(string));
		}
		if(Language == 1){
			txtAsset[1] = (TextAsset) Resources.Load(path +"1", typeof(TextAsset));
			tradeNames = (string[])TradeStuff.TradeName1.ToBuiltin(typeof(string));
		}
		if(Language == 2){
			txtAsset[2] = (TextAsset) Resources.Load(path +"2", typeof(TextAsset));
			tradeNames = (string[])TradeStuff.TradeName2.ToBuiltin(typeof(string));
		}
		
		string txt = txtAsset[val].text;		
		string[] textLines = null;	
				textLines = txt.Split('\n'); 
		
		
		// The heading is the 292nd line of the file.
		Mineralsleft_ = textLines[291];
		Water_ = tradeNames[0];
		Minerals_ = tradeNames[1];
		Rareminerals_ = tradeNames[2];
		Fission_ = tradeNames[3];
		// Trade-name indexes don't follow field order: combustables is 10, food 4, narcotics 9,
		// biotech 11.
		Combustables_ = tradeNames[10];
		Food_= tradeNames[4];
		Robotics_= tradeNames[5];
		Luxuries_= tradeNames[6];
		Slaves_= tradeNames[7];
		
		Narcotics_ = tradeNames[9];
		Biotech_ = tradeNames[11];

	}
	
	public void FactUpdate() {
		if(!((MissionScript) ((transform).GetComponent(typeof(MissionScript)))).MissionAcceptedByPlayer) return;
				
		string newText = ((MissionScript) ((transform).GetComponent(typeof(MissionScript)))).MissionTextOrg;		
		
		// With water 5, fission 2 and the rest 0, the text gains a blank line, the heading with a
		// colon, then water and fission lines such as "Water : 5", each on its own line.
		newText +="\n"+"\n"+Mineralsleft_+":\n";
		
			
				
		if(OrgMineWater > 0) newText +=Water_+" : "+OrgMineWater+"\n";
		if(OrgMineMinerals > 0) newText +=Minerals_+" : "+OrgMineMinerals+"\n";
		if(OrgMineRareMinerals > 0) newText +=Rareminerals_+" : "+OrgMineRareMinerals+"\n";
		if(OrgMineFission > 0) newText +=Fission_+" : "+OrgMineFission+"\n";
		if(OrgMineCombust > 0) newText +=Combustables_+" : "+OrgMineCombust+"\n";
		if(OrgMineFood > 0) newText +=Food_+" : "+OrgMineFood+"\n";
		if(OrgMineRobotics > 0) newText +=Robotics_+" : "+OrgMineRobotics+"\n";
		if(OrgMineLuxuries > 0) newText +=Luxuries_+" : "+OrgMineLuxuries+"\n";
		if(OrgMineSlaves > 0) newText +=Slaves_+" : "+OrgMineSlaves+"\n";
		if(OrgMineNarcotics > 0) newText +=Narcotics_+" : "+OrgMineNarcotics+"\n";
		if(OrgMineBioTech > 0) newText +=Biotech_+" : "+OrgMineBioTech+"\n";

		((MissionScript) ((transform).GetComponent(typeof(MissionScript)))).MissionText = newText;
	}
	
	
	/// <summary>
	/// Parameters follow the field order, with computer parts between narcotics and biotech.
	/// </summary>
	public void SetData(int MineW, int MineM, int MineR, int MineF, int MineC, int MineFood, int MineRobot, int MineLux, int MineSlaves, int MineNarc, int MineComp, int MineBio) {
		OrgMineWater = MineW;
		OrgMineMinerals = MineM;
		OrgMineRareMinerals = MineR;
		OrgMineFission = MineF;
		OrgMineCombust = MineC;
		OrgMineFood = MineFood;
		OrgMineRobotics = MineRobot;
		OrgMineLuxuries = MineLux;
		OrgMineSlaves = MineSlaves;
		OrgMineNarcotics = MineNarc;
		OrgMineComputerparts = MineComp;
		OrgMineBioTech = MineBio;
	}
			
	
}
