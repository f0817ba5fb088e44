// The second start: the game's battle tool (ToolUI). Builds the tool's scene (a camera and the
// ToolUIController, its bundles served from the persistent folder), lets it load its managers,
// then presses the settings window's default button, types the dungeon and stage into each deck's
// fields and presses the bottom menu's Play, as a user would, and runs the battle to its result
// (the stage cleared or failed).
using System;
using System.Collections.Generic;
using System.IO;
using InGame;
using ToolUI;
using UnityEngine;
using UnityLibrary.AssetBundle;
using Utility;
using Object = UnityEngine.Object;

public static class ToolHost
{
	public static bool Run(HostOptions options)
	{
		GameHost.Prepare(options);
		// The tool patches before it loads: its version list, as served (compressed), under the
		// folder its address points at. Every bundle is listed as already there.
		string served = Path.Combine(options.DataDir, "bundles");
		BundleInfoListLoader.SaveFile(Prefabs.Bundles, Path.Combine(served, "Development", "Android", "4.0.0", BundleInfoListLoader.LocalCompressFileName), true);

		GameObject scene = EngineHost.BuildPrefab("ToolUI");
		Prefabs.Child(scene, Prefabs.Node("Camera", typeof(Camera))).tag = "MainCamera";
		GameObject tool = Prefabs.Child(scene, Prefabs.Node("ToolUIController", typeof(ToolUIController)));
		Prefabs.Set(tool.GetComponent<ToolUIController>(), "_assetBundleBaseURL", new Uri(served).AbsoluteUri.TrimEnd('/'));
		GameHost.Step("tool: scene built, loading managers");
		Object.Instantiate(scene).name = "ToolUI";

		// The game manager is made once every manager has loaded.
		if (!Until(() => Singleton<GameManagerInterface>.IsExist(), options))
		{
			GameHost.Step("tool: managers not loaded");
			return false;
		}
		GameHost.Step("tool: managers loaded, settings window up");

		string result = null;
		Singleton<GameManagerInterface>.Instance.AddGameEventReceiver((GameEvent e, RPG_Player rpg, object a, object b) =>
		{
			if (e == GameEvent.StartStage || e == GameEvent.WaveClear)
				GameHost.Step("tool: " + e + " (deck " + rpg.DeckID + ", stage " + rpg.BattleInfo.stageData.IndunId + "-" + rpg.BattleInfo.stageData.StageId + ")");
			else if ((e == GameEvent.StageClear || e == GameEvent.StageFailed) && result == null)
				result = e + " (deck " + rpg.DeckID + ")";
		});

		// The settings window's default button; then typed under each deck's dungeon label the
		// dungeon asked for (or the table's first) and, when asked for, under its stage label the
		// stage; then the bottom menu's Play.
		EngineHost.PressGuiButton("기본값 셋팅");
		GameHost.Frame();
		List<NetCommon.DeckInfo> decks = NetCommon.NetDataContainer.Deck_InfoList.DeckInfoList;
		int dungeon = options.Dungeon > 0 ? options.Dungeon : decks[0].Deck_IndunInfoList[0].IndunID;
		EngineHost.TypeGuiField("던전아이디", dungeon.ToString());
		if (options.Stage > 0)
			EngineHost.TypeGuiField("시작 스테이지", options.Stage.ToString());
		GameHost.Frame();
		GameHost.Step("tool: pressed default settings (" + decks.Count + " decks), typed dungeon " + dungeon + (options.Stage > 0 ? ", stage " + options.Stage : string.Empty) + ", press Play");
		EngineHost.PressGuiButton("플레이");
		bool done = Until(() => result != null, options);
		GameHost.Step(done ? "tool: battle result " + result : "tool: no battle result");
		return done;
	}

	static bool Until(Func<bool> done, HostOptions options)
	{
		int limit = options.Frames > 0 ? options.Frames : options.MaxFrames;
		for (int i = 0; i < limit && !done(); i++)
			GameHost.Frame();
		return done();
	}
}
