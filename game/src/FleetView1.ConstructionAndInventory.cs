/*
 * Draws two immediate-mode GUI panels for the player's fleet: a construction screen and an
 * inventory grid. ConstructionGUI lists the fleet slots, and clicking the image of a ship that has
 * a factory stores it in ConstructionShipSelected. That field persists between GUI passes and
 * drives the rest of the screen: the buildable-item catalogue, the build buttons that go through
 * SendConstructionOrder, and the selected ship's queue panel. FleetInventoryGui merges modules and
 * inventory items into one grid. Clicking an entry toggles a detail box placed next to the mouse,
 * and the hover tooltip is saved for drawing elsewhere.
 */
using UnityEngine;
using System.Collections;

public partial class FleetView1 : MonoBehaviour
{
  public virtual void ConstructionGUI()
  {
  // This vertical group is opened before the ship area and closed only after EndArea, so the two
  // calls must stay paired around it.
  GUILayout.BeginVertical();
   GameObject FleetShip = null;
      // Hover state is cleared at the start of every pass, so no value is left over from the
      // previous frame.
      OverShip = null;
      EmptySlot = false;
    GUILayout.BeginArea(FleetShipBox);

    for(int i=0; i<MaxNumberOfShips; i++)
    {
        
      // Fleets smaller than MaxNumberOfShips still show every slot; indices past the array's end
      // become empty-slot buttons.
      if(PlayerShips.length > i)
        FleetShip = PlayerShips[i] as GameObject;
      else
        FleetShip = null;
        
      //if there is a ship in the array for this space display it
      if(FleetShip)
      {  
        // ShipS is a shared field, so after the loop it holds the stats of the last ship drawn.
        ShipS = FleetShip.GetComponent<ShipStats>();
        
            
        GUILayout.BeginHorizontal("","EmptyShipSlot");
  
        GUILayout.BeginVertical(GUILayout.Height(3));
        GUILayout.EndHorizontal();
        Captain Capt;
        if(FleetShip.transform.Find("Ship Captain"))
          Capt = FleetShip.transform.Find("Ship Captain").GetComponent<Captain>();
        else
          Capt = null;
        
        if(Capt)
          GUILayout.Label(Capt.Image,"CaptainImage");
  
        GUILayout.BeginVertical();    //left side   
        if(GUILayout.Button(FleetShip.GetComponent<FactoryInfo>().image,"ShipImage"))
        {
          // Only ships with a factory can be selected; clicking any other ship clears the current
          // selection.
          if(ShipS.HasFactory)
          {
            ConstructionShipSelected = FleetShip;
          }
          else
            ConstructionShipSelected = null;
        }
        
        GUILayout.BeginHorizontal(GUILayout.Width(ShipImageWidth));
        GUILayout.Label(ShipS.ShipType.ToString());
        GUILayout.FlexibleSpace();
        GUILayout.Label(ShipS.Name);
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
        GUILayout.BeginVertical();    //right side        
        if(Capt)
          GUILayout.Label("Captain:" + Capt.Name);
        else
          GUILayout.Label("No Captain");
        GUILayout.Label("Cargo Capacity:" + FleetShip.GetComponent<ShipCargo>().UsedCargoSpace + "/" + FleetShip.GetComponent<ShipCargo>().TotalCargoSpace);
        // Cargo capacity is read as used/total, for example 12/40.
        CargolistForShip(FleetShip.GetComponent<ShipCargo>());
        GUILayout.EndVertical(); 

        GUILayout.EndHorizontal(); 
      }
      else
      {
        GUILayout.Button(EmtpySlot, "EmptyShipSlot");
      }
    }
     GUILayout.EndArea();
    GUILayout.EndVertical();
    
    GUILayout.BeginArea(ConstructionBox);  
    if(!ConstructionShipSelected)
      GUILayout.Label("No factory","ConstructionLabel");
    else
      GUILayout.Label(ConstructionShipSelected.GetComponent<ShipStats>().Name + " selected","ConstructionLabel");
      
    // Catalogue entries can be null; the loop below skips them.
    GameObject[] FactObj = PlayerFleet.GetComponent<FleetInventory>().FactoryObject;   //the factory objects the player has
    
    Construction Cons = null;
    
    if(ConstructionShipSelected)     //if the user has selected a ship to build items on
    {
      // Cons stays null while no ship is selected. The queue panel below runs only when a ship is
      // selected, which relies on that ship having a Construction component.
      Cons = ConstructionShipSelected.GetComponent<Construction>();
    }
    
    UnityScript.Lang.Array Resource = TradeStuff.TradeName;
    GUILayout.Space(5);
         scrollViewVectorSC =  GUILayout.BeginScrollView(scrollViewVectorSC);
        GUILayout.BeginVertical();
        for(int i=0; i<FactObj.Length; i++)
          if(FactObj[i])
          {
            GameObject Obj = FactObj[i];
            GUILayout.BeginVertical();
            GUILayout.Label(Obj.GetComponent<FactoryInfo>().Name + "","ConstructionLabel",GUILayout.Width(100));
            GUILayout.BeginHorizontal();
            GUILayout.BeginVertical(GUILayout.Width(160));
            GUILayout.Label(Obj.GetComponent<FactoryInfo>().image,"ConstructImage")  ;

            GUILayout.Label("Build time: " + Obj.GetComponent<FactoryInfo>().TimeToCreate,GUILayout.Width(100));  //label that contains build time
            
            // The build button is live only when a ship is selected and its Construction reports
            // it can build this object; otherwise an inert "Unable to build" button is shown.
            if(ConstructionShipSelected)
              if(ConstructionShipSelected.GetComponent<Construction>().CanConstruct(Obj))       //check that the ship bulding can manufacture the module and has the material
              {
                if(GUILayout.Button("Build: " + Obj.GetComponent<FactoryInfo>().AmountCreated + " units",GUILayout.Width(160)))
                  SendConstructionOrder(Obj);
              }
              else
                GUILayout.Button("Unable to build" ,GUILayout.Width(150));
            else
              GUILayout.Button("Unable to build" ,GUILayout.Width(150));
              GUILayout.EndVertical();
              
            GUILayout.BeginVertical();
            // Costs are matched to resource names by index, so AmountToCreate needs at least as
            // many entries as TradeName. Resources with a zero amount are hidden.
            for (int x =0; x<Resource.length; x++)   //List Factory amounts
            {
              if(Obj.GetComponent<FactoryInfo>().AmountToCreate[x] > 0)
              {
              GUILayout.BeginHorizontal();
              GUILayout.Label(Resource[x] + ":",GUILayout.Width(100));
              GUILayout.Label(Obj.GetComponent<FactoryInfo>().AmountToCreate[x] + "");
              GUILayout.EndHorizontal();
              }
            }
            GUILayout.EndVertical();
            
            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
          }
          
        GUILayout.EndVertical();
        GUILayout.EndScrollView();
     GUILayout.EndArea();
     if(ConstructionShipSelected)
     {
       GUILayout.BeginArea(ConstructionQueueBox); 
       
        float TimeRemain;
        // Both checks are required: a non-empty queue alone does not guarantee that BuildObj is
        // set.
        if(Cons.BuildQueue.length > 0 && Cons.BuildObj)            //if the construction queue is not empty
        {
          float FullTime = Cons.BuildTime;
          float CurTime = Cons.timetowait;
          // The remaining time is the build time minus the elapsed wait. For example, 10 - 6.4567
          // = 3.5433.
          TimeRemain = FullTime - CurTime;
                // Rounds to two decimals: 3.5433 becomes 354.33, rounds to 354 and then 3.54. When
                // the result is at most zero, the label reads Complete.
                TimeRemain = (Mathf.Round(TimeRemain *100))/100;

          GUILayout.Label("Building:");
          GUILayout.BeginHorizontal();
          GUILayout.Label(Cons.BuildObj.GetComponent<FactoryInfo>().image,"ConstructImage");
          GUILayout.Space(3);
          if(TimeRemain >0)
            GUILayout.Label(Cons.BuildObj.GetComponent<FactoryInfo>().Name + " ETA: " + TimeRemain + "","ConstructionLabel");
          else
            GUILayout.Label(Cons.BuildObj.GetComponent<FactoryInfo>().Name + " Complete","ConstructionLabel");
          GUILayout.EndHorizontal();
        }
        else
          GUILayout.Label("Construction Queue Empty");
        GUILayout.Space(10);

        // The heading switches to a warning when the queued object lacks materials.
        if(Cons.NotEnoughMaterialForQueueObject)
          GUILayout.Label("Insufficient materials");
         else
          GUILayout.Label("Construction Queue");

         scrollConstructQueue =  GUILayout.BeginScrollView(scrollConstructQueue);
         for(int i=1; i<Cons.BuildQueue.length; i++)   //starts at 1 as the top one shouldn't be put in the construction queue as its already being built
            {
              GUILayout.BeginHorizontal();
              GUILayout.Label(((GameObject)Cons.BuildQueue[i]).GetComponent<FactoryInfo>().image,"ConstructImage")  ;
              GUILayout.Space(3);
              GUILayout.Label(((GameObject)Cons.BuildQueue[i]).GetComponent<FactoryInfo>().Name + "","ConstructionLabel") ;
              GUILayout.FlexibleSpace();
              if(GUILayout.Button("Remove"))
                StartCoroutine(Cons.RemoveFromBuildQueue(i)); 
              GUILayout.EndHorizontal();
            }        
         GUILayout.EndScrollView();
     GUILayout.EndArea(); 
     }
  }
  
