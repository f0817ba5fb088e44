using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ExcelData;
using InGame;
using NetCommon;
using UnityEngine;
using UnityLibrary.AssetBundle;
using Utility;
using Xunit;
using EffectDataManager = CharacterTool.EffectDataManager;
using Vector3 = UnityEngine.Vector3;

namespace Game.Tests
{
	/// <summary>
	/// xUnit runs the classes of the Engine collection one at a time, as EngineHost and the
	/// singletons hold static state.
	/// </summary>
	[Collection("Engine")]
	public class BattleTests : IDisposable
	{
		public BattleTests()
		{
			EngineHost.Reset();
		}

		/// <summary>
		/// EngineHost.Reset does not touch UnitManager, so its static left-hand player is cleared
		/// here, where the next test cannot inherit it.
		/// </summary>
		public void Dispose()
		{
			UnitManager._unitPlayerLeft = null;
			EngineHost.Reset();
		}

		/// <summary>
		/// The prefix the bundle manager puts before a bundle's file name for baseURL "bundles" and
		/// patch 1.0.0 on Android, in the same form the iPhone test asserts; BundleSource cuts it
		/// off to get the bundle name.
		/// </summary>
		const string BundleURL = "bundles/Development/Android/1.0.0/";

		/// <summary>
		/// Serves every asset path the tables and the manager prefabs name (a cell like
		/// "Character/Hero_Warrior") from blank prefabs, through the bundle list and the bundle
		/// loader as the patched app has them.
		/// </summary>
		static void ServeBundles()
		{
			// Paths the managers load by themselves, which no table cell holds.
			var paths = new HashSet<string>() { "Manager/GameConstData.prefab", EffectDataManager.AssetBundlePath, "Character/Shadow" };
			// Matches cell tokens that start with a letter and have at least one slash segment,
			// with an optional .prefab, bounded by a line edge, comma, quote or pipe; the HashSet
			// drops repeats.
			foreach (string file in Directory.GetFiles(TableAssets.Folder(), "*.csv"))
				foreach (Match m in Regex.Matches(File.ReadAllText(file), @"(?<=^|[,""|])[A-Za-z]\w*(/\w+)+(\.prefab)?(?=$|[,""|\r\n])", RegexOptions.Multiline))
					paths.Add(m.Value);

			var list = new BundleInfoList();
			var bundles = new Dictionary<string, Dictionary<string, UnityEngine.Object>>();
			foreach (string path in paths)
			{
				// "Character/Hero_Warrior" gives bundle "Character.Android", asset and key
				// "Hero_Warrior"; "Manager/GameConstData.prefab" gives "Manager.Android", asset
				// "GameConstData.prefab", key "GameConstData". Backslashes are replaced because
				// GetDirectoryName uses the platform separator.
				string bundle = Path.GetDirectoryName(path).Replace('\\', '/') + ".Android";
				string asset = Path.GetFileName(path);
				string key = Path.GetFileNameWithoutExtension(path);
				BundleInfo info;
				// The first path of a folder creates its bundle entry and its object map; later
				// paths add to them.
				if (!list.TryGetValue(bundle, out info))
				{
					info = new BundleInfo() { FilePath = bundle, ExportFileName = bundle, Version = 1 };
					list.Add(bundle, info);
					bundles[bundle] = new Dictionary<string, UnityEngine.Object>();
				}
				info.AssetList[asset] = new AssetInfo() { Name = asset };
				// The object served depends on the path: a backdrop gets pattern data, the
				// managers get their own components, and everything else gets a bone-animated
				// model.
				if (path.StartsWith("BG/"))
					bundles[bundle][key] = EngineHost.BuildPrefab(key, typeof(PatternPositionerData));
				else if (key == "GameConstData")
					bundles[bundle][key] = Prefabs.GameConstDataPrefab();
				else if (key == "Shadow")
					bundles[bundle][key] = EngineHost.BuildPrefab(key, typeof(SpriteRenderer));
				else if (key == "EffectTool")
					bundles[bundle][key] = EngineHost.BuildPrefab(key, typeof(EffectDataManager));
				else
					bundles[bundle][key] = Model(key);
			}
			BundleInfoListLoader.SaveFile(list, true);
			// A URL whose remainder is not a bundle built above throws KeyNotFoundException from
			// the dictionary.
			EngineHost.BundleSource = url => new AssetBundle(url, bundles[url.Substring(BundleURL.Length)]);

			SingletonNew<AssetBundleManager>.CreateInstance();
			SingletonNew<AssetBundleManager>.Instance.Initialize(new AssetBundleManager.AssetURLInfo() { baseURL = "bundles", patchVer = "1.0.0" });
		}

