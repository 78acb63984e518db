/*
 * Draws a one-second-refreshed aim line for a gun turret while the main camera is in tactical
 * view, the turret counts as seen, and the MouseOver flag is set. Start caches the GunTurret and
 * starts the IsTacticalOnline loop. The loop adds a LineRenderer when it is first needed, runs it
 * from the turret's fire point to the first raycast hit or to full attack range, and destroys the
 * LineRenderer as soon as any of the three conditions fails.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class TurretLineRenderer : MonoBehaviour
{
    public Color c1 = Color.yellow;

    public Color c2 = Color.red;

    public float width = 0.2f;

    public int lengthOfLineRenderer = 2;

    public bool MouseOver;

    protected LineRenderer lineRenderer;

    public GunTurret GT;

    public virtual void Start()
    {
        GT = (GunTurret) GetComponent(typeof(GunTurret));
        StartCoroutine(IsTacticalOnline());
    }

    public virtual System.Collections.IEnumerator IsTacticalOnline()
    {
        while (true)
        {
            bool Seen;
            // An object with no CombatLayerChanger counts as seen, so the flag can only hide the
            // line on objects that carry one.
            if (transform.GetComponent(typeof(CombatLayerChanger)))
                Seen = ((CombatLayerChanger) transform.GetComponent(typeof(CombatLayerChanger))).GetSeen();
            else
                Seen = true;
            if (((ModifyCamera) GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(ModifyCamera))).TacticalView && Seen &&
                MouseOver)
            {
                // A renderer destroyed by the else branch is gone by the next pass, so it is
                // rebuilt here with the current colours, width and vertex count.
                if (!GetComponent(typeof(LineRenderer)))
                {
                    lineRenderer = (LineRenderer) gameObject.AddComponent(typeof(LineRenderer));
                    lineRenderer.material = new Material(Shader.Find("Particles/Additive"));
                    lineRenderer.SetColors(c1, c2);
                    lineRenderer.SetWidth(width, width);
                    lineRenderer.SetVertexCount(lengthOfLineRenderer);
                }
                // The end point defaults to full AttackRange along the barrel; with AttackRange 50
                // and a hit at 30, the line is shortened to 30 units.
                Vector3 pos = GT.FirePoint.transform.position + GT.FirePoint.transform.forward*GT.AttackRange;
                RaycastHit hit;
                hit = new RaycastHit();
                if (Physics.Raycast(GT.FirePoint.transform.position, GT.FirePoint.transform.forward, out hit, GT.AttackRange))
                {
                    pos = GT.FirePoint.transform.position + GT.FirePoint.transform.forward*hit.distance;
                }
                lineRenderer.SetPosition(0, GT.FirePoint.transform.position);
                lineRenderer.SetPosition(1, pos);
            }
            else if (GetComponent(typeof(LineRenderer)))
            {
                Destroy(((LineRenderer) GetComponent(typeof(LineRenderer))));
            }
            // Because of this wait, the line appears, follows the turret and disappears only once
            // per second.
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// These are not Unity's OnMouseEnter/OnMouseExit callbacks, so MouseOver changes only when
    /// something calls or sends these names.
    /// </summary>
    public virtual void MouseEnter()
    {
        MouseOver = true;
    }

    public virtual void MouseExit()
    {
        MouseOver = false;
    }

    public virtual void Main()
    {
    }
}