  public virtual void SendConstructionOrder(GameObject obj)
  {
    // The build request is delivered by message to every component on the selected ship that has
    // an AddToBuildQueue method.
    ConstructionShipSelected.SendMessage("AddToBuildQueue",obj); 
  }
  
  public virtual void FleetInventoryGui()
  {
    // Both Find calls require objects named PlayerModules and PlayerInventory to exist in the
    // scene.
    Transform FleetTranformModules = GameObject.Find("PlayerModules").transform;
    int AmountOfModules = GameObject.Find("PlayerModules").transform.childCount;
    GUILayout.BeginVertical();
    GUILayout.BeginHorizontal();

    // Only the label depends on the empty check; the inventory items are still collected and drawn
    // below.
    if(AmountOfModules== 0)  //if the player has no modules
      GUILayout.Label("Inventory empty");
      
      UnityScript.Lang.Array PlayerObj = new UnityScript.Lang.Array();   //put both the ship modules array and player array into one array
      
      foreach(Transform fleetItem in FleetTranformModules)     //put the player modules into a array
        PlayerObj.Add(fleetItem);

     foreach(Transform item in GameObject.Find("PlayerInventory").transform)     
        PlayerObj.Add(item);
      
      //draw the array
      Transform item2 = null;
      for(int i=0; i<PlayerObj.length; i++)
      {
        item2 = PlayerObj[i] as Transform;
        
        // Modules are tested first, so an item with both components gets the module's name as its
        // tooltip. Items with neither component draw nothing but still count toward row breaks.
        if(item2.GetComponent<ModuleBase>())         //if its a module
        {
          if(GUILayout.Button(new GUIContent(item2.GetComponent<FactoryInfo>().image,item2.GetComponent<ModuleBase>().ModuleName) ,"ModuleImage"))
          {
            // Clicking the item that is already shown toggles the box; clicking a different item
            // opens the box and switches it to that item.
            if(DisplayModuleBoxTrans == item2)
              DisplayModuleBox = !DisplayModuleBox;
             else
              DisplayModuleBox = true;
            DisplayModuleBoxTrans = item2;
            
            DisplayModuleRect.x = Input.mousePosition.x+20;
            // Input.mousePosition measures from the bottom of the screen while GUI rects measure
            // from the top, so y is flipped. With a 1080-pixel-high screen, a mouse at y=300 gives
            // 780.
            DisplayModuleRect.y = Screen.height-Input.mousePosition.y;
            GUI.BringWindowToFront(175544);
          }
        }
        else if(item2.GetComponent<FactoryInfo>())    //if its a factory component
        {
          if(GUILayout.Button(new GUIContent(item2.GetComponent<FactoryInfo>().image,item2.GetComponent<FactoryInfo>().Name),"ModuleImage") )
          {
             if(DisplayModuleBoxTrans == item2)
              DisplayModuleBox = !DisplayModuleBox;
             else
              DisplayModuleBox = true;
            DisplayModuleBoxTrans = item2;
            DisplayModuleRect.x = Input.mousePosition.x+20;
            DisplayModuleRect.y = Screen.height-Input.mousePosition.y;
            GUI.BringWindowToFront(175544);
          }
        }
        
        // A row closes after index i when i is a nonzero multiple of modulesDisplayedX. With
        // modulesDisplayedX = 5, breaks follow indices 5, 10 and so on, so the first row holds six
        // items and later rows hold five.
        if(i>0 && i%modulesDisplayedX ==0)  //if its time to start a new row
        {
          GUILayout.EndHorizontal();
          GUILayout.Space(5);
          GUILayout.BeginHorizontal();
        }
      }

    GUILayout.EndHorizontal();
    GUILayout.EndVertical();
    // GUI.tooltip is read only during the Repaint event, when it holds the hovered item's text.
    if(Event.current.type == EventType.Repaint)
      ToolTipTextSt= GUI.tooltip;
  }
}
