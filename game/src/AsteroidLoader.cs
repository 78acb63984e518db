/*
 * Records the pose, prefab choice and rotation speed of each child asteroid, and later rebuilds
 * the asteroids from that record. GetAsteroids fills parallel arrays indexed by child order.
 * LoadAllAsteroids, started from Start, reads AstNumber to pick a prefab and uses the same index
 * into AstPos, AstRot, AstScale and Speed. The arrays must therefore already hold data when the
 * component starts, as serialized fields would.
 */
using System;
using Boo.Lang.Runtime;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class AsteroidLoader : MonoBehaviour
{
    public GameObject[] AsteroidPrefs;
    public Vector3[] AstPos;
    public Quaternion[] AstRot;
    public Vector3[] AstScale;
    public int[] AstNumber;
    public int[] AstCount;
    public Vector2[] Speed;
    public GameObject AstObj;

    public virtual void Start()
    {
        StartCoroutine_Auto(LoadAllAsteroids());
    }
    public virtual void GetAsteroids()
    {
        // Every array is sized to the current child count, so an earlier record is replaced rather
        // than extended.
        AstNumber = new int[transform.childCount];
        AstPos = new Vector3[transform.childCount];
        AstScale = new Vector3[transform.childCount];
        AstRot = new Quaternion[transform.childCount];
        Speed = new Vector2[transform.childCount];
        int count = 0;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
        while (enumerator.MoveNext()) {
            object current = enumerator.Current;
            if (!(current is Transform)) current = RuntimeServices.Coerce(current, typeof(Transform));
            Transform thissegchild = (Transform)current;
            // Position and rotation are stored in world space, while scale is stored as local
            // scale.
            AstPos[count] = thissegchild.position;
            UnityRuntimeServices.Update(enumerator, thissegchild);
            AstScale[count] = thissegchild.localScale;
            UnityRuntimeServices.Update(enumerator, thissegchild);
            AstRot[count] = thissegchild.rotation;
            UnityRuntimeServices.Update(enumerator, thissegchild);
            // The child's order is only a default index. It stays as the prefab index when no
            // prefab name matches and it is within the prefab array; otherwise the first prefab is used.
            AstNumber[count] = count < AsteroidPrefs.Length ? count : 0;
            if ((Boolean)(RandomRotate)thissegchild.GetComponent(typeof(RandomRotate)))
            {
                // Speed packs SpeedMax into x and SpeedMin into y; children without a RandomRotate
                // component keep the default zero vector.
                Speed[count].x = ((RandomRotate)thissegchild.GetComponent(typeof(RandomRotate))).SpeedMax;
                UnityRuntimeServices.Update(enumerator, thissegchild);
                Speed[count].y = ((RandomRotate)thissegchild.GetComponent(typeof(RandomRotate))).SpeedMin;
                UnityRuntimeServices.Update(enumerator, thissegchild);
            }
            int i = 0;
            GameObject[] prefabs = AsteroidPrefs;
            int prefabCount = prefabs.Length;
            for (int index = 0;index < prefabCount; ++index) {
                // Names are compared exactly once the "(Clone)" suffix that instantiated copies
                // carry is removed.
                if (prefabs[index].name == thissegchild.name.Replace("(Clone)", string.Empty).Trim()) {
                    // For example, a child named "Rock2(Clone)" becomes "Rock2" and takes the
                    // index of the prefab with that name.
                    AstNumber[count] = i;
                    break;
                }
                i++;
            }
            count = count + 1;
        }
    }
    public virtual IEnumerator LoadAllAsteroids()
    {
        int countup = 0;
        MonoBehaviour.print(RuntimeServices.op_Addition("restoring ", AstNumber.Length));
        int[] n = AstNumber;
        int length = n.Length;
        for (int index = 0;index < length; ++index) {
            // countup advances with index, so both walk the arrays in step; every AstNumber entry
            // must be a valid index into AsteroidPrefs.
            AstObj = (GameObject)UnityEngine.Object.Instantiate(AsteroidPrefs[n[index]], AstPos[countup], AstRot[countup]);
            AstObj.transform.localScale = AstScale[countup];
            // Instances are parented to this object, so running GetAsteroids again captures them,
            // and their "(Clone)" suffix is removed for the prefab match.
            AstObj.transform.parent = transform;
            if ((Boolean)(RandomRotate)AstObj.GetComponent(typeof(RandomRotate)))
            {
                ((RandomRotate)AstObj.GetComponent(typeof(RandomRotate))).SpeedMax = Speed[countup].x;
                ((RandomRotate)AstObj.GetComponent(typeof(RandomRotate))).SpeedMin = Speed[countup].y;
            }
            countup += 1;
            // One asteroid is created every 0.05 seconds, so 40 asteroids take about 2 seconds to
            // restore.
            yield return new WaitForSeconds(0.05f);
        }
    }
    public void Main()
    {
    }
}
