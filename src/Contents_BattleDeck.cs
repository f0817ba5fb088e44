/*
 * Ties the lobby UI, the in-game battle manager and the game server together for three battle deck
 * slots. UI requests arrive in OnUIEvent and are turned into request packets by the Send_ methods.
 * Server replies arrive in OnNetworkEvent and battle notifications arrive in OnGameEvent; each
 * handler updates NetDataContainer or drives GameManagerInterface (camp mode, stage play, sound,
 * rewards) and then raises a Contents_BattleDeck.Event through UIContentsUpdater.EventCall.
 * Farming completion and HP recharge are queued with ScheduleManager and come back through
 * OnScheduleEvent. Public static fields hold currency and experience snapshots taken just before a
 * completion request is sent.
 */
using System;
using NetCommon;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UI;
/// <summary>
/// UI,as,rpg  
/// GameManagerInterface    .
/// </summary>
public class Contents_BattleDeck : AContentsController
{
    /// <summary>
    /// Notifications this controller raises to UI receivers through UIContentsUpdater.EventCall.
    /// The arguments travel as untyped objects, so the order used at each EventCall in this class
    /// is what a receiver gets.
    /// </summary>
    public enum Event
    {
        Deck_Set,               // rpg      .   var(nCharacterSlotID, DeckInfo)
        Deck_Selected,          // deck    .   var(nCharacterSlotID)
        Deck_Unlocked,          // deck   .   var(nCharacterSlotID)
        Deck_BuyPlayCount,      // Deck       .   var(DeckInfo,  IndunTicketBuyCount_UI)
        Deck_SupportTeamSelect, // Deck     .    var(Target DeckInfo,Use supportTeam DeckInfo, FriendInfo) <지원팀이 체크될때>

        /// <summary>
        /// Raised from OnScheduleEvent when the farming timer fires. It carries the DeckInfo looked
        /// up by the deck id that was scheduled.
        /// </summary>
        Deck_FarmingCompletByTime, // Deck      .  var(DeckInfo) <팜모드 끝>

        HpRechargeByTime,           // Hp      .    var(S2C_Recharge_HpByTime)
        HpRechargeByRuby,           // Hp      .    var(S2C_Recharge_HpByRuby)
        Indun_Unlocked,             // indun  .          var(indunID)

        RPG_IndunChange,            // RPG     .    var(DeckID)
        RPG_StageStart,             // RPG          .    var(DeckInfo)
        RPG_StageWaveStart,         // RPG          .    var(DeckInfo)
        RPG_StageWaveClear,         // RPG          .    var(DeckInfo, S2C_Deck_Indun_Wave_Complete)
        RPG_StageClear,             // RPG          .    var(DeckInfo, S2C_Deck_Indun_Stage_Complete)
        RPG_StageClearBonus,        // RPG          .    var(DeckInfo,  var(S2C_Deck_Indun_Stage_ClearBonus)
        RPG_FarmingComplete,        // RPG      .    var(DeckInfo,  var(S2C_Deck_Indun_Stage_ClearBonus)
        RPG_BossMonsterEnter,       // RPG          .    var(DeckInfo)
        RPG_HeroSkillStart,         // RPG           .    var(HeroInfo, SkillID)
        RPG_TacticSkillStart,       // RPG           .    var(DeckInfo, SkillID)

        UI_DeckGoCamp,          // deck      .   var(DeckInfo)
        UI_DeckGoReady,         // deck        .   var(DeckInfo)
        UI_DeckExitIndun,       // deck      .   var(DeckInfo)
        UI_DeckWorldMapSelected, // deck  .    var(DeckInfo, IndunID, stageID)
        UI_BonusItemSelected,   // deck  .    
        UI_IndunClearHelp,      // indun   .  
    }

    #region Init

    /// <summary>
    /// Registers OnUIEvent as the one handler for each UI event listed. OnUIEvent then branches on
    /// the event value, so an event added here needs its own branch there to have any effect.
    /// </summary>
    protected override void OnInitialize()
    {
        // LobbyScene_Loaded is the event that builds the deck players, arms the HP timer and fills
        // the unlock list (see OnUIEvent).
        UIEventCallback.Add(UIEvent.LobbyScene_Loaded, OnUIEvent);
        UIEventCallback.Add(UIEvent.PlayIndun, OnUIEvent);
        UIEventCallback.Add(UIEvent.HpRechargeByTime, OnUIEvent);
        UIEventCallback.Add(UIEvent.HpRechargeByRuby, OnUIEvent);
        UIEventCallback.Add(UIEvent.DeckPlayNextStage, OnUIEvent);
        UIEventCallback.Add(UIEvent.DeckSelect, OnUIEvent);
        UIEventCallback.Add(UIEvent.DeckUnlockFree, OnUIEvent);
        UIEventCallback.Add(UIEvent.DeckUnlock, OnUIEvent);
        UIEventCallback.Add(UIEvent.DeckGoCamp, OnUIEvent);
        UIEventCallback.Add(UIEvent.DeckGoReady, OnUIEvent);
        UIEventCallback.Add(UIEvent.DeckExitIndun, OnUIEvent);
        UIEventCallback.Add(UIEvent.DeckBuyTicket, OnUIEvent);
        UIEventCallback.Add(UIEvent.DeckSelectSupportTeam, OnUIEvent);

        UIEventCallback.Add(UIEvent.DeckFarmingStart, OnUIEvent); 

        UIEventCallback.Add(UIEvent.DeckFarmingCancel, OnUIEvent);
        UIEventCallback.Add(UIEvent.DeckFarmingDirectComplete, OnUIEvent);
        UIEventCallback.Add(UIEvent.DeckFarmingCompleteByTime, OnUIEvent);
        UIEventCallback.Add(UIEvent.DeckWorldMapSelected, OnUIEvent);
        UIEventCallback.Add(UIEvent.IndunSelect, OnUIEvent);
        UIEventCallback.Add(UIEvent.IndunUnlock, OnUIEvent);
        UIEventCallback.Add(UIEvent.IndunClearHelp, OnUIEvent);
        UIEventCallback.Add(UIEvent.StageClearBonusSelected, OnUIEvent);
    }

    /// <summary>
    /// Handles the two schedule kinds this class queues. Farming_Complete comes from
    /// AddFarmingEventTimer and HP_Recharge comes from AddHpRechargeTimerEvent.
    /// </summary>
    protected override void OnScheduleEvent(ScheduleInfo info)
    {
        if (info.eventType == ScheduleEvent.Farming_Complete)
        {
            // userData is the FarmingInfo.DeckID that AddFarmingEventTimer passed to
            // ScheduleManager.Add. Unboxing to int needs that value to be a boxed int.
            int id = (int)info.userData;
            NetCommon.DeckInfo deck = NetCommon.NetDataContainer.GetDeckInfo(id);
            // No packet is sent here. Send_FarmingComplete with TimeOver goes out only when the UI
            // raises DeckFarmingCompleteByTime.
            UI.UIContentsUpdater.EventCall(Event.Deck_FarmingCompletByTime, deck);
        }
        else if (info.eventType == ScheduleEvent.HP_Recharge)
        {
            // Skips the request when HP is already at or above the level cap. Otherwise the
            // Recharge_HpByTime reply calls AddHpRechargeTimerEvent, which queues the next tick,
            // so the chain repeats until the cap is reached.
            if (NetCommon.NetDataContainer.UserInfo.HpCount >= GetHpMaxCount())
                return;
            Send_HPRechargeByTime();
        }
    }

    #endregion

    /// <summary>
    /// Derives the summoner level from the current experience, then returns the HpMaxCount of that
    /// level's row in Data_LvUpSummoner. The value is read again on every call, so the cap follows
    /// level-ups without caching.
    /// </summary>
    public int GetHpMaxCount()
    {
        int lv = ExcelData.DataManager.GetSummonerLv(NetCommon.NetDataContainer.UserInfo.Exp);
        ExcelData.Data_LvUpSummoner data_LvUp = ExcelData.DataManager.Data_LvUpSummoner.Find(lv);
        return data_LvUp.HpMaxCount;
    }