		/// <summary>
		/// A SmoothMoves model with half-second clips for the unit animations and the skill
		/// animations the tables name.
		/// </summary>
		static GameObject Model(string name)
		{
			GameObject prefab = EngineHost.BuildPrefab(name, typeof(MeshRenderer), typeof(SmoothMoves.BoneAnimation));
			prefab.GetComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
			var bone = prefab.GetComponent<SmoothMoves.BoneAnimation>();
			// At the 1/30 s frame time, each 0.5 s clip lasts 15 frames; Idle, Walk and Stop loop,
			// the rest play once.
			foreach (string clip in new[] { "Regen", "Idle", "Walk", "Damaged", "Death", "Win", "Stop", "Buff", "attack", "skill" })
			{
				bool loop = clip == "Idle" || clip == "Walk" || clip == "Stop";
				bone.mAnimation.AddClip(new AnimationClip() { length = 0.5f, wrapMode = loop ? WrapMode.Loop : WrapMode.Once }, clip);
				bone.mAnimationClips.Add(new SmoothMoves.AnimationClipSM_Lite() { animationName = clip });
			}
			return prefab;
		}

		/// <summary>
		/// The managers a battle reads, loaded as the battle tool loads them, and a player with
		/// deck 0 holding heroes 10001 and 10002 at full HP.
		/// </summary>
		static void LoadGame()
		{
			TableAssets.LoadDataManager();
			ServeBundles();
			// The Create callbacks fire only once their bundle loads finish over frames, so this
			// waits up to 100 frames for both and fails otherwise.
			bool constLoaded = false, effectLoaded = false;
			GameConstData.Create(() => constLoaded = true);
			EffectDataManager.Create(() => effectLoaded = true);
			Assert.True(EngineHost.RunUntil(() => constLoaded && effectLoaded, 100));

			var login = new S2C_InitializeLoading();
			// Heroes sit in the first two slots; the zeros leave slots 2 and 3 empty.
			login.Deck_InfoList.DeckInfoList.Add(new DeckInfo() { ID = 0, IndunID = 1, HeroIdList = new[] { 10001, 10002, 0, 0 } });
			login.Hero_InfoList.HeroList.Add(new HeroInfo() { ID = 10001, LV = 10, HP = 100000 });
			login.Hero_InfoList.HeroList.Add(new HeroInfo() { ID = 10002, LV = 10, HP = 100000 });
			NetDataContainer.SetData(login);
			// Cleared again so the battle starts with no left-hand player left in UnitManager's
			// static field.
			UnitManager._unitPlayerLeft = null;
		}

		/// <summary>
		/// Sets only the caster, the damage type and the damage, which is all the damage test gives
		/// CalcDamage.
		/// </summary>
		static SkillHitInfo Hit(AUnit caster, DamageType type, int damage)
		{
			SkillHitInfo skill = new SkillHitInfo();
			skill._UnitBase = caster;
			skill._SkillData = new Data_SkillUnit() { DamageType = type };
			skill._SkillStat = new Data_LvStatActiveSkill() { Damage = damage };
			return skill;
		}

