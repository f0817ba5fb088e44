/*
 * Runs a standalone test harness for the battle game. When the singleton instance is created, it
 * seeds the network data container with locally built packets. A coroutine then loads asset
 * bundles, data tables, audio, effect data and game constants in that order, and only then creates
 * the game manager and subscribes OnGameEvent. OnGUI draws the current screen, and while no stage
 * runs it also draws a bottom menu whose play button resets hero HP, picks arena heroes and starts
 * one stage per deck. Game events swap screens, update stored hero HP, roll per-wave drops and
 * move on to the next stage after a clear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ExcelData;
using InGame;
using NetCommon;
using UnityEngine;
using Utility;

namespace ToolUI
{
    public class ToolUIController : Singleton<ToolUIController>
    {
        /// <summary>
        /// Optional skin assigned to every immediate-mode GUI call in OnGUI; when null, the default
        /// skin stays in place.
        /// </summary>
        public GUISkin _CustomSkin;
        /// <summary>
        /// Base address passed to the asset bundle manager in CreateAssetBundle.
        /// </summary>
        [SerializeField] string _assetBundleBaseURL = "https://assets.example/bundles/";

        /// <summary>
        /// Area handed to the current screen, set in Start to the 480x800 virtual screen minus the
        /// bottom menu, e.g. 800 - 100 = 700 tall.
        /// </summary>
        Rect windowRect;
        int windowHeight = 100;
        /// <summary>
        /// Set only in the completion callback of InitializeManagers; Update and most of OnGUI do
        /// nothing until then.
        /// </summary>
        bool _isInitialized;
        /// <summary>
        /// True while any player's stage is running; while it is set, OnGUI hides the bottom menu.
        /// </summary>
        bool _isPlay;
        /// <summary>
        /// Screen drawn every OnGUI, either the settings screen or the in-game screen, replaced by
        /// OnGameEvent.
        /// </summary>
        ToolUI_Base currentUI;

        Vector2 scrollBottom = Vector2.zero;

        /// <summary>
        /// Registered with the game manager in OnInstanceCreated; it branches on the event type and
        /// uses rpg, or arg1 for a unit death.
        /// </summary>
        public void OnGameEvent(GameEvent eventType, InGame.RPG_Player rpg, object arg1, object arg2)
        {
            if (eventType == GameEvent.StartStage)
            {
                _isPlay = true;
                // Replaces the screen only when the type differs, so a running in-game screen
                // keeps its state across repeated StartStage events.
                if (currentUI.GetType() != typeof(ToolUI_InGame))
                {
                    currentUI = new ToolUI_InGame();
                }
            }
            else if (eventType == GameEvent.StageFailed)
            {
                // A failure only returns to the settings screen when no other RPG player is still
                // in the Playing state, so one failed deck doesn't interrupt the others.
                _isPlay = false;
                var rpgList = Singleton<GameManagerInterface>.Instance.RPGList;
                foreach (var player in rpgList)
                {
                    if (player.BattleStateController.CurState == BattleState.Playing)
                    {
                        _isPlay = true;
                        break;
                    }
                }

                if (!_isPlay && currentUI.GetType() != typeof(ToolUI_GameSetting))
                {
                    currentUI = new ToolUI_GameSetting();
                }
            }
            else if (eventType == GameEvent.UnitDeath)
            {
                // Only hero deaths matter here; the stored hero record gets HP 0 so the loss
                // persists outside the battle.
                var unit = arg1 as AUnitBattle;
                if (unit.UnitType != AUnit.Type.Hero)
                    return;

                var heroInfo = NetDataContainer.Hero_InfoList.Find(unit.Data.ID);
                heroInfo.HP = 0;
            }
            else if (eventType == GameEvent.WaveClear)
            {
                // Wave lists are comma-separated, one entry per wave; the index is clamped to the
                // last entry, e.g. MaxWave 3 with waveCount 5 gives index 2.
                var waveIdx = Mathf.Min(rpg.BattleInfo.stageData.MaxWave - 1, rpg.BattleInfo.waveCount);
                var itemRewardPer = int.Parse(rpg.BattleInfo.stageData.WaveRewardPer.Split(',')[waveIdx]);
                // Range(0, 100) returns 0 to 99, so a rate of 30 succeeds 30 times in 100 and a
                // rate of 100 or more always succeeds.
                bool isItemCreate = UnityEngine.Random.Range(0, 100) < itemRewardPer;

                // In mining dungeons, a wave that rolls no item spawns an event monster at the
                // last monster death position instead.
                if (rpg.BattleInfo.indunData.DungeonType == DungeonType.Mining && !isItemCreate)
                {
                    UnitFactory.Create_MiningEventMonster(
                        rpg.UnitManager.MonsterLastDeathPosition, 
                        rpg.BattleInfo.indunData.Id, rpg.BattleInfo.stageData.StageId,
                        rpg.BattleInfo.waveCount, rpg);
                }

                if (isItemCreate)
                {
                    // An empty list string counts as zero for every wave.
                    var itemCount = string.IsNullOrEmpty(rpg.BattleInfo.stageData.WaveItem) ? 0 : int.Parse(rpg.BattleInfo.stageData.WaveItem.Split(',')[waveIdx]);
                    var coinCount = string.IsNullOrEmpty(rpg.BattleInfo.stageData.WaveCoin) ? 0 : int.Parse(rpg.BattleInfo.stageData.WaveCoin.Split(',')[waveIdx]);

                    if (itemCount > 0 && !string.IsNullOrEmpty(rpg.BattleInfo.stageData.WaveItem))
                    {
                        // The group size is a random 3 to 9, since the int overload excludes the
                        // maximum; itemCount only decides whether the drop happens.
                        rpg.TriggerManager.CreateItemGroup(
                            rpg.UnitManager.MonsterLastDeathPosition, UnityEngine.Random.Range(3, 10));
                    }

                    if (coinCount > 0 && !string.IsNullOrEmpty(rpg.BattleInfo.stageData.WaveCoin))
                    {
                        // A stage with a boss drops the boss coin type.
                        if (rpg.BattleInfo.bossExist)
                            rpg.TriggerManager.CreateCoinGroup(DropCoinEntity.Type.BossMonster, rpg.UnitManager.MonsterLastDeathPosition);
                        else
                            rpg.TriggerManager.CreateCoinGroup(DropCoinEntity.Type.Monster, rpg.UnitManager.MonsterLastDeathPosition);
                    }
                }

                // Sent after every wave clear, whether or not anything dropped.
                rpg.BattleStateController.OnGameEvent(GameEvent.Tutorial_WaveMoveNext, rpg, new object[0]);
            }
            else if (eventType == GameEvent.StageClear)
            {
                // When the reset-HP setting is off, battle HP carries over. Each hero's HP is
                // truncated to int, so 12.7 becomes 12 and 0.4 becomes 0. Heroes at 0 or below are
                // removed from the stored hero list.
                if (!ToolUI_GameSetting.resetUnitHP)
                {
                    var leftUnits = rpg.UnitManager.GetList(TeamType.Left);
                    foreach (var leftUnit in leftUnits)
                    {
                        int hp = (int)leftUnit.HP;
                        if (hp <= 0)
                        {
                            NetDataContainer.Hero_InfoList.Remove(leftUnit.Data.ID);
                        }
                        else
                        {
                            var heroInfo = NetDataContainer.Hero_InfoList.Find(leftUnit.Data.ID);
                            heroInfo.HP = hp;
                        }
                    }
                }

                // After the hammer drops, the next stage starts 3 seconds later.
                rpg.TriggerManager.CreateHammer(rpg.UnitManager.MonsterLastDeathPosition, true);
                StartCoroutine(MoveToNextStage(rpg, 3));
            }
        }

        /// <summary>
        /// Waits, records StageId + 1 as the deck's recent stage for its dungeon, then plays that
        /// stage with the same deck.
        /// </summary>
        IEnumerator MoveToNextStage(RPG_Player rpg, float delay)
        {
            yield return new WaitForSeconds(delay);

            var deckInfo = NetDataContainer.GetDeckInfo(rpg.DeckID);
            deckInfo.SetRecentStageID(deckInfo.IndunID, rpg.BattleInfo.stageData.StageId + 1);

            Singleton<GameManagerInterface>.Instance.PlayStage(rpg.DeckID, deckInfo.IndunID, rpg.BattleInfo.stageData.StageId + 1, false, null);
        }

        public void OnUserSkillShoot(RPG_Player player, SkillUseInfo skill)
        {
            
        }

        void Start()
        {
            // The window starts at the top left and leaves windowHeight pixels at the bottom for
            // the lobby menu.
            windowRect = new Rect(0, 0, 480, 800 - windowHeight);

        }

        /// <summary>
        /// The fake packets go in first, so that data such as the arena packet read by ArenaHeroSet
        /// exists. The game manager and its event receiver exist only after every loader has
        /// finished.
        /// </summary>
        protected override void OnInstanceCreated()
        {
            AddFackPacket();
            StartCoroutine(InitializeManagers(() =>
            {
                Singleton<GameManagerInterface>.CreateInstance();
                Singleton<GameManagerInterface>.Instance.AddGameEventReceiver(OnGameEvent);

                _isInitialized = true;
                currentUI = new ToolUI_GameSetting();
            }));
        }

        /// <summary>
        /// Puts locally built responses into the container: a loading result with error code 0, and
        /// an arena packet whose InfoList ArenaHeroSet fills later.
        /// </summary>
        void AddFackPacket()
        {
            NetDataContainer.SetData(new S2C_InitializeLoading() { ErrorCode = 0 });
            NetDataContainer.SetData(new S2C_Arena_Play());
        }

        /// <summary>
        /// Each loader is started in turn, and the coroutine polls its callback flag once per frame
        /// before starting the next. If a callback never fires, the coroutine keeps waiting and
        /// onComplete never runs.
        /// </summary>
        IEnumerator InitializeManagers(Action onComplete)
        {
            bool loadAssetBundle = false;
            CreateAssetBundle(() => loadAssetBundle = true);
            while (!loadAssetBundle)
                yield return 0;

            bool loadData = false;
            DataManager.Create(() => loadData = true);
            while (!loadData)
                yield return 0;

            bool loadSound = false;
            AudioController.Create(() => loadSound = true);
            while (!loadSound)
                yield return 0;

            bool loadCharacterTool = false;
            CharacterTool.EffectDataManager.Create(() => loadCharacterTool = true);
            while (!loadCharacterTool)
                yield return 0;

            bool load = false;
            GameConstData.Create(() => load = true);
            while (!load)
                yield return 0;

            if (null != onComplete)
                onComplete();
        }

        public void CreateAssetBundle(Action onComplete)
        {
            // Reuses an existing bundle manager and parents it under this object.
            if (!SingletonNew<UnityLibrary.AssetBundle.AssetBundleManager>.IsExist())
                SingletonNew<UnityLibrary.AssetBundle.AssetBundleManager>.CreateInstance();
            SingletonNew<UnityLibrary.AssetBundle.AssetBundleManager>.Instance.transform.parent = transform;

            var assetUrlInfo = new UnityLibrary.AssetBundle.AssetBundleManager.AssetURLInfo();
            assetUrlInfo.baseURL = _assetBundleBaseURL;

            assetUrlInfo.patchVer = "4.0.0";
            assetUrlInfo.mode = UnityLibrary.AssetBundle.AssetBundleManager.AssetURLInfo.Mode.Development;
            assetUrlInfo.platform = UnityLibrary.AssetBundle.AssetBundleManager.AssetURLInfo.Platform.Android;

            SingletonNew<UnityLibrary.AssetBundle.AssetBundleManager>.Instance.Initialize(assetUrlInfo);

            // The patcher is initialized only when it is created here; an existing one is just
            // reparented.
            if (!Singleton<UnityLibrary.AssetBundle.AssetBundlePatcher>.IsExist())
            {
                Singleton<UnityLibrary.AssetBundle.AssetBundlePatcher>.CreateInstance();
                Singleton<UnityLibrary.AssetBundle.AssetBundlePatcher>.Instance.Initialize();
            }
            Singleton<UnityLibrary.AssetBundle.AssetBundlePatcher>.Instance.transform.parent = transform;


            // Progress goes to OnDownLoading, and onComplete runs from the final patch callback.
            Singleton<UnityLibrary.AssetBundle.AssetBundlePatcher>.Instance.StartPatch(null, null, OnDownLoading, null, null, () => { onComplete(); });
        }

        /// <summary>
        /// Latest download progress text, shown by OnGUI while a patch is running.
        /// </summary>
        string _patchMsg = string.Empty;


        void Update()
        {
            if (!_isInitialized)
                return;
           
        }

        void OnGUI()
        {
            // The patch message is drawn even before initialization, and it replaces all other GUI
            // until the patch finishes.
            if (Singleton<UnityLibrary.AssetBundle.AssetBundlePatcher>.IsExist() && Singleton<UnityLibrary.AssetBundle.AssetBundlePatcher>.Instance.IsPatchRunning)
            {
                GUILayout.Button(string.Format("리소스 패치중 {0}", _patchMsg));
                return;
            }

            if (!_isInitialized)
                return;

            // Scales GUI coordinates to a 480x800 virtual screen, which matches windowRect and the
            // menu rect.
            Utility.GUI.ScreenMatrix(480, 800);

            if (null != _CustomSkin)
                UnityEngine.GUI.skin = _CustomSkin;

            if (currentUI != null)
                currentUI.DrawGUI(windowRect);

            // The window id is the string's hash, so it stays the same from frame to frame.
            if (!_isPlay)
                UnityEngine.GUI.Window("OnGUI_LobbyBotttomMenu".GetHashCode(), new Rect(0, 800 - windowHeight, 480, windowHeight), OnGUI_LobbyBotttomMenu, "Menu1");
        }

        void OnGUI_LobbyBotttomMenu(int windowID)
        {
            Utility.GUI.ScreenMatrix(480, 800);

            scrollBottom = GUILayout.BeginScrollView(scrollBottom);

            GUILayout.BeginHorizontal();

            UnityEngine.GUI.backgroundColor = Color.green;
            // Deletes every PlayerPrefs key.
            if (GUILayout.Button("초기화", GUILayout.Width(80)))
            {
                PlayerPrefs.DeleteAll();
            }
            if (GUILayout.Button("플레이"))
            {
                // Saves the settings and stops here if the game data check fails, before any
                // player or deck is changed.
                ToolUI_GameSetting.SavePlayInfo();
                if (!ToolUI_GameSetting.CheckGameData())
                {
                    return;
                }

                HeroHpSet();
                ArenaHeroSet();

                Singleton<GameManagerInterface>.Instance.RPGRemoveAll();

                var deckInfos = NetDataContainer.Deck_InfoList;
                var createInfos = new List<BattleInfo.CreateInfo>();

                foreach (var deckInfo in deckInfos.DeckInfoList)
                {
                    var createInfo = new BattleInfo.CreateInfo();
                    createInfo.deckID = deckInfo.ID;
                    createInfo.indunID = deckInfo.IndunID;
                    // The stage is read before the line below resets the deck's recent stage to 1,
                    // so this run starts at the saved stage while the stored value goes back to 1.
                    createInfo.stageID = deckInfo.RecentStageID;

                    // A fixed seed of 1 makes runs repeatable; otherwise the seed is the current
                    // Unix time in seconds.
                    if(ToolUI_GameSetting.randomSeedStatic)
                        createInfo.randomSeed = 1;
                    else
                        createInfo.randomSeed = (int)UnixDateTimeHelper.ToUnixTimeTotalSecond(System.DateTime.UtcNow, DataManager.GMT);

                    deckInfo.SetRecentStageID(deckInfo.IndunID, 1);

                    createInfos.Add(createInfo);
                }
                // Clears the left-side unit player before the new RPG players are added; the user
                // is created from the first one.
                UnitManager._unitPlayerLeft = null;
                Singleton<GameManagerInterface>.Instance.AddRpgPlayer(createInfos.ToArray());
                UnitManager.CreateUser(Singleton<GameManagerInterface>.Instance.GetRPGAt(0));
                foreach (var createInfo in createInfos)
                {
                    Singleton<GameManagerInterface>.Instance.PlayStage(createInfo.deckID, createInfo.indunID, createInfo.stageID, false, null);
                }
            }
            UnityEngine.GUI.backgroundColor = Color.white;
            
            GUILayout.EndHorizontal();

            GUILayout.EndScrollView();
        }

        void ArenaHeroSet()
        {
            // Clears the arena list and refills it with four random picks from the hero list.
            // Picks are made with replacement, so the same hero can appear more than once.
            var arenaHeroList = NetDataContainer.GetData<S2C_Arena_Play>(PacketType.Arena_Play).InfoList;
            arenaHeroList.Clear();
            var heroList = NetDataContainer.Hero_InfoList;
            for (int i = 0; i < 4; i++)
            {
                var info = heroList.HeroList[UnityEngine.Random.Range(0, heroList.HeroList.Count)];
                arenaHeroList.Add(info);
            }
        }

        /// <summary>
        /// Restores every hero to max HP, computed from level, reincarnation, passive skills,
        /// equipment, runes and the item list.
        /// </summary>
        void HeroHpSet()
        {
            var heroList = NetDataContainer.Hero_InfoList;
            foreach (var heroinfo in heroList.HeroList)
            {
                heroinfo.HP = HeroStat.HeroMaxHP(heroinfo.ID, heroinfo.LV, heroinfo.Reincarnation,heroinfo.ReincarnationPassiveSkill.ToArray(), heroinfo.EquipInfoList.ToArray(), heroinfo.RuneSNList, NetDataContainer.Item_InfoList);
            }
        }

        void OnDownLoading(UnityLibrary.AssetBundle.BundleDownloadInfo info, float ratio)
        {
            // The ratio is printed as passed in, without scaling.
            _patchMsg = string.Format("\n\n{0} \n\t\t[ {1}% ]", info.ToString(), ratio);
        }


    }
}
