/*
 * Checks the game's CSV tables in two ways: loaded whole through DataManager, and parsed from
 * small inline CSVs by the one-key and two-key containers. TableAssets finds the assets folder and
 * compresses each CSV with SharpZip into a TextAsset named after its file. It sets each one by
 * reflection on the matching Text_ field of a DataManager prefab, instantiates the prefab and
 * steps EngineHost until DataManager.Create's callback fires. Each DataTests instance resets
 * EngineHost and routes log lines into _Log. Dispose puts back the language, the earlier sink and
 * a fresh engine, because the language setting is static.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ExcelData;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The tables of assets/ packed as the bundle build packs them: one TextAsset a CSV, named after
	/// the file, holding its bytes compressed by SharpZip. DataManager takes each one in its field
	/// "Text_" + name (the intro's string table is IntroStringTable, for UIScreen_Intro).
	/// </summary>
	public static class TableAssets
	{
		// Beside Game.sln above the test binaries, or else above this source file.
		public static string Folder([System.Runtime.CompilerServices.CallerFilePath] string source = "")
		{
			DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
			while (dir != null && File.Exists(Path.Combine(dir.FullName, "Game.sln")) == false)
				dir = dir.Parent;
			// dir is null only when no ancestor of the binaries holds Game.sln. Example: a source
			// path of tests/Game.Tests/DataTests.cs then gives tests/Game.Tests/../../assets, the
			// assets folder at the top.
			return Path.Combine(dir?.FullName ?? Path.Combine(Path.GetDirectoryName(source), "..", ".."), "assets");
		}

		public static TextAsset Pack(string name, string csv)
		{
			using (MemoryStream output = new MemoryStream())
			{
				SharpZip.Compression(Encoding.UTF8.GetBytes(csv), output);
				return new TextAsset(name, output.ToArray());
			}
		}

		public static List<TextAsset> Load()
		{
			List<TextAsset> list = new List<TextAsset>();
			foreach (string file in Directory.GetFiles(Folder(), "*.csv"))
				list.Add(Pack(Path.GetFileNameWithoutExtension(file), File.ReadAllText(file)));
			return list;
		}

		/// <summary>
		/// The DataManager prefab with every table set, as DataTable/DataManager.prefab holds it.
		/// </summary>
		public static GameObject DataManagerPrefab()
		{
			GameObject prefab = EngineHost.BuildPrefab("DataManager", typeof(DataManager));
			DataManager manager = prefab.GetComponent<DataManager>();
			foreach (TextAsset asset in Load())
			{
				// GetField finds only a public field of exactly that name; a CSV with no such
				// field is skipped without error.
				var field = typeof(DataManager).GetField("Text_" + asset.name);
				if (field != null)
					field.SetValue(manager, asset);
			}
			return prefab;
		}

		/// <summary>
		/// Instantiating the prefab starts LoadTables (BuildDatabase and CalcGMT at its end); the
		/// tables are static, so a process loads them once.
		/// </summary>
		public static void LoadDataManager()
		{
			bool done = false;
			// A DataManager left by an earlier test is reused rather than built again, and
			// Create's callback flips done for RunUntil to wait on.
			if (DataManager.IsExist() == false)
				UnityEngine.Object.Instantiate(DataManagerPrefab());
			DataManager.Create(() => done = true);
			Assert.True(EngineHost.RunUntil(() => done, 300), "DataManager did not finish loading");
		}
	}

	[Collection("Engine")]
	public class DataTests : IDisposable
	{
		readonly List<string> _Log = new List<string>();
		/// <summary>
		/// This is read at construction, before the constructor replaces the sink, so Dispose can
		/// put the earlier sink back.
		/// </summary>
		readonly Action<string> _OldSink = EngineHost.LogSink;

		public DataTests()
		{
			EngineHost.Reset();
			EngineHost.LogSink = line => { lock (_Log) _Log.Add(line); };
		}

		public void Dispose()
		{
			// Strings_FollowTheLanguage switches this static setting to us; resetting it keeps
			// later tests on the Korean strings.
			DataManager.contryCode = DataManager.LanguageCode.kr;
			EngineHost.LogSink = _OldSink;
			EngineHost.Reset();
		}

		static byte[] Csv(string text)
		{
			return Encoding.UTF8.GetBytes(text);
		}

		[Fact]
		public void EveryTable_LoadsThroughDataManager_AndAnswersTheLookups()
		{
			TableAssets.LoadDataManager();

			foreach (var field in typeof(DataManager).GetFields())
			{
				// Only static fields named Data_ count as tables; a null one means its CSV never
				// reached DataManager.
				if (field.IsStatic && field.Name.StartsWith("Data_"))
					Assert.True(field.GetValue(null) != null, field.Name + " not loaded");
			}
			// This expects nine hours in seconds, 9 × 3600 = 32400.
			Assert.Equal(9 * 3600, DataManager.GMT);
			Assert.Equal(UnitSkillType.UnitActive, DataManager.GetSkill<Data_SkillUnit>(102).UnitSkillType);
			Assert.Equal(SkillType.Tactic, DataManager.GetSkill<Data_SkillBase>(2001).SkillType);

			Data_StageInfo_Normal stage = DataManager.GetStageInfo<Data_StageInfo_Normal>(new TwoKey(1, 3));
			Assert.Equal(StageType.Boss, stage.StageType);
			Assert.Equal(new[] { "1,2", "3" }, stage.Wave_Index);
			Assert.NotNull(DataManager.GetStageInfo<Data_StageInfo_Farming>(new TwoKey(30000, 1)));

			Assert.Equal(10001, DataManager.GetItem<Data_ItemFragment>(new TwoKey(1001, 0)).TargetId);
			Assert.Equal(ItemType.AwakenRune, DataManager.GetItem<Data_Item>(new TwoKey(40002, 2)).Type);
			Assert.Equal(QuestObjectiveType.Daily_DungeonNormalStageClearCount, DataManager.GetQuest<Data_QuestDaily>(1001).ObjectiveType);
			Assert.Equal(new[] { BookType.TacticBook, BookType.HeroBook }, DataManager.GetQuest<Data_QuestBook>(3002).BookType);

			Assert.Equal(2, DataManager.GetSummonerLv(180));
			// A value far past the last row gives the top level, 99, rather than failing.
			Assert.Equal(99, DataManager.GetSummonerLv(1000000));

			// misc skills (dot, end buff, extra damage) have their level table loaded
			Assert.NotNull(LvStatCalculator.GetMiscSkillStat(401, 5));
			// The last argument is xUnit's decimal precision, so HP must round to 360 at one
			// decimal place.
			Assert.Equal(360, LvStatCalculator.Data_LvStatUnit(10001, 5).HP, 1);
		}

		[Fact]
		public void Strings_FollowTheLanguage_AndNicknamesRejectListedWords()
		{
			TableAssets.LoadDataManager();

			DataManager.contryCode = DataManager.LanguageCode.kr;
			Assert.Equal("전사", DataManager.GetString("IDS_UNIT_NAME_1001"));
			DataManager.contryCode = DataManager.LanguageCode.us;
			Assert.Equal("Warrior", DataManager.GetString("IDS_UNIT_NAME_1001"));
			Assert.Equal("Day {0}", DataManager.GetString("IDS_EVENT_title_04"));
			Assert.Equal(string.Empty, DataManager.GetString("IDS_NOT_THERE"));

			Assert.False(DataManager.IsValidNickname("superadmin7"));
			Assert.True(DataManager.IsValidNickname("Hero7"));
		}

		[Fact]
		public void EveryStringId_TheCodeOrATableNames_HasARow()
		{
			TableAssets.LoadDataManager();
			string assets = TableAssets.Folder();
			// Ids may live in the intro's own table, which is parsed here straight from its raw
			// CSV, so each id is checked against both tables.
			var intro = new CsvOneKeyDataContainer<Data_StringTable, PrimaryKey>(File.ReadAllBytes(Path.Combine(assets, "IntroStringTable.csv")), false);
			// The regex below wants a letter or digit as the id's last character, so
			// "IDS_UNIT_NAME_1001" is kept while a stem such as "IDS_ARENARULE_" is left out; the
			// loops fill in what stems build. The SortedSet drops repeats.
			SortedSet<string> ids = new SortedSet<string>();
			// Literals in src outside comments; one that ends in "_" is the stem of a built id.
			foreach (string file in Directory.GetFiles(Path.Combine(assets, "..", "src"), "*.cs", SearchOption.AllDirectories))
				foreach (string line in File.ReadLines(file).Where(l => !l.TrimStart().StartsWith("//")))
					foreach (Match m in Regex.Matches(line, "\"(IDS_\\w+[^_\\W])\""))
						ids.Add(m.Groups[1].Value);
			// Built by the code: the arena's rules, the rune table's types, the rune warehouse's tiers, the loading tips.
			for (int i = 1; i < 8; i++)
				ids.Add("IDS_ARENARULE_" + i);
			// The arena loop above gives ids 1 to 7; this one gives the ten rune types 40001 to
			// 40010, the next the tiers 3 to 8, then tips 1 to 30.
			for (int i = 40001; i <= 40010; i++)
				ids.Add("IDS_RUNETYPE_" + i);
			for (int i = 3; i <= 8; i++)
				ids.Add("IDS_WAREHOUSE2_title_" + i);
			for (int i = 1; i <= 30; i++)
				ids.Add("IDS_Loading_Text_" + i);
			// Named by the rows of the tables.
			foreach (string file in Directory.GetFiles(assets, "*.csv"))
				foreach (Match m in Regex.Matches(File.ReadAllText(file), "\\bIDS_\\w+"))
					ids.Add(m.Value);

			// An id fails only when neither table has it, and Assert.Empty lists each leftover id
			// in its failure message.
			Assert.Empty(ids.Where(id => DataManager.Data_StringTable.Find(id, false) == null && intro.Find(id, false) == null));
		}

		[Fact]
		public void Parser_ReadsQuotedCellsArraysAndEnums()
		{
			// The leading BOM must be stripped or the first header would not read Id. The blank
			// line is skipped, so Count is 2. A quoted cell keeps its commas, a doubled quote
			// becomes one quote, "3, 4" becomes an int array, TRUE and 0 read as bools, and the
			// Unknown column is ignored.
			var buffs = new CsvOneKeyDataContainer<Data_Buff, PrimaryKey>(Csv(
				"\uFEFFId,Beneficial,ChangeColor,ChangeAnim,SkillEffect,Unknown\r\n" +
				"1,TRUE,\"1,0.5,0,1\",\"say \"\"hi\"\"\",\"3, 4\",x\r\n" +
				"\r\n" +
				"2,0,,,,\r\n"), false);
			Assert.Equal(2, buffs.Count());
			Data_Buff buff = buffs.Find(1);
			Assert.True(buff.Beneficial);
			Assert.Equal("1,0.5,0,1", buff.ChangeColor);
			Assert.Equal("say \"hi\"", buff.ChangeAnim);
			Assert.Equal(new[] { 3, 4 }, buff.SkillEffect);
			Assert.False(buffs.Find(2).Beneficial);
			Assert.Empty(buffs.Find(2).SkillEffect);
			Assert.Equal(string.Empty, buffs.Find(2).ChangeColor);

			var states = new CsvOneKeyDataContainer<Data_BuffState, PrimaryKey>(Csv("Id,StateType\n1,\"stun,4\"\n"), false);
			// An enum cell may mix a name in any case with a number: stun and 4 are expected to
			// give Stun and Silence.
			Assert.Equal(new[] { BuffStateType.Stun, BuffStateType.Silence }, states.Find(1).StateType);

			var settings = new CsvOneKeyDataContainer<Data_Config_GameSetting, PrimaryKey>(Csv("Key,Value\nTime_GMT,09:00:00\n"), false);
			// The key column is an enum here, so Find takes GameSetting.Time_GMT rather than an
			// int.
			Assert.Equal("09:00:00", settings.Find(GameSetting.Time_GMT).Value);

			var units = new CsvOneKeyDataContainer<Data_UnitHero, PrimaryKey>(Csv("Id,Job,Range\n1,,1.5\n"), false);
			// The empty Job cell must not stop the row, and Range parses as a float.
			Assert.Equal(1.5f, units.Find(1).Range);
		}

		[Fact]
		public void DuplicateKeys_Throw_InOneAndTwoKeyTables()
		{
			// In the two-key table only a repeated pair throws: the rows below share Id 1 but
			// differ in Grade and load.
			Assert.ThrowsAny<Exception>(() => new CsvOneKeyDataContainer<Data_Buff, PrimaryKey>(Csv("Id\n1\n1\n"), false));
			Assert.ThrowsAny<Exception>(() => new CsvTwoKeyDataContainer<Data_Item, PrimaryKey>(Csv("Id,Grade\n1,1\n1,1\n"), false));

			var items = new CsvTwoKeyDataContainer<Data_Item, PrimaryKey>(Csv("Id,Grade,Name\n1,1,a\n1,2,b\n"), false);
			Assert.Equal("b", items.Find(new TwoKey(1, 2)).Name);
		}

		[Fact]
		public void MissingKeys_ReturnNull_AndOneKeyTablesLogIt()
		{
			var buffs = new CsvOneKeyDataContainer<Data_Buff, PrimaryKey>(Csv("Id\n1\n"), false);
			Assert.Null(buffs.Find(99));
			// A one-key miss logs a line naming the row type and the key asked for.
			Assert.Contains(_Log, line => line.Contains("Data_Buff") && line.Contains("99"));

			// level tables are probed for levels between their rows, so a plain miss stays quiet
			var levels = new CsvTwoKeyDataContainer<Data_LvStatUnit, PrimaryKey>(Csv("Id,Lv\n1,10\n"), false);
			// This drops the Data_Buff miss line so the Empty check sees only the level lookup.
			_Log.Clear();
			Assert.Null(levels.Find(new TwoKey(1, 5)));
			Assert.Empty(_Log);
			// Passing true asks the two-key table to log the miss, giving exactly one line.
			Assert.Null(levels.Find(new TwoKey(1, 5), true));
			Assert.Single(_Log);
		}
	}
}
