/*
 * Spawns child copies of captain prefabs not marked hired, five seconds after start, and keeps the
 * spawned objects in Captains. Hired, CaptainsAvailable and CaptLoaded are read index for index,
 * and CaptLoaded stops a prefab from being spawned twice. SetBool swaps in a new hired list and
 * reruns loading, SetAsHired flags one prefab by its CaptainID, and RemoveCaptains destroys the
 * spawned children.
 */
using UnityEngine;
using System.Collections;
 
[System.Serializable()]
public class CaptainListToLoad  : MonoBehaviour{
    public GameObject []CaptainsAvailable ;
    public bool []Hired ;
    public bool Loaded =false;
    public bool []CaptLoaded;
    public UnityScript.Lang.Array Captains  = new UnityScript.Lang.Array();

    public virtual  IEnumerator Start (){
        // The loading loop runs over Hired's indices into this array and CaptainsAvailable, so
        // Hired must be no longer than CaptainsAvailable.
        CaptLoaded=new bool[CaptainsAvailable.Length];
        yield return  new WaitForSeconds (5);
        loadCaptains();
    }

    public   virtual  void  loadCaptains (){
        // Loaded makes repeat calls no-ops; SetBool clears it to allow a reload, and CaptLoaded
        // still skips prefabs spawned earlier.
        if(Loaded)return ;
        Loaded=true;
        print("Load Captains");
        try{
            for(int i =0;i<Hired.Length;i++){
                if(!Hired[i]){
                    if(CaptainsAvailable[i]!=null &&!CaptLoaded[i]){
                    GameObject go= (GameObject)  GameObject.Instantiate(CaptainsAvailable[i] ,transform.position, Quaternion.identity); 
                    go.name="Ship Captain";
                    go.transform.parent=transform;
                    Captains.Add(go);
                    CaptLoaded[i]=true;
                    print(((Captain)go.GetComponent(typeof(Captain))).Name+" added");
                    }
                    }else{
                         print(CaptainsAvailable[i]+" Allready hired");
                    }
            }
        }catch(System.Exception ex){
            // Any exception, such as an index past the end or a prefab without a Captain
            // component, is printed and ends the loop, leaving earlier spawns in place.
            print(ex);
        }
    }

    public   virtual  void  SetAsHired ( int  CaptID  ){
        for(int i=0;i<Hired.Length;i++){
            // Only the first prefab whose CaptainForHire ID matches is flagged; already spawned
            // copies are left as they are.
            if(CaptainsAvailable[i]!=null && ((CaptainForHire)CaptainsAvailable[i].GetComponent(typeof(CaptainForHire))).CaptainID==CaptID){
                Hired[i]=true;
                break;
            }
        }

    }

    public   virtual  void  RemoveCaptains (){
        foreach(GameObject go in Captains){
            // Skips entries already destroyed or given another parent; the Captains list itself is
            // not emptied.
            if (go&&go.transform.parent==transform){
                print("Destroying Captain");
                GameObject.Destroy(go);
            }
        }
    }

    public   virtual  bool [] GetBool (){
        return  Hired ;
    }

    public   virtual  void  SetBool ( bool []  arr  ){
        Hired=arr;
        Loaded=false;
        loadCaptains();
        print("SetBool");
    }

    public virtual void Main() { }
}
