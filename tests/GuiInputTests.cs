using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GuiInputTests
{
	public class ButtonProbe : MonoBehaviour
	{
		public List<bool> answers = new List<bool>();

		void OnGUI()
		{
			GUILayout.Label("Fleet");
			answers.Add(GUILayout.Button("Launch"));
		}
	}

	public class KeyProbe : MonoBehaviour
	{
		public List<string> seen = new List<string>();

		void Update()
		{
			seen.Add(Input.GetKeyDown(KeyCode.Space) + "/" + Input.GetKey(KeyCode.Space) + "/" + Input.GetKeyUp("space"));
		}
	}

	[Fact]
	public void NamedButtonIsClickedInThatFrameOnlyAndItsTextIsRecorded()
	{
		Engine.Reset();
		GameObject g = new GameObject("Probe");
		ButtonProbe probe = g.AddComponent<ButtonProbe>();
		GUI.Click = "Launch";
		Engine.Step();
		Assert.Equal(new List<string> { "Fleet", "Launch" }, GUI.LastFrameText);
		Engine.Step();
		Assert.Equal(new List<bool> { true, false }, probe.answers);
		Object.DestroyImmediate(g);
	}

	[Fact]
	public void KeyDownOnlyInTheFramePressedWhileKeyHolds()
	{
		Engine.Reset();
		GameObject g = new GameObject("Probe");
		KeyProbe probe = g.AddComponent<KeyProbe>();
		Input.PressKey(KeyCode.Space);
		Engine.Step();
		Engine.Step();
		Input.ReleaseKey(KeyCode.Space);
		Engine.Step();
		Engine.Step();
		Assert.Equal(new List<string> { "True/True/False", "False/True/False", "False/False/True", "False/False/False" }, probe.seen);
		Object.DestroyImmediate(g);
	}

	[Fact]
	public void HorizontalAxisFollowsTheArrowKeys()
	{
		Assert.Equal(0f, Input.GetAxis("Horizontal"));
		Input.PressKey(KeyCode.RightArrow);
		Assert.Equal(1f, Input.GetAxis("Horizontal"));
		Input.PressKey(KeyCode.LeftArrow);
		Assert.Equal(0f, Input.GetAxis("Horizontal"));
		Input.ReleaseKey(KeyCode.RightArrow);
		Assert.Equal(-1f, Input.GetAxis("Horizontal"));
		Input.ReleaseKey(KeyCode.LeftArrow);
		Assert.Equal(0f, Input.GetAxis("Horizontal"));
	}
}
