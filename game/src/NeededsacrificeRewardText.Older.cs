/*
 * Builds the localized mission texts for a passenger-rescue mission and stores them on the
 * MissionScript of the same GameObject. UpdateWindowData reads the language from PlayerPrefs and
 * clears reward slots above RewardNumb. It appends on-board and rescued counts plus a drop-off
 * line to the base mission text, and sets both the completed and result texts to a rescued-of-25
 * sentence. Start must have run so MissionS is set before UpdateWindowData is called.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class NeededsacrificeRewardText : MonoBehaviour
{
	/// <summary>
	/// Chooses the text set: 0 English, 1 German, 2 Russian; any other value leaves the chosen
	/// texts null.
	/// </summary>
	public int Language;

	public int NumberOnBoardHorizon;

	public int NumberRescued;

	public MissionScript MissionS;

	/// <summary>
	/// Number of the first two ObjectAward slots kept: 0 clears both, 1 clears slot 1 only, 2 or
	/// more keeps both.
	/// </summary>
	public int RewardNumb;

	public virtual IEnumerator Start()
	{
		MissionS = (MissionScript)((Component)((Component)this).transform).GetComponent(typeof(MissionScript));
		yield return (object)new WaitForSeconds(1f);
	}

	public virtual void UpdateWindowData()
	{
		// Read again on each call so a language change shows up on the next update.
		Language = PlayerPrefs.GetInt("Language");
		if (RewardNumb < 2)
		{
			MissionS.ObjectAward[1] = null;
		}
		if (RewardNumb < 1)
		{
			MissionS.ObjectAward[0] = null;
		}
		string statusText = null;
		string dropText = null;
		// All three language variants are built on every call with the counts concatenated in,
		// then one is picked by Language.
		string englishText = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("\n\nHorizon passenger on board : ", NumberOnBoardHorizon), " \nHorizon passengers rescued : "), NumberRescued);
		string germanText = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("\n\nHorizon-Passagier an Bord : ", NumberOnBoardHorizon), " \nHorizon-Passagiere gerettet : "), NumberRescued);
		string russianText = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Пассажиров «Горизонта» на борту: ", NumberOnBoardHorizon), "Спасено пассажиров «Горизонта» :"), NumberRescued);
		if (Language == 0)
		{
			statusText = englishText;
		}
		if (Language == 1)
		{
			statusText = germanText;
		}
		if (Language == 2)
		{
			statusText = russianText;
		}
		englishText = "\n\nDrop of the passengers at the Sleepy Rabbit";
		germanText = "\n\nDrop of the passengers at the Sleepy Rabbit";
		russianText = "\n\nDrop of the passengers at the Sleepy Rabbit";
		if (Language == 0)
		{
			dropText = englishText;
		}
		if (Language == 1)
		{
			dropText = germanText;
		}
		if (Language == 2)
		{
			dropText = russianText;
		}
		// Built from MissionTextOrg each time, so repeated calls replace the added lines instead
		// of stacking them.
		MissionS.MissionText = RuntimeServices.op_Addition(RuntimeServices.op_Addition(MissionS.MissionTextOrg, statusText), dropText);
		englishText = RuntimeServices.op_Addition(RuntimeServices.op_Addition("You've managed to save ", NumberRescued), " of the 25 passengers aboard the Horizon.");
		germanText = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Sie konnten ", NumberRescued), " der 25 Passagiere an Bord der Horizon retten.");
		russianText = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Вам удалось спасти ", NumberRescued), " из 25 пассажиров «Горизонта».");
		if (Language == 0)
		{
			statusText = englishText;
		}
		if (Language == 1)
		{
			statusText = germanText;
		}
		if (Language == 2)
		{
			statusText = russianText;
		}
		// Both the completed and the result text get the same sentence.
		MissionS.MissionCompletedText = statusText;
		MissionS.MissionResultText = statusText;
	}

	public virtual void Main()
	{
	}
}
