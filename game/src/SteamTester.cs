/*
 * After a two-second delay, sends the inspector-set achievement number as a CompleteAchievement
 * message to the active scene object named SteamStuff, if one exists.
 */
using System;
using UnityEngine;

[Serializable]
public class SteamTester : MonoBehaviour
{
    public int AchievementNumberToTest;

    public SteamTester()
    {
        this.AchievementNumberToTest = 1001;
    }

    public virtual System.Collections.IEnumerator Start()
    {
        // Waits 2 seconds for SteamStuff to exist, then unlocks the configured achievement;
        // default 1001.
        yield return new WaitForSeconds(2f);
        if (GameObject.Find("SteamStuff") != null)
        {
            // With default SendMessage options, Unity logs an error if no script on SteamStuff has
            // a CompleteAchievement method.
            GameObject.Find("SteamStuff").SendMessage("CompleteAchievement", AchievementNumberToTest);
        }
    }

    public virtual void Main()
    {
    }
}
