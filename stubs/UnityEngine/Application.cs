// A stand-in for the Unity engine: Application.
namespace UnityEngine
{
	public static class Application
	{
	}
}
