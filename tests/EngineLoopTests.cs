// The engine stand-in's frame loop: the rules the game's scripts rest on.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using EngineLoop = UnityEngine.Engine;

// The engine is one global state, so tests must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LoopProbe : MonoBehaviour
{
	public List<string> log = new List<string>();
	public float resumedAt = -1f;

	void Awake()
	{
		log.Add("Awake");
	}

	void Start()
	{
		log.Add("Start");
	}

	void Update()
	{
		log.Add("Update");
	}

	void OnDestroy()
	{
		log.Add("OnDestroy");
	}

	public IEnumerator Wait(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		resumedAt = Time.time;
	}
}

public class CopyProbe : MonoBehaviour
{
	public int value;
	public int[] numbers;
	public Transform part;
}

public class EngineLoopTests
{
	[Fact]
	public void StartRunsBeforeFirstUpdate()
	{
		EngineLoop.Reset();
		LoopProbe p = new GameObject("p").AddComponent<LoopProbe>();
		Assert.Equal(new[] { "Awake" }, p.log);
		EngineLoop.Step();
		EngineLoop.Step();
		Assert.Equal(new[] { "Awake", "Start", "Update", "Update" }, p.log);
	}

	[Fact]
	public void WaitForSecondsResumesAfterGameTime()
	{
		EngineLoop.Reset();
		LoopProbe p = new GameObject("p").AddComponent<LoopProbe>();
		p.StartCoroutine(p.Wait(0.5f));
		for (int i = 0; i < 29; i++)
		{
			EngineLoop.Step();
		}
		Assert.Equal(-1f, p.resumedAt);
		EngineLoop.Step();
		EngineLoop.Step();
		Assert.True(p.resumedAt >= 0.5f && p.resumedAt < 0.54f);
	}

	[Fact]
	public void DestroyTakesEffectAtEndOfFrame()
	{
		EngineLoop.Reset();
		GameObject g = new GameObject("doomed");
		LoopProbe p = g.AddComponent<LoopProbe>();
		Object.Destroy(g);
		Assert.True(g);
		Assert.NotNull(GameObject.Find("doomed"));
		EngineLoop.Step();
		Assert.False(g);
		Assert.True(g == null);
		Assert.Null(GameObject.Find("doomed"));
		Assert.Contains("OnDestroy", p.log);
	}

	[Fact]
	public void InstantiateCopiesTreeAndRemapsReferences()
	{
		EngineLoop.Reset();
		GameObject root = new GameObject("ship");
		GameObject part = new GameObject("turret");
		part.transform.parent = root.transform;
		part.transform.localPosition = new Vector3(0f, 2f, 0f);
		CopyProbe probe = root.AddComponent<CopyProbe>();
		probe.value = 7;
		probe.numbers = new[] { 1, 2 };
		probe.part = part.transform;

		GameObject copy = (GameObject)Object.Instantiate(root, new Vector3(10f, 0f, 0f), Quaternion.identity);
		CopyProbe copied = copy.GetComponent<CopyProbe>();
		Transform copiedPart = copy.transform.Find("turret");
		Assert.NotNull(copiedPart);
		Assert.Equal(7, copied.value);
		Assert.Equal(new[] { 1, 2 }, copied.numbers);
		Assert.NotSame(probe.numbers, copied.numbers);
		Assert.Same(copiedPart, copied.part);
		Assert.Equal(12f, copiedPart.position.x + copiedPart.position.y, 3);
	}
}
