// The host's options, as given on the command line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

public class HostOptions
{
	// Where PlayerPrefs (the saved account and local DB) and the bundle list live; a stable
	// folder by default, so a second run finds the saved account.
	public string DataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GameHost");
	// The served folder (tables, notice); found beside Game.sln by default.
	public string AssetsDir;
	// null: the session server answers locally (FAKE); otherwise the HTTP server's URL.
	public string ServerURL;
	// Frames to run; 0 runs until the goal (lobby, presses, battle result) is reached.
	public int Frames;
	public int MaxFrames = 9000;
	public List<string> Press = new List<string>();
	public bool Tool;
	// The dungeon and stage typed into the tool's settings; 0: the table's first dungeon, its stage 1.
	public int Dungeon, Stage;

	public static HostOptions Parse(string[] args)
	{
		HostOptions o = new HostOptions();
		for (int i = 0; i < args.Length; i++)
		{
			string next = i + 1 < args.Length ? args[i + 1] : null;
			switch (args[i])
			{
			case "--data": o.DataDir = Path.GetFullPath(Need(args[i], next)); i++; break;
			case "--assets": o.AssetsDir = Path.GetFullPath(Need(args[i], next)); i++; break;
			case "--server": o.ServerURL = Need(args[i], next); i++; break;
			case "--frames": o.Frames = int.Parse(Need(args[i], next), CultureInfo.InvariantCulture); i++; break;
			case "--seconds": o.Frames = (int)Math.Ceiling(float.Parse(Need(args[i], next), CultureInfo.InvariantCulture) * 30f); i++; break;
			case "--press": o.Press.Add(Need(args[i], next)); i++; break;
			case "--tool": o.Tool = true; break;
			case "--dungeon": o.Dungeon = int.Parse(Need(args[i], next), CultureInfo.InvariantCulture); i++; break;
			case "--stage": o.Stage = int.Parse(Need(args[i], next), CultureInfo.InvariantCulture); i++; break;
			default: throw new ArgumentException("unknown option " + args[i]);
			}
		}
		return o;
	}

	static string Need(string option, string value)
	{
		if (value == null)
			throw new ArgumentException(option + " needs a value");
		return value;
	}

	public const string Usage =
		"usage: dotnet run --project host -- [--data DIR] [--assets DIR] [--server http://127.0.0.1:PORT/]\n" +
		"                                    [--frames N | --seconds S] [--press [Type.]HandlerName[#N]]... [--tool [--dungeon ID] [--stage N]]";
}