    /// <summary>
    /// Creates one RPG player per deck slot when the lobby loads. Unlocked decks resume their
    /// dungeon: a deck with a live farming run goes straight into stage play, and the other decks
    /// enter camp mode or only load their stage background. Slots with no deck still get a
    /// camp-mode player at indun 1, stage 1, and their Deck_Set carries a null DeckInfo.
    /// </summary>
    void CreateDeckList()
    {
        //팜모드 던전 정보 세팅
        NetCommon.FarmingInfo farmingInfo = NetCommon.NetDataContainer.UserInfo.Indun_InfoList.FarmingInfo;

        // The user has one FarmingInfo, read above; its DeckID is compared with the slot index
        // inside the loop.
        NetCommon.Deck_InfoList deckList = NetCommon.NetDataContainer.Deck_InfoList;
        // 아직 덱을 해금하지 않았다면 덱은 nil이다.
        for (int nDeck = 0; nDeck < 3; nDeck++)
        {
            // Slot nDeck uses the list entry at the same index when the list is long enough. For
            // example, with two unlocked decks, slots 0 and 1 take entries 0 and 1, and slot 2
            // takes the else branch.
            if (deckList.DeckInfoList.Count > nDeck)
            {
                NetCommon.DeckInfo deck = deckList.DeckInfoList[nDeck];

                //  입장처리 이후의 처리          
                BattleInfo.CreateInfo createInfo = new BattleInfo.CreateInfo();
                createInfo.deckID = deck.ID;
                createInfo.isCampMode = true;
                createInfo.indunID = deck.IndunID;
                // The player starts from the deck's current indun and the most recent stage
                // recorded for that indun.
                createInfo.stageID = deck.GetRecentStageID(deck.IndunID);

                // An IndunID of 0 falls back to indun 1, stage 1. This is the same start that
                // locked and newly unlocked decks get.
                if (createInfo.indunID == 0)
                {
                    createInfo.indunID = 1;
                    createInfo.stageID = 1;
                }

                // Resumes a farming run only when all three hold: the deck is in indun 30000, this
                // slot index equals FarmingInfo.DeckID, and ExpireTimeSec is above 0.
                if (deck.IndunID == 30000 && farmingInfo.DeckID == nDeck && farmingInfo.ExpireTimeSec > 0)
                {
                    // A farming deck goes into stage play instead of camp mode, so isCampMode is
                    // cleared before AddRpgPlayer receives createInfo.
                    createInfo.isCampMode = false;
                    InGame.RPG_Player player = Utility.Singleton<InGame.GameManagerInterface>.Instance.AddRpgPlayer(createInfo);

                    UIContentsUpdater.EventCall(Event.Deck_Set, deck.ID, deck);
                    if (nDeck == 0)
                        UIContentsUpdater.EventCall(Event.Deck_Selected, deck.ID);

                    // Remaining seconds of the run, using the same ToUnixTimeTotalSecond call that
                    // AddFarmingEventTimer uses. For example, an expiry of 1000 and a now of 940
                    // give 60, so a timer is queued. A run already past expiry still plays the
                    // stage but gets no timer.
                    long expiredTime = farmingInfo.ExpireTimeSec - UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, ExcelData.DataManager.GMT);
                    // Hell mode is false, and the run's saved hero list takes the argument that
                    // the Stage_Start reply fills with friend or support heroes.
                    Utility.Singleton<InGame.GameManagerInterface>.Instance.PlayStage(deck.ID, createInfo.indunID, createInfo.stageID, false, farmingInfo.HeroInfoList);

                    // The deck is fetched again from NetDataContainer by id, the same way the
                    // Stage_Start reply does it.
                    UIContentsUpdater.EventCall(Event.RPG_StageStart, NetCommon.NetDataContainer.GetDeckInfo(deck.ID));

                    // AddFarmingEventTimer repeats the expiry check itself and skips an existing
                    // entry, so a second call would add nothing.
                    if (expiredTime > 0)
                        AddFarmingEventTimer();
                }
                else
                {
                    // At tutorial step 15 the deck enters camp mode. At any other step only the
                    // stage background is loaded, which is the same call DeckGoReady makes.
                    InGame.RPG_Player player = Utility.Singleton<InGame.GameManagerInterface>.Instance.AddRpgPlayer(createInfo);
                    if (NetCommon.NetDataContainer.UserInfo.TutorialStep == 15)
                        Utility.Singleton<InGame.GameManagerInterface>.Instance.PlayCampMode(deck.ID, createInfo.indunID, createInfo.stageID);
                    else
                    {
                        createInfo.isCampMode = false;
                        Utility.Singleton<InGame.GameManagerInterface>.Instance.LoadStageBG(deck.ID, createInfo.indunID, createInfo.stageID);
                    }

                    // Deck_Set goes out for each unlocked slot, and Deck_Selected only for slot 0,
                    // so the first slot is the initial selection.
                    UIContentsUpdater.EventCall(Event.Deck_Set, deck.ID, deck);
                    if (nDeck == 0)
                        UIContentsUpdater.EventCall(Event.Deck_Selected, deck.ID);
                }

            }
            else
            {
                // 덱을 아직 해금하지 않은 상태이다.
                BattleInfo.CreateInfo createInfo = new BattleInfo.CreateInfo();
                // With no DeckInfo, the slot index itself serves as the deck id for both
                // AddRpgPlayer and PlayCampMode.
                createInfo.deckID = nDeck;
                createInfo.isCampMode = true;
                createInfo.indunID = 1;
                createInfo.stageID = 1;
                Utility.Singleton<InGame.GameManagerInterface>.Instance.AddRpgPlayer(createInfo);

                Utility.Singleton<InGame.GameManagerInterface>.Instance.PlayCampMode(nDeck, createInfo.indunID, createInfo.stageID);

                // A null DeckInfo in Deck_Set marks a slot that has no deck.
                UIContentsUpdater.EventCall(Event.Deck_Set, nDeck, null);
            }
        }
    }

    #region Farming mode

    /// <summary>
    /// Queues one Farming_Complete schedule entry for the user's farming run, keyed by its DeckID
    /// and due at ExpireTimeSec. It returns early when the expiry is already behind now; a now
    /// equal to the expiry still schedules. The IsExist check means the two callers, lobby load and
    /// the Farming_Start reply, never stack a second entry for the same deck.
    /// </summary>
    void AddFarmingEventTimer()
    {
        long now = UnixDateTimeHelper.ToUnixTimeTotalSecond(System.DateTime.UtcNow, ExcelData.DataManager.GMT);
        NetCommon.FarmingInfo info = NetCommon.NetDataContainer.UserInfo.Indun_InfoList.FarmingInfo;

        // 이미 종료된 상태이다.
        if (now > info.ExpireTimeSec)
            return;

        // Add receives the current time, the expiry and the deck id. The deck id comes back to
        // OnScheduleEvent as userData.
        if (!ScheduleManager.IsExist(ScheduleEvent.Farming_Complete, info.DeckID))
            ScheduleManager.Add(ScheduleEvent.Farming_Complete, now, info.ExpireTimeSec, info.DeckID);
    }
    #endregion

    /// <summary>
    /// Schedules the next HP_Recharge tick at NextHpRechargeTimeSec. It exits without scheduling in
    /// three cases: HP is already at the cap, the recharge time is strictly behind now, or an entry
    /// is already queued. It is called on lobby load and after the HpByTime and Hero_HpHeal
    /// replies, so the tick is rearmed each time HP may have changed.
    /// </summary>
    void AddHpRechargeTimerEvent()
    {
        // 이미 Hp가 max이면 더 이상 스케줄이 필요하지 않다.
        if (NetCommon.NetDataContainer.UserInfo.HpCount >= GetHpMaxCount())
            return;

        long now = UnixDateTimeHelper.ToUnixTimeTotalSecond(System.DateTime.UtcNow, ExcelData.DataManager.GMT);
        long next = NetCommon.NetDataContainer.UserInfo.NextHpRechargeTimeSec;

        // 이미 시간이 경과하였다.
        if (now > next)
            return;

        // There is one user-wide HP timer, so it is keyed by null, and OnScheduleEvent does not
        // read its userData.
        if (!ScheduleManager.IsExist(ScheduleEvent.HP_Recharge, null))
            ScheduleManager.Add(ScheduleEvent.HP_Recharge, now, next, null);
    }

    /// <summary>
    /// Returns true as soon as a slot holds a hero id above 0 whose HeroInfo has HP above 0. Empty
    /// slots and heroes at 0 HP are skipped. For example, {0, 12, 15} with hero 12 at 0 HP and hero
    /// 15 at 30 HP gives true, and an all-empty list gives false.
    /// </summary>
    private bool CanBattle(NetCommon.DeckInfo info)
    {
        for (int slot = 0; slot < info.HeroIdList.Length; slot++)
        {
            int heroID = info.HeroIdList[slot];
            if (heroID <= 0)
                continue;

            // The HeroInfo is dereferenced without a null check, so every positive id in
            // HeroIdList must exist in NetDataContainer.
            NetCommon.HeroInfo heroInfo = NetCommon.NetDataContainer.GetHeroInfo(heroID);
            if (heroInfo.HP <= 0)
                continue;

            return true;
        }
        return false;
    }    

    /// <summary>
    /// Pre Process
    /// </summary>

    // 던전 해금 리스트를 갱신한다.
    public static HashSet<int> _UnlockList = new HashSet<int>();
    /// <summary>
    /// Adds the Id of each dungeon row whose gates pass. If LimitClearDungeonId is set, the user
    /// must hold that dungeon and its stage numbered StageCount must have TotalStageClearCount
    /// above 0. The summoner level must also be at least LimitSummonerLv. For example, at level 8 a
    /// row with no prerequisite and LimitSummonerLv 5 is added, while a row needing level 10 is
    /// not. The method only adds entries, and the HashSet ignores ids already present from an
    /// earlier lobby load.
    /// </summary>
    public static void BuildUnlockList()
    {
        int summonerLV = ExcelData.DataManager.GetSummonerLv(NetCommon.NetDataContainer.UserInfo.Exp);

        // The table is walked with a non-generic IDictionaryEnumerator, so each Value is cast with
        // as to the row type.
        IDictionaryEnumerator iter = ExcelData.DataManager.Data_StageInstanceDungeon.GetEnumerator();
        while (iter.MoveNext())
        {
            ExcelData.Data_StageInstanceDungeon item = iter.Value as ExcelData.Data_StageInstanceDungeon;
            // Rows whose prerequisite dungeon has no IndunInfo are dropped here. This also
            // guarantees findIndun is non-null when the next block looks it up again.
            if (item.LimitClearDungeonId > 0)
            {
                NetCommon.IndunInfo findIndun = NetCommon.NetDataContainer.GetIndunInfo(item.LimitClearDungeonId);
                if (findIndun == null)
                    continue;
            }

            if (item.LimitClearDungeonId > 0)
            {
                NetCommon.IndunInfo findIndun = NetCommon.NetDataContainer.GetIndunInfo(item.LimitClearDungeonId);
                // The second argument to GetStageInfo is false. The stage that is checked is the
                // one numbered by the row's StageCount.
                NetCommon.StageInfo findStage = findIndun.GetStageInfo(item.StageCount, false);
                if (findIndun == null || findStage == null || findStage.TotalStageClearCount <= 0)
                    continue;
            }

            // The level gate applies to every row that passed the checks above, including rows
            // with no prerequisite dungeon.
            if (summonerLV >= item.LimitSummonerLv)
                _UnlockList.Add(item.Id);
        }
    }
    #region RPG Notify

    /// <summary>
    /// Turns battle notifications from a deck's RPG player into server requests and UI events. For
    /// wave clear, stage clear and stage failure, hero HP is first written back into
    /// NetDataContainer from the live battle. The stored HP and the HP sent to the server therefore
    /// both come from the same GetHeroSlotHpList snapshot.
    /// </summary>
    protected override void OnGameEvent(InGame.GameEvent eventType, InGame.RPG_Player rpg, object arg1, object arg2)
    {
        if (eventType == InGame.GameEvent.StartWave)
        {
            // The deck's RPG player is disabled here. In this class it is enabled again only by a
            // successful Deck_Indun_Wave_Start reply in OnNetworkEvent.
            Utility.Singleton<InGame.GameManagerInterface>.Instance.SetRPGEnable(rpg.DeckID, false);

            // Network
            NetCommon.DeckInfo deck = NetCommon.NetDataContainer.GetDeckInfo(rpg.DeckID);
            // For StartWave and WaveClear, arg1 carries the zero-based wave index as a boxed int.
            int wave = (int)arg1;
            Send_StageWaveStart(deck, wave, rpg.BattleInfo.createInfo.isHellMode);
        }

        else if (eventType == InGame.GameEvent.WaveClear)
        {
            NetCommon.DeckInfo deck = NetCommon.NetDataContainer.GetDeckInfo(rpg.DeckID);
            int[] currentHp = rpg.GetHeroSlotHpList();
            NetCommon.NetDataContainer.UpdateHeroHP(deck, currentHp);

            int wave = (int)arg1;
            // The result is None. For Normal dungeons the Wave_Complete reply decides whether the
            // stage-complete request follows.
            Send_StageWaveClear(deck, wave, rpg.GetHeroSlotHpList(), NetCommon.StageResultType.None, rpg.BattleInfo.createInfo.isHellMode);
        }
        else if (eventType == InGame.GameEvent.StageClear)
        {
            // StageClear only saves HP. This branch sends no completion request; for Normal
            // dungeons that request is sent from the Wave_Complete reply.
            NetCommon.DeckInfo deck = NetCommon.NetDataContainer.GetDeckInfo(rpg.DeckID);
            int[] currentHp = rpg.GetHeroSlotHpList();
            NetCommon.NetDataContainer.UpdateHeroHP(deck, currentHp);
        }
        else if (eventType == InGame.GameEvent.StageFailed)
        {
            NetCommon.DeckInfo deck = NetCommon.NetDataContainer.GetDeckInfo(rpg.DeckID);
            int[] currentHp = rpg.GetHeroSlotHpList();
            NetCommon.NetDataContainer.UpdateHeroHP(deck, currentHp);

            // A failed stage is reported as Fail only in Normal dungeons. Other dungeon types except
            // Arena report Success, so the rewards earned so far are still claimed. Arena sends
            // nothing from here.
            if (rpg.BattleInfo.indunData.DungeonType == ExcelData.DungeonType.Normal)
                Send_StageComplete(deck, rpg.BattleInfo.createInfo.isHellMode, NetCommon.StageResultType.Fail, currentHp);
            else if (rpg.BattleInfo.indunData.DungeonType != ExcelData.DungeonType.Arena)
                Send_StageComplete(deck, rpg.BattleInfo.createInfo.isHellMode, NetCommon.StageResultType.Success, currentHp);
        }
        else if (eventType == InGame.GameEvent.UnitSkillStart)
        {
            NetCommon.DeckInfo deck = NetCommon.NetDataContainer.GetDeckInfo(rpg.DeckID);
            // arg1 is the SkillBase. Only skills whose unit is a Hero are forwarded, and the hero
            // is matched by its unit data id.
            InGame.SkillBase skill = arg1 as InGame.SkillBase;

            if (skill._UnitBase.UnitType == InGame.AUnit.Type.Hero)
            {
                InGame.AUnitBattle hero = skill._UnitBase as InGame.AUnitBattle;
                if (hero == null)
                    return;

                // Returns without an event when the unit is not an AUnitBattle or no HeroInfo
                // exists for that id.
                NetCommon.HeroInfo heroInfo = NetCommon.NetDataContainer.GetHeroInfo(hero.Data.UnitData.Id);
                if (heroInfo == null)
                    return;

                UIContentsUpdater.EventCall(Event.RPG_HeroSkillStart, heroInfo, skill._SkillData.Id);
            }
        }
        else if (eventType == InGame.GameEvent.TacticSkillStart)
        {
            NetCommon.DeckInfo deck = NetCommon.NetDataContainer.GetDeckInfo(rpg.DeckID);
            // For TacticSkillStart, arg1 is a SkillUseInfo rather than a SkillBase. The event
            // carries the deck and the skill id.
            InGame.SkillUseInfo skill = arg1 as InGame.SkillUseInfo;
            //Tactic Skill Use
            UIContentsUpdater.EventCall(Event.RPG_TacticSkillStart, deck, skill._SkillData.Id);
        }
        else if (eventType == InGame.GameEvent.BossMonsterEnter)
        {
            // Boss entry both notifies the UI and shows a popup whose text comes from the string
            // table.
            UIContentsUpdater.EventCall(Event.RPG_BossMonsterEnter, NetCommon.NetDataContainer.GetDeckInfo(rpg.DeckID));
            UI.UIPopupDialog_GameMessage.Show(ExcelData.DataManager.GetString("IDS_TEAMNOTICE_title_2"));
        }
    }
    #endregion

    #region Network Callback

    /// <summary>
    /// Handles server replies. Any reply whose ErrorCodeEnum is not Success is dropped at the top,
    /// so the per-branch Success checks below always see Success. Each branch casts the packet to
    /// its reply type before reading its fields.
    /// </summary>
    protected override void OnNetworkEvent(NetCommon.PacketBase packet)
    {
        NetCommon.HTTP_S2C_PacketBase recv = packet as NetCommon.HTTP_S2C_PacketBase;
        if (recv.ErrorCodeEnum != NetCommon.ErrorCode.Success)
            return;

        if (packet.packetType == NetCommon.PacketType.InitializeLoading)
        {
            // The nickname is passed to SetGAUserID only when it is non-empty.
            if (!string.IsNullOrEmpty(NetCommon.NetDataContainer.UserInfo.NickName))
                Utility.Singleton<GameApplication>.Instance.SetGAUserID(NetCommon.NetDataContainer.UserInfo.NickName);

        }
        else if (packet.packetType == NetCommon.PacketType.Recharge_HpByTime)
        {
            NetCommon.S2C_Recharge_HpByTime recv_packet = packet as NetCommon.S2C_Recharge_HpByTime;
            if (recv.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                UIContentsUpdater.EventCall(Event.HpRechargeByTime, recv_packet);
                // After a time-based recharge, the next tick is queued so recharging continues
                // until HP reaches GetHpMaxCount.
                AddHpRechargeTimerEvent();
            }
        }
        else if (packet.packetType == NetCommon.PacketType.Recharge_HpByRuby)
        {
            NetCommon.S2C_Recharge_HpByRuby recv_packet = packet as NetCommon.S2C_Recharge_HpByRuby;
            if (recv.ErrorCodeEnum == NetCommon.ErrorCode.Success)
                UIContentsUpdater.EventCall(Event.HpRechargeByRuby, recv_packet);
        }
        else if (packet.packetType == NetCommon.PacketType.Deck_Unlock)
        {
            NetCommon.S2C_Deck_Unlock recv_packet = packet as NetCommon.S2C_Deck_Unlock;
            if (recv.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                // On a paid unlock the deck is stored, the unlock sound plays, and the deck enters
                // camp mode at indun 1, stage 1.
                NetCommon.NetDataContainer.AddDeckInfo(recv_packet.DeckInfo);
                Utility.Singleton<InGame.GameManagerInterface>.Instance.PlaySound(Utility.Singleton<InGame.GameConstData>.Instance.InGameEffectList.Sound_Deck_Unlock);

                BattleInfo.CreateInfo createInfo = new BattleInfo.CreateInfo();
                createInfo.deckID = recv_packet.DeckInfo.ID;
                createInfo.indunID = 1;
                createInfo.stageID = 1;
                createInfo.isCampMode = true;
                Utility.Singleton<InGame.GameManagerInterface>.Instance.PlayCampMode(createInfo.deckID, 1, 1);

                UIContentsUpdater.EventCall(Event.Deck_Unlocked, recv_packet.DeckInfo.ID);
            }
        }
        else if (packet.packetType == NetCommon.PacketType.Deck_UnlockFree)
        {
            NetCommon.S2C_Deck_UnlockFree recv_packet = packet as NetCommon.S2C_Deck_UnlockFree;
            if (recv.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                NetCommon.NetDataContainer.AddDeckInfo(recv_packet.DeckInfo);
                Utility.Singleton<InGame.GameManagerInterface>.Instance.PlaySound(Utility.Singleton<InGame.GameConstData>.Instance.InGameEffectList.Sound_Deck_Unlock);

                BattleInfo.CreateInfo createInfo = new BattleInfo.CreateInfo();
                createInfo.deckID = recv_packet.DeckInfo.ID;
                createInfo.indunID = 1;
                createInfo.stageID = 1;
                createInfo.isCampMode = true;
                // A free unlock also passes the built createInfo to AddRpgPlayer before camp mode
                // starts.
                Utility.Singleton<InGame.GameManagerInterface>.Instance.AddRpgPlayer(createInfo);
                Utility.Singleton<InGame.GameManagerInterface>.Instance.PlayCampMode(createInfo.deckID, 1, 1);

                UIContentsUpdater.EventCall(Event.Deck_Unlocked, recv_packet.DeckInfo.ID);
            }
        }
        else if (packet.packetType == NetCommon.PacketType.Deck_Indun_TicketBuy)
        {
            NetCommon.S2C_Deck_Indun_TicketBuy recv_packet = packet as NetCommon.S2C_Deck_Indun_TicketBuy;
            if (recv.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                NetCommon.DeckInfo deck = NetCommon.NetDataContainer.GetDeckInfo(recv_packet.DeckID);
                // Ticket purchase is forwarded to the UI with the deck and the full reply.
                UIContentsUpdater.EventCall(Event.Deck_BuyPlayCount, deck, recv_packet);
            }
        }
        else if (packet.packetType == NetCommon.PacketType.Deck_Indun_Change)
        {
            // Uses the IndunID and RecentStageID that the deck holds in NetDataContainer when this
            // reply is handled. The deck enters camp mode there, then the UI gets RPG_IndunChange
            // followed by UI_DeckGoReady.
            NetCommon.S2C_Deck_Indun_Change recv_packet = packet as NetCommon.S2C_Deck_Indun_Change;
            if (recv.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                NetCommon.DeckInfo deck = NetCommon.NetDataContainer.GetDeckInfo(recv_packet.DeckID);
                if (deck != null)
                {
                    BattleInfo.CreateInfo createInfo = new BattleInfo.CreateInfo();
                    createInfo.deckID = deck.ID;
                    createInfo.indunID = deck.IndunID;
                    createInfo.stageID = deck.RecentStageID;
                    createInfo.isCampMode = true;
                    Utility.Singleton<InGame.GameManagerInterface>.Instance.PlayCampMode(createInfo.deckID, deck.IndunID, deck.RecentStageID);
                    UIContentsUpdater.EventCall(Event.RPG_IndunChange, deck);
                    UIContentsUpdater.EventCall(Event.UI_DeckGoReady, deck);
                }
            }
        }
        else if (packet.packetType == NetCommon.PacketType.Deck_Indun_Stage_Start)
        {
            // The support heroes come from the friend's hero list when the reply carries one.
            // Otherwise they come from the user's own deck named by SupportDeckID, and that result
            // is null when no such deck exists.
            NetCommon.S2C_Deck_Indun_Stage_Start recv_packet = packet as NetCommon.S2C_Deck_Indun_Stage_Start;
            if (recv.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                NetCommon.DeckInfo info = NetCommon.NetDataContainer.GetDeckInfo(recv_packet.DeckID);
                ExcelData.Data_StageInstanceDungeon indun = ExcelData.DataManager.Data_StageInstanceDungeon.Find(info.IndunID);

                NetCommon.Hero_InfoList heroinfoList = null;
                if (recv_packet.Friend_HeroInfoList != null)
                {
                    heroinfoList = recv_packet.Friend_HeroInfoList;
                }
                else
                {
                    heroinfoList = GetSupportDeckTeamInfo(recv_packet.SupportDeckID);
                }

                // The stage is taken from the deck's IndunID and RecentStageID, while hell mode
                // comes from the reply.
                Utility.Singleton<InGame.GameManagerInterface>.Instance.PlayStage(recv_packet.DeckID, info.IndunID, info.RecentStageID, recv_packet.IsHellMode, heroinfoList);
                UIContentsUpdater.EventCall(Event.RPG_StageStart, NetCommon.NetDataContainer.GetDeckInfo(recv_packet.DeckID));
            }
        }
        else if (packet.packetType == NetCommon.PacketType.Deck_Indun_Stage_Complete)
        {
            // The support team used for this run is cleared from the battle's createInfo, and
            // RPG_StageClear goes out. The rest depends on ResultType: Success plays the clear
            // sound and shows a message per dungeon type, Fail plays the fail sound, and Camp
            // returns the deck to camp.
            NetCommon.S2C_Deck_Indun_Stage_Complete recv_packet = packet as NetCommon.S2C_Deck_Indun_Stage_Complete;
            if (recv.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                NetCommon.DeckInfo info = NetCommon.NetDataContainer.GetDeckInfo(recv_packet.DeckID);
                ExcelData.Data_StageInstanceDungeon indun = ExcelData.DataManager.Data_StageInstanceDungeon.Find(info.IndunID);
                InGame.RPG_Player rpg = Utility.Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID(recv_packet.DeckID);
                //서버 보상에서 방금 사용은 지원팀 정보를 지운다.
                rpg.BattleInfo.createInfo.supportTeamInfo = null;
                UIContentsUpdater.EventCall(Event.RPG_StageClear, info, recv_packet);

                // 튜토리얼 중 
                if (NetCommon.NetDataContainer.UserInfo.TutorialStep < 15)
                    UIScreen_Popup.instance.HideChildExceptT<UIPopupDialog_Tutorial>();


                int recentStageID = info.RecentStageID;

                // 마지막 보상
                if (recv_packet.ResultType == NetCommon.StageResultType.Success)
                {
                    // On Success the clear sound plays on this deck's player. The message shown
                    // after it depends on the dungeon type.
                    Utility.Singleton<InGame.GameManagerInterface>.Instance.PlaySound(recv_packet.DeckID, Utility.Singleton<InGame.GameConstData>.Instance.InGameEffectList.Sound_Stage_Clear);
                    if (indun.DungeonType == ExcelData.DungeonType.Normal)
                    {
                        UIPopupDialog_GameMessage.Show(ExcelData.DataManager.GetString("IDS_TEAMNOTICE_title_3"));
                        // A hammer spawns where the last monster died. The second argument is true
                        // only when RescueRewardType is AdvancedWoman.
                        rpg.TriggerManager.CreateHammer(rpg.UnitManager.MonsterLastDeathPosition,
                            recv_packet.RescueRewardType == NetCommon.S2C_Deck_Indun_Stage_Complete.RescueType.AdvancedWoman);
                        UIPopupDialog_GameMessage.Show(ExcelData.DataManager.GetString("IDS_TEAMNOTICE_title_5"));

                    }
                    else if (indun.DungeonType == ExcelData.DungeonType.Tutorial)
                    {
                        rpg.TriggerManager.CreateHammer(rpg.UnitManager.MonsterLastDeathPosition,
                            recv_packet.RescueRewardType == NetCommon.S2C_Deck_Indun_Stage_Complete.RescueType.AdvancedWoman);
                    }
                    else if (indun.DungeonType == ExcelData.DungeonType.Mining)
                    {
                        UIPopupDialog_GameMessage.Show(ExcelData.DataManager.GetString("IDS_TEAMNOTICE_title_6"));
                    }
                    else if (indun.DungeonType == ExcelData.DungeonType.Training)
                    {
                        UIPopupDialog_GameMessage.Show(ExcelData.DataManager.GetString("IDS_TEAMNOTICE_title_8"));
                    }
                    else if(indun.DungeonType == ExcelData.DungeonType.Boss)
                    {
                        UIPopupDialog_GameMessage.Show(ExcelData.DataManager.GetString("IDS_TEAMNOTICE_title_9"));
                    }
                    else if(indun.DungeonType == ExcelData.DungeonType.Hero)
                    {
                        UIPopupDialog_GameMessage.Show(ExcelData.DataManager.GetString("IDS_TEAMNOTICE_title_10"));
                    }
                    else if(indun.DungeonType == ExcelData.DungeonType.Arcade)
                    {
                        UIPopupDialog_GameMessage.Show(ExcelData.DataManager.GetString("IDS_TEAMNOTICE_title_11"));
                    }
                }
                else if (recv_packet.ResultType == NetCommon.StageResultType.Fail)
                {
                    // The fail popup appears only for Normal dungeons. This matches OnGameEvent,
                    // which sends Fail only for Normal dungeons.
                    Utility.Singleton<InGame.GameManagerInterface>.Instance.PlaySound(recv_packet.DeckID, Utility.Singleton<InGame.GameConstData>.Instance.InGameEffectList.Sound_Stage_Fail);
                    if (indun.DungeonType == ExcelData.DungeonType.Normal)
                        UIPopupDialog_GameMessage.Show(ExcelData.DataManager.GetString("IDS_TEAMNOTICE_title_4"));
                }
                else if (recv_packet.ResultType == NetCommon.StageResultType.Camp)
                {
                    // A Camp result answers the DeckExitIndun request: the deck goes back to camp
                    // mode and the UI is told to leave the dungeon view.
                    Utility.Singleton<InGame.GameManagerInterface>.Instance.PlayCampMode(info.ID, info.IndunID, info.RecentStageID);
                    UIContentsUpdater.EventCall(Event.UI_DeckExitIndun, info);
                }
            }
        }
        else if (packet.packetType == NetCommon.PacketType.Deck_Indun_Stage_ClearBonus)
        {
            NetCommon.S2C_Deck_Indun_Stage_ClearBonus recv_packet = packet as NetCommon.S2C_Deck_Indun_Stage_ClearBonus;
            if (recv.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                // The clear-bonus reply is forwarded with the deck looked up again by id.
                UIContentsUpdater.EventCall(Event.RPG_StageClearBonus, NetCommon.NetDataContainer.GetDeckInfo(recv_packet.DeckID), recv_packet);
            }
        }
        else if (packet.packetType == NetCommon.PacketType.Deck_Indun_Wave_Start)
        {
            NetCommon.S2C_Deck_Indun_Wave_Start recv_packet = packet as NetCommon.S2C_Deck_Indun_Wave_Start;
            if (recv.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                // Re-enables the player that OnGameEvent disabled at StartWave. The UI then gets
                // the deck and the wave number.
                Utility.Singleton<InGame.GameManagerInterface>.Instance.SetRPGEnable(recv_packet.DeckID, true);
                UIContentsUpdater.EventCall(Event.RPG_StageWaveStart, NetCommon.NetDataContainer.GetDeckInfo(recv_packet.DeckID), recv_packet.Wave);
            }
        }
        else if (packet.packetType == NetCommon.PacketType.Deck_Indun_Wave_Complete)
        {
            NetCommon.S2C_Deck_Indun_Wave_Complete recv_packet = packet as NetCommon.S2C_Deck_Indun_Wave_Complete;
            if (recv.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                NetCommon.DeckInfo deck = NetCommon.NetDataContainer.GetDeckInfo(recv_packet.DeckID);
                ExcelData.Data_StageInstanceDungeon indun = ExcelData.DataManager.Data_StageInstanceDungeon.Find(deck.IndunID);
                InGame.RPG_Player rpg = Utility.Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID(deck.ID);

                // Hero HP is synced from the battle again, so the stored values match the moment
                // the reply arrives.
                NetCommon.NetDataContainer.UpdateHeroHP(deck, rpg.GetHeroSlotHpList());
                UIContentsUpdater.EventCall(Event.RPG_StageWaveClear, deck, recv_packet);

                if (indun.DungeonType == ExcelData.DungeonType.Normal)
                {
                    // Passes the reply's Coin only when it differs from the snapshot taken in
                    // Send_StageWaveClear; otherwise it passes 0. For example, a snapshot of 500
                    // with a reply Coin of 530 passes 530, and a reply Coin of 500 passes 0. The
                    // third argument is the number of reward items.
                    Utility.Singleton<InGame.GameManagerInterface>.Instance.CreateWaveReward(recv_packet.DeckID, WaveRewardCoinBefore != recv_packet.Coin ? recv_packet.Coin : 0, recv_packet.RewardItemList.Count);
                    // The stage row is looked up by the pair (IndunID, RecentStageID) to read
                    // MaxWave.
                    ExcelData.Data_StageInfoBase stageInfo = ExcelData.DataManager.GetStageInfo<ExcelData.Data_StageInfoBase>(new ExcelData.TwoKey(deck.IndunID, deck.RecentStageID));
                    // Waves are counted from zero, so the stage ends after the wave whose index
                    // plus one equals MaxWave. For example, with MaxWave 3, the reply for wave 2
                    // sends the stage-complete request. Only Normal dungeons finish this way.
                    if (stageInfo.MaxWave == recv_packet.Wave + 1)
                        Send_StageComplete(deck, rpg.BattleInfo.createInfo.isHellMode, NetCommon.StageResultType.Success, rpg.GetHeroSlotHpList());
                }
                else
                {
                    // Outside Normal dungeons this reply only spawns rewards and never sends a
                    // stage-complete request.
                    Utility.Singleton<InGame.GameManagerInterface>.Instance.CreateWaveReward(recv_packet.DeckID, WaveRewardCoinBefore != recv_packet.Coin ? recv_packet.Coin : 0, recv_packet.RewardItemList.Count);
                }
            }
        }
        else if (packet.packetType == NetCommon.PacketType.Deck_Indun_Farming_Start)
        {
            // Mirrors the Stage_Start reply, with two differences: hell mode is always false, and
            // the farming timer is queued after play starts.
            NetCommon.S2C_Deck_Indun_Farming_Start recv_packet = packet as NetCommon.S2C_Deck_Indun_Farming_Start;
            if (recv.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                NetCommon.DeckInfo info = NetCommon.NetDataContainer.GetDeckInfo(recv_packet.DeckID);
                ExcelData.Data_StageInstanceDungeon indun = ExcelData.DataManager.Data_StageInstanceDungeon.Find(info.IndunID);

                NetCommon.Hero_InfoList heroinfoList = null;
                if (recv_packet.Friend_HeroInfoList != null)
                {
                    heroinfoList = recv_packet.Friend_HeroInfoList;
                }
                else
                {
                    heroinfoList = GetSupportDeckTeamInfo(recv_packet.SupportDeckID);
                }

                Utility.Singleton<InGame.GameManagerInterface>.Instance.PlayStage(recv_packet.DeckID, info.IndunID, info.RecentStageID, false, heroinfoList);
                UIContentsUpdater.EventCall(Event.RPG_StageStart, NetCommon.NetDataContainer.GetDeckInfo(recv_packet.DeckID));

                // AddFarmingEventTimer reads the user's FarmingInfo from NetDataContainer, so it
                // schedules from whatever expiry that object holds when this reply is handled.
                AddFarmingEventTimer();
            }
        }
        else if (packet.packetType == NetCommon.PacketType.Deck_Indun_Farming_Complete)
        {
            NetCommon.S2C_Deck_Indun_Farming_Complete recv_packet = packet as NetCommon.S2C_Deck_Indun_Farming_Complete;
            if (recv.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                NetCommon.DeckInfo info = NetCommon.NetDataContainer.GetDeckInfo(recv_packet.DeckID);
                ExcelData.Data_StageInstanceDungeon indun = ExcelData.DataManager.Data_StageInstanceDungeon.Find(info.IndunID);
                // As in the stage-complete reply, the battle's support team is cleared before the
                // end type is examined.
                InGame.RPG_Player rpg = Utility.Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID(recv_packet.DeckID);
                //서버 보상에서 방금 사용은 지원팀 정보를 지운다.
                rpg.BattleInfo.createInfo.supportTeamInfo = null;

                // TimeOver and Ruby both finish the run with the completion popup and
                // RPG_FarmingComplete. Cancel returns the deck to camp mode in the same way as a
                // stage Camp result.
                if (recv_packet.FarmingEndType == NetCommon.FarmingEndType.TimeOver || recv_packet.FarmingEndType == NetCommon.FarmingEndType.Ruby)
                {
                    Utility.Singleton<InGame.GameManagerInterface>.Instance.FarmingComplete(rpg);
                    UI.UIPopupDialog_GameMessage.Show(ExcelData.DataManager.GetString("IDS_TEAMNOTICE_title_7"));
                    UIContentsUpdater.EventCall(Event.RPG_FarmingComplete, info, recv_packet);
                }
                else if (recv_packet.FarmingEndType == NetCommon.FarmingEndType.Cancel)
                {
                    Utility.Singleton<InGame.GameManagerInterface>.Instance.PlayCampMode(info.ID, info.IndunID, info.RecentStageID);
                    UIContentsUpdater.EventCall(Event.UI_DeckExitIndun, info);
                }
            }
        }
        else if (packet.packetType == NetCommon.PacketType.Hero_HpHeal)
        {
            NetCommon.S2C_Hero_HpHeal recv_packet = packet as NetCommon.S2C_Hero_HpHeal;
            if (recv.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                // A hero heal can lower or raise HP relative to the cap, so the HP timer check
                // runs again.
                AddHpRechargeTimerEvent();
            }
        }

    }
    #endregion

    #region Network Send
    /// <summary>
    /// Coin snapshot written in Send_StageWaveClear and compared in the Wave_Complete reply.
    /// Because it is static, one value is shared by every deck's wave requests.
    /// </summary>
    public static int WaveRewardCoinBefore = 0;
    /// <summary>
    /// The five snapshots below are taken together right before each stage-complete or
    /// farming-complete request. The next such request overwrites them, so they always describe the
    /// latest one.
    /// </summary>
    public static int SummonerExpBefore = 0;    // 소환사 경험치 계산을 위해 사용   
    public static int StageCompleteCoinBefore = 0;  // 스테이지 클리어 보상 계산을 위해 사용
    public static int StageCompleteRubyBefore = 0;  // 스테이지 클리어 보상 계산을 위해 사용
    public static int StageCompleteNormalHammerBefore = 0;  // 스테이지 클리어 보상 계산을 위해 사용
    public static int StageCompleteAdvancedHammerBefore = 0;  // 스테이지 클리어 보상 계산을 위해 사용


    /// <summary>
    /// Asks the server to move the deck to another indun and stage. It is called from
    /// DeckWorldMapSelected only when the chosen indun differs from the deck's current one.
    /// </summary>
    private void Send_IndunChange(NetCommon.DeckInfo info, int indunID, int stageID)
    {
        NetCommon.C2S_Deck_Indun_Change packet = new NetCommon.C2S_Deck_Indun_Change();
        packet.DeckID = info.ID;
        packet.IndunID = indunID;
        packet.StageID = stageID;
        Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(packet);
    }
    /// <summary>
    /// The packet uses the deck's current IndunID together with the stageID the caller passes in.
    /// </summary>
    private void Send_StageBonus(NetCommon.DeckInfo info, int stageID, bool isHell)
    {
        NetCommon.C2S_Deck_Indun_Stage_ClearBonus packet = new NetCommon.C2S_Deck_Indun_Stage_ClearBonus();
        packet.DeckID = info.ID;
        packet.IndunID = info.IndunID;
        packet.StageID = stageID;
        packet.IsHell = isHell;
        Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(packet);
    }

    /// <summary>
    /// The log label depends on the indun: above 100 it logs "BT SPDungeonIn" with the indun id;
    /// otherwise it logs "BT DungeonIn" with indun * 1000 + stageID. For example, indun 3 and stage
    /// 7 give 3007.
    /// </summary>
    private void Send_StageStart(NetCommon.DeckInfo info, int indun, int stageID, bool isHell, long SupportFriendUID, int SupportMyTeamDeckID)
    {
        if (indun > 100)
            Utility.Singleton<GameApplication>.Instance.SendLog_UIEvent("LobbyScene", "BT SPDungeonIn", indun);
        else
            Utility.Singleton<GameApplication>.Instance.SendLog_UIEvent("LobbyScene", "BT DungeonIn", indun * 1000 + stageID);

        NetCommon.C2S_Deck_Indun_Stage_Start packet = new NetCommon.C2S_Deck_Indun_Stage_Start();
        packet.DeckID = info.ID;
        // The packet takes info.IndunID, so the indun parameter only feeds the log. The PlayIndun
        // caller passes deck.IndunID, so from there both agree.
        packet.IndunID = info.IndunID;
        packet.StageID = stageID;
        packet.IsHellMode = isHell;        
        packet.FriendUID = SupportFriendUID;
        packet.SupportDeckID = SupportMyTeamDeckID;
        Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(packet);
    }

    /// <summary>
    /// The stage is the deck's RecentStageID. The reply re-enables the RPG player disabled at
    /// StartWave.
    /// </summary>
    private void Send_StageWaveStart(NetCommon.DeckInfo info, int wave, bool isHell)
    {
        NetCommon.C2S_Deck_Indun_Wave_Start packet = new NetCommon.C2S_Deck_Indun_Wave_Start();
        packet.DeckID = info.ID;
        packet.IndunID = info.IndunID;
        packet.StageID = info.RecentStageID;
        packet.IsHell = isHell;
        packet.Wave = wave;
        Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(packet);
    }

    private void Send_StageWaveClear(NetCommon.DeckInfo info, int wave, int[] heroHp, NetCommon.StageResultType result, bool isHell)
    {
        // The coin snapshot is taken before the request so the Wave_Complete reply can compare
        // against it.
        WaveRewardCoinBefore = NetCommon.NetDataContainer.UserInfo.Coin;

        NetCommon.C2S_Deck_Indun_Wave_Complete packet = new NetCommon.C2S_Deck_Indun_Wave_Complete();
        packet.DeckID = info.ID;
        packet.IndunID = info.IndunID;
        packet.StageID = info.RecentStageID;
        packet.HeroHp = heroHp;
        packet.FarmingResult = result;
        packet.Wave = wave;
        packet.IsHell = isHell;
        Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(packet);
    }
    /// <summary>
    /// Takes the reward snapshots and then sends the completion request. Callers are StageFailed in
    /// OnGameEvent, the last Normal wave reply, and DeckExitIndun with the Camp result.
    /// </summary>
    private void Send_StageComplete(NetCommon.DeckInfo info, bool isHell, NetCommon.StageResultType resultType, int[] heroHp)
    {
        SummonerExpBefore = NetCommon.NetDataContainer.UserInfo.Exp;
        StageCompleteCoinBefore = NetCommon.NetDataContainer.UserInfo.Coin;
        StageCompleteRubyBefore = NetCommon.NetDataContainer.UserInfo.Ruby;
        StageCompleteNormalHammerBefore = NetCommon.NetDataContainer.UserInfo.NormalHammer;
        StageCompleteAdvancedHammerBefore = NetCommon.NetDataContainer.UserInfo.AdvancedHammer;

        NetCommon.C2S_Deck_Indun_Stage_Complete packet = new NetCommon.C2S_Deck_Indun_Stage_Complete();
        packet.IndunResultType = resultType;
        packet.DeckID = info.ID;
        packet.IndunID = info.IndunID;
        packet.StageID = info.RecentStageID;
        packet.IsHellMode = isHell;
        packet.HeroHp = heroHp;
        Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(packet);
    }

    #region Farm
    /// <summary>
    /// Logs with the indun parameter, which is 30000 from DeckFarmingStart, while the packet
    /// carries the deck's own IndunID.
    /// </summary>
    private void Send_FarmingStart(NetCommon.DeckInfo info, int indun, int stageID, long SupportFriendUID, int SupportMyTeamDeckID)
    {
        Utility.Singleton<GameApplication>.Instance.SendLog_UIEvent("LobbyScene", "BT SPDungeonIn", indun);

        NetCommon.C2S_Deck_Indun_Farming_Start packet = new NetCommon.C2S_Deck_Indun_Farming_Start();
        packet.DeckID = info.ID;
        packet.IndunID = info.IndunID;
        packet.StageID = stageID;
        packet.FriendUID = SupportFriendUID;
        packet.SupportDeckID = SupportMyTeamDeckID;
        Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(packet);
    }

    /// <summary>
    /// Takes the same snapshots as Send_StageComplete. The end type then decides how the
    /// Farming_Complete reply is handled.
    /// </summary>
    private void Send_FarmingComplete(NetCommon.DeckInfo info, NetCommon.FarmingEndType endType)
    {
        SummonerExpBefore = NetCommon.NetDataContainer.UserInfo.Exp;
        StageCompleteCoinBefore = NetCommon.NetDataContainer.UserInfo.Coin;
        StageCompleteRubyBefore = NetCommon.NetDataContainer.UserInfo.Ruby;
        StageCompleteNormalHammerBefore = NetCommon.NetDataContainer.UserInfo.NormalHammer;
        StageCompleteAdvancedHammerBefore = NetCommon.NetDataContainer.UserInfo.AdvancedHammer;

        NetCommon.C2S_Deck_Indun_Farming_Complete packet = new NetCommon.C2S_Deck_Indun_Farming_Complete();
        packet.DeckID = info.ID;
        packet.IndunID = info.IndunID;
        packet.StageID = info.RecentStageID;
        packet.FarmingEndType = endType;
        Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(packet);
    }
    #endregion

    /// <summary>
    /// The ticket request uses the deck's current indun and recent stage, with the caller's hell
    /// flag.
    /// </summary>
    private void Send_DeckBuyTicket(NetCommon.DeckInfo deck, bool isHell)
    {
        NetCommon.C2S_Deck_Indun_TicketBuy packet = new NetCommon.C2S_Deck_Indun_TicketBuy();
        packet.DeckID = deck.ID;
        packet.IndunID = deck.IndunID;
        packet.StageID = deck.RecentStageID;
        packet.IsHell = isHell;
        Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(packet);
    }

    // HP 회복을 요청한다.
    private void Send_HPRechargeByTime()
    {
        // The request carries no fields. It is sent from the HP_Recharge timer and the
        // HpRechargeByTime UI event, and its reply is handled in the Recharge_HpByTime branch.
        NetCommon.C2S_Recharge_HpByTime packet = new NetCommon.C2S_Recharge_HpByTime();
        Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(packet);
    }

    private void Send_HPRechargeByRuby()
    {
        // Logs the purchase button before the recharge request is sent.
        Utility.Singleton<GameApplication>.Instance.SendLog_UIEvent("LobbyScene", "BT PurchasePosion", 0);
        NetCommon.C2S_Recharge_HpByRuby packet = new NetCommon.C2S_Recharge_HpByRuby();
        Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(packet);
    }

    private void Send_DeckUnlock(int deckID)
    {
        // Paid unlock request; its reply stores the deck and starts camp mode.
        NetCommon.C2S_Deck_Unlock packet = new NetCommon.C2S_Deck_Unlock();
        packet.DeckID = deckID;
        Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(packet);
    }
    private void Send_DeckUnlockFree(int deckID)
    {
        // Free unlock request; its reply also creates the RPG player.
        NetCommon.C2S_Deck_UnlockFree packet = new NetCommon.C2S_Deck_UnlockFree();
        packet.DeckID = deckID;
        Utility.Singleton<NetCommon.Client.NetManager>.Instance.SendToGame(packet);
    }

    #endregion

    #region Local function
    /// <summary>
    /// Builds a Hero_InfoList from one of the user's own decks and skips empty slots. For example,
    /// HeroIdList {5, 0, 9} yields two heroes. It returns null when no deck has that id, and
    /// PlayStage then gets null support heroes.
    /// </summary>
    NetCommon.Hero_InfoList GetSupportDeckTeamInfo(int supportDeckID)
    {
        NetCommon.Hero_InfoList heroInfo = null;

        NetCommon.DeckInfo supportDeck = NetCommon.NetDataContainer.GetDeckInfo(supportDeckID);
        if (supportDeck != null)
        {
            heroInfo = new NetCommon.Hero_InfoList();
            for (int i = 0; i < supportDeck.HeroIdList.Length; ++i)
            {
                if (supportDeck.HeroIdList[i] <= 0)
                    continue;

                // Each HeroInfo is added exactly as GetHeroInfo returns it.
                heroInfo.HeroList.Add(NetCommon.NetDataContainer.GetHeroInfo(supportDeck.HeroIdList[i]));
            }
        }
        return heroInfo;
    }

    /// <summary>  
    /// CallBack
    /// </summary>
    protected override void OnUIEvent(System.Enum uiEvent, params object[] args)
    {
        // Runs in a fixed order: deck players first, then the HP timer, then the dungeon unlock
        // list.
        if (uiEvent.Equals(UIEvent.LobbyScene_Loaded))
        {
            CreateDeckList();
            AddHpRechargeTimerEvent();

            BuildUnlockList();
        }
        else if (uiEvent.Equals(UIEvent.HpRechargeByTime))
        {
            Send_HPRechargeByTime();
        }
        else if (uiEvent.Equals(UIEvent.HpRechargeByRuby))
        {
            Send_HPRechargeByRuby();
        }
        else if (uiEvent.Equals(UIEvent.PlayIndun))
        {
            // Argument layout: [0] DeckInfo, [1] stage id, [2] hell flag, [3] friend UID as a
            // long, [4] own support deck id as an int. Unboxing needs these exact types; for
            // example, an int in slot 3 throws InvalidCastException.
            NetCommon.DeckInfo deck = (NetCommon.DeckInfo)args[0];
            int stageID = (int)args[1];
            int indunID = deck.IndunID;                 // 예약하기 된 던전과 다를 수 있으므로 덱에 설정된 던전을 가져온다.
            bool isHell = (bool)args[2];
            long SupportFriendUID = (long)args[3];      // 지원팀의 

            int SupportMyTeamDeckID = (int)args[4];      //내 팀 중에 지원팀

            if (deck != null)
                Send_StageStart(deck, indunID, stageID, isHell, SupportFriendUID, SupportMyTeamDeckID);
        }
        else if (uiEvent.Equals(UIEvent.IndunClearHelp))
        {
            UIContentsUpdater.EventCall(Event.UI_IndunClearHelp);
        }
        else if (uiEvent.Equals(UIEvent.DeckPlayNextStage))
        {
            // Moving to the next stage only switches the UI to ready; no request is sent.
            NetCommon.DeckInfo deck = (NetCommon.DeckInfo)args[0];
           
            UIContentsUpdater.EventCall(Event.UI_DeckGoReady, deck);            
        }
        else if (uiEvent.Equals(UIEvent.DeckSelect))
        {
            // Plays the scene-change sound, shows that slot's RPG player, and notifies the UI of
            // the selection.
            Utility.Singleton<InGame.GameManagerInterface>.Instance.PlaySound(Utility.Singleton<InGame.GameConstData>.Instance.InGameEffectList.Sound_Scene_Change);
            int characterSlotID = (int)args[0];
            Utility.Singleton<InGame.GameManagerInterface>.Instance.SetRPGVisible(characterSlotID);
            UIContentsUpdater.EventCall(Event.Deck_Selected, characterSlotID);
        }
        else if (uiEvent.Equals(UIEvent.DeckUnlock))
        {
            // args[0] is the deck id to unlock.
            Send_DeckUnlock((int)args[0]);
        }
        else if (uiEvent.Equals(UIEvent.DeckUnlockFree))
        {
            Send_DeckUnlockFree((int)args[0]);
        }
        else if (uiEvent.Equals(UIEvent.DeckGoCamp))
        {
            // Enters camp mode at the deck's current indun and stage before notifying the UI.
            NetCommon.DeckInfo deck = (NetCommon.DeckInfo)args[0];
            Utility.Singleton<InGame.GameManagerInterface>.Instance.PlayCampMode(deck.ID, deck.IndunID, deck.RecentStageID);
            UIContentsUpdater.EventCall(Event.UI_DeckGoCamp, (NetCommon.DeckInfo)args[0]);
        }
        else if (uiEvent.Equals(UIEvent.DeckGoReady))
        {
            NetCommon.DeckInfo deck = (NetCommon.DeckInfo)args[0];
            // Only the stage background is loaded here; the stage itself starts later through
            // PlayIndun.
            Utility.Singleton<InGame.GameManagerInterface>.Instance.LoadStageBG(deck.ID, deck.IndunID, deck.RecentStageID);
            UIContentsUpdater.EventCall(Event.UI_DeckGoReady, (NetCommon.DeckInfo)args[0]);
        }
        else if (uiEvent.Equals(UIEvent.DeckExitIndun))
        {
            NetCommon.DeckInfo deck = (NetCommon.DeckInfo)args[0];
            // Hero HP is saved from the battle, then a Camp completion is sent. Its reply returns
            // the deck to camp.
            InGame.RPG_Player rpg = Utility.Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID(deck.ID);
            int[] currentHp = rpg.GetHeroSlotHpList();
            NetCommon.NetDataContainer.UpdateHeroHP(deck, currentHp);
            Send_StageComplete(deck, rpg.BattleInfo.createInfo.isHellMode, NetCommon.StageResultType.Camp, currentHp);
        }
        else if (uiEvent.Equals(UIEvent.DeckBuyTicket))
        {
            NetCommon.DeckInfo deck = (NetCommon.DeckInfo)args[0];
            bool isHell = (bool)args[1];
            // args[1] is the hell flag for the ticket.
            Send_DeckBuyTicket(deck, isHell);
        }
        else if (uiEvent.Equals(UIEvent.DeckWorldMapSelected))
        {
            NetCommon.DeckInfo deck = (NetCommon.DeckInfo)args[0];
            int indunID = (int)args[1];
            int stageID = (int)args[2];
            // The chosen stage is recorded on the deck first, and the world-map and stage-select
            // popups are closed. If the indun is unchanged, only a local UI event goes out;
            // otherwise an indun change request is sent and the UI is updated from its reply.
            deck.SetRecentStageID(indunID, stageID);
            UIScreen_Popup.instance.HideChild<UIPopupDialog_WorldMap>();
            UIScreen_Popup.instance.HideChild<UIPopupDialog_WorldMap_SpecialIndun>();
            UIScreen_Popup.instance.HideChild<UIPopupDialog_StageSelect>();

            if (deck.IndunID == indunID)
            {
                UIContentsUpdater.EventCall(Event.UI_DeckWorldMapSelected, deck, indunID, stageID);
                return;
            }

            Send_IndunChange(deck, indunID, stageID);
        }
        else if (uiEvent.Equals(UIEvent.DeckSelectSupportTeam))
        {
            NetCommon.DeckInfo target = (NetCommon.DeckInfo)args[0];
            NetCommon.DeckInfo supportTeams = (NetCommon.DeckInfo)args[1];
            NetCommon.FriendInfo friends = (NetCommon.FriendInfo)args[2];
            // Support team selection is only relayed to the UI; the chosen ids reach the server
            // later through PlayIndun or DeckFarmingStart.
            UIContentsUpdater.EventCall(Event.Deck_SupportTeamSelect, target, supportTeams, friends);
        }
        else if (uiEvent.Equals(UIEvent.StageClearBonusSelected))
        {
            NetCommon.DeckInfo deck = (NetCommon.DeckInfo)args[0];
            int stageID = (int)args[1];
            bool isHell = (bool)args[2];
            // The bonus request is sent and the UI is told right away, without waiting for the
            // reply.
            Send_StageBonus(deck, stageID, isHell);
            UIContentsUpdater.EventCall(Event.UI_BonusItemSelected);
        }
        else if (uiEvent.Equals(UIEvent.DeckFarmingStart))
        {
            NetCommon.DeckInfo deck = (NetCommon.DeckInfo)args[0];
            int stageID = (int)args[1];
            long SupportFriendUID = (long)args[2];
            int SupportMyTeamDeckID = (int)args[3];
            // The value 30000 passed here feeds only the log in Send_FarmingStart; the packet uses
            // the deck's IndunID.
            Send_FarmingStart(deck, 30000, stageID, SupportFriendUID, SupportMyTeamDeckID);

        }
        else if (uiEvent.Equals(UIEvent.DeckFarmingDirectComplete))
        {
            NetCommon.DeckInfo deck = (NetCommon.DeckInfo)args[0];

            // Each of the three farming end requests carries a different FarmingEndType: Ruby
            // here, TimeOver and Cancel below.
            Send_FarmingComplete(deck, NetCommon.FarmingEndType.Ruby);
        }
        else if (uiEvent.Equals(UIEvent.DeckFarmingCompleteByTime))
        {
            NetCommon.DeckInfo deck = (NetCommon.DeckInfo)args[0];
            Send_FarmingComplete(deck, NetCommon.FarmingEndType.TimeOver);
        }
        else if (uiEvent.Equals(UIEvent.DeckFarmingCancel))
        {
            NetCommon.DeckInfo deck = (NetCommon.DeckInfo)args[0];
            Send_FarmingComplete(deck, NetCommon.FarmingEndType.Cancel);
        }
    }

    #endregion

}
