/*
 * Plays the door Animation components open or closed. Other scripts call BayDoors, or the TestOpen
 * and TestClose inspector toggles request it, and Update consumes each toggle once. Opening always
 * plays the "Open Door" clip forward at SpeedOpen. Closing plays a "Close Door" clip at SpeedClose
 * when there is one; otherwise it plays "Open Door" backwards at negative SpeedOpen. Every
 * animation gets ClampForever so the door holds its final pose.
 */
using System;
using UnityEngine;

[Serializable]
public class DoorOpenScript : MonoBehaviour
{
    public Animation[] DoorAnimation;

    public bool TestOpen;

    public bool TestClose;

    public float SpeedOpen = 2;

    public float SpeedClose = 2;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Each toggle is cleared after one call, so ticking it once sends a single request instead
        // of restarting the clip every frame.
        if (TestOpen)
        {
            BayDoors(true);
            //Will make door open and continue to stay open
            TestOpen = false;
        }

        // If both toggles are set in the same frame, the open request runs first and the close
        // request then replaces it.
        if (TestClose)
        {
            BayDoors(false);
            //Will make door close 
            TestClose = false;
        }
    }

    public virtual void BayDoors(bool Open)
    {
        // An empty array only logs a message. The array itself is read directly, so it must be
        // assigned.
        if (DoorAnimation.Length == 0)
        {
            MonoBehaviour.print("No Door animation");
        }
        else if (Open)
        {
            MonoBehaviour.print("Open");
            int i = 0;
            Animation[] animations = this.DoorAnimation;
            for (int length = animations.Length; i < length; ++i)
            {
                // ClampForever keeps the state on its last frame after the clip ends, so an opened
                // door stays open.
                animations[i].wrapMode = WrapMode.ClampForever;
                if (!animations[i].isPlaying)
                {
                    // A door at rest or already moving plays the open clip forward at the
                    // open speed.
                    animations[i].animation["Open Door"].speed = this.SpeedOpen;
                    animations[i].animation.Play("Open Door");
                }
                else
                {
                    animations[i].animation["Open Door"].speed = this.SpeedOpen;
                    animations[i].animation.Play("Open Door");
                }
            }
        }
        else
        {
            MonoBehaviour.print("Close");
            int i = 0;
            Animation[] animations = this.DoorAnimation;
            for (int length = animations.Length; i < length; ++i)
            {
                animations[i].wrapMode = WrapMode.ClampForever;
                if (!animations[i].isPlaying)
                {
                    // Looking up a state that does not exist gives null, which tests false here.
                    // Doors without a Close Door clip therefore reverse the open clip instead.
                    if (animations[i].animation["Close Door"])
                    {
                        animations[i].animation["Close Door"].speed = this.SpeedClose;
                        animations[i].animation.Play("Close Door");
                    }
                    else
                    {
                        animations[i].animation["Open Door"].speed = -this.SpeedOpen;
                        // Starting at the clip's end with negative speed runs it from open back to
                        // closed. For example, with a 2 s clip and SpeedOpen 2, time starts at 2
                        // and runs down to 0 in about 1 s.
                        animations[i].animation["Open Door"].time = animations[i].animation["Open Door"].length;
                        animations[i].animation.Play("Open Door");
                    }
                }
                else
                {
                    if (animations[i].animation["Close Door"])
                    {
                        // Only Play is called here, so the Close Door state keeps whatever speed
                        // it last had.
                        animations[i].animation.Play("Close Door");
                    }
                    else
                    {
                        animations[i].animation["Open Door"].speed = -this.SpeedOpen;
                        // While the clip is moving, the current time is kept, capped at the clip
                        // length. A half-open door then reverses from its present pose instead of
                        // jumping to fully open.
                        animations[i].animation["Open Door"].time = Mathf.Min(animations[i].animation["Open Door"].time, animations[i].animation["Open Door"].length);
                        animations[i].animation.Play("Open Door");
                    }
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
