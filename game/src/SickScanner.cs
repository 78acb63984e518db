/*
 * Emulates a planar range scanner: each LateUpdate runs DoScan2, which, once the timer passes
 * 1/scansPerSec, fans rays across arcAngle about the up axis and stores each hit distance, or
 * maxDist on a miss, in a fresh ranges array.
 */
using UnityEngine;

[System.Serializable]
public class SickScanner :  MonoBehaviour 
{
	public float arcAngle = 180.0f;
    public int numLines = 181;
    public float maxDist = 8.0f;
	public int scansPerSec = 3;



    private float[] ranges;
    private float timer = 0.0f;



    public virtual void LateUpdate() 
	{
      DoScan2();
    }

    public virtual void  DoScan1 (){

     // A scanning frame resets timer without adding that frame's deltaTime; at 3 scans per second
     // the threshold is about 0.333 s.
     if ( timer > (1.0f/scansPerSec))
	  {
         ranges = new float[numLines];
 
         for(int i = 0; i < numLines; i++)
         {
            // Rays are centred in numLines equal slices: for 180 degrees and 181 lines they sit
            // about 0.995 degrees apart, from about -89.5 to +89.5.
            Vector3 direction = transform.rotation 
               * Quaternion.AngleAxis(-1.0f * arcAngle / 2 + i * arcAngle/numLines 
                  + arcAngle/(2*numLines), Vector3.up) * Vector3.forward;
             RaycastHit hit = new RaycastHit();
             Debug.DrawRay(transform.position, direction, Color.red);
             if (Physics.Raycast(transform.position, direction, out hit, maxDist)) {
                Debug.DrawLine(transform.position, hit.point, Color.red);
                ranges[i] = hit.distance;
             }
            else ranges[i] = maxDist;
         }
         timer = 0;
       }
      else timer += Time.deltaTime;
        
    }

    public virtual void  DoScan2 (){
	
		// One more ray than numLines puts rays on both edges of the arc: 182 rays from exactly -90
		// to +90 degrees.
		int mm = numLines + 1 ;

	    if ( timer > (1.0f/scansPerSec))
		{
              ranges = new float[mm];
 
              for(int i = 0; i < mm; i++)
              {
                Vector3 direction = transform.rotation 
                   * Quaternion.AngleAxis(-1.0f * arcAngle / 2 + i * arcAngle/numLines, Vector3.up) * Vector3.forward;
                 RaycastHit hit = new RaycastHit();
                 Debug.DrawRay(transform.position, direction, Color.blue);
                 if (Physics.Raycast(transform.position, direction, out hit, maxDist)) {
                    Debug.DrawLine(transform.position, hit.point, Color.blue);
                    ranges[i] = hit.distance;
                 }
                 else ranges[i] = maxDist;
              }
             timer = 0;
        }
        else timer += Time.deltaTime;
		
		
	
        
     }

	 public virtual void Main () {}

}
