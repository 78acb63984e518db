/*
 * Draws a segmented skill bar in OnGUI: an empty background of Maxsize, then up to four coloured
 * segments of width size.x laid end to end, each shown once skillLevel reaches its 50-point step
 * and filled by its clamped progress value.
 */
using UnityEngine;

[System.Serializable]
public class Test1 : MonoBehaviour 
{
	public int skillLevel = 25;
	public int MaxSkillLevel1 = 50;

	public float progress1;
	public float progress2;
	public float progress3;
	public float progress4;
	
	public Texture2D progressBarEmpty;
	public Texture2D progressBarRed;
	public Texture2D progressBarYellow;
	public Texture2D progressBarGreen;
	public Texture2D progressBarBlue;
	
	public Vector2 pos = new Vector2(20, 130);
    public Vector2 Maxsize = new Vector2(200, 20);
	public Vector2 size = new Vector2(50, 20);
	

	public virtual void OnGUI () 
	{

	        // Multiplying by 1f first makes the division floating point; with skillLevel 75 and
	        // MaxSkillLevel1 50, progress1 is 1.5 (a full red segment after clamping) and
	        // progress2 is 0.5, half the yellow segment.
	        progress1 = skillLevel * 1f / MaxSkillLevel1*1f;

	        progress2 = (skillLevel-50) * 1f / MaxSkillLevel1*1f;

	        progress3 = (skillLevel-100) * 1f / MaxSkillLevel1*1f;

	        progress4 = (skillLevel-150) * 1f / MaxSkillLevel1*1f;


	    GUI.DrawTexture(new Rect(pos.x, pos.y, Maxsize.x, Maxsize.y), progressBarEmpty);

            GUI.DrawTexture(new Rect(pos.x, pos.y, size.x * Mathf.Clamp01(progress1), size.y), progressBarRed);
  
        if (skillLevel >= 50)
            GUI.DrawTexture(new Rect(pos.x + size.x, pos.y, size.x * Mathf.Clamp01(progress2), size.y), progressBarYellow);

        if (skillLevel >= 100)
            GUI.DrawTexture(new Rect(pos.x + size.x * 2, pos.y, size.x * Mathf.Clamp01(progress3), size.y), progressBarGreen);
 
        if (skillLevel >= 150)
            GUI.DrawTexture(new Rect(pos.x + size.x * 3, pos.y, size.x * Mathf.Clamp01(progress4), size.y), progressBarBlue);
        
    }


	 public virtual void Main () {}


}
