/*
 * Builds the text of a passenger-rescue mission held by the MissionScript on the same object. The
 * setters store counts, a reward count and a status. UpdateWindowData runs once 0.1 seconds after
 * Start and whenever it is called again. It clears unearned award slots, appends localized
 * passenger counts and a drop-off line to MissionTextOrg, and at status 2 writes the localized
 * result text.
 */
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class NeededsacrificeRewardText : MonoBehaviour
{
    public int Language;
    public int NumberOnBoardHorizon;
    public int NumberRescued;
    /// <summary>
    /// Award slots kept after completion: 0 clears both slots, 1 clears slot 1, and 2 or more keeps
    /// both.
    /// </summary>
    public int RewardNumb;
    /// <summary>
    /// 1 or more adds the drop-off line; exactly 2 also builds the result text.
    /// </summary>
    public int MissionStatus;
    public MissionScript MissionS;

    public virtual IEnumerator Start()
    {
        MissionS = (MissionScript)transform.GetComponent(typeof(MissionScript));
        // MissionS is fetched before the wait; the first text update follows it.
        yield return new WaitForSeconds(0.1f);
        UpdateWindowData();
    }

    public virtual void NumberOnBoardHorizonSet(int val)
    {
        NumberOnBoardHorizon = val;
    }

    public virtual void NumberRescuedSet(int val)
    {
        NumberRescued = val;
    }

    public virtual void SetRewardNumb(int val)
    {
        RewardNumb = val;
    }

    public virtual void SetMissionStatus(int val)
    {
        MissionStatus = val;
    }

    //Text
    public virtual void UpdateWindowData()
    {
        // Rewards are removed only once the mission is completed.

        // Language 0 is English, 1 German and 2 Russian. Any other value leaves localizedText null, so only
        // the original text and any status line are shown.
        Language = PlayerPrefs.GetInt("Language");
        MonoBehaviour.print("Doing Stuff");
        MonoBehaviour.print("RewardNumb " + RewardNumb);
        // Example: with the mission completed and RewardNumb 1, slot 1 is cleared and slot 0 is
        // kept.
        if (MissionS.MissionCompleted && RewardNumb < 2)
            MissionS.ObjectAward[1] = null;
        if (MissionS.MissionCompleted && RewardNumb < 1)
            MissionS.ObjectAward[0] = null;
        string localizedText = null;
        string dropOffText = null;
        string english = "\n\nHorizon passengers on board : " + NumberOnBoardHorizon
            + " \nHorizon passengers rescued : " + NumberRescued;
        string german = "\n\nHorizon-Passagier an Bord : " + NumberOnBoardHorizon
            + " \nHorizon-Passagiere gerettet : " + NumberRescued;
        string russian = "Пассажиров «Горизонта» на борту: " + NumberOnBoardHorizon
            + "Спасено пассажиров «Горизонта» :" + NumberRescued;
        if (Language == 0)
            localizedText = english;
        if (Language == 1)
            localizedText = german;
        if (Language == 2)
            localizedText = russian;

        // The drop-off line is the same in all three languages.
        if (MissionStatus >= 1)
        {
            english = "\n\nDrop off the passengers at the Sleepy Rabbit";
            german = "\n\nDrop off the passengers at the Sleepy Rabbit";
            russian = "\n\nDrop off the passengers at the Sleepy Rabbit";
            if (Language == 0)
                dropOffText = english;
            if (Language == 1)
                dropOffText = german;
            if (Language == 2)
                dropOffText = russian;
        }

        // Rebuilt from MissionTextOrg on each call, so repeated calls replace the passenger lines
        // rather than stacking them.
        MissionS.MissionText = MissionS.MissionTextOrg + localizedText + dropOffText;
        if (MissionStatus != 2)
            return;

        // The total of 25 is fixed. Example: NumberRescued 12 gives "You've managed to save 12 of
        // the 25 passengers aboard the Horizon."
        string englishResult = "You've managed to save " + NumberRescued + " of the 25 passengers aboard the Horizon.";
        string germanResult = "Sie konnten " + NumberRescued + " der 25 Passagiere an Bord der Horizon retten.";
        string russianResult = "Вам удалось спасти " + NumberRescued + " из 25 пассажиров «Горизонта».";
        if (Language == 0)
            localizedText = englishResult;
        if (Language == 1)
            localizedText = germanResult;
        if (Language == 2)
            localizedText = russianResult;
        // The result text is computed but only stored once the mission is completed.
        if (!MissionS.MissionCompleted)
            return;

        MissionS.MissionCompletedText = localizedText;
        MissionS.MissionResultText = localizedText;
    }

    public virtual void Main()
    {
    }
}
