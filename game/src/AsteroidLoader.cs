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
    /// <summary>
    /// Stores each child's world position, world rotation, local scale, rotation speeds and prefab
    /// index. Every array is sized to childCount.
    /// </summary>
    public virtual void GetAsteroids()
    {
        AstNumber = new int[((Component)this).transform.childCount];
        AstPos = new Vector3[((Component)this).transform.childCount];
        AstScale = new Vector3[((Component)this).transform.childCount];
        AstRot = new Quaternion[((Component)this).transform.childCount];
        Speed = new Vector2[((Component)this).transform.childCount];
        int count = (int)0;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(((Component)this).transform);
        while (enumerator.MoveNext()) {
            object current = enumerator.Current;
            if (!(current is Transform)) current = RuntimeServices.Coerce(current, typeof(Transform));
            Transform thissegchild = (Transform)current;
            AstPos[(int)count] = thissegchild.position;
            UnityRuntimeServices.Update(enumerator, (object)thissegchild);
            AstScale[(int)count] = thissegchild.localScale;
            UnityRuntimeServices.Update(enumerator, (object)thissegchild);
            AstRot[(int)count] = thissegchild.rotation;
            UnityRuntimeServices.Update(enumerator, (object)thissegchild);
            // The child's order is only a default index. It stays as the prefab index when no
            // prefab name matches and it is within the prefab array; otherwise the first prefab is used.
            AstNumber[(int)count] = (int)count < AsteroidPrefs.Length ? (int)count : 0;
            if ((Boolean)((UnityEngine.Object)(RandomRotate)((Component)thissegchild).GetComponent(typeof(RandomRotate))))
            {
                // Speed.x holds SpeedMax and Speed.y holds SpeedMin. Children without RandomRotate
                // keep (0, 0).
                Speed[(int)count].x = ((RandomRotate)((Component)thissegchild).GetComponent(typeof(RandomRotate))).SpeedMax;
                UnityRuntimeServices.Update(enumerator, (object)thissegchild);
                Speed[(int)count].y = ((RandomRotate)((Component)thissegchild).GetComponent(typeof(RandomRotate))).SpeedMin;
                UnityRuntimeServices.Update(enumerator, (object)thissegchild);
            }
            int i = (int)0;
            GameObject[] prefabs = AsteroidPrefs;
            int prefabCount = ((System.Array)prefabs).Length;
            for (int index = 0;index < prefabCount; ++index) {
                // Names are compared exactly once the "(Clone)" suffix that instantiated copies
                // carry is removed.
                if (prefabs[index].name == thissegchild.name.Replace("(Clone)", string.Empty).Trim()) {
                    AstNumber[(int)count] = (int)i;
                    break;
                }
                i++;
            }
            count = (int)(count + 1);
        }
    }
    /// <summary>
    /// Rebuilds the field from the stored arrays, one asteroid every 0.05 seconds, e.g. 200
    /// asteroids take about 10 seconds. countup always equals index.
    /// </summary>
    public virtual IEnumerator LoadAllAsteroids()
    {
        int countup = (int)0;
        MonoBehaviour.print(RuntimeServices.op_Addition("restoring ", ((System.Array)AstNumber).Length));
        int[] n = AstNumber;
        int length = ((System.Array)n).Length;
        for (int index = 0;index < length; ++index) {
            AstObj = (GameObject)UnityEngine.Object.Instantiate(AsteroidPrefs[n[index]], AstPos[(int)countup], AstRot[(int)countup]);
            AstObj.transform.localScale = AstScale[(int)countup];
            // Position and rotation were stored in world space, so parenting after instantiation
            // keeps each asteroid in place.
            AstObj.transform.parent = ((Component)this).transform;
            if ((Boolean)((UnityEngine.Object)(RandomRotate)AstObj.GetComponent(typeof(RandomRotate))))
            {
                ((RandomRotate)AstObj.GetComponent(typeof(RandomRotate))).SpeedMax = Speed[(int)countup].x;
                ((RandomRotate)AstObj.GetComponent(typeof(RandomRotate))).SpeedMin = Speed[(int)countup].y;
            }
            countup += 1;
            yield return new WaitForSeconds(0.05f);
        }
    }
    public void Main()
    {
    }
}
