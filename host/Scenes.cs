// The scenes as the engine would load them: each builder makes the objects the scene file held
// (built as a prefab, then instantiated, so that Awake runs once the whole tree is there).
using System;
using System.IO;
using UI;
using UnityEngine;

public static class Scenes
{
	static HostOptions _options;

	public static void Register(HostOptions options)
	{
		_options = options;
		EngineHost.RegisterScene("Scene_Intro", BuildIntro);
		EngineHost.RegisterScene("Scene_Lobby", BuildLobby);
	}

	// An NGUI root with its camera (tagged MainCamera for Camera.main).
	static GameObject UIRoot()
	{
		GameObject root = Prefabs.Node("UI Root", typeof(UIRoot));
		GameObject camera = Prefabs.Child(root, Prefabs.Node("Camera", typeof(Camera), typeof(UICamera)));
		camera.tag = "MainCamera";
		return root;
	}

	static void BuildIntro()
	{
		GameObject root = UIRoot();
		GameObject intro = Prefabs.Child(root, Prefabs.Node("UIScreen_Intro", typeof(UIScreen_Intro)));
		UIScreen_Intro screen = intro.GetComponent<UIScreen_Intro>();
		typeof(UIScreen_Intro).GetField("_Root", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(screen, root.GetComponent<UIRoot>());
		string table = Path.Combine(_options.AssetsDir, "IntroStringTable.csv");
		typeof(UIScreen_Intro).GetField("_Text_IntroStringTable", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
			.SetValue(screen, Prefabs.Pack("IntroStringTable", File.ReadAllText(table)));
		Prefabs.Child(root, Prefabs.Node("UIScreen_SystemPopup", typeof(UIScreen_SystemPopup)));
		UnityEngine.Object.Instantiate(root).name = "UI Root";
	}

	// The lobby: its screen with the tab screens under it (the deck screen holding one slot for
	// each of the three decks the game sets up, each with its info and in-game views), the popup
	// screens beside it.
	static void BuildLobby()
	{
		GameObject root = UIRoot();
		// The popup screens first: the lobby sends its first requests (with their network block
		// popup) as it shows.
		Prefabs.Child(root, Prefabs.Node("UIScreen_Popup", typeof(UIScreen_Popup)));
		Prefabs.Child(root, Prefabs.Node("UIScreen_SystemPopup", typeof(UIScreen_SystemPopup)));
		GameObject lobby = Prefabs.Child(root, Prefabs.Node("UIScreen_Lobby", typeof(UIScreen_Lobby)));
		GameObject deck = Prefabs.Child(lobby, Prefabs.Node("UIScreen_BattleDeck", typeof(UIScreen_BattleDeck)));
		for (int i = 0; i < 3; i++)
		{
			GameObject slot = Prefabs.Child(deck, Prefabs.Node("UIScreen_BattleDeck_Slot" + i, typeof(UIScreen_BattleDeck_Slot)));
			Prefabs.Child(slot, Prefabs.Node("UIScreen_BattleDeck_SlotInfo", typeof(UIScreen_BattleDeck_SlotInfo)));
			Prefabs.Child(slot, Prefabs.Node("UIScreen_BattleDeck_SlotInGame", typeof(UIScreen_BattleDeck_SlotInGame)));
		}
		foreach (Type screen in new[] { typeof(UIScreen_Warehouse), typeof(UIScreen_Treasure), typeof(UIScreen_Shop), typeof(UIScreen_Quest) })
			Prefabs.Child(lobby, Prefabs.Node(screen.Name, screen));
		UnityEngine.Object.Instantiate(root).name = "UI Root";
	}
}