		[Fact]
		public void Campaign_PlaysFromLoadingThroughItsWaves_ToStageClear()
		{
			LoadGame();
			Singleton<GameManagerInterface>.CreateInstance();
			var events = new List<GameEvent>();
			Singleton<GameManagerInterface>.Instance.AddGameEventReceiver((e, rpg, arg1, arg2) => events.Add(e));

			var info = new BattleInfo.CreateInfo() { deckID = 0, indunID = 1, stageID = 1, randomSeed = 1 };
			RPG_Player player = Singleton<GameManagerInterface>.Instance.AddRpgPlayer(info);
			Singleton<GameManagerInterface>.Instance.PlayStage(0, 1, 1);
			var states = new List<BattleState>();
			// Each state is recorded once when it changes, so states lists the transitions. The
			// 18000-frame cap is ten minutes of game time.
			bool ended = EngineHost.RunUntil(() =>
			{
				if (states.Count == 0 || states[states.Count - 1] != player.BattleState)
					states.Add(player.BattleState);
				return events.Contains(GameEvent.StageClear) || events.Contains(GameEvent.StageFailed);
			}, 30 * 600);

			// Loading runs inside PlayStage and WaveEnd passes within one tick.
			Assert.True(ended, "states: " + string.Join(",", states));
			Assert.Equal(new[] { BattleState.WaveStart, BattleState.Playing, BattleState.WaveStart, BattleState.Playing,
				BattleState.WaveStart, BattleState.Playing, BattleState.StageEnd }, states.ToArray());
			Assert.Equal(GameEvent.StartStage, events[0]);
			Assert.Equal(3, events.FindAll(e => e == GameEvent.StartWave).Count);
			Assert.Equal(3, events.FindAll(e => e == GameEvent.WaveClear).Count);
			Assert.Contains(GameEvent.BossMonsterEnter, events);
			Assert.DoesNotContain(GameEvent.StageFailed, events);
			// waveCount counts from zero, so it ends on the last wave's index.
			Assert.Equal(player.BattleInfo.WaveCountTotal - 1, player.BattleInfo.waveCount);

			// The heroes' HP after the fight is what the deck's hero records now hold.
			int[] hp = player.GetHeroSlotHpList();
			// The heroes took damage but none fell.
			Assert.InRange(hp[0], 1, 100000 - 1);
			Assert.Equal(hp[0], NetDataContainer.GetHeroInfo(10001).HP);
		}

		// The stage played from loading until its battle is on, its game events recorded.
		static RPG_Player PlayUntilFighting(int indun, List<GameEvent> events)
		{
			Singleton<GameManagerInterface>.CreateInstance();
			Singleton<GameManagerInterface>.Instance.AddGameEventReceiver((e, rpg, arg1, arg2) => events.Add(e));
			RPG_Player player = Singleton<GameManagerInterface>.Instance.AddRpgPlayer(new BattleInfo.CreateInfo() { deckID = 0, indunID = indun, stageID = 1, randomSeed = 1 });
			Singleton<GameManagerInterface>.Instance.PlayStage(0, indun, 1);
			// Waits up to 1800 frames (60 s) for a running battle with at least one enemy up, so
			// callers have a wave to kill.
			Assert.True(EngineHost.RunUntil(() => player.BattleState == BattleState.Playing && player.UnitManager.GetAliveCount(TeamType.Right) > 0, 30 * 60));
			return player;
		}

		static void KillAll(RPG_Player player, TeamType team)
		{
			foreach (AUnitBattle unit in player.UnitManager.GetAliveList(team))
				unit.Kill();
		}

		[Fact]
		public void StageEnd_ADoubleWipeFailsTheArcade_AndAFirstWaveStragglerDoesNotHoldUpTheCampaignsClear()
		{
			// Arcade: the last monsters and the last heroes fall in the same frame.
			LoadGame();
			var events = new List<GameEvent>();
			// Indun 70000 is the arcade mode.
			RPG_Player arcade = PlayUntilFighting(70000, events);
			// Both teams die before a single Step, so the next frame's end check sees both sides
			// empty at once; that must count as a failure.
			KillAll(arcade, TeamType.Right);
			KillAll(arcade, TeamType.Left);
			EngineHost.Step();
			Assert.Equal(BattleState.StageEnd, arcade.BattleState);
			Assert.Contains(GameEvent.StageFailed, events);
			Assert.DoesNotContain(GameEvent.StageClear, events);

			// Campaign, its last wave without a boss: a monster of the first wave still stands as the
			// last wave falls.
			EngineHost.Reset();
			LoadGame();
			Data_StageInfoBase stage = DataManager.GetStageInfo<Data_StageInfoBase>(new TwoKey(1, 1));
			string[] patterns = stage.Wave_Patten;
			// Two waves of pattern "1"; the finally block puts the table's patterns back even when
			// an assert throws.
			stage.Wave_Patten = new[] { "1", "1" };
			try
			{
				events.Clear();
				RPG_Player campaign = PlayUntilFighting(1, events);
				// The last wave has index WaveCountTotal - 1.
				Assert.True(EngineHost.RunUntil(() => campaign.BattleInfo.waveCount == campaign.BattleInfo.WaveCountTotal - 1 && campaign.BattleState == BattleState.Playing, 30 * 600));
				UnitFactory.CreateMonster(campaign, stage, 0, 3001, 1, 99);
				// Only the alive monsters of the current wave die; the monster added above stays
				// standing.
				foreach (AUnitBattle monster in campaign.UnitManager.GetAliveList(TeamType.Right, campaign.BattleInfo.waveCount))
					monster.Kill();
				EngineHost.Step();
				Assert.Equal(BattleState.StageEnd, campaign.BattleState);
				Assert.Contains(GameEvent.StageClear, events);
			}
			finally
			{
				stage.Wave_Patten = patterns;
			}
		}

