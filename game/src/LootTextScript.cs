/*
 * Loot text that rises 3 units a second, faces away from the combat camera so it reads correctly,
 * fades and is destroyed after time_to_fade seconds.
 */
using UnityEngine;

	
	[System.Serializable]
	public class LootTextScript : MonoBehaviour {

float time_;
public float time_to_fade;
public Transform Cam;
	// Use this for initialization
	public void Start () {
	time_ = Time.time;
	Destroy(gameObject, time_to_fade);
	Cam = GameObject.Find("CombatCamera").transform;
}
	
	// Update is called once per frame
	public void Update () {
	transform.Translate(new Vector3(0, 3, 0)*Time.deltaTime);
	// fade
	if(guiText) {
		Color fadeColor = guiText.material.color;
		// Alpha falls from cos 0 = 1 to 0 at time_to_fade; with 2 s, 1 s in gives cos(π/4) ≈ 0.71.
		fadeColor.a = Mathf.Cos((Time.time - time_) * (Mathf.PI /(2*time_to_fade)));
		guiText.material.color = fadeColor;
	}
	transform.LookAt(2 * transform.position - Cam.position);
}
	
	public void Amount(int amount) {
		AmountStr(amount+"");
	}
	
	public void AmountStr(string amount) {
	if(guiText) guiText.text = amount;
	if((TextMesh)GetComponent(typeof(TextMesh))) ((TextMesh)GetComponent(typeof(TextMesh))).text = amount+"";

}
}
