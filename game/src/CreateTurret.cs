/*
 * Turns stored prefab file paths into names for loading from Resources.
 */
using UnityEngine;

public class CreateTurret : MonoBehaviour {

    public int BaseNumber;
    public int TurretNumber;

    public string[] BaseFiles;
    public string[] TurretFiles;

    public Transform BaseTrans;
    public Transform TurretTrans;

    public virtual string GetModule(string[] ModuleFiles, int numb)
    {
        MonoBehaviour.print(ModuleFiles.Length + " " +numb);
        string path = ModuleFiles[numb];
        string prefabName = path;
        // "Assets\Resources\Turrets\Base1.prefab" keeps "\Turrets\Base1.prefab", then loses the
        // extension and leading separator, returning "Turrets/Base1". The path needs "Resources"
        // and a later dot.
        prefabName = path.Substring(path.IndexOf("Resources") + 9);
        prefabName = prefabName.Substring(0, prefabName.LastIndexOf("."));
        prefabName = prefabName.Substring(1);
        prefabName = prefabName.Replace("\\", "/");
        return prefabName;
    }

    public virtual void SetBaseModule()
    {
    }

    public virtual void Main () {
	}
}