		[Fact]
		public void Death_OnTheCentreLine_BringsTheLongerRangedNeighbourToIt()
		{
			LoadGame();
			// A third hero is added before the stage so three lines are filled.
			NetDataContainer.GetDeckInfo(0).HeroIdList[2] = 10003;
			NetDataContainer.Hero_InfoList.HeroList.Add(new HeroInfo() { ID = 10003, LV = 10, HP = 100000 });
			RPG_Player player = PlayUntilFighting(1, new List<GameEvent>());
			// One second of play so the heroes take their lines.
			EngineHost.Step(30);
			AUnitBattle centre = player.UnitManager.GetUnitByLineIndex(TeamType.Left, 0);
			// The mage (range 5) and the knight or warrior (range 1.5) stand on the lines beside it.
			AUnitBattle mage = player.UnitManager.GetList(TeamType.Left).Single(u => u.Data.ID == 10002);
			Assert.NotSame(centre, mage);

			// After a single frame, the mage stands on the centre line.
			centre.Kill();
			EngineHost.Step();
			Assert.Equal(0, mage.Move.LineIndex);
		}

		// Each animator a model can have: SmoothMoves bones, Unity's Animation and its Animator.
		[Fact]
		public void Animators_FinishAPlayOnceOnItsOwnTime_AndResumeThePausedClip()
		{
			Singleton<GameManagerInterface>.CreateInstance();
			MonoBehaviour mono = Singleton<GameManagerInterface>.Instance;
			GameObject legacy = new GameObject("Legacy");
			Animation animation = legacy.AddComponent<Animation>();
			foreach (string clip in new[] { "attack", "skill" })
				animation.AddClip(new AnimationClip() { length = 0.5f, wrapMode = WrapMode.Once }, clip);
			GameObject mecanim = new GameObject("Mecanim");
			mecanim.AddComponent<Animator>();

			// A second clip asked for before the first one's end: only the second finishes, once, on
			// its own time. The Animator stand-in knows no clip lengths, so its clips end with the frame.
			foreach (GameObject model in new[] { UnityEngine.Object.Instantiate(Model("Bones")), legacy, mecanim })
			{
				// Trace at 30 frames a second: attack starts, and 9 frames (0.3 s) later, before
				// its 0.5 s end, skill replaces it. Nine frames on (0.6 s after attack) nothing
				// has finished. Nine more (0.6 s after skill) and skill ends, once.
				EntityAnimator animator = EntityAnimator.CreateAnimator(model);
				animator.Initialize(model, mono);
				var finished = new List<string>();
				animator.Play("attack", finished.Add);
				EngineHost.Step(model == mecanim ? 0 : 9);
				animator.Play("skill", finished.Add);
				EngineHost.Step(9);
				if (model != mecanim)
					Assert.Empty(finished);
				EngineHost.Step(9);
				Assert.Equal(new[] { "skill" }, finished);
				// Only the legacy Animation's playing state is checked after the clip ends.
				if (model == legacy)
					Assert.False(animator.IsPlaying());
			}

			EntityAnimator paused = EntityAnimator.CreateAnimator(legacy);
			paused.Initialize(legacy, mono);
			paused.Play("skill", null);
			// A pause followed by a resume must leave the same clip playing.
			paused.Pause();
			paused.Resume();
			Assert.True(animation.IsPlaying("skill"));
		}

