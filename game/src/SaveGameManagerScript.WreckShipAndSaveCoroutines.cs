/*
 * Runs the save manager's multi-frame load and save passes as Unity coroutines built on Boo
 * generator enumerators. Each MoveNext is a small state machine: the default state does setup,
 * state 2 resumes after a per-frame yield and advances an index, and state 1 means finished. The
 * wreck and ship loaders read id arrays from the ES2 save file and rebuild one object per frame,
 * raising BoolWrecksLoaded or BoolShipsLoaded once the last id is handled. The module loader
 * clears the player's modules and inventory and rebuilds modules from stored entries. The asteroid
 * saver writes one asteroid per frame, and the two save starters slow time briefly, then freeze it
 * and write the save.
 */
using System;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;

public partial class SaveGameManagerScript : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Each call builds a new enumerator, so every coroutine run starts again from the setup step.
    /// </summary>
    public virtual System.Collections.IEnumerator LoadAllWrecks()
    {
        return new LoadAllWrecksGenerator(this).GetEnumerator();
    }

    internal sealed partial class LoadAllWrecksGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal sealed partial class LoadAllWrecksEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            /// <summary>
            /// One call per frame: setup or resume, then at most one LoadWreck call before yielding
            /// again.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        // Raises the flag only on the resume that follows the last id; with three
                        // ids, the flag turns true on the third resume, when index is 2, just
                        // before index becomes 3 and the loop ends.
                        if (index == manager.WrecksIds.Length - 1)
                            manager.BoolWrecksLoaded = true;
                        index++;
                        break;
                    default:
                        manager.BoolWrecksLoaded = false;
                        // With no save file the pass ends at once and BoolWrecksLoaded stays
                        // false.
                        if (!ES2.Exists(manager.filename))
                            return false;
                        UnityEngine.Debug.Log("Loading All Wrecks");
                        manager.WrecksIds = ES2.LoadArray<int>(manager.filename + "?tag=WrecksIds");
                        if (manager.WrecksIds.Length == 0)
                            manager.BoolWrecksLoaded = true;
                        // Captures the objects tagged "Wreck" at this moment, before this pass
                        // calls LoadWreck.
                        manager.AllWrecks = UnityEngine.GameObject.FindGameObjectsWithTag("Wreck");
                        index = 0;
                        break;
                }

                // WrecksIds.Length is read again on every step rather than being cached.
                if (index < manager.WrecksIds.Length)
                {
                    // An id of 0 loads nothing but still takes a frame and still counts toward the
                    // last-index check.
                    if (manager.WrecksIds[index] != 0)
                        manager.LoadWreck(manager.WrecksIds[index]);
                    // Records resume state 2 and yields a default value, which a Unity coroutine
                    // treats as waiting one frame.
                    return YieldDefault(2);
                }

                // Marks the enumerator finished, so any later MoveNext hits case 1 and returns
                // false.
                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class LoadPlayerModulesGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal SaveGameManagerScript manager;

        public LoadPlayerModulesGenerator(SaveGameManagerScript self_)
        {
            manager = self_;
        }

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new SaveGameManagerScript.LoadPlayerModulesGenerator.LoadPlayerModulesEnumerator(manager);
        }

        [Serializable]
        internal sealed class LoadPlayerModulesEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            /// <summary>
            /// Locals kept as fields so their values survive between frames of MoveNext.
            /// </summary>
            internal UnityEngine.GameObject module;
            internal int moduleId;
            internal string prefabName;
            internal UnityEngine.Transform playerModules;
            internal UnityEngine.Transform child;
            internal System.Collections.IEnumerator childEnumerator;
            internal UnityEngine.Transform inventoryItem;
            internal System.Collections.IEnumerator inventoryEnumerator;
            internal UnityEngine.GameObject prefab;
            internal int index;
            internal string[] entries;
            internal int count;
            internal SaveGameManagerScript manager;

            public LoadPlayerModulesEnumerator(SaveGameManagerScript self_)
            {
                manager = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        index++;
                        break;
                    default:
                        // Each stored entry has the form "id:prefabName".
                        manager.AllPlayerModules = ES2.LoadArray<string>(manager.filename + "?tag=StoredPlayerModules");
                        module = null;
                        moduleId = 0;
                        prefabName = null;
                        playerModules = UnityEngine.GameObject.FindGameObjectWithTag("PlayerModules").transform;
                        childEnumerator = UnityRuntimeServices.GetEnumerator(UnityEngine.GameObject.FindGameObjectWithTag("PlayerModules").transform);
                        // Unity's Destroy takes effect at the end of the frame, so the children
                        // stay in place while this loop walks them.
                        while (childEnumerator.MoveNext())
                        {
                            object current = childEnumerator.Current;
                            if (!(current is UnityEngine.Transform))
                                current = RuntimeServices.Coerce(current, typeof(UnityEngine.Transform));
                            child = (UnityEngine.Transform)current;
                            UnityEngine.Object.Destroy(child.gameObject);
                            UnityRuntimeServices.Update(childEnumerator, child);
                        }

                        // Clears every child of the object named "PlayerInventory" the same way,
                        // so inventory items do not remain alongside the rebuilt modules.
                        inventoryEnumerator = UnityRuntimeServices.GetEnumerator(UnityEngine.GameObject.Find("PlayerInventory").transform);
                        while (inventoryEnumerator.MoveNext())
                        {
                            object current = inventoryEnumerator.Current;
                            if (!(current is UnityEngine.Transform))
                                current = RuntimeServices.Coerce(current, typeof(UnityEngine.Transform));
                            inventoryItem = (UnityEngine.Transform)current;
                            UnityEngine.Object.Destroy(inventoryItem.gameObject);
                            UnityRuntimeServices.Update(inventoryEnumerator, inventoryItem);
                        }

                        prefab = null;
                        index = 0;
                        // Entries and count are fixed here, so the loop covers the array as loaded
                        // in this setup step.
                        entries = manager.AllPlayerModules;
                        count = entries.Length;
                        break;
                }

                if (index < count)
                {
                    // For "17:Laser", IndexOf gives 2, so moduleId is 17 and prefabName is
                    // "Laser"; an entry with no colon makes IndexOf return -1 and Substring throw.
                    moduleId = int.Parse(entries[index].Substring(0, entries[index].IndexOf(":")));
                    prefabName = entries[index].Substring(entries[index].IndexOf(":") + 1);
                    prefab = manager.AllPrefs.ReturnObj(prefabName);
                    // An unknown prefab name creates nothing, but the entry still uses a frame and
                    // the index still advances.
                    if ((bool)prefab)
                    {
                        // The prefab is looked up a second time by name for the Instantiate call.
                        module = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(manager.AllPrefs.ReturnObj(prefabName));
                        module.transform.parent = playerModules;
                        // Parented under the PlayerModules transform, then placed at the world
                        // origin.
                        module.transform.position = UnityEngine.Vector3.zero;
                        // Armor is tested first, so a module with an Armor component gets its
                        // saved state under "ArmorScript" and any other under "ModuleScript".
                        if ((bool)module.GetComponent(typeof(Armor)))
                            manager.LoadScript(moduleId, module.GetComponent(typeof(Armor)) as Armor, "ArmorScript");
                        else
                            manager.LoadScript(moduleId, module.GetComponent(typeof(ModuleBase)) as ModuleBase, "ModuleScript");
                        // Copies the prefab's name so the "(Clone)" suffix that Instantiate adds
                        // is dropped and later checks by name match.
                        module.name = manager.AllPrefs.ReturnObj(prefabName).name;
                        if (module.name == "Ship AI" && (bool)UnityEngine.GameObject.Find("Ship AI"))
                            ((ShipAI)UnityEngine.GameObject.Find("Ship AI").GetComponentInChildren(typeof(ShipAI))).CheckIfIHaveAWrongParent();
                        // PlayerPrefs.GetInt returns 0 when no "Language" key is stored;
                        // FactoryInfo's SetLanguage is an IEnumerator, so it runs as its own
                        // coroutine on the manager.
                        if ((bool)module.GetComponent(typeof(ModuleBase)))
                            ((ModuleBase)module.GetComponent(typeof(ModuleBase))).SetLanguage(UnityEngine.PlayerPrefs.GetInt("Language"));
                        else if ((bool)module.GetComponent(typeof(FactoryInfo)))
                            manager.StartCoroutine_Auto(((FactoryInfo)module.GetComponent(typeof(FactoryInfo))).SetLanguage(UnityEngine.PlayerPrefs.GetInt("Language")));
                        // Every rebuilt module ends up inactive once its state and language are
                        // set.
                        module.SetActive(false);
                    }

                    return YieldDefault(2);
                }

                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class SaveAllMineralAsteroidsAutoGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal SaveGameManagerScript manager;

        public SaveAllMineralAsteroidsAutoGenerator(SaveGameManagerScript self_)
        {
            manager = self_;
        }

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new SaveGameManagerScript.SaveAllMineralAsteroidsAutoGenerator.SaveAllMineralAsteroidsAutoEnumerator(manager);
        }

        [Serializable]
        internal sealed class SaveAllMineralAsteroidsAutoEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            internal int index;
            internal SaveGameManagerScript manager;

            public SaveAllMineralAsteroidsAutoEnumerator(SaveGameManagerScript self_)
            {
                manager = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        index++;
                        break;
                    default:
                        // The saved count is the full array length, including entries later
                        // skipped as null or destroyed.
                        ES2.Save((object)manager.AllAsteroids.length, manager.filename + "?tag=AllAsteroidsCount");
                        index = 0;
                        break;
                }

                // AllAsteroids.length is read again on every step, and one asteroid is saved per
                // frame.
                if (index < manager.AllAsteroids.length)
                {
                    // Null or destroyed entries convert to false and are skipped without saving,
                    // though they still use a frame.
                    if (RuntimeServices.ToBool(manager.AllAsteroids[index]))
                    {
                        // A parented asteroid is saved under its parent's name; an unparented one
                        // is saved under "Root".
                        if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(manager.AllAsteroids[index], "transform"), "parent")))
                        {
                            object asteroidTransform = UnityRuntimeServices.GetProperty(manager.AllAsteroids[index], "transform");
                            if (!(asteroidTransform is UnityEngine.Transform))
                                asteroidTransform = RuntimeServices.Coerce(asteroidTransform, typeof(UnityEngine.Transform));
                            object parentName = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(manager.AllAsteroids[index], "transform"), "parent"), "name");
                            if (!(parentName is string))
                                parentName = RuntimeServices.Coerce(parentName, typeof(string));
                            manager.SaveMineralAsteroid((UnityEngine.Transform)asteroidTransform, (string)parentName);
                        }
                        else
                        {
                            object asteroidTransform = UnityRuntimeServices.GetProperty(manager.AllAsteroids[index], "transform");
                            if (!(asteroidTransform is UnityEngine.Transform))
                                asteroidTransform = RuntimeServices.Coerce(asteroidTransform, typeof(UnityEngine.Transform));
                            manager.SaveMineralAsteroid((UnityEngine.Transform)asteroidTransform, "Root");
                        }
                    }

                    return YieldDefault(2);
                }

                // AsteroidIds is written only after every entry has been visited, so it holds
                // whatever the SaveMineralAsteroid calls left in it.
                ES2.Save((System.Array)manager.AsteroidIds, manager.filename + "?tag=AsteroidIds");
                YieldDefault(1);
                return false;
            }
        }
    }

    public virtual System.Collections.IEnumerator LoadAllShips()
    {
        return new LoadAllShipsGenerator(this).GetEnumerator();
    }

    [Serializable]
    internal sealed class LoadAllShipsGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal SaveGameManagerScript manager;

        public LoadAllShipsGenerator(SaveGameManagerScript self_)
        {
            manager = self_;
        }

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new SaveGameManagerScript.LoadAllShipsGenerator.LoadAllShipsEnumerator(manager);
        }

        [Serializable]
        internal sealed class LoadAllShipsEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            internal int count;
            internal int index;
            internal SaveGameManagerScript manager;

            public LoadAllShipsEnumerator(SaveGameManagerScript self_)
            {
                manager = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        if (index == count - 1)
                            manager.BoolShipsLoaded = true;
                        index++;
                        break;
                    default:
                        manager.BoolShipsLoaded = false;
                        if (!ES2.Exists(manager.filename))
                            return false;
                        manager.ObjIds = ES2.LoadArray<int>(manager.filename + "?tag=SpaceShipIds");
                        count = manager.ObjIds.Length;
                        // As in the wreck loader, an empty id list never reaches the resume branch.
                        if (count == 0)
                            manager.BoolShipsLoaded = true;
                        UnityEngine.Debug.Log("Loading " + manager.ObjIds.Length + " ships");
                        index = 0;
                        break;
                }

                if (index < count)
                {
                    if (manager.ObjIds[index] != 0)
                        manager.LoadPrefab(manager.ObjIds[index]);
                    return YieldDefault(2);
                }

                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class StartSaveGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal SaveGameManagerScript manager;

        public StartSaveGenerator(SaveGameManagerScript self_)
        {
            manager = self_;
        }

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new SaveGameManagerScript.StartSaveGenerator.StartSaveEnumerator(manager);
        }

        [Serializable]
        internal sealed class StartSaveEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            internal float startTime;
            internal SaveGameManagerScript manager;

            public StartSaveEnumerator(SaveGameManagerScript self_)
            {
                manager = self_;
            }

            /// <summary>
            /// Waits a short real-time delay at reduced speed, then freezes the game and saves
            /// under SaveGameNameStr.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        break;
                    default:
                        // realtimeSinceStartup ignores timeScale, so the wait below lasts the same
                        // real time at any game speed.
                        startTime                  = UnityEngine.Time.realtimeSinceStartup;
                        // The game runs at one tenth of normal speed during the wait rather than
                        // stopping at once.
                        UnityEngine.Time.timeScale = 0.1f;
                        break;
                }

                // If startTime is 12.0, each frame yields again until real time reaches 12.1, then
                // the save runs.
                if (UnityEngine.Time.realtimeSinceStartup < startTime + 0.1f)
                    return YieldDefault(2);

                // Time is fully stopped before NewSaveGame is called, so the game does not advance
                // while the save is written.
                UnityEngine.Time.timeScale = 0.0f;
                manager.NewSaveGame(manager.SaveGameNameStr, false);
                YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class StartSaveOverwriteGenerator : Boo.Lang.GenericGenerator<object>
    {
        internal SaveGameManagerScript manager;

        public StartSaveOverwriteGenerator(SaveGameManagerScript self_)
        {
            manager = self_;
        }

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new SaveGameManagerScript.StartSaveOverwriteGenerator.StartSaveOverwriteEnumerator(manager);
        }

        [Serializable]
        internal sealed class StartSaveOverwriteEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            internal float startTime;
            internal SaveGameManagerScript manager;

            public StartSaveOverwriteEnumerator(SaveGameManagerScript self_)
            {
                manager = self_;
            }

            /// <summary>
            /// Same timing as StartSaveEnumerator; only the save name passed to NewSaveGame
            /// differs.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        break;
                    default:
                        startTime                  = UnityEngine.Time.realtimeSinceStartup;
                        UnityEngine.Time.timeScale = 0.1f;
                        break;
                }

                if (UnityEngine.Time.realtimeSinceStartup < startTime + 0.1f)
                    return YieldDefault(2);

                UnityEngine.Time.timeScale = 0.0f;
                // Uses SaveGameFileNameStringOverWrite, so the save goes under that stored name
                // instead of SaveGameNameStr.
                manager.NewSaveGame(manager.SaveGameFileNameStringOverWrite, false);
                YieldDefault(1);
                return false;
            }
        }
    }
}
