/*
 * Keeps a scene-wide record of hired captains in parallel arrays that share one index per captain.
 * AddToDataBase appends a captain ID with zero save-game and station entries, and
 * RemoveFromDataBase deletes that index from those same three arrays. Lookups scan CaptainID for a
 * match, and other code reaches the single scene component through GetInstance.
 */
using UnityEngine;

[System.Serializable()]
public class CaptainHireManager  : MonoBehaviour{
    public UnityScript.Lang.Array SaveGameIDs= new UnityScript.Lang.Array();
    public UnityScript.Lang.Array CaptainID= new UnityScript.Lang.Array();
    public UnityScript.Lang.Array Hired= new UnityScript.Lang.Array();
    public UnityScript.Lang.Array StationId= new UnityScript.Lang.Array();
    [System.NonSerializedAttribute]
    static CaptainHireManager instance;
    public static CaptainHireManager  GetInstance (){
        // Caches the first CaptainHireManager found in the scene; while none exists this returns
        // null and searches again on the next call.
        if(instance==null)instance=(CaptainHireManager )Object.FindObjectOfType(typeof(CaptainHireManager )); 
        return instance;
    }

    public   virtual  void  DisMissCaptainNoShip ( GameObject  Go ,   GameObject  Station  ){
        int ID=((CaptainForHire)Go.transform.GetComponent(typeof(CaptainForHire))).CaptainID;
        for(int i=0;i<CaptainID.length;i++){
            // Every index holding this captain's ID gets the station's SaveGID, so duplicate
            // entries are all updated; Station must carry a SaveGameID component.
            if(ID.Equals(CaptainID[i]))StationId[i]=((SaveGameID)Station.GetComponent(typeof(SaveGameID))).SaveGID;    
        }
    }

    public   virtual  void  ClearAllData (){
        SaveGameIDs=new UnityScript.Lang.Array();
        CaptainID=new UnityScript.Lang.Array();
        Hired=new UnityScript.Lang.Array();
        StationId=new UnityScript.Lang.Array();
    }


    public   virtual  void  RemoveFromDataBase ( int  CaptID  ){
        int count=0;
        print("Removing from DataBase "+CaptID);
        // count follows the index of i; removal breaks at the first match, so enumeration does not
        // go on over the shortened array, and an absent ID changes nothing.
        foreach (int i in CaptainID){
            if(i==CaptID){
                SaveGameIDs.RemoveAt(count);
                StationId.RemoveAt(count);
                CaptainID.RemoveAt(count);
                print("Found DataBase "+CaptID);
                break;
            }
            count=count+1;
        }

    }


    public   virtual  void  AddToDataBase ( int  CaptID  ){
        print("Adding to DataBase "+CaptID); 
        // Pushing to all three keeps them the same length so one index addresses one captain;
        // Hired is not extended here.
        SaveGameIDs.push(0);
        StationId.push(0);
        CaptainID.push(CaptID);
    }

    public   virtual  bool  CheckIfHired ( int  Id  ){
        // Being listed in CaptainID at all counts as hired.
        for(int i =0;i<CaptainID.length;i++)if(Id.Equals(CaptainID[i])){
            print("Id in Database  hired");
            return true; 
        }
        return false; 
    }

    public virtual void Main() { }
}
