// Stand-in for the game's servers, not the real servers: the start of the GameServer program.
// usage: dotnet run --project stubs/GameServer -- PORT [--data DIR] [--assets DIR]
// It keeps its own local DB (PlayerPrefs.json) under DIR, loads the tables of assets/ and serves
// http://127.0.0.1:PORT/ until stopped (Ctrl+C).
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using ExcelData;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int port = 0;
		string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GameServer");
		string assets = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length)
				data = Path.GetFullPath(args[++i]);
			else if (args[i] == "--assets" && i + 1 < args.Length)
				assets = Path.GetFullPath(args[++i]);
			else if (int.TryParse(args[i], out int value))
				port = value;
		}
		if (port <= 0)
		{
			Console.Error.WriteLine("usage: dotnet run --project stubs/GameServer -- PORT [--data DIR] [--assets DIR]");
			return 2;
		}

		Directory.CreateDirectory(data);
		EngineHost.Reset();
		EngineHost.PersistentDataPath = data;
		if (LoadTables(assets ?? FindAssets()) == false)
		{
			Console.Error.WriteLine("the tables did not load");
			return 1;
		}

		using (GameServer server = GameServer.Start(port))
		{
			Console.WriteLine("GameServer: " + server.BaseURL + " (data " + data + ")");
			Thread.Sleep(Timeout.Infinite);
		}
		return 0;
	}

	// The DataManager prefab with every table of assets/, packed as the bundle build packs them.
	static bool LoadTables(string assets)
	{
		GameObject prefab = EngineHost.BuildPrefab("DataManager", typeof(DataManager));
		foreach (string file in Directory.GetFiles(assets, "*.csv"))
		{
			string name = Path.GetFileNameWithoutExtension(file);
			FieldInfo field = typeof(DataManager).GetField("Text_" + name);
			if (field == null)
				continue;
			using (MemoryStream output = new MemoryStream())
			{
				SharpZip.Compression(Encoding.UTF8.GetBytes(File.ReadAllText(file)), output);
				field.SetValue(prefab.GetComponent<DataManager>(), new TextAsset(name, output.ToArray()));
			}
		}
		bool done = false;
		UnityEngine.Object.Instantiate(prefab);
		DataManager.Create(() => done = true);
		return EngineHost.RunUntil(() => done, 300);
	}

	static string FindAssets()
	{
		DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
		while (dir != null && File.Exists(Path.Combine(dir.FullName, "Game.sln")) == false)
			dir = dir.Parent;
		return Path.Combine(dir != null ? dir.FullName : Directory.GetCurrentDirectory(), "assets");
	}
}
