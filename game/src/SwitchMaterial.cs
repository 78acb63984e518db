/*
 * Swaps a renderer's material among a per-mesh set supplied by ShipMaterials, and switches it into
 * hologram, transparent or normal display. Awake picks the set from the parent SpaceShip or module
 * and records the starting material in Mymaterials[0], which SetNormal and SetTransparent later
 * restore or reuse. Each switch method updates SelectedMaterial and, when
 * ChangeSpaceShipScriptValue is set, reports it to the parent SpaceShip. The hologram modes apply
 * Mymaterials[1] and [2] and drive an AndromedaModelSystem1 component that SetNormal removes.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;

[Serializable]
public class SwitchMaterial : MonoBehaviour
{
    public MeshC MeshType = MeshC.Pirates;

    public Material[] Mymaterials = new Material[3];
    public Material[] CustomMaterials = new Material[4];

    public bool DoLoopTestAtStart;
    public bool Wreckage;
    public bool ChangeSpaceShipScriptValue = true;
    /// <summary>
    /// -1 means no custom material is chosen, so Awake leaves the renderer's material alone and the
    /// next SwitchCustom moves to index 0.
    /// </summary>
    public int SelectedMaterial = -1;


    public virtual void Awake()
    {
        // Unity defers Destroy to the end of the frame, so the rest of Awake still runs for this
        // object.
        if (transform.name == "MuzzleFlash") Destroy(this);

        if (transform.GetComponentInParent(typeof(SpaceShip))) MeshType = ((SpaceShip) transform.GetComponentInParent(typeof(SpaceShip))).MeshType;
        // Checked after the SpaceShip lookup, so a module part inside a ship gets the weapon set
        // instead of the ship's.
        if (transform.GetComponentInParent(typeof(ModuleBase))) MeshType = MeshC.Weapons;

        if (!Wreckage)
            CustomMaterials = ShipMaterials.GetInstance().GetMaterials(MeshType);
        else
            CustomMaterials = ShipMaterials.GetInstance().GetWreckageMaterials(MeshType);

        renderer.receiveShadows = true;
        renderer.castShadows = true;

        if (SelectedMaterial > -1) renderer.material = CustomMaterials[SelectedMaterial];
        

        // Saved as the normal look that SetNormal restores after hologram or transparent modes.
        Mymaterials[0] = renderer.material;

        if (DoLoopTestAtStart) StartCoroutine(LoopTest());
    }


    /// <summary>
    /// Waits half a second, then takes the first custom material whose name appears within the
    /// renderer's material name, since an instanced material carries an added suffix;
    /// SelectedMaterial stays unchanged if none matches.
    /// </summary>
    public virtual IEnumerator Start()
    {

        yield return new WaitForSeconds(0.5f);
        var i = 0;

        if (!renderer) yield break;

        // loop to see if we are custom material
        foreach (var t in CustomMaterials)
        {
            if (renderer && t && renderer.material && renderer.material.name.Contains(t.name))
            {
                SelectedMaterial = i;
                yield break;
            }
            i++;
        }
    }



    /// <summary>
    /// Steps forward with wraparound: with four materials, index 3 becomes 4 and resets to 0, and
    /// the initial -1 becomes 0.
    /// </summary>
    public virtual void SwitchCustom()
    {
        var length = CustomMaterials.Length;

        if (length == 0) return;
        SelectedMaterial++;
        if (SelectedMaterial >= length) SelectedMaterial = 0;
        renderer.material = CustomMaterials[SelectedMaterial];

        Mymaterials[0] = renderer.material;

        if (transform.GetComponentInParent(typeof(SpaceShip)) && ChangeSpaceShipScriptValue)
            ((SpaceShip) transform.GetComponentInParent(typeof(SpaceShip))).SetSelectedMaterial(SelectedMaterial);

       

       
    }

    /// <summary>
    /// Steps up when true and down when false, clamping at the ends instead of wrapping: with four
    /// materials, 0 going down stays 0 and 3 going up stays 3.
    /// </summary>
    public virtual void SwitchCustomBool(bool @bool)
    {
        var length = CustomMaterials.Length;

        if (length == 0) return;

        if (@bool)
            SelectedMaterial++;
        else
            SelectedMaterial--;

        if (SelectedMaterial < 0) SelectedMaterial = 0;
        if (SelectedMaterial >= length) SelectedMaterial = length - 1;

        renderer.material = CustomMaterials[SelectedMaterial];


      

        Mymaterials[0] = renderer.material;


        if (transform.GetComponentInParent(typeof(SpaceShip)) && ChangeSpaceShipScriptValue)
            ((SpaceShip) transform.GetComponentInParent(typeof(SpaceShip))).SetSelectedMaterial(SelectedMaterial);

    }

    public virtual void SetCustomMaterial(int val)
    {



        // Modules placed in the interior keep their material and SelectedMaterial untouched.
        if (transform.GetComponentInParent(typeof(ModuleBase)) && ((ModuleBase) transform.GetComponentInParent(typeof(ModuleBase))).ModuleLocation == ModuleLoc.Interior) return;



        // Stored before the empty check, so an empty set keeps the requested value without
        // applying it.
        SelectedMaterial = val;

        var length = CustomMaterials.Length;

        
          

        if (length == 0) return;

        if (SelectedMaterial < 0) SelectedMaterial = 0;
        // Too large resets to 0 rather than clamping, so 7 with four materials selects index 0.
        if (SelectedMaterial >= length) SelectedMaterial = 0;
        if (CustomMaterials[SelectedMaterial]) renderer.material = CustomMaterials[SelectedMaterial];
        Mymaterials[0] = renderer.material;



        if (transform.GetComponentInParent(typeof(SpaceShip)) && ChangeSpaceShipScriptValue)
            ((SpaceShip) transform.GetComponentInParent(typeof(SpaceShip))).SetSelectedMaterial(SelectedMaterial);

        

    }

    /// <summary>
    /// Reapplies the current index without range checks, so SelectedMaterial must already lie
    /// within CustomMaterials.
    /// </summary>
    public virtual void SetCustomMaterial()
    {

       
        renderer.material = CustomMaterials[SelectedMaterial];

        Mymaterials[0] = renderer.material;


        if (transform.GetComponentInParent(typeof(SpaceShip)) && ChangeSpaceShipScriptValue)
            ((SpaceShip) transform.GetComponentInParent(typeof(SpaceShip))).SetSelectedMaterial(SelectedMaterial);
    }


    /// <summary>
    /// Shows indices 0 to 4 in turn, three seconds apart, for checking each material by eye.
    /// </summary>
    public virtual IEnumerator LoopTest()
    {


        yield return new WaitForSeconds(3);

        renderer.material = CustomMaterials[0];

        yield return new WaitForSeconds(3);

        renderer.material = CustomMaterials[1];


        yield return new WaitForSeconds(3);

        renderer.material = CustomMaterials[2];

        yield return new WaitForSeconds(3);

        renderer.material = CustomMaterials[3];


        yield return new WaitForSeconds(3);

        renderer.material = CustomMaterials[4];

    }

    public virtual void SetNormal()
    {
        renderer.material = Mymaterials[0];

        // Removes the component the hologram modes add; layer 0 undoes the layer 25 set by the
        // refit, transparent and hologram modes.
        Destroy((AndromedaModelSystem1)gameObject.GetComponent(typeof(AndromedaModelSystem1)));

        gameObject.layer = 0;
    }


    public virtual void SetToRefitLayer()
    {
        gameObject.layer = 25;
    }

    public virtual void SetToNormalLayer()
    {
        gameObject.layer = 0;
    }


    public virtual void SetTransparent()
    {
        // Runs first so any hologram component is gone and the texture is taken from the restored
        // normal material.
        SetNormal();

        var mat = new Material(Shader.Find("Transparent/Diffuse")) {mainTexture = Mymaterials[0].mainTexture};

        renderer.material =  mat;
        gameObject.layer = 25;


    }

    public virtual void SetColorHoloGram(Color Col)
    {
        SetHoloGram();

        renderer.materials[0].color = Col;
        renderer.materials[1].color = Col;

    }
    public virtual void SetColorHoloGramCyber(Color Col)
    {
        SetHoloGramCyber();

        renderer.materials[0].color = Col;
        renderer.materials[1].color = Col;

    }

    /// <summary>
    /// Same as SetHoloGram except the object keeps its layer and flickers in the higher 0.8 to 1.5
    /// range.
    /// </summary>
    public virtual void SetHoloGramCyber()
    {
        renderer.materials = new Material[2];
        // Awake fills only Mymaterials[0], so slots 1 and 2 must be assigned beforehand.
        renderer.materials = new [] {Mymaterials[1], Mymaterials[2]};

        // Reuses an existing AndromedaModelSystem1 so repeated calls don't stack components.
        var myModel = gameObject.GetComponent(typeof(AndromedaModelSystem1)) ? (AndromedaModelSystem1) gameObject.GetComponent(typeof (AndromedaModelSystem1)) : (AndromedaModelSystem1) gameObject.AddComponent(typeof (AndromedaModelSystem1));

        myModel.hologramModel = gameObject;
        myModel.shakeIntensity = 0;
        myModel.rotateSpeed = 0;
        myModel.minFlicker = 0.8f;
        myModel.maxFlicker = 1.5f;
        myModel.xSpeed = 1;
        myModel.ySpeed = 1;

       

    }

    public virtual void SetHoloGram()
    {
        renderer.materials = new Material[2];
        renderer.materials = new [] {Mymaterials[1], Mymaterials[2]};

        gameObject.layer = 25;

        var myModel = gameObject.GetComponent(typeof(AndromedaModelSystem1)) ? (AndromedaModelSystem1) gameObject.GetComponent(typeof (AndromedaModelSystem1)) : (AndromedaModelSystem1)gameObject.AddComponent(typeof(AndromedaModelSystem1));

        myModel.hologramModel = gameObject;
        myModel.shakeIntensity = 0;
        myModel.rotateSpeed = 0;
        myModel.minFlicker = 0.1f;
        myModel.maxFlicker = 0.5f;
        myModel.xSpeed = 1;
        myModel.ySpeed = 1;

    }
}
