/// <summary>
/// Sets, once at Start, the playback speed of one named state on this object's legacy Animation
/// component.
/// </summary>
[System.Serializable]
public class AnimationSpeed : UnityEngine.MonoBehaviour {
	public string statename;
	public float speed;
	
	public AnimationSpeed() {
		this.statename = "defaulto";
		this.speed = 0.5f;
	}
	
	public  virtual  void  Start () {
		this.animation[statename].speed = this.speed;
	}
	
	public  virtual  void  Main () {
	}
}
