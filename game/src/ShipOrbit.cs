/*
 * Moves a helper transform around a target and points this ship's SpaceShip at it, so the ship
 * follows a circle around the target. StartOrbit makes the helper if none is assigned, parents it
 * to the target, places it at dir times OrbitDistance from the target and restarts the Orbit
 * coroutine. Each frame Orbit sets speed from the ship's distance to the helper, sets the ship's
 * up vector and calls Complex to advance the helper. DestroyOrbit raises a flag, stops the loop
 * and destroys the helper, and a later StartOrbit clears the flag. StartOrbit and Orbit use the
 * SpaceShip component without checking for it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShipOrbit : MonoBehaviour
{
    public	Transform Orbiter;
    public	Transform OrbitTarget;
    public	float OrbitDistance    = 100;
    public	float speed            = 1.0f;
    public	Vector3 dir            = Vector3.up;
    public	bool RandomDir         = false;
    protected	Vector3 dir2           = Vector3.up;
    protected	Rigidbody RigidB;
    protected	SpaceShip SpaceS;
    protected	ShipStats ShipS;
    public	bool StartOrbitOnStart = false;
    public	Vector3 siderot        = Vector3.forward;
    public	float AngleToTarget    = 90;
    protected	float Dist;
    public bool printLoopBool = false;

    public void Start()
    {
        if (StartOrbitOnStart)
            StartOrbit();
    }

    public IEnumerator RandomDirGen()
    {
        // Seeding with the instance ID gives each ship its own repeatable sequence of directions.
        System.Random rng = new System.Random(GetInstanceID());
        while (true)
        {
            // x and y each fall in [-1, 1) and z is 0; the vector is not normalized, so its length
            // varies, e.g. (0.5, -0.2, 0).
            dir = new Vector3((float)(rng.NextDouble() * 2.0 - 1.0), (float)(rng.NextDouble() * 2.0 - 1.0), 0);
            // The integer overload gives a whole number of seconds from 15 to 39.
            yield return new WaitForSeconds(Random.Range(15, 40));
        }
    }

    public void StartOrbit(Transform Orb)
    {
        // Calling again with the current target while a helper exists does nothing, so the helper
        // is not snapped back to its start point.
        if (OrbitTarget && Orbiter && Orb.gameObject == OrbitTarget.gameObject)
            return;
        OrbitTarget = Orb;
        StartOrbit();
    }

    public void Destruction(int ddd)
    {
        print("Destruction! DestroyOrbit");
        DestroyOrbit();
    }

    public void StartOrbit()
    {
        if (!OrbitTarget) return;
        if (RandomDir)
        {
            // Stopping first keeps a repeated StartOrbit from running two direction generators.
            StopCoroutine("RandomDirGen");
            StartCoroutine("RandomDirGen");
        }

        RigidB = rigidbody;
        SpaceS = (SpaceShip)transform.GetComponent(typeof(SpaceShip));
        if (!Orbiter)
        {
            GameObject Obter = new GameObject(transform.name + " Orbiter");
            Orbiter = Obter.transform;
        }
        SpaceS.TargetGameObject = Orbiter.gameObject;
        // As the target's child, the helper moves with it, and Complex only adds the circling.
        Orbiter.parent = OrbitTarget;
        Orbiter.transform.position = OrbitTarget.position + dir * OrbitDistance;
        // DontRequireReceiver avoids an error when no component on this object handles the
        // message.
        SendMessage("SetTargetDirectionObj", Orbiter.gameObject, SendMessageOptions.DontRequireReceiver);
        // Stopping the old loop first means only one Orbit loop drives the helper.
        StopCoroutine("Orbit");
        DestroyOribitBool = false;
        StartCoroutine("Orbit");
    }

    protected bool DestroyOribitBool;
    public IEnumerator Orbit()
    {
        while (true)
        {
            // DestroyOrbit sets this flag; if the loop still runs, it ends on its next pass and clears
            // the flag. StartOrbit also clears it so a later orbit can run again.
            if (DestroyOribitBool)
            {
                DestroyOribitBool = false;
                yield break;
            }
            if (transform.tag == "Player")
                AngleToTarget = Vector3.Angle(transform.forward, SpaceS.RotateUp);
            // If the helper or target is gone, it tries to orbit the SpaceShip's Enemy instead,
            // and tears the orbit down if either is still missing.
            if (!Orbiter || !OrbitTarget)
            {
                if (!Orbiter)
                {
                    StopCoroutine("Orbit");
                    if (SpaceS.Enemy)
                        StartOrbit(SpaceS.Enemy.transform);
                }
                if (!OrbitTarget)
                {
                    StopCoroutine("Orbit");
                    if (SpaceS.Enemy)
                        StartOrbit(SpaceS.Enemy.transform);
                }

                if (!Orbiter || !OrbitTarget)
                {
                    print("2 " + Orbiter + " " + OrbitTarget);
                    DestroyOrbit();
                }
            }

            if (Orbiter)
            {
                Dist = Vector3.Distance(transform.position, Orbiter.position);
                // Speed comes from the rigidbody's velocity, in degrees per second for Complex.
                // With velocity 20 it becomes 2 beyond FollowRange + 20 and 30 inside FollowRange,
                // and stays 20 in between. A stopped ship inside range gets 15.
                speed = RigidB.velocity.magnitude;
                if (SpaceS.TargetGameObject != Orbiter.gameObject)
                    SpaceS.TargetGameObject = Orbiter.gameObject;
                if (Dist > SpaceS.FollowRange + 20)
                    speed *= 0.1f;

                if (Dist < SpaceS.FollowRange)
                {
                    if (speed == 0) speed = 10;
                    speed *= 1.5f;
                }
                dir2 = dir;
                if (printLoopBool)
                    print(transform.name + " loopin " + OrbitTarget.name);
                if (OrbitTarget)
                {
                    // The direction to the target is turned by AngleToTarget about the ship's
                    // forward axis. At 90 degrees it is perpendicular to the line of sight.
                    siderot = OrbitTarget.position - transform.position;
                    siderot = siderot.normalized;
                    siderot = Quaternion.AngleAxis(AngleToTarget, transform.forward) * siderot;
                    if (transform.tag != "Player")
                        SpaceS.RotateUp = siderot;
                    Complex();
                }
            }
            yield return null;
        }
    }
    public float orbitRadiusCorrectionSpeed = 0.5f;
    public float orbitAlignToDirectionSpeed = 0.5f;
    private Vector3 orbitDesiredPosition;
    private Vector3 previousPosition;
    private Vector3 relativePos;
    private Quaternion rotation;
    public void Complex()
    {
        // The angle is in degrees about the axis dir through the target.
        Orbiter.RotateAround(OrbitTarget.position, dir, speed * Time.deltaTime);

        // This is the point at exactly OrbitDistance along the current direction. At 120 units out
        // it is 100 units out, and Slerp eases the helper toward it.
        orbitDesiredPosition = (Orbiter.position - OrbitTarget.position).normalized *
                                    OrbitDistance + OrbitTarget.position;
        Orbiter.position = Vector3.Slerp(Orbiter.position, orbitDesiredPosition, 
                                Time.deltaTime * orbitRadiusCorrectionSpeed);

        relativePos = Orbiter.position - previousPosition;

        // LookRotation needs a non-zero vector. When the helper has not moved, this frame's turn
        // and the previousPosition update are skipped.
        if (relativePos == Vector3.zero) return;

        rotation = Quaternion.LookRotation(relativePos);

        // Turns the helper gradually toward its direction of travel.
        Orbiter.rotation = Quaternion.Slerp(Orbiter.rotation, rotation, 
                              orbitAlignToDirectionSpeed * Time.deltaTime);

        previousPosition = Orbiter.position;

    }

    public void DestroyScript()
    {
        if (Orbiter)
            GameObject.Destroy(Orbiter.gameObject);
        GameObject.Destroy(this);
    }

    public void DestroyOrbit()
    {
        // The flag ends a loop that is still running on its next pass.
        DestroyOribitBool = true;
        if (Orbiter)
            GameObject.Destroy(Orbiter.gameObject);
        StopCoroutine("Orbit");
    }

    
}
