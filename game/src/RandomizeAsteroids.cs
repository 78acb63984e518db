/// <summary>
/// Replaces direct children named prefabToChange with ReplaceWith instances at the same positions,
/// once at Start. Loopthrough first collects every match into Found, then spawns and destroys in
/// collection order until a cap derived from the total child count is passed.
/// </summary>
[System.Serializable]
public class RandomizeAsteroids : UnityEngine.MonoBehaviour {
	public UnityEngine.GameObject ReplaceWith;
	public string prefabToChange;
	public UnityScript.Lang.Array Found;
	public int replaceMany;
	
	public RandomizeAsteroids() {
		this.prefabToChange = "Asteroid12";
		this.Found = new UnityScript.Lang.Array();
	}
	
	public  virtual  void  Start () {
		this.Loopthrough();
	}
	
	public  virtual  void  Loopthrough () {
		{
			System.Collections.IEnumerator childIterator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.transform);
			while (childIterator.MoveNext()) {
				UnityEngine.Transform tr = ((UnityEngine.Transform)(Boo.Lang.Runtime.RuntimeServices.Coerce(childIterator.Current, typeof(UnityEngine.Transform))));
				{
					if (tr.name == this.prefabToChange) {
						this.Found.push(tr);
					}
				}
			}
		}
		// Counts all children, matching or not, with integer division; because the check runs
		// after the increment, up to replaceMany + 1 objects are replaced, e.g. 10 children give 5
		// and allow 6.
		this.replaceMany = this.transform.childCount / 2;
		UnityEngine.Vector3 pos = new UnityEngine.Vector3();
		UnityEngine.GameObject newTransform = null;
		int i = 0;
		{
			System.Collections.IEnumerator foundIterator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.Found);
			while (foundIterator.MoveNext()) {
				UnityEngine.Transform objToProcess = ((UnityEngine.Transform)(Boo.Lang.Runtime.RuntimeServices.Coerce(foundIterator.Current, typeof(UnityEngine.Transform))));
				{
					pos = objToProcess.position;
					// Uses identity rotation rather than the original's, and the copy is not
					// parented under this transform.
					newTransform = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(this.ReplaceWith, pos, UnityEngine.Quaternion.identity)));
					newTransform.name = this.ReplaceWith.name;
					UnityEngine.Object.Destroy(objToProcess.gameObject);
					i++;
					if (i > this.replaceMany) return;
				}
			}
		}
	}
	
	public  virtual  void  Main () {
	}
}
