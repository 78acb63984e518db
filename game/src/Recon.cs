/*
 * Runs a timed scan for the player's ship and then builds a description of a recon area from the
 * asteroid and debris fields near the ship. StartRecon shows the scan status on the star map and
 * waits for CountDown, which publishes a 0–1 progress fraction each frame. When the countdown
 * ends, it sets the star map's EnterReconArea flag. EnterReconArea turns nearby field counts into
 * a list of prefabs, object-count bounds and enemy types. It packs these into one ordered array
 * and hands that array, with the player fleet, to GameControlSolarM.LoadRecon.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
using Random = UnityEngine.Random;

[Serializable]
public class Recon : MonoBehaviour
{
    protected Vector3 AreaSize;

    protected Array PrimaryFloatingObjects;

    protected int MaxAmountOfFloatingObjects;

    protected int MinAmountOfFloatingObjects;

    protected float MaxAmountOfResources;

    protected float MinAmountOfResources;

    protected Array EnemiesInArea;

    protected int MinNumberOfEnemies;

    protected int MaxNumberOfEnemies;

    protected GameObject BigBoss;

    protected Array Loot;

    protected int MaxAmountOfLoot;

    protected int MinAmountOfLoot;

    /// <summary>
    /// Scan length in seconds, 5 by default; CountDown divides elapsed time by it to get the
    /// progress fraction.
    /// </summary>
    public float ScanTime;

    public Recon()
    {
        this.PrimaryFloatingObjects = new Array();
        this.EnemiesInArea = new Array();
        this.Loot = new Array();
        this.ScanTime = 5f;
    }

    /// <summary>
    /// Measures elapsed time from the Time.time at its first run, so each frame it logs and
    /// publishes elapsed/ScanTime. It stops on the first frame where elapsed exceeds ScanTime, so
    /// the last value published can be slightly above 1. For example, with ScanTime 5 and a frame
    /// at 5.02 seconds, it publishes 1.004 and then breaks.
    /// </summary>
    public virtual System.Collections.IEnumerator CountDown()
    {
        float progressTime = 0;
        float StartTime = Time.time;
        while (true)
        {
            progressTime = Time.time - StartTime;
            print(progressTime / ScanTime);
            StarMapGui.GetInstance().progress = progressTime / ScanTime;
            if (!(progressTime <= ScanTime))
            {
                yield break;
            }
            // Yielding null resumes the loop on the next frame.
            yield return null;
        }
    }

    public virtual System.Collections.IEnumerator StartRecon()
    {
        StarMapGui.GetInstance().ShowReconStatus = true;
        // Waiting on the nested coroutine keeps the EnterReconArea flag below from being set until
        // the countdown has finished.
        yield return StartCoroutine_Auto(CountDown());
        print("Recon Finished");
        StarMapGui.GetInstance().EnterReconArea = true;
    }

    public virtual void EnterReconArea()
    {
        // The range is read by name from the ShipRadarSolarSystem component as an untyped object,
        // so the comparisons below go through runtime operator dispatch instead of a plain float
        // compare.
        object RadarRange = UnityRuntimeServices.GetProperty(transform.GetComponent("ShipRadarSolarSystem"), "RadarRange");
        int Asts = 0;
        int Debris = 0;
        GameObject[] tmpFieldaA = GameObject.FindGameObjectsWithTag("AsteroidEarth");
        GameObject tmpField;
        foreach (GameObject tmpField_ in tmpFieldaA)
        {
            tmpField = tmpField_;
            // A field counts only when its centre is strictly closer than RadarRange.
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", Vector3.Distance(transform.position, tmpField.transform.position), RadarRange)))
            {
                Asts++;
            }
        }
        tmpFieldaA = GameObject.FindGameObjectsWithTag("DebrisField");
        foreach (GameObject tmpField_ in tmpFieldaA)
        {
            tmpField = tmpField_;
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", Vector3.Distance(transform.position, tmpField.transform.position), RadarRange)))
            {
                Debris++;
            }
        }
        // The two densities split roughly ten picks by share. For example, 3 asteroids and 1
        // debris field give round(7.5)=8 and round(2.5)=2. If neither kind is found, both
        // divisions are 0/0 (NaN), and the loops below add nothing.
        float MultiObjects = Asts + Debris;
        float AstDensity = Mathf.Round(Asts / MultiObjects * 10);
        float DebDensity = Mathf.Round(Debris / MultiObjects * 10);
        GameObject asteroid1 = Resources.Load("Asteroids/Asteroid1", typeof(GameObject)) as GameObject;
        GameObject asteroidl = Resources.Load("Asteroids/LongAsteroid", typeof(GameObject)) as GameObject;
        Array Ast = new Array();
        // Asteroid1 is listed twice, so each asteroid pick chooses it with probability 2/3 and the
        // long asteroid 1/3.
        Ast.Push(asteroid1);
        Ast.Push(asteroid1);
        Ast.Push(asteroidl);
        GameObject debris1 = Resources.Load("Debris/Debris1", typeof(GameObject)) as GameObject;
        GameObject debris2 = Resources.Load("Debris/Debris2", typeof(GameObject)) as GameObject;
        GameObject debris3 = Resources.Load("Debris/Debris3", typeof(GameObject)) as GameObject;
        GameObject debris4 = Resources.Load("Debris/Debris4", typeof(GameObject)) as GameObject;
        Array Deb = new Array();
        Deb.Push(debris1);
        Deb.Push(debris2);
        Deb.Push(debris3);
        Deb.Push(debris4);
        for (int i = 0; i < AstDensity; i++)
        {
            // The integer Random.Range excludes its upper bound, so the index always falls inside
            // the array.
            PrimaryFloatingObjects.Push(Ast[Random.Range(0, Ast.length)]);
        }
        for (int i = 0; i < DebDensity; i++)
        {
            PrimaryFloatingObjects.Push(Deb[Random.Range(0, Deb.length)]);
        }
        // The bounds scale the found counts. For example, with 3 asteroids and 1 debris field, Max
        // gains round(3.9)+round(1.3)=5 and Min becomes round(2.1)+round(0.7)=3.
        float MaxMult = 1.3f;
        float MinMult = 0.7f;
        this.MaxAmountOfFloatingObjects += (int)Mathf.Round(Asts * MaxMult);
        this.MinAmountOfFloatingObjects = (int)Mathf.Round(Asts * MinMult);
        this.MaxAmountOfFloatingObjects += (int)Mathf.Round(Debris * MaxMult);
        this.MinAmountOfFloatingObjects += (int)Mathf.Round(Debris * MinMult);
        GameObject cruiserc = Resources.Load("Ships/Cruiser-Cannon", typeof(GameObject)) as GameObject;
        GameObject cruiserr = Resources.Load("Ships/Cruiser-Rocket", typeof(GameObject)) as GameObject;
        this.EnemiesInArea.Push(cruiserc);
        this.EnemiesInArea.Push(cruiserr);
        this.MinNumberOfEnemies = 5;
        this.MaxNumberOfEnemies = 10;
        AreaSize = new Vector3(2000, 400, 2000);
        // Position carries the meaning in this array, so LoadRecon must read the values in exactly
        // this push order.
        Array ReconInfo = new Array();
        ReconInfo.Push(AreaSize);
        ReconInfo.Push(PrimaryFloatingObjects);
        ReconInfo.Push(MaxAmountOfFloatingObjects);
        ReconInfo.Push(MinAmountOfFloatingObjects);
        ReconInfo.Push(MaxAmountOfResources);
        ReconInfo.Push(MinAmountOfResources);
        ReconInfo.Push(EnemiesInArea);
        ReconInfo.Push(MinNumberOfEnemies);
        ReconInfo.Push(MaxNumberOfEnemies);
        ReconInfo.Push(BigBoss);
        ReconInfo.Push(Loot);
        ReconInfo.Push(MaxAmountOfLoot);
        ReconInfo.Push(MinAmountOfLoot);
        StartCoroutine_Auto(GameControlSolarM.GetInstance().LoadRecon(GameObject.FindGameObjectWithTag("PlayerFleet"), ReconInfo));
    }
}
