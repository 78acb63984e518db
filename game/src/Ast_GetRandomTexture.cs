/*
 * On Awake, gives this object's renderer material one texture picked at random from textures.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class Ast_GetRandomTexture : MonoBehaviour
{
    public Texture[] textures;
    
    private float rndNr;
    
    public virtual void Awake()
    {
        // For example, 0.6 times 4 textures is 2.4, which is floored to index 2.
        rndNr = Mathf.Floor(UnityEngine.Random.value * UnityScript.Lang.Extensions.get_length(textures));
        renderer.material.mainTexture = textures[(int)rndNr];
    }
    
    public virtual void Update()
    {
    }
    
    public virtual void Main()
    {
    }
}
