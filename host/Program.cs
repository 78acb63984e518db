// The start: the host that plays the engine's part. It sets up the first scene and steps the frame loop.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		Console.WriteLine("host: empty scene");
		return 0;
	}
}
