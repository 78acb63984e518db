using System;
using UnityEngine;
[Serializable]
public class LoopAnimation : MonoBehaviour
{

    /// <summary>
    /// Needs an Animation with a clip named "run". This only sets its wrap mode and speed, it does
    /// not play it.
    /// </summary>
    public virtual void Start()
    {
        animation["run"].wrapMode = WrapMode.Loop;
        animation["run"].speed = 2;
    }
    public virtual void Update()
    {
    }
    public void Main()
    {
    }
}
[Serializable]
public class DustAnimator : MonoBehaviour
{
    public float xSpeed;
    public float ySpeed;
    /// <summary>
    /// With xSpeed 0.5, the offset at Time.time 4 is 2.
    /// </summary>
    public virtual void Update()
    {
        float offsetX = Time.time * xSpeed;
        float offsetY = Time.time * ySpeed;
        renderer.material.mainTextureOffset = new Vector2(offsetX, offsetY);
    }
    public void Main()
    {
    }
}
