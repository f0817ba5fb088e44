using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The start as the host runs it: Scene_Intro from its builder, through the offline server,
	/// to the lobby; a second start on the same folder finds the saved account. The battle tool's
	/// start, through its IMGUI buttons.
	/// </summary>
	[Collection("Engine")]
	public class HostTests : IDisposable
	{
		readonly string _Data = Path.Combine(Path.GetTempPath(), "HostTests_" + Guid.NewGuid().ToString("N"));
		readonly Action<string> _OldSink = EngineHost.LogSink;
		readonly string _OldPath = EngineHost.PersistentDataPath;

		public HostTests()
		{
			EngineHost.LogSink = line => { };
			GameHost.Output = line => { };
		}

		public void Dispose()
		{
			EngineHost.Reset();
			EngineHost.PersistentDataPath = _OldPath;
			EngineHost.LogSink = _OldSink;
			GameHost.Output = Console.WriteLine;
			if (Directory.Exists(_Data))
				Directory.Delete(_Data, true);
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
		public void Tool_PressesDefaultsAndPlay_AndPlaysABattleToItsResult()
		{
			Assert.True(ToolHost.Run(new HostOptions { DataDir = _Data }), string.Join("\n", GameHost.Steps));
			Assert.Contains("tool: pressed default settings (4 decks), dungeon set, press Play", GameHost.Steps);
			Assert.Contains("tool: StartStage (deck 0)", GameHost.Steps);
		}
	}
}
