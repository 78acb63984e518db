/*
 * Reveals texts one character at a time: OrgText holds the full strings, and GuiText holds the
 * shown prefix at the same index. AddTextToArray fills both arrays. LoopThroughArrayText grows
 * every prefix by one character per pass and waits appearspeed seconds between passes until all
 * are complete.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using Array = UnityScript.Lang.Array;

[Serializable]
public class TextAppearSlowly : MonoBehaviour
{
	public float appearspeed;
	public Array OrgText;
	public Array GuiText;
	public TextAppearSlowly()
	{
		appearspeed = 0.1f;
		OrgText = new Array();
		GuiText = new Array();
	}

	public virtual void AddTextToArray(string text)
	{
		OrgText.Push(text);
		GuiText.Push(string.Empty);
	}

	public virtual IEnumerator LoopThroughArrayText()
	{
		int i = 0;
		while (true)
		{
			// For "Hi", the first pass shows "H" and waits; the second shows "Hi", and the loop
			// ends without waiting.
			i = 0;
			while (i < OrgText.length)
			{
				Array array = GuiText;
				int index = i;
				TextAppearSlowly owner = this;
				object shownValue = GuiText[i];
				if (!(shownValue is string))
				{
					shownValue = RuntimeServices.Coerce(shownValue, typeof(string));
				}
				string shown = (string)shownValue;
				object fullValue = OrgText[i];
				if (!(fullValue is string))
				{
					fullValue = RuntimeServices.Coerce(fullValue, typeof(string));
				}
				array[index] = owner.IncrementText(shown, (string)fullValue);
				i++;
			}
			if (CheckIfAllIsDisplayed())
			{
				break;
			}
			yield return new WaitForSeconds(appearspeed);
		}
	}

	public virtual bool CheckIfAllIsDisplayed()
	{
		int i = 0;
		bool result;
		for (; i < OrgText.length; i++)
		{
			// Entries that are not strings count as fully shown.
			string full = OrgText[i] as string;
			string shown = i < GuiText.length ? GuiText[i] as string : null;
			if (full != null && (shown == null || full.Length > shown.Length))
			{
				result = false;
				return result;
			}
		}
		result = true;
		return result;
	}

	public virtual string IncrementText(string GuiText, string OrgText)
	{
		// A null prefix counts as empty; once the prefix reaches full length, the full text is
		// returned unchanged.
		int newLength = (GuiText == null ? 0 : GuiText.Length) + 1;
		string result = OrgText;
		if (OrgText != null && newLength <= OrgText.Length)
		{
			result = OrgText.Substring(0, newLength);
		}
		return result;
	}

	public virtual void Main()
	{
	}
}