		[Fact]
		public void Bundles_ForTheIPhone_AreAskedForUnderItsName()
		{
			var list = new BundleInfoList();
			var info = new BundleInfo() { FilePath = "Character.iPhone", ExportFileName = "Character.iPhone", Version = 1 };
			info.AssetList["Hero_Warrior"] = new AssetInfo() { Name = "Hero_Warrior" };
			list.Add(info.FilePath, info);
			BundleInfoListLoader.SaveFile(list, true);
			string asked = null;
			EngineHost.BundleSource = url => new AssetBundle(asked = url, new Dictionary<string, UnityEngine.Object>() { { "Hero_Warrior", Model("Hero_Warrior") } });
			SingletonNew<AssetBundleManager>.CreateInstance();
			// The URL is baseURL, Development, the platform name and the patch version, then the
			// bundle file.
			SingletonNew<AssetBundleManager>.Instance.Initialize(new AssetBundleManager.AssetURLInfo() { baseURL = "bundles", patchVer = "1.0.0", platform = AssetBundleManager.AssetURLInfo.Platform.iPhone });

			UnityEngine.Object loaded = null;
			// No frame is stepped, so the load finishes within this call.
			AssetBundleManager.LoadObject("Character/Hero_Warrior", o => loaded = o);
			Assert.Equal("bundles/Development/iPhone/1.0.0/Character.iPhone", asked);
			Assert.NotNull(loaded);
		}

		[Fact]
		public void Buff_AddsItsStatsOnTheNextTick_AndDropsThemWhenItsDurationEnds()
		{
			LoadGame();
			Singleton<GameManagerInterface>.CreateInstance();
			Singleton<GameManagerInterface>.Instance.AddGameEventReceiver((e, rpg, arg1, arg2) => { });
			// Unlike the other battles, this one is given no random seed.
			RPG_Player player = Singleton<GameManagerInterface>.Instance.AddRpgPlayer(new BattleInfo.CreateInfo() { deckID = 0, indunID = 1, stageID = 1 });
			Singleton<GameManagerInterface>.Instance.PlayStage(0, 1, 1);
			Assert.True(EngineHost.RunUntil(() => player.BattleState == BattleState.Playing, 300));
			// Slot 1 holds hero 10002.
			AUnitBattle hero = player.UnitManager.GetUnitBySlot(1, TeamType.Left);

			// Buff 1 at level 30: POWER +20 for 5 seconds.
			hero.Buff.Add(1, 30, hero);
			EngineHost.Step();
			Assert.Equal(20f, hero.Buff.GetBuffStat()[StatType.POWER]);

			// 1 + 120 frames is about 4.03 s, inside the 5 s; another 60 frames reaches about 6.03
			// s, past it.
			EngineHost.Step(30 * 4);
			Assert.Equal(20f, hero.Buff.GetBuffStat()[StatType.POWER]);
			EngineHost.Step(30 * 2);
			Assert.Equal(0f, hero.Buff.GetBuffStat()[StatType.POWER]);

			// Buff 3 casts its end skill (402) as its 4 seconds end, on the enemy in reach of the
			// warrior, who has walked up to one by now.
			AUnitBattle warrior = player.UnitManager.GetUnitBySlot(0, TeamType.Left);
			int endSkills = 0;
			// Counts the log lines that name the end skill. EngineHost.Reset does not restore
			// LogSink.
			EngineHost.LogSink = line => endSkills += line.Contains("StateEvent_Skill_Use 402") ? 1 : 0;
			// Both flags must be on for the warrior's RPG messages to reach the log.
			GameApplication.LogRPGMessage = warrior.EnableLog = true;
			try
			{
				warrior.Buff.Add(3, 30, warrior);
				// 150 frames (5 s) outlast the 4 s buff.
				EngineHost.Step(30 * 5);
			}
			finally
			{
				GameApplication.LogRPGMessage = false;
			}
			Assert.Equal(1, endSkills);
		}

