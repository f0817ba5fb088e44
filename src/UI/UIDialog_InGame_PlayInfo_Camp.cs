/*
 * Drives the camp panel for one deck. It shows the event-shop button while the user's event-shop
 * expiry is still ahead. It shows the guide alarm when the deck has a usable hero and guide quest
 * 4008 or 4005 can start. SetDeckInfo stores the deck and refreshes, and OnShowUI and the
 * subscribed shop and guide events re-run the same checks against current global data. The button
 * handlers check the deck first, then raise a UIEvent or open a world-map popup; the special
 * world-map button also starts guide quests.
 */
using ExcelData;
using System;
using NetCommon;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_InGame/UIDialog_InGame_PlayInfo_Camp")]
    public class UIDialog_InGame_PlayInfo_Camp : UIDialogBase
    {
        [SerializeField]
        UIButton _Button_NormalIndun_WorldMap;

        [SerializeField]
        UIButton _Button_SpecialIndun_WorldMap;

        [SerializeField]
        UIButton _Button_EventShop;

        [SerializeField]
        GameObject _Group_GuideAlarm;

        /// <summary>
        /// Stays null until SetDeckInfo runs; UpdateGuideAlarm and every deck button handler return
        /// early while it is null.
        /// </summary>
        NetCommon.DeckInfo _deckInfo;


        public void SetDeckInfo(NetCommon.DeckInfo deckInfo)
        {
            this._deckInfo = deckInfo;

            UpdateUI();
        }

        protected override void OnShowUI()
        {
            UpdateUI();
        }

        /// <summary>
        /// The two refreshes are independent and read live data each time, so calling this
        /// repeatedly is harmless.
        /// </summary>
        public override void UpdateUI()
        {
            UpdateEventShopButton();
            UpdateGuideAlarm();
        }

        void UpdateEventShopButton()
        {
            if (NetCommon.NetDataContainer.UserInfo == null)
            {
                return;
            }

            // Converts the current UTC time to Unix seconds using DataManager.GMT, so it can be
            // compared with the stored expiry in seconds.
            long now = UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);

            // The comparison is strict: with an expiry of 1000, now = 999 shows the button and now
            // = 1000 hides it.
            bool buttonShow = NetCommon.NetDataContainer.UserInfo.Shop_EventShopExpireTimeSec > now;

            _Button_EventShop.gameObject.SetActive(buttonShow);
        }

        /// <summary>
        /// The order matters. A missing deck or a deck with no usable hero hides the alarm whatever
        /// the quest state. Quest 4008 is checked before 4005, and either one turns the alarm on.
        /// </summary>
        void UpdateGuideAlarm()
        {
            if (this._deckInfo == null)
            {
                _Group_GuideAlarm.SetActive(false);
                return;
            }

            if(!CanBattle())
            {
                _Group_GuideAlarm.SetActive(false);
                return;
            }


            if (QuestConditionDictionary.CanStartGuideQuest(4008))
            {
                _Group_GuideAlarm.SetActive(true);
                return;
            }

            if (QuestConditionDictionary.CanStartGuideQuest(4005))
            {
                _Group_GuideAlarm.SetActive(true);
                return;
            }

            _Group_GuideAlarm.SetActive(false);
        }

        /// <summary>
        /// Walks HeroIdList, skipping empty slots (id &lt;= 0) and heroes with a positive
        /// ReincarnationExpireTimeSec or RebirthTimeSec, and stops at the first hero that passes.
        /// Example: ids [0, 12, 15] where hero 12 has RebirthTimeSec 30 and hero 15 has neither:
        /// slot 0 and hero 12 are skipped, hero 15 counts, and the result is true. It reads
        /// _deckInfo directly, and both callers here check it for null first.
        /// </summary>
        public bool CanBattle()
        {
            int currentHeroCount = 0;
            for (int i = 0; i < this._deckInfo.HeroIdList.Length; ++i)
            {
                if (this._deckInfo.HeroIdList[i] <= 0)
                {
                    continue;
                }

                NetCommon.HeroInfo hero = NetCommon.NetDataContainer.GetHeroInfo(this._deckInfo.HeroIdList[i]);
                if (hero.ReincarnationExpireTimeSec > 0)
                {
                    continue;
                }

                if (hero.RebirthTimeSec > 0)
                {
                    continue;
                }

                ++currentHeroCount;
                // One usable hero is enough, so the loop ends here and the count never goes above
                // 1.
                break;
            }

            return currentHeroCount > 0;
        }

        /// <summary>
        /// All subscriptions are keyed by this gameObject, so the single Remove call in
        /// OnRemoveContentsUpdater drops every one of them.
        /// </summary>
        protected override void OnAddContentsUpdater()
        {

            UIContentsUpdater.Add(Contents_Shop.Event.Shop_CreateEvent, gameObject, OnEvent_Shop_CreateEvent);
            UIContentsUpdater.Add(Contents_Shop.Event.Shop_CloseEvent, gameObject, OnEvent_Shop_CloseEvent);
            UIContentsUpdater.Add(Contents_Tutorial.Event.Event_ContentsUpdate, gameObject, OnEvent_Tutorial_ContentsUpdate);
            UIContentsUpdater.Add(Contents_Guide.Event.Guide_StartGuide, gameObject, OnEvent_Guide_StartGuide);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        void OnEvent_Tutorial_ContentsUpdate(params object[] args)
        {
            Contents_Tutorial.TutorialStep type = (Contents_Tutorial.TutorialStep)(int)args[0];
            int param1 = (int)args[1];
        }

        /// <summary>
        /// The alarm is recomputed from current quest state, not from the guide data passed in.
        /// </summary>
        void OnEvent_Guide_StartGuide(params object[] args)
        {
            Data_QuestGuide guideQuestInfo = (Data_QuestGuide)args[0];

            UpdateGuideAlarm();
        }

        /// <summary>
        /// Button visibility depends only on the expiry time in UserInfo, which is re-read here.
        /// </summary>
        public void OnEvent_Shop_CreateEvent(params object[] args)
        {
            NetCommon.S2C_Shop_CreateEvent response = args[0] as NetCommon.S2C_Shop_CreateEvent;
            UpdateEventShopButton();
        }

        public void OnEvent_Shop_CloseEvent(params object[] args)
        {
            UpdateEventShopButton();
        }

        void ShowLockMode()
        {
            HideChild();

            _Button_NormalIndun_WorldMap.gameObject.SetActive(false);
            _Button_SpecialIndun_WorldMap.gameObject.SetActive(false);
        }

        #region OnButton
        /// <summary>
        /// Requires a deck with at least one hero. Only Normal dungeons check whether the recent
        /// stage is locked, and a locked stage stops the start. Other dungeon types go straight to
        /// raising DeckWorldMapSelected with the deck's indun and recent stage.
        /// </summary>
        public void OnButton_StartCurrent()
        {
            if (this._deckInfo == null)
            {
                return;
            }

            if (this._deckInfo.HeroCount() < 1)
            {
                return;
            }

            ExcelData.Data_StageInstanceDungeon data = ExcelData.DataManager.Data_StageInstanceDungeon.Find(_deckInfo.IndunID);
            if (data.DungeonType == DungeonType.Normal)
            {
                if (NetCommon.StateChecker.IsStageLock(_deckInfo.IndunID, _deckInfo.RecentStageID))
                {
                    return;
                }
            }

            UIEventCallback.EventCall(UIEvent.DeckWorldMapSelected, _deckInfo, _deckInfo.IndunID, _deckInfo.RecentStageID);
        }

        /// <summary>
        /// This button needs only one hero in the deck (HeroCount), not the stricter CanBattle
        /// check, and it does no stage-lock check.
        /// </summary>
        public void OnButton_Normal_WorldMap()
        {
            if (this._deckInfo == null)
            {
                return;
            }

            if (this._deckInfo.HeroCount() < 1)
            {
                return;
            }

            UIScreen_Popup.Show<UIPopupDialog_WorldMap>("UIPopupDialog_WorldMap", false, (dlg) => { dlg.Init(this._deckInfo); });
        }

        /// <summary>
        /// Unlike the normal world-map button, this one requires CanBattle, so a deck whose heroes
        /// are all reincarnating or rebirthing is refused.
        /// </summary>
        public void OnButton_Special_WorldMap()
        {
            if (this._deckInfo == null)
            {
                return;
            }

            if(!CanBattle())
            {
                _Group_GuideAlarm.SetActive(false);
                return;
            }

            // Looks up whichever deck is currently assigned to indun 30000; the result is null
            // when no deck is assigned.
            NetCommon.DeckInfo specialIndunDeck = NetCommon.NetDataContainer.GetDeckInfoByIndunID(30000);

            if (QuestConditionDictionary.CanStartGuideQuest(4008))
            {
                // True when no deck holds that indun or this deck is the one holding it. In that
                // case the handler completes quest 4005 if it is still open, starts guide 4008,
                // and returns without opening any popup.
                if (specialIndunDeck == null || (specialIndunDeck != null && specialIndunDeck.ID == this._deckInfo.ID))
                {
                    _Group_GuideAlarm.SetActive(false);

                    if(!NetCommon.NetDataContainer.UserInfo.Quest_List.IsComplete(4005))
                    {
                        //가이드 2 (별단계) 클리어가 아직 클라에만 반영 되었으므로 강제로 서버에도 반영한다 (특수 전투를 하면서 서버에 반영해야함)
                        UIEventCallback.EventCall(UIEvent.Quest_Complete, 4005);
                    }

                    //별단계 2진행 함
                    UIEventCallback.EventCall(UIEvent.Guide_StartGuide, 4008);
                    return;
                }
            }

            //별등급 가이드
            if (QuestConditionDictionary.CanStartGuideQuest(4005))
            {
                _Group_GuideAlarm.SetActive(false);
                UIEventCallback.EventCall(UIEvent.Guide_StartGuide, 4005);
                UIScreen_Popup.Show<UIPopupDialog_WorldMap_SpecialIndun>("UIPopupDialog_WorldMap_SpecialIndun", false, (dlg) => { dlg.Init(this._deckInfo); });
                return;
            }

            {
                // Fallback when no guide quest applies: the popup opens with no guide step.
                UIScreen_Popup.Show<UIPopupDialog_WorldMap_SpecialIndun>("UIPopupDialog_WorldMap_SpecialIndun", false, (dlg) => { dlg.Init(this._deckInfo); });
            }
        }

        /// <summary>
        /// Expiry is checked again at click time, so a button still shown after the event has
        /// expired does nothing.
        /// </summary>
        public void OnButton_EventShop()
        {
            long now = UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);

            bool buttonShow = NetCommon.NetDataContainer.UserInfo.Shop_EventShopExpireTimeSec > now;

            if (buttonShow)
            {
                UIScreen_Popup.Show<UIPopupDialog_Shop_EventShop>("UIPopupDialog_Shop_EventShop", false, dlg => dlg.InitInfo());
            }
        }
        #endregion
    }
}
