// The start: a console program that plays the engine's part for the first scene.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		HostOptions options;
		try
		{
			options = HostOptions.Parse(args);
		}
		catch (Exception e)
		{
			Console.Error.WriteLine(e.Message);
			Console.Error.WriteLine(HostOptions.Usage);
			return 2;
		}

		bool done = options.Tool ? ToolHost.Run(options) : GameHost.Run(options);
		GameHost.Quit();
		return done ? 0 : 1;
	}
}
