using System.Collections;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Builds the mission window text from the passenger counts and language, and removes reward
/// objects that were not earned.
/// </summary>
[System.Serializable]
public class NeededsacrificeRewardText : MonoBehaviour
{
    public int Language;
    public int NumberOnBoardHorizon;
    public int NumberRescued;
    public int RewardNumb;
    public int MissionStatus;
    public MissionScript MissionS;

    public virtual IEnumerator Start()
    {
        MissionS = (MissionScript)transform.GetComponent(typeof(MissionScript));
        // The short delay lets other scripts set the counts and status before the text is built.
        // Any later change needs another call to UpdateWindowData.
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

        // Language 0 is English, 1 German and 2 Russian. Any other value leaves str1 null, so only
        // the original text and any status line are shown.
        Language = PlayerPrefs.GetInt("Language");
        MonoBehaviour.print("Doing Stuff");
        MonoBehaviour.print("RewardNumb " + RewardNumb);
        // RewardNumb is the number of awards kept. For example, 1 keeps ObjectAward[0] and clears
        // ObjectAward[1], and 0 clears both. ObjectAward needs at least two entries.
        if (MissionS.MissionCompleted && RewardNumb < 2)
            MissionS.ObjectAward[1] = null;
        if (MissionS.MissionCompleted && RewardNumb < 1)
            MissionS.ObjectAward[0] = null;
        string str1 = null;
        string str2 = null;
        string str3 = "\n\nHorizon passengers on board : " + NumberOnBoardHorizon
            + " \nHorizon passengers rescued : " + NumberRescued;
        string str4 = "\n\nHorizon-Passagier an Bord : " + NumberOnBoardHorizon
            + " \nHorizon-Passagiere gerettet : " + NumberRescued;
        string str5 = "Пассажиров «Горизонта» на борту: " + NumberOnBoardHorizon
            + "Спасено пассажиров «Горизонта» :" + NumberRescued;
        if (Language == 0)
            str1 = str3;
        if (Language == 1)
            str1 = str4;
        if (Language == 2)
            str1 = str5;

        // A MissionStatus of 1 or more adds the drop-off line. The same English text is used for
        // all three languages.
        if (MissionStatus >= 1)
        {
            str3 = "\n\nDrop off the passengers at the Sleepy Rabbit";
            str4 = "\n\nDrop off the passengers at the Sleepy Rabbit";
            str5 = "\n\nDrop off the passengers at the Sleepy Rabbit";
            if (Language == 0)
                str2 = str3;
            if (Language == 1)
                str2 = str4;
            if (Language == 2)
                str2 = str5;
        }

        // Rebuilt from MissionTextOrg each time, so repeated calls do not stack text.
        MissionS.MissionText = MissionS.MissionTextOrg + str1 + str2;
        if (MissionStatus != 2)
            return;

        // The total of 25 passengers is fixed in the result text.
        string str6 = "You've managed to save " + NumberRescued + " of the 25 passengers aboard the Horizon.";
        string str7 = "Sie konnten " + NumberRescued + " der 25 Passagiere an Bord der Horizon retten.";
        string str8 = "Вам удалось спасти " + NumberRescued + " из 25 пассажиров «Горизонта».";
        if (Language == 0)
            str1 = str6;
        if (Language == 1)
            str1 = str7;
        if (Language == 2)
            str1 = str8;
        if (!MissionS.MissionCompleted)
            return;

        MissionS.MissionCompletedText = str1;
        MissionS.MissionResultText = str1;
    }

    public virtual void Main()
    {
    }
}
