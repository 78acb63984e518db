/*
 * Fills in a display name and description for a buildable or tradable item from localized text,
 * chosen by a language index saved in PlayerPrefs. Start and GetName both read the saved language
 * and run the SetLanguage coroutine, which writes Name and Description in place; GetName then
 * returns Name. Drone objects take their name from the TradeStuff drone lists, picked by keywords
 * in the GameObject name. Other objects scan a text resource line by line for a TraName entry that
 * matches either LocalizationID or the object's name. When a ShipStats component is present, the
 * found name is also copied into its TypeName.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[System.Serializable()]
public class FactoryInfo : MonoBehaviour
{
    public string Name = string.Empty;
    public string Description = string.Empty;
    public Texture image;
    public float TimeToCreate = 10;
    public int AmountCreated = 1;
    public int MineralCost = 10;
    public int BaseBuyCost = 10;
    public float BaseStoreChance = 0.5f;
    /// <summary>
    /// Both per-item trade arrays start with 50 slots.
    /// </summary>
    public UnityScript.Lang.Array TradeName = new UnityScript.Lang.Array(50);
    public int[] AmountToCreate = new int[50];
    public bool AddToConstruction;
    public bool AvailableforRandomSale = true;
    public int index = -1;
    public int MaterialCost;
    /// <summary>
    /// SetLanguage searches for this as the text "TraName : " followed by the number, so the
    /// default gives "TraName : -1".
    /// </summary>
    public int LocalizationID = -1;
    /// <summary>
    /// Values 0, 1 and 2 select the base, "1"-suffixed and "2"-suffixed text resources and the
    /// matching drone lists; Start and GetName overwrite this field from PlayerPrefs.
    /// </summary>
    public int Language;
    public virtual void Start()
    {
        // PlayerPrefs returns the current field value when no "Language" key was ever saved, so
        // the inspector value acts as the default.
        Language = PlayerPrefs.GetInt("Language", Language);
        StartCoroutine_Auto(SetLanguage(Language));
    }
    public virtual string GetName()
    {
        // StartCoroutine runs SetLanguage at once up to its first yield, so Name is already
        // updated when it is returned here; only a multi-line module Description can keep growing
        // over later frames.
        Language = PlayerPrefs.GetInt("Language", Language);
        StartCoroutine(SetLanguage(Language));
        return Name;
    }
    public virtual IEnumerator SetLanguage(int val)
    {
        // Objects carrying a ModuleBase component are skipped entirely, so this coroutine leaves
        // their Name and Description unchanged.
        if (( !(bool) (transform.GetComponent(typeof(ModuleBase)))  )) 
        {
            // The keyword checks are not exclusive, so when the name holds several keywords the
            // last match in this order wins; for example, a name containing both "Laser" and
            // "Recon" ends on index 6.
            if (transform.name.Contains("Drone")) 
            {
                // Language 0 reads droneTextList, 1 reads droneTextList1 and 2 reads
                // droneTextList2; any other value leaves Name as it was.
                if (val == 0) 
                {
                    if (transform.name.Contains("Utility"))
                    {
                        Name = TradeStuff.droneTextList[0];
                    }
                    if (transform.name.Contains("Defense"))
                    {
                        Name = TradeStuff.droneTextList[1];
                    }
                    if (transform.name.Contains("Cannon"))
                    {
                        Name = TradeStuff.droneTextList[2];
                    }
                    if (transform.name.Contains("Missile"))
                    {
                        Name = TradeStuff.droneTextList[3];
                        
                    }
                    if (transform.name.Contains("Laser"))
                    {
                        Name = TradeStuff.droneTextList[4];
                    }
                    if (transform.name.Contains("Plasma"))
                    {
                        Name = TradeStuff.droneTextList[5];
                        
                    }
                    if (transform.name.Contains("Recon"))
                    {
                        Name = TradeStuff.droneTextList[6];
                        
                    }
                    if (transform.name.Contains("Boarding"))
                    {
                        Name = TradeStuff.droneTextList[7];
                        
                    }
                }
                if (val == 1) 
                {
                    if (transform.name.Contains("Utility"))
                    {
                        Name = TradeStuff.droneTextList1[0];
                    }
                    if (transform.name.Contains("Defense"))
                    {
                        Name = TradeStuff.droneTextList1[1];
                    }
                    if (transform.name.Contains("Cannon"))
                    {
                        Name = TradeStuff.droneTextList1[2];
                    }
                    if (transform.name.Contains("Missile"))
                    {
                        Name = TradeStuff.droneTextList1[3];
                        
                    }
                    if (transform.name.Contains("Laser"))
                    {
                        Name = TradeStuff.droneTextList1[4];
                    }
                    if (transform.name.Contains("Plasma"))
                    {
                        Name = TradeStuff.droneTextList1[5];
                        
                    }
                    if (transform.name.Contains("Recon"))
                    {
                        Name = TradeStuff.droneTextList1[6];
                        
                    }
                    if (transform.name.Contains("Boarding"))
                    {
                        Name = TradeStuff.droneTextList1[7];
                        
                    }
                }
                if (val == 2) 
                {
                    if (transform.name.Contains("Utility"))
                    {
                        Name = TradeStuff.droneTextList2[0];
                    }
                    if (transform.name.Contains("Defense"))
                    {
                        Name = TradeStuff.droneTextList2[1];
                    }
                    if (transform.name.Contains("Cannon"))
                    {
                        Name = TradeStuff.droneTextList2[2];
                    }
                    if (transform.name.Contains("Missile"))
                    {
                        Name = TradeStuff.droneTextList2[3];
                        
                    }
                    if (transform.name.Contains("Laser"))
                    {
                        Name = TradeStuff.droneTextList2[4];
                    }
                    if (transform.name.Contains("Plasma"))
                    {
                        Name = TradeStuff.droneTextList2[5];
                        
                    }
                    if (transform.name.Contains("Recon"))
                    {
                        Name = TradeStuff.droneTextList2[6];
                        
                    }
                    if (transform.name.Contains("Boarding"))
                    {
                        Name = TradeStuff.droneTextList2[7];
                        
                    }
                }
                // The drone path ends here without reading a text file, setting the Language field
                // or touching Description.
                yield break;
            }
            Language = val;
            string info = null;
            string filename = null;
            // Objects with a SpaceShip component read the Ships resource and take the ship parsing
            // path further down, while all others read the combined modules-and-ships resource.
            if (( (bool) (transform.GetComponent(typeof(SpaceShip))) ))
            {
                filename = "TextFiles/Ships";
            }
            else
            {
                filename = "TextFiles/Modules and ships";
            }
            TextAsset textasset = null;
            // Language 1 or 2 appends that digit to the resource name; for example, a ship with
            // language 2 loads "TextFiles/Ships2".
            if (Language == 0)
            {
                textasset = (TextAsset)Resources.Load(filename, typeof(TextAsset));
            }
            if (Language == 1)
            {
                textasset = (TextAsset)Resources.Load(filename + "1", typeof(TextAsset));
            }
            if (Language == 2)
            {
                textasset = (TextAsset)Resources.Load(filename + "2", typeof(TextAsset));
            }
            // If the localized resource is absent, or Language is outside 0 to 2 so nothing was
            // loaded, the base-language file is used instead.
            if (! (bool) (textasset) )
            {
                textasset = (TextAsset)Resources.Load(filename, typeof(TextAsset));
            }
            info = textasset.text;
            string[] infosplitted = null;
            // Indexing "\n" with [0] gives the newline character, so each array entry is one line
            // of the text asset.
            infosplitted = info.Split("\n"[0]);
            // In the module path nrstep stays equal to the index of the current line s, so
            // infosplitted[nrstep + 1] is the line right after it.
            int nrstep = 0;
            if (( !(bool) (transform.GetComponent(typeof(SpaceShip))) ))
            {
                foreach (string s in infosplitted)
                {
                    if (s.Contains("TraName : " + LocalizationID))
                    {
                        // The code reads an entry as the TraName line, then a name line with its
                        // first 7 characters skipped, then a description line with its first 14
                        // characters skipped.
                        Name = infosplitted[nrstep + 1].Substring(7);
                        Description = string.Empty;
                        Description = infosplitted[nrstep + 2].Substring(14);
                        // Following lines are appended to Description with no separator until one
                        // contains "****" or "Type:", and the coroutine waits one frame after each
                        // appended line.
                        while (true)
                        {
                            if (infosplitted[nrstep + 3].Contains("****") || infosplitted[nrstep + 3].Contains("Type:"))
                            {
                                break;
                            }
                            Description = Description + infosplitted[nrstep + 3];
                            nrstep += 1;
                            yield return null;
                        }
                        // TypeName is written only when a ShipStats component exists on this
                        // object.
                        if (( (bool) (transform.GetComponent(typeof(ShipStats))) )) 
                        {
                            ((ShipStats)transform.GetComponent(typeof(ShipStats))).TypeName = Name;
                        }
                        // An ID match overwrites anything set by an earlier name match and then
                        // ends the scan.
                        break;
                    }
                    else
                    {
                        // This fallback matches a TraName line that also contains transform.name.
                        // It does not stop the loop, so a later line that passes either test
                        // replaces the values it sets.
                        if (s.Contains("TraName") && s.Contains(transform.name)) 
                        {
                            Name = infosplitted[nrstep + 1].Substring(7);
                            Description = string.Empty;
                            Description = infosplitted[nrstep + 2].Substring(14);
                            // In this case the description line holds a key into a second
                            // resource, loaded with the same language suffix and fallback as
                            // above; infosplitted still holds the first file, so the scan goes on
                            // over its lines.
                            filename = "TextFiles/Module descriptions";
                            if (Language == 0)
                            {
                                textasset = (TextAsset)Resources.Load(filename, typeof(TextAsset));
                            }
                            if (Language == 1)
                            {
                                textasset = (TextAsset)Resources.Load(filename + "1", typeof(TextAsset));
                            }
                            if (Language == 2)
                            {
                                textasset = (TextAsset)Resources.Load(filename + "2", typeof(TextAsset));
                            }
                            if (! (bool) (textasset) )
                            {
                                textasset = (TextAsset)Resources.Load(filename, typeof(TextAsset));
                            }
                            info = textasset.text;
                            // The key is the description text minus its first 4 characters,
                            // trimmed, with a colon added, so "xxxxArmor " gives "Armor:".
                            // Description becomes the text after the first occurrence of that key
                            // up to the next "#", trimmed and with tabs removed.
                            string searchfor = Description.Substring(4).Trim();
                            string ss = searchfor + ":";
                            int descriptionStart = info.IndexOf(ss) + ss.Length;
                            Description = info.Substring(descriptionStart);
                            Description = Description.Substring(0, Description.IndexOf("#"));
                            Description = Description.Trim();
                            Description = Description.Replace("\t", string.Empty);
                        }
                        nrstep += 1;
                    }
                }
                yield break;
            }
            else
            {
                // Here nrstep starts at 1, so infosplitted[nrstep] is already the line after s;
                // the name and first description lines are at nrstep and nrstep + 1.
                nrstep = 1;
                foreach (string s in infosplitted)
                {
                    // A matched ship entry sets Name and TypeName before Description. The loop has
                    // no break, so scanning runs to the last line and a later match would replace
                    // these values.
                    if (s.Contains("TraName : " + LocalizationID))
                    {
                        Name = infosplitted[nrstep].Substring(7);
                        if (( (bool) (transform.GetComponent(typeof(ShipStats))) )) 
                        {
                            ((ShipStats)transform.GetComponent(typeof(ShipStats))).TypeName = Name;
                        }
                        Description = string.Empty;
                        Description = infosplitted[nrstep + 1].Substring(14);
                        // This loop never yields, so the whole ship path finishes inside the
                        // StartCoroutine call.
                        while (true)
                        {
                            if (infosplitted[nrstep + 2].Contains("****") || infosplitted[nrstep + 2].Contains("Type:"))
                            {
                                break;
                            }
                            Description = Description + infosplitted[nrstep + 2];
                            nrstep += 1;
                        }
                    }
                    nrstep += 1;
                }
            }
            yield break;
        }
    }
    public virtual void Main()
    {
    }
}
