using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using NetCommon;
using UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// A test that starts the host in a temporary data folder. Afterwards the engine, the log and
	/// the game's global registrations (every Contents_* controller registers itself for replies and
	/// UI events at the start) are put back, so later tests do not reach them.
	/// </summary>
	public abstract class HostTestBase : IDisposable
	{
		protected readonly string _Data;
		readonly Action<string> _OldSink = EngineHost.LogSink;
		readonly string _OldPath = EngineHost.PersistentDataPath;

		protected HostTestBase()
		{
			_Data = Path.Combine(Path.GetTempPath(), GetType().Name + "_" + Guid.NewGuid().ToString("N"));
			GameHost.Output = line => { };
		}

		// The first active component of that type: the dialog or widget on show.
		protected static T Find<T>() where T : Component
		{
			return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.activeInHierarchy);
		}

		// A copy of the served folder under the test's own, for a test that changes a table or the notice.
		protected string CopyAssets()
		{
			HostOptions options = new HostOptions { DataDir = _Data };
			GameHost.Prepare(options);
			string assets = Path.Combine(_Data, "assets");
			foreach (string file in Directory.GetFiles(options.AssetsDir, "*", SearchOption.AllDirectories))
			{
				string copy = Path.Combine(assets, Path.GetRelativePath(options.AssetsDir, file));
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				File.Copy(file, copy);
			}
			return assets;
		}

		// The tables are loaded once a process: the next start loads them again, from its own assets,
		// as in a new process (no load under way, none done, no callbacks of an earlier start).
		protected static void ReloadTables()
		{
			foreach (string field in new[] { "isLoading", "isLoadingComplete", "OnCompleteDelegate" })
			{
				FieldInfo f = typeof(ExcelData.DataManager).GetField(field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
				f.SetValue(null, f.FieldType == typeof(bool) ? false : null);
			}
		}

		public virtual void Dispose()
		{
			((IList)typeof(NetReceiveCallback).GetField("_CallbackList", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
			UIEventCallback.RemoveAll();
			UIContentsUpdater.RemoveAll();
			UIScreen_Popup._ShowQueue.Clear();
			EngineHost.Reset();
			EngineHost.PersistentDataPath = _OldPath;
			EngineHost.LogSink = _OldSink;
			GameHost.Output = Console.WriteLine;
			if (Directory.Exists(_Data))
				Directory.Delete(_Data, true);
		}
	}

	/// <summary>
	/// The start as the host runs it: Scene_Intro from its builder, through the offline server,
	/// to the lobby; a second start on the same folder finds the saved account. The battle tool's
	/// start, through its IMGUI buttons and text fields.
	/// </summary>
	[Collection("Engine")]
	public class HostTests : HostTestBase
	{
		public HostTests()
		{
			EngineHost.LogSink = line => { };
		}

		[Fact]
		public void Intro_ReachesTheLobby_AndASecondStartFindsTheSavedAccount()
		{
			HostOptions options = new HostOptions { DataDir = _Data, MaxFrames = 600 };

			Assert.True(GameHost.Run(options), string.Join("\n", GameHost.Steps));
			Assert.True(GameHost.TablesLoaded);
			Assert.Contains("account created", GameHost.Steps);
			Assert.NotNull(UI.UIScreen_Lobby.instance._BattleDeck);

			Assert.True(GameHost.Run(options), string.Join("\n", GameHost.Steps));
			Assert.Contains("saved account found, signed in", GameHost.Steps);
			Assert.DoesNotContain("account created", GameHost.Steps);
		}

		[Fact]
		public void Tool_PressesDefaultsTypesTheStageAndPlays_ABattleToItsResult()
		{
			Assert.True(ToolHost.Run(new HostOptions { DataDir = _Data, Dungeon = 1, Stage = 2 }), string.Join("\n", GameHost.Steps));
			Assert.Contains("tool: pressed default settings (4 decks), typed dungeon 1, stage 2, press Play", GameHost.Steps);
			Assert.Contains("tool: StartStage (deck 0, stage 1-2)", GameHost.Steps);
		}

		// The tool's settings window: a field cleared to be typed again, and a hero typed under the
		// empty hero list and added with its "+".
		[Fact]
		public void ToolSettings_AClearedFieldReadsZero_AndPlusAddsTheTypedHero()
		{
			EngineHost.PersistentDataPath = _Data;
			TableAssets.LoadDataManager();
			S2C_InitializeLoading login = new S2C_InitializeLoading();
			login.Deck_InfoList.DeckInfoList.Add(new DeckInfo() { ID = 3, IndunID = 1, HeroIdList = new[] { 10001, 0, 0, 0 } });
			NetDataContainer.SetData(login);
			ToolUI.ToolUI_GameSetting setting = new ToolUI.ToolUI_GameSetting();
			setting.Show();

			EngineHost.TypeGuiField("덱아이디", "");
			EngineHost.TypeGuiField("히어로 List", "10002");
			EngineHost.PressGuiButton("+");
			setting.DrawGUI(new Rect(0, 0, 480, 700));
			Assert.Equal(0, NetDataContainer.Deck_InfoList.DeckInfoList[0].ID);
			HeroInfo hero = Assert.Single(NetDataContainer.Hero_InfoList.HeroList);
			Assert.Equal(10002, hero.ID);
			Assert.Equal(4, hero.EquipInfoList.Count);
		}
	}
}
