using UnityEngine;
using Xunit;

public class CameraTests
{
	[Fact]
	public void MainIsTheEnabledCameraTaggedMainCamera()
	{
		GameObject off = new GameObject("Camera off");
		off.tag = "MainCamera";
		off.AddComponent<Camera>().enabled = false;
		GameObject untagged = new GameObject("Camera untagged");
		untagged.AddComponent<Camera>();
		GameObject on = new GameObject("Camera on");
		on.tag = "MainCamera";
		on.AddComponent<Camera>();

		// Other tests may have their own main camera; it must still be an enabled, tagged one.
		Camera main = Camera.main;
		Assert.NotNull(main);
		Assert.True(main.enabled);
		Assert.Equal("MainCamera", main.gameObject.tag);
		Assert.NotSame(off.GetComponent<Camera>(), main);
		Assert.NotSame(untagged.GetComponent<Camera>(), main);
		Object.DestroyImmediate(off);
		Object.DestroyImmediate(untagged);
		Object.DestroyImmediate(on);
	}

	[Fact]
	public void PointStraightAheadLandsAtTheScreenCentre()
	{
		GameObject go = new GameObject("Camera ahead");
		go.transform.position = new Vector3(1f, 2f, 3f);
		go.transform.rotation = Quaternion.Euler(20f, 90f, 0f);
		Camera camera = go.AddComponent<Camera>();

		Vector3 screen = camera.WorldToScreenPoint(go.transform.position + go.transform.forward * 10f);
		Assert.Equal(Screen.width / 2f, screen.x, 3);
		Assert.Equal(Screen.height / 2f, screen.y, 3);
		Assert.Equal(10f, screen.z, 3);
		Object.DestroyImmediate(go);
	}
}