		[Fact]
		public void Damage_HalvesArmour_DoublesOnCritical_AndArmourNeverHeals()
		{
			Unit_Hero caster = new Unit_Hero();
			Unit_Monster target = new Unit_Monster();
			caster.Data.Stat[StatType.PSD] = 40;
			caster.Data.Stat[StatType.MGD] = 10;
			target.Data.Stat[StatType.ARM] = 20;
			target.Data.Stat[StatType.MGR] = 1000;

			// (100 + 40 - 20/2) / 2
			Assert.Equal(65, BattleFormula.CalcDamage(Hit(caster, DamageType.Physical, 100), target, false));
			// A critical hit doubles the result: 65 becomes 130.
			Assert.Equal(130, BattleFormula.CalcDamage(Hit(caster, DamageType.Physical, 100), target, true));
			// MGR 1000 outweighs 100 + 10 magic damage, and the result stops at 0 instead of going
			// negative.
			Assert.Equal(0, BattleFormula.CalcDamage(Hit(caster, DamageType.Magical, 100), target, true));
			// True damage ignores both armour and the critical flag.
			Assert.Equal(100, BattleFormula.CalcDamage(Hit(caster, DamageType.TrueDamage, 100), target, true));
		}

		[Fact]
		public void Pool_ReusesReturnedObjects_AndIgnoresNullAndDoubleReturns()
		{
			var pool = new Utility.ObjectPoolContainer<SkillHitInfo>();
			SkillHitInfo first = pool.New();
			// The repeated Delete and the null Delete leave the pool holding first only once.
			pool.Delete(first);
			pool.Delete(first);
			pool.Delete(null);

			// The returned object comes back first; the next New makes a fresh one, so first was
			// stored just once.
			Assert.Same(first, pool.New());
			Assert.NotSame(first, pool.New());
		}

		[Fact]
		public void StraightProjectile_ReachesItsTarget_AndCallsBackOnce()
		{
			Projectile_Straight entity = new Projectile_Straight();
			entity.LocalPos = Vector3.zero;
			int arrived = 0;
			Trajectory_Straight trajectory = new Trajectory_Straight();
			trajectory.Init(entity, () => ++arrived);
			// Trace: the target is 5 units away in direction (0.6, 0.8), so at 10 units a second
			// it takes 0.5 s. After 0.4 s the projectile has moved 4 units, so x is 2.4.
			trajectory.SetData(10f, new Vector3(3f, 4f, 0f));

			for (int i = 0; i < 4; ++i)
				trajectory.UpdateEx(0.1f);
			Assert.Equal(0, arrived);
			Assert.Equal(4f * 0.6f, entity.LocalPos.x, 3);

			// The further steps would carry it past the target, but it stops exactly on it and
			// calls back only once.
			for (int i = 0; i < 4; ++i)
				trajectory.UpdateEx(0.1f);
			Assert.Equal(1, arrived);
			Assert.Equal(new Vector3(3f, 4f, 0f), entity.LocalPos);
		}

		[Fact]
		public void ParabolaProjectile_ArcsAboveTheLine_AndLandsOnTheTarget()
		{
			Projectile_Parabola entity = new Projectile_Parabola();
			entity.LocalPos = Vector3.zero;
			int arrived = 0;
			Trajectory_Parabola trajectory = new Trajectory_Parabola();
			trajectory.Init(entity, () => ++arrived);
			// Trace: x is 50 after 0.5 s, so the flight covers 100 units a second and lasts 1 s. A
			// y of 125 at half time fits an upward start of 500 under -1000 gravity (500·0.5 −
			// 500·0.25).
			trajectory.SetData(100f, -1000f, new Vector3(100f, 0f, 0f));

			trajectory.UpdateEx(0.5f);
			Assert.Equal(50f, entity.LocalPos.x, 3);
			Assert.Equal(125f, entity.LocalPos.y, 3);

			trajectory.UpdateEx(0.5f);
			Assert.Equal(1, arrived);
			Assert.Equal(new Vector3(100f, 0f, 0f), entity.LocalPos);
		}
	}
}
