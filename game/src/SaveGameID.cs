using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class SaveGameID : MonoBehaviour
{

    /// <summary>
    /// Save id of this object; -1 means none, and FindObjectFromSaveGID returns null for -1. Save
    /// tags are built from it, so Awake reads the saved state for whatever id the object holds at
    /// that moment.
    /// </summary>
    public int SaveGID = -1;
    public int SceneNumber;
    /// <summary>
    /// Set once Start has given the object an id, or when GetId settles on one; a later Start then
    /// skips asking for a new id.
    /// </summary>
    public bool Added;
    /// <summary>
    /// When true, GetId exits at once and keeps the current id; GetHighestId clears it before
    /// starting GetId.
    /// </summary>
    public bool IDStick;
    /// <summary>
    /// Filled in Awake from the manager's MiscFilename; LoadScript reads this field, not the
    /// filename argument passed to LoadMiscellaneous.
    /// </summary>
    public string filename;

    /// <summary>
    /// Restores saved state before Start runs, but only for objects placed in the scene that the
    /// filters below accept and only when a save file exists.
    /// </summary>
    public void Awake()
    {
        if (Application.loadedLevelName == "TutorialScene")
        {
            return;
        }
        // Instantiated copies carry "Clone" in their name and are never loaded here.
        if (transform.name.Contains("Clone"))
        {
            return;   
        }
        if (!GameObject.Find("SaveGameManager"))
        {
            return;
        }
        bool CanAdd = true;

        // Ships, missions and wreck, loot, debris or minerable objects are left out of this load.
        if (transform.GetComponent(typeof(SpaceShip)) || transform.GetComponent(typeof(MissionScript)) || transform.tag == "Wreck" || transform.tag == "Loot" || transform.tag == "Debris" || transform.tag == "Minerable")
        {
            CanAdd = false;
        }
        
        if (transform.parent)
        {
            if(transform.parent.name == "MissionHandler" || transform.parent.name == "Encounters")
            {
                CanAdd = false;
            }
            // Checked after the parent-name test, so an object with this name is loaded even under
            // MissionHandler or Encounters; it still needs a parent.
            if(transform.name == "Needed Sacrifice")
            {
                CanAdd = true;
            }
        }
        if (!CanAdd)
        {
            return;
        }

        if (GameObject.Find("SaveGameManager"))
        {
            filename = ((SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).MiscFilename;
        }
        else
        {
            return;
        }

        if (string.IsNullOrEmpty(filename))
        {
            return;
        }

        // Without an existing file there is nothing to read, so the object keeps its scene values.
        if (!ES2.Exists(filename))
        {
            return;
        }
        LoadMiscellaneous(SaveGID, filename);
    }

    /// <summary>
    /// Gives the object an id unless it already has one, then reports that id to
    /// GameSettings.SetHighest.
    /// </summary>
    public void Start()
    {
        // A player that already holds an id ends here and skips the SetHighest call below.
        if (Added)
        {
            if (transform.tag == "Player")
            {
                return;
            }
        }
        if (transform.parent)
        {
            // Objects under any parent whose name contains "Formation" get no id here and are not
            // reported.
            if (transform.parent.name.Contains("Formation"))
            {
                return;
            }
        }
        if (!Added)
        {
            // May start the GetId coroutine, which changes SaveGID over later frames after
            // SetHighest below has already seen the first value.
            GetHighestId();
        }
        Added = true;

        if (GameObject.Find("Game"))
        {
            ((GameSettings)GameObject.Find("Game").GetComponent(typeof(GameSettings))).SetHighest(SaveGID);
        }
        if (transform.tag == "Player")
        {
            print("SAVEGAMEID START " + SaveGID);
        }
    }
    /// <summary>
    /// Each saved value sits under a tag made of the file name, "?tag=", the id and a suffix; with
    /// id 42, a file "save" and suffix "Prefab" the key is "save?tag=42Prefab".
    /// </summary>
    public virtual void LoadMiscellaneous(int RootID, string filename)
    {
        string Type = null;
        // The Prefab entry marks that this id was saved at all; without it nothing else is read.
        if (!ES2.Exists(filename + "?tag=" + RootID + "Prefab"))
        {
            return;
        }
        Type = ES2.Load<string>(filename + "?tag=" + RootID + "Prefab");
        // Id 1024 keeps its scene transform and only gets the other data loaded.
        if (RootID != 1024)
        {
            ES2.Load<Transform>(filename + "?tag=" + RootID + "Transform", transform);
        }
        // Velocities are only set on non-kinematic bodies; a missing velocity entry is logged and
        // the rest of the load still runs.
        if (GetComponent<Rigidbody>() && !GetComponent<Rigidbody>().isKinematic)
        {
            try
            {
                GetComponent<Rigidbody>().velocity = ES2.Load<Vector3>(filename + "?tag=" + RootID + "RigidVelocity");
                GetComponent<Rigidbody>().angularVelocity = ES2.Load<Vector3>(filename + "?tag=" + RootID + "RigidAngVelocity");
            }
            catch (System.Exception)
            {
                Debug.Log("Rigidbody Load Error " + name);
            }
        }

        MonoBehaviour[] Scripts = GetComponents<MonoBehaviour>();
        for (int M = 0; M < Scripts.Length; M++)
        {
            // Each script's fields are stored under its type name plus "Script", for example
            // "42ShipStatsScript" for a component type ShipStats.
            LoadScript(RootID, GetComponent((Scripts[M].GetType())), (Scripts[M].GetType()).Name + "Script");
        }
    }

    /// <summary>
    /// Copies saved "fieldName:value" strings back into the public fields of one component, picking
    /// the parser from the runtime type of the field's current value.
    /// </summary>
    public virtual void LoadScript(int RootID, object Script, string ToLoad)
    {
        string[] TempArray = null;
        try
        {
            if (ES2.Exists(filename + "?tag=" + RootID + ToLoad))
            {
                TempArray = ES2.LoadArray<string>(filename + "?tag=" + RootID + ToLoad);
            }
            else
            {
                return;
            }
            // Fields are looked up on the runtime type, so names in the save must match public
            // fields of that component exactly.
            System.Type RScript = Script.GetType();

            string load = string.Empty;
            string[] SavedItems = null;
            int i = 0;
            bool TransferData = false;

            foreach (string Data in TempArray)
            {
                // Splits at the first colon only, so array values may contain further colons; an
                // entry with no colon throws and ends this component's load through the outer
                // catch.
                load = Data.Substring(0, Data.IndexOf(":"));

                string ConvertString = Data.Substring(Data.IndexOf(":") + 1);
                object SetableValue = null;
                int ArrayLength = 0;

                System.Reflection.FieldInfo FieldType = RScript.GetField(load);

                try
                {
                    // A field with a null current value throws here, and the inner catch then
                    // skips just that entry.
                    object Original = FieldType.GetValue(Script);
                    string StringType = Original.GetType().Name;
                    StringType.Trim();
                    // The array cases below share this counter in their for loops, so it is reset
                    // for every entry.
                    i = 0;

                    switch (StringType)
                    {
                        case "String":

                            SetableValue = ConvertString;
                            TransferData = true;
                            break;
                        case "Int32":

                            SetableValue = int.Parse(ConvertString);
                            TransferData = true;
                            break;
                        case "Boolean":
                    
                            SetableValue = bool.Parse(ConvertString);
                            TransferData = true;
                            break;
                        case "Single":

                            SetableValue = float.Parse(ConvertString);
                            TransferData = true;
                            break;
                        case "Vector3":

                            // Expects the "(x, y, z)" text of a Vector3: the first and last
                            // characters are dropped, then the text is split on commas; "(1.5, 0,
                            // -2)" gives 1.5, 0 and -2.
                            string[] VectorValues = ConvertString.Substring(1, ConvertString.Length - 2).Split(","[0]);
                            float x = float.Parse(VectorValues[0]);
                            float y = float.Parse(VectorValues[1]);
                            float z = float.Parse(VectorValues[2]);
                            SetableValue = new Vector3(x, y, z);
                            TransferData = true;
                            break;
                        case "State":

                            SetableValue = System.Enum.Parse(typeof(State), ConvertString);
                            TransferData = true;
                            break;
                        case "MovementState":

                            SetableValue = System.Enum.Parse(typeof(MovementState), ConvertString);
                            TransferData = true;
                            break;

                        case "WStance":

                            SetableValue = System.Enum.Parse(typeof(WStance), ConvertString);
                            TransferData = true;
                            break;
                        case "Type":

                            SetableValue = System.Enum.Parse(typeof(Type), ConvertString);
                            TransferData = true;
                            break;                    
                        case "TriggerOn":

                            SetableValue = System.Enum.Parse(typeof(TriggerOn), ConvertString);
                            TransferData = true;
                            break;                    
                        case "Array":

                            // Items are stored with a colon after each one, so the last piece
                            // after splitting is empty and is dropped: "a:b:" splits into three
                            // pieces and gives a two-item array {"a","b"}.
                            SavedItems = ConvertString.Split(":"[0]);
                            ArrayLength = SavedItems.Length - 1;

                            if (load == "ArmorLocation")
                            {
                                TransferData = false;
                            }
                            if (load == "ModulesBaseList")
                            {
                                TransferData = false;
                            }

                            SetableValue = new string[ArrayLength];
                            if (ArrayLength > 0)
                            {
                                for (; i < ArrayLength; i++)
                                {
                                    ((string[])SetableValue)[i] = SavedItems[i];
                                }
                                TransferData = true;
                            }
                            // With no colon in the value, the raw text is stored instead of an
                            // array.
                            if (ArrayLength == 0)
                            {
                                TransferData = true;
                                SetableValue = ConvertString;
                            }

                            break;
                        case "String[]":

                            SavedItems = ConvertString.Split(":"[0]);
                            // Same colon-ended format as above; "x:" becomes a one-item array.
                            ArrayLength = SavedItems.Length - 1;
                            if (ArrayLength > 0)
                            {
                                TransferData = true;
                            }
                            SetableValue = new string[ArrayLength];
                            for (; i < ArrayLength; i++)
                            {
                                ((string[])SetableValue)[i] = SavedItems[i].ToString();
                            }
                            TransferData = true;
                            break;

                        case "Int32[]":

                            // "3:5:" becomes {3, 5}; an empty value gives length zero, leaves
                            // TransferData false and keeps the old array.
                            SavedItems = ConvertString.Split(":"[0]);
                            ArrayLength = SavedItems.Length - 1;
                            if (ArrayLength > 0)
                            {
                                TransferData = true;
                            }
                            SetableValue = new int[ArrayLength];
                            for (; i < ArrayLength; i++)
                            {
                                ((int[])SetableValue)[i] = int.Parse(SavedItems[i].ToString());
                            }

                            break;
                        case "Single[]":

                            SavedItems = ConvertString.Split(":"[0]);
                            ArrayLength = SavedItems.Length - 1;
                            if (ArrayLength > 0)
                            {
                                TransferData = true;
                            }
                            SetableValue = new float[ArrayLength];
                            for (; i < ArrayLength; i++)
                            {
                                ((float[])SetableValue)[i] = float.Parse(SavedItems[i].ToString());
                            }
                            TransferData = true;
                            break;
                        case "Boolean[]":

                            SavedItems = ConvertString.Split(":"[0]);
                            ArrayLength = SavedItems.Length - 1;
                            SetableValue = new bool[ArrayLength];
                            for (; i < ArrayLength; i++)
                            {
                                // Only the exact text "True" becomes true; any other text, "true"
                                // included, becomes false.
                                if (SavedItems[i] == "True")
                                {
                                    ((bool[])SetableValue)[i] = true;
                                }
                                else
                                {
                                    ((bool[])SetableValue)[i] = false;
                                }
                            }
                            TransferData = true;
                            break;
                        case "GameObject":

                            // The saved value is another object's save id; if no object in the
                            // scene holds it, the field is left as it is.
                            GameObject NewObject = FindObjectFromSaveGID(int.Parse(ConvertString));
                            if (NewObject == null)
                            {
                                SetableValue = null;
                                TransferData = false;
                            }
                            else
                            {
                                SetableValue = NewObject;
                                TransferData = true;
                            }
                            break;
                        case "Transform":

                            Transform NewTransform = FindObjectFromSaveGID(int.Parse(ConvertString)).transform;
                            if (NewTransform == null)
                            {
                                SetableValue = null;
                                TransferData = false;
                                print("Value not found for" + ConvertString + "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                            }
                            else
                            {
                                SetableValue = NewTransform;
                                TransferData = true;
                                print("Value found for " + ConvertString + "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                            }
                            break;
                    }
                    // This field is never overwritten by a load, whatever its type.
                    if (load == "DifficultyLevel")
                    {
                        TransferData = false;
                    }
                    if (TransferData)
                    {
                        FieldType.SetValue(Script, SetableValue);
                    }
                    // Cleared after every entry so one entry's flag cannot cause the next entry to
                    // be written.
                    TransferData = false;
                }
                catch (System.Exception)
                {

                }
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Scans every SaveGameID in the scene on each call and returns the first one holding the id,
    /// so a lookup costs time linear in the number of saved objects.
    /// </summary>
    public virtual GameObject FindObjectFromSaveGID(int SaveG)
    {
        if (SaveG == -1)
        {
            return null;
        }
        SaveGameID[] ToDestroy = (SaveGameID[])FindObjectsOfType(typeof(SaveGameID));
        for (int i = 0; i < ToDestroy.Length; i++)
        {
            if (ToDestroy[i].SaveGID == SaveG)
            {
                return ToDestroy[i].gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Takes the next counter value from GameSettings; if UnitManager's DoNotLoadList holds that
    /// id, GetId is started to look for a free one.
    /// </summary>
    public virtual void GetHighestId()
    {
        SaveGID = ((GameSettings)GameObject.Find("Game").GetComponent(typeof(GameSettings))).IncrementHighest();
        bool FreeSpot = false;
        if (GameObject.Find("UnitManager"))
        {
            foreach (int f in UnitManager.GetInstance().DoNotLoadList)
            {
                // The list holds the ids as ints (MarkAsNotToLoad, a save's LoadArray<int>).
                if (f == SaveGID)
                {
                    FreeSpot = true;
                }
            }
        }
        if (FreeSpot)
        {
            IDStick = false;
            StartCoroutine(GetId());
        }
    }

    /// <summary>
    /// Searches upward from SceneNumber × 1,000,000 for an id held by no other SaveGameID, no
    /// DoNotLoadList entry and no child of ShipReserves, then stores it in SaveGID.
    /// </summary>
    public virtual IEnumerator GetId()
    {
        int SRNumb = 0;
        if (IDStick)
        {
            yield break;
        }
        print(transform.name + " Getting new id");
        // The list of objects is taken once, so objects created while the search runs are not
        // checked.
        SaveGameID[] AllScripts = (SaveGameID[])FindObjectsOfType(typeof(SaveGameID));
        int SceneNumber = ((GameSettings)GameObject.Find("Game").GetComponent(typeof(GameSettings))).SceneNumber;

        // Scene 3 starts at 3,000,000; if 3,000,000 and 3,000,001 are taken, the loop settles on
        // 3,000,002.
        int numb = (SceneNumber) * 1000000;
        bool found = false;
        SaveGID += numb;

        while (true)
        {
            foreach (SaveGameID f  in AllScripts)
            {
                if (f != this && f.SaveGID == numb)
                {
                    found = true;
                }
            }
            if (GameObject.Find("UnitManager"))
            {
                foreach (int Mnumb  in UnitManager.GetInstance().DoNotLoadList)
                {
                    if (Mnumb == numb)
                    {
                        found = true;
                    }
                }
            }
      
            if(GameObject.Find("ShipReserves"))
            {
                foreach (Transform Trans  in GameObject.Find("ShipReserves").transform)
                {
                    if (Trans.GetComponent(typeof(SaveGameID)))
                    {
                        // A child without SaveGameID keeps the previous child's number in SRNumb
                        // for the comparison below.
                        SRNumb = ((SaveGameID)Trans.GetComponent(typeof(SaveGameID))).SaveGID;
                    }
                    if (SRNumb==numb)
                    {
                        found = true;
                    }
                }
            }
     
            if (found)
            {
                numb = numb + 1;
                found = false;
            }
            else
            {
                SaveGID = numb;
                break;
            }

            // Each taken candidate costs one frame, so n collisions delay the final id by n
            // frames.
            yield return null;
        }
        // Set here as well because Start may have finished before the search did; SaveGID ends as
        // the free candidate in either case.
        Added = true;
        SaveGID = numb;
    }
}
