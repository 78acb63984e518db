using System.Reflection;
using UnityEngine;
using Xunit;

public class PhysicsTests
{
	// A layer no other test uses, so that their colliders stay out of these casts.
	private const int TestLayer = 29;

	public class TriggerCounter : MonoBehaviour
	{
		public int enters;
		public int stays;
		public int exits;

		public void OnTriggerEnter(Collider other)
		{
			enters++;
		}

		public void OnTriggerStay(Collider other)
		{
			stays++;
		}

		public void OnTriggerExit(Collider other)
		{
			exits++;
		}
	}

	private static void FixedStep()
	{
		typeof(Physics).GetMethod("Step", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { 0.02f });
	}

	[Fact]
	public void VelocityMovesTheBodyAcrossFixedSteps()
	{
		GameObject go = new GameObject("Physics mover");
		go.transform.position = new Vector3(1f, 2f, 3f);
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.velocity = new Vector3(10f, 0f, -5f);
		for (int i = 0; i < 50; i++)
		{
			FixedStep();
		}
		// 50 steps of 0.02 s are one second.
		Assert.Equal(11f, go.transform.position.x, 3);
		Assert.Equal(2f, go.transform.position.y, 3);
		Assert.Equal(-2f, go.transform.position.z, 3);
		Object.DestroyImmediate(go);
	}

	[Fact]
	public void TriggerEnterFiresOnceWhileTheMovingTriggerStaysInside()
	{
		GameObject wall = new GameObject("Physics wall");
		wall.AddComponent<BoxCollider>();
		GameObject ball = new GameObject("Physics ball");
		ball.transform.position = new Vector3(-3.05f, 0f, 0f);
		SphereCollider sphere = ball.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		Rigidbody body = ball.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.velocity = new Vector3(5f, 0f, 0f);
		TriggerCounter counter = ball.AddComponent<TriggerCounter>();
		// Overlap begins past x = -1: the ball is at -1.05 after 20 steps of 0.1 and at -0.95 after 21.
		for (int i = 0; i < 20; i++)
		{
			FixedStep();
		}
		Assert.Equal(0, counter.enters);
		FixedStep();
		Assert.Equal(1, counter.enters);
		for (int i = 0; i < 10; i++)
		{
			FixedStep();
		}
		Assert.Equal(1, counter.enters);
		Assert.Equal(10, counter.stays);
		Assert.Equal(0, counter.exits);
		Object.DestroyImmediate(ball);
		Object.DestroyImmediate(wall);
	}

	[Fact]
	public void RaycastHitsTheNearestSphereAndReportsItsDistance()
	{
		GameObject far = new GameObject("Physics far");
		far.layer = TestLayer;
		far.transform.position = new Vector3(100f, 50f, 0f);
		far.AddComponent<SphereCollider>().radius = 1f;
		GameObject near = new GameObject("Physics near");
		near.layer = TestLayer;
		near.transform.position = new Vector3(100f, 45f, 0f);
		near.transform.localScale = new Vector3(2f, 2f, 2f);
		near.AddComponent<SphereCollider>().radius = 1f;

		RaycastHit hit;
		Assert.True(Physics.Raycast(new Vector3(100f, 40f, 0f), Vector3.up, out hit, 100f, 1 << TestLayer));
		Assert.Same(near.GetComponent<SphereCollider>(), hit.collider);
		// The scaled radius is 2, so the surface is at y = 43.
		Assert.Equal(3f, hit.distance, 3);
		Assert.Equal(43f, hit.point.y, 3);
		Assert.False(Physics.Raycast(new Vector3(100f, 40f, 0f), Vector3.up, out hit, 2.5f, 1 << TestLayer));
		Object.DestroyImmediate(far);
		Object.DestroyImmediate(near);
	}
}
