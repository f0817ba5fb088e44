// The start: a console program that plays the engine's part for the first scene.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		Console.WriteLine("host: not written yet");
		return 0;
	}
}
