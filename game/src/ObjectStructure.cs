/*
 * Tracks an object's remaining hit points and destroys it when they run out. Start broadcasts a
 * material index to children when MeshNumber is above -1, starts a delayed coroutine that calls
 * UnitManager and loads the damage popup prefab, and can start a self-destruct countdown. The
 * damage entry points can show a popup unless the object is on layer 11. They then lower Structure
 * unless UnableToDestroy is set, and call Detonate once Structure falls to zero or below. Detonate
 * spawns the explosion, starts item drops and destroys the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ObjectStructure : MonoBehaviour{
public int Structure = 10;
public GameObject explosion;
public Transform ExplosionPos;
public int debrisMult =1;

public bool UnableToDestroy;
public GameObject DamageNotifier;

public GameObject DamageNotifierFab;

public int MeshNumber =-1;
public bool TimerDestruct ;

/// <summary>
/// CountDown lowers this once per elapsed minute, and MinLeft copies its value each time.
/// </summary>
protected int MinutesTillSelfDestruct = 30;

public int MinLeft ;
public float numb;

public DropOnDestruction DropAbles ;


    public void  Start (){
		
	
	
	if(MeshNumber >-1)
	transform.BroadcastMessage("SetCustomMaterial",MeshNumber,SendMessageOptions.DontRequireReceiver);
    StartCoroutine(CheckIfLootedOrDestroyed());
    if(TimerDestruct)	
	StartCoroutine(CountDown());
}
/// <summary>
/// Adds 0.1 to numb every 0.1 s, so numb reaches 60 after roughly 60 s and one minute is taken off.
/// With the default of 30, the object detonates after about 30 minutes, and the loop ends because
/// destroying the object stops its coroutines.
/// </summary>
public IEnumerator CountDown(){
numb = 0;
while(true){
numb += 0.1f;
if(numb >= 60){
MinutesTillSelfDestruct--;
	MinLeft = MinutesTillSelfDestruct;
numb = 0;
	}


if(MinutesTillSelfDestruct <= 0)
Detonate();
    yield return new WaitForSeconds (0.1f);

}
}
public IEnumerator CheckIfLootedOrDestroyed(){
	
    yield return new WaitForSeconds (0.3f);

	UnitManager.GetInstance().CheckIfInDoNotLoadList(gameObject);
	
    	// This load runs 0.3 s after Start, and until then DamageNotifierFab is null and
    	// ApplyDamage shows no popup.
    	DamageNotifierFab = (GameObject) Resources.Load("Other/DamagePopup", typeof(GameObject));




}
/// <summary>
/// DamageArray is read by position: index 0 is the damage amount, index 1 the source whose tag is
/// checked, and index 7 the Vector3 where the popup spawns.
/// </summary>
public void ApplyDamage(UnityScript.Lang.Array DamageArray ){
    transform.BroadcastMessage("TakingDamage",DamageArray,SendMessageOptions.DontRequireReceiver);
    	var damage = DamageArray[0];
    	
    	if(DamageNotifierFab  && gameObject.layer != 11 ){
    		DamageNotifier = (GameObject) Instantiate(DamageNotifierFab , (Vector3) DamageArray[7] , Quaternion.identity); 
    		DamageNotifier.SendMessage("Display",damage);
    	}
    	
    	if(UnableToDestroy == true)
    		return;
    	
    
  
	// The Structure > 0 guard keeps an object already at zero from detonating again on later hits.
	// The damage element is untyped, so the subtraction goes through the Boo runtime operator and
	// is unboxed back to an int.
	if(Structure  > 0 ){
       Structure = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Structure, damage));

	
	if(Structure  <= 0 ){

		// The achievement call happens only when a Player-tagged source destroys an object whose
		// name contains both Eel and mount, and a SteamStuff object exists in the scene.
		if(Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(DamageArray[1], "tag"), "Player") && transform.name.Contains("Eel") && transform.name.Contains("mount") && GameObject.Find("SteamStuff") ){


			GameObject.Find("SteamStuff").SendMessage("CompleteAchievement" , 1033);
		}
		

		Detonate();
	}
	}
}

public IEnumerator ApplyDelayedDamage ( float delay ,  int damage ){

 yield return new WaitForSeconds (delay);
 	 if(gameObject.layer != 11){
		DamageNotifier = (GameObject) Instantiate(DamageNotifierFab , this.transform.position , Quaternion.identity); 
		DamageNotifier.SendMessage("Display",damage);
    }
		 transform.BroadcastMessage("TakingDamage",SendMessageOptions.DontRequireReceiver);
	
		if(Structure  > 0 && !UnableToDestroy ){
			Structure -= damage;
		if(Structure  <= 0 ){
			
			Detonate();
		}
		}
	
	
}

public void ApplyPressureDamage (int dmg  ){


    transform.BroadcastMessage("TakingDamage",SendMessageOptions.DontRequireReceiver);

	
	if(gameObject.layer != 11 && DamageNotifierFab ){
		DamageNotifier = (GameObject) Instantiate(DamageNotifierFab , this.transform.position , Quaternion.identity); 
		DamageNotifier.SendMessage("Display",dmg);
    }
	
	if(UnableToDestroy == true)
		return;
	
	if(Structure  > 0 ){
       Structure -= dmg;
	
	if(Structure  <= 0 ){
		Detonate();
	}
	}
}
public void ApplyCloudDamage (int dmg  ){
	
	if(!DamageNotifierFab)
		return;
	
	if(gameObject.layer != 11){
		DamageNotifier = (GameObject) Instantiate(DamageNotifierFab , this.transform.position , Quaternion.identity); 
		DamageNotifier.SendMessage("Display",dmg);
    }
	
	if(Structure  > 0 && !UnableToDestroy ){
       Structure -= dmg;
	
	if(Structure  <= 0 ){
		

		
		Detonate();
	}
	}
}
public void ApplyLightningCloudDamage (int dmg  ){
	

	
	if(gameObject.layer != 11){
		DamageNotifier = (GameObject) Instantiate(DamageNotifierFab , this.transform.position , Quaternion.identity); 
		DamageNotifier.SendMessage("Display",dmg);
    }
	
	if(Structure  > 0 && !UnableToDestroy ){
       Structure -= dmg;
	
	if(Structure  <= 0 ){
				
		Detonate();
	}
	}
}
public void Detonate(){

    UnitManager.GetInstance().MarkAsNotToLoad (transform);

    // The explosion spawns at ExplosionPos when it is set and otherwise at the object's own
    // position, with the object's rotation in both cases.
    if(explosion ){
    	if(!ExplosionPos)
    	Instantiate(explosion , transform.position , transform.rotation);
    	else
    	Instantiate(explosion , ExplosionPos.position , transform.rotation); 
  }
  
  if(DropAbles){ 
  	 
  	StartCoroutine(DropAbles.DropItems());
  	
  }
  
 Destroy(gameObject);
}

public void CreateDebris (){
    		
		Object[] resources = Resources.LoadAll("Debris", typeof (GameObject));
		// The integer Random.Range excludes its upper bound, so this gives 1 to 3 pieces times
		// debrisMult; for example, 3 × 2 gives 6.
		var randomAmount = Random.Range(1,4) *debrisMult;
		for(int i = 0 ; i < randomAmount ; i ++){
		var debris = (GameObject) Instantiate(resources[Random.Range (0, resources.Length)] , transform.position , transform.rotation);
				
				debris.name = "Debris";
				debris.AddComponent("Loot");
				Boo.Lang.Runtime.RuntimeServices.SetProperty(debris.GetComponent("Loot"), "TradeTypeNumber", 1);
				// Random.Range(1,10) gives a loot amount from 1 to 9.
				Boo.Lang.Runtime.RuntimeServices.SetProperty(debris.GetComponent("Loot"), "Amount", (Random.Range(1,10)));
				
				
				// One value r from -10 to 9 is used on all three axes. The push of 1000 points
				// from (r,r,r) toward the debris and is applied at the object's position minus
				// (r,r,r).
				var randomNumber = (Random.Range(-10 , 10));
				var direction = debris.rigidbody.transform.position - new Vector3(randomNumber , randomNumber , randomNumber);
				
				debris.rigidbody.AddForceAtPosition((direction.normalized) * 1000 ,  transform.position - new Vector3(randomNumber , randomNumber , randomNumber));
					
		}
}
}
