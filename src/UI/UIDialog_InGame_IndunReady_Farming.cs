/*
 * Prepares a farming run for one deck. The player picks one of four duration options and,
 * optionally, a support team, and sees the resulting farming time and the deck's battle power.
 * SetDeckInfo resets the support choice and duration, caches the dungeon data and builds the
 * support slots. UpdateUI reloads the stage row for the chosen duration and shortens its base time
 * by an amount derived from battle power. Support choices come back through the
 * Deck_SupportTeamSelect update, filtered to this deck, and OnButton_StartGame raises
 * DeckFarmingStart with the deck, the one-based duration option and the support identifiers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ExcelData;
using NetCommon;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_InGame/UIDialog_InGame_IndunReady_Farming")]
    public class UIDialog_InGame_IndunReady_Farming : UIDialogBase
    {
        [SerializeField]
        UILabel _Label_IndunName;
        [SerializeField]
        UILabel _Label_IndunDesc;
        [SerializeField]
        UISprite[] _Sprite_TimeSelect;
        [SerializeField]
        UILabel _Label_BattlePower;
        [SerializeField]
        UILabel _Label_FarmingTime;
        [SerializeField]
        UIGrid _Grid_HeroSupport;
        [SerializeField]
        GameObject _Prefab_HeroSupport;

        /// <summary>
        /// Support team state. Both null means no support, and SetDeckInfo clears both.
        /// </summary>
        DeckInfo _SupportMyTeamInfo;
        FriendInfo _SupportFriendTeamInfo;

        DeckInfo _DeckInfo;
        IndunInfo _IndunPlayInfo;
        Data_StageInstanceDungeon _StageIndunData;
        Data_StageInfo_Farming _StageData;

        /// <summary>
        /// Zero-based duration option from 0 to 3. Stage rows and the start event use this value
        /// plus one.
        /// </summary>
        int _SelectedTime;

        public void SetDeckInfo(DeckInfo deckInfo)
        {
            // 서포트 팀 정보 초기화.
            _SupportMyTeamInfo = null;
            _SupportFriendTeamInfo = null;
            
            _DeckInfo = deckInfo;

            // Each new deck starts on the first duration option.
            _SelectedTime = 0;

            _IndunPlayInfo = NetDataContainer.UserInfo.Indun_InfoList.Find(deckInfo.IndunID);
            _StageIndunData = DataManager.Data_StageInstanceDungeon.Find(deckInfo.IndunID);

            UpdateSupportTeam();

            UpdateUI();
        }

        public override void UpdateUI()
        {
            // The stage row key is the dungeon ID plus the one-based duration option, so the
            // second time button reads row (IndunID, 2).
            _StageData = DataManager.GetStageInfo<Data_StageInfo_Farming>(new TwoKey(_DeckInfo.IndunID, _SelectedTime + 1));

            float nAttPower = (float)GetDeckBattlePower();
            float nSupportPower = 0f;
            // When both support kinds are set, the friend team's reported power is used. A team of
            // the player's own is summed from its heroes.
            if( _SupportFriendTeamInfo != null )
                nSupportPower = _SupportFriendTeamInfo.BattlePower;
            else if( _SupportMyTeamInfo != null )
                nSupportPower = (float)GetSupportMyTeamBattlePower();

            int nDuration = _StageData.Duration_Min * 60; 

            float nAttPer = nAttPower * 0.002f;
            float nSupportPer = nSupportPower * 0.001f;
            // The reduction fraction is 0.2% of attack power plus 0.1% of support power, read as a
            // percentage. For example, attack 5000 and support 4000 give 10 + 4 = 14, so 0.14. A
            // 60-minute row (3600 s) then becomes 3600 - 504 = 3096 s, shown as 00:51:36.
            float nTotal = (nAttPer + nSupportPer) * 0.01f ;// 퍼센테이지
            
            // The cast truncates toward zero and nothing clamps the fraction, so a combined figure
            // of 100 or more leaves zero or negative seconds.
            nDuration = (int)(nDuration - (nDuration * nTotal));

            _Label_FarmingTime.text = TimeSpan.FromSeconds((double)nDuration).ToString();
            _Label_IndunName.text = DataManager.GetString(_StageIndunData.Name);
            _Label_IndunDesc.text = DataManager.GetString(_StageIndunData.Desc);
			int nAttPower2 = GetDeckBattlePower();
			// N0 adds group separators and drops decimals, so 12345 shows as 12,345 in an English
			// culture.
			_Label_BattlePower.text = nAttPower2.ToString("N0");
			for (int ix = 0; ix < _Sprite_TimeSelect.Length; ix++)
            {
                // Only the marker of the chosen duration option is active.
                _Sprite_TimeSelect[ix].gameObject.SetActive(ix == _SelectedTime);
            }
        }

        protected override void OnAddContentsUpdater()
        {
            // Both handlers are tied to this GameObject, and the single Remove call drops them
            // together.
            UIContentsUpdater.Add(Contents_BattleDeck.Event.Deck_SupportTeamSelect, this.gameObject, OnEvent_Deck_SupportTeamSelect);
            UIContentsUpdater.Add(Contents_Guide.Event.Guide_UIEvent, this.gameObject, OnEvent_Guide_UIEvent);
        }
        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(this.gameObject);
        }
        private void OnEvent_Deck_SupportTeamSelect(params object[] args)
        {
            DeckInfo battleTeamInfo = (DeckInfo)args[0];
            DeckInfo supportMyTeamInfo = (DeckInfo)args[1];
            FriendInfo supportFriendTeamInfo = (FriendInfo)args[2];

            // Selections made for a different deck are ignored.
            if (battleTeamInfo.ID != _DeckInfo.ID)
                return;

            // Both fields are overwritten, so passing null for one kind clears it.
            _SupportMyTeamInfo = supportMyTeamInfo;
            _SupportFriendTeamInfo = supportFriendTeamInfo;

            UpdateUI();
            UpdateSupportTeam();
        }

        void OnEvent_Guide_UIEvent(params object[] args)
        {
            // 1Step OnButton_TimeSelect_1 강제 선택.
            Contents_Guide.GuideUIEvent guideEvent = (Contents_Guide.GuideUIEvent)((int)args[0]);
            // args[0] arrives as an int and is cast to the guide enum. Other guide steps do
            // nothing here.
            if (guideEvent == Contents_Guide.GuideUIEvent.UIEvent_4008_OnButton_SelectDuration)
            {
                OnButton_TimeSelect1();
            }
        }

        int GetDeckBattlePower()
        {
            int retAttPower = 0;

            // Empty deck slots hold IDs of zero or below and add nothing. Each hero's stats
            // include items from NetDataContainer.Item_InfoList before CalcBattlePower scores
            // them.
            for (int nIndex = 0; nIndex < _DeckInfo.HeroIdList.Length; nIndex++)
            {
                if (_DeckInfo.HeroIdList[nIndex] <= 0)
                    continue;

                NetCommon.HeroInfo heroInfo = NetDataContainer.GetHeroInfo(_DeckInfo.HeroIdList[nIndex]);
                StatArray heroStat = HeroStat.GetHeroStat(heroInfo, NetDataContainer.Item_InfoList, true);
                retAttPower += Stat.CalcBattlePower(heroStat);
            }
            return retAttPower;
        }

        /// <summary>
        /// MyTeam의 전투력 체크
        /// </summary>
        /// <returns></returns>
        int GetSupportMyTeamBattlePower()
        {
            int retAttPower = 0;
            if (_SupportMyTeamInfo == null)
                return 0; // 서포터가없으면 이함수 호출 하지 않아야한다.

            // Uses the same summing as GetDeckBattlePower, over the player's own support deck.
            for (int nIndex = 0; nIndex < _SupportMyTeamInfo.HeroIdList.Length; nIndex++)
            {
                if (_SupportMyTeamInfo.HeroIdList[nIndex] <= 0)
                    continue;

                NetCommon.HeroInfo heroInfo = NetDataContainer.GetHeroInfo(_SupportMyTeamInfo.HeroIdList[nIndex]);
                StatArray heroStat = HeroStat.GetHeroStat(heroInfo, NetDataContainer.Item_InfoList, true);
                retAttPower += Stat.CalcBattlePower(heroStat);
            }

            return retAttPower;
        }

        void UpdateSupportTeam()
        {
            // Pool 정리.
            _Prefab_HeroSupport.transform.parent = this.transform; //Prefab을 비활성화된 오브젝트로 이동
            // The child count is read once before the loop. Each pass despawns whatever is
            // currently the first child, and DetachChildren then unparents anything still under
            // the grid.
            int childCount = _Grid_HeroSupport.transform.childCount;
            for (int ix = 0; ix < childCount; ix++)
            {
                Entity.Despawn(_Grid_HeroSupport.transform.GetChild(0));
            }
            _Grid_HeroSupport.transform.DetachChildren();
            // The template is switched on while clones are spawned from it and off again
            // afterwards. This makes the spawned slots start active while the template stays
            // hidden.
            _Prefab_HeroSupport.gameObject.SetActive(true);

            // There are always four slots, filled from one source. With no support, all slots are
            // empty; otherwise the player's own support deck is used if set, else the friend's
            // hero list, with slots past its end left empty.
            for (int nIndex = 0; nIndex < 4; nIndex++)
            {
                GameObject slotGO = Entity.Spawn(_Prefab_HeroSupport.transform).gameObject;
                UIWidget_Slot_Hero heroSlot = slotGO.GetComponent<UIWidget_Slot_Hero>();
                heroSlot.transform.parent = _Grid_HeroSupport.transform;
                heroSlot.transform.localScale = Vector3.one;
                heroSlot.transform.localPosition = Vector3.zero;

                if (_SupportMyTeamInfo == null && _SupportFriendTeamInfo == null)
                {
                    heroSlot.InitEmpty();
                }
                else if (_SupportMyTeamInfo != null)
                {
                    // Heroes are read by deck slot, so a gap in the support deck gives an empty
                    // slot at that position.
                    HeroInfo slotHero = NetDataContainer.GetHeroInfoByDeckSlot(_SupportMyTeamInfo.ID, nIndex);
                    if (slotHero == null)
                        heroSlot.InitEmpty();
                    else
                        heroSlot.Init(slotHero);
                }
                else if (_SupportFriendTeamInfo != null)
                {
                    if (nIndex >= _SupportFriendTeamInfo.HeroInfoList.Count)
                        heroSlot.InitEmpty();
                    else
                        heroSlot.Init(_SupportFriendTeamInfo.HeroInfoList[nIndex]);
                }
            }

            _Prefab_HeroSupport.gameObject.SetActive(false);
            // Lays out the new slots now that the grid's children have changed.
            _Grid_HeroSupport.Reposition();
        }

        public void OnButton_StartGame()
        {
            if (0 >= NetDataContainer.GetBattleHeroCount(_DeckInfo)) // 파밍 위한 최소 인원 체크.
                return;

            // In the start event, 0 means no friend support and -1 means no support deck of the
            // player's own.
            long supportFriendUID = (_SupportFriendTeamInfo != null) ? _SupportFriendTeamInfo.FriendUID : 0;
            int supportMyDeckID = (_SupportMyTeamInfo != null) ? _SupportMyTeamInfo.ID : -1;
            // Sends the one-based duration option, matching the stage row used for the displayed
            // time.
            UIEventCallback.EventCall(UIEvent.DeckFarmingStart, _DeckInfo, _SelectedTime + 1, supportFriendUID, supportMyDeckID);
        }
        public void OnButton_Back()
        {
            // The return to camp is signalled before the dialog hides.
            UIEventCallback.EventCall(UIEvent.DeckGoCamp, _DeckInfo);
            this.Hide();
        }

        /// <summary>
        /// Each of the four time buttons sets its zero-based option and redraws; the support slots
        /// stay as they are.
        /// </summary>
        public void OnButton_TimeSelect1()
        {
            _SelectedTime = 0;
            UpdateUI();
        }
        public void OnButton_TimeSelect2()
        {
            _SelectedTime = 1;
            UpdateUI();
        }
        public void OnButton_TimeSelect3()
        {
            _SelectedTime = 2;
            UpdateUI();
        }
        public void OnButton_TimeSelect4()
        {
            _SelectedTime = 3;
            UpdateUI();
        }

        public void OnButton_Support()
        {
            // The popup only receives the battle deck. The choice is applied when a
            // Deck_SupportTeamSelect update for this deck reaches OnEvent_Deck_SupportTeamSelect.
            UIScreen_Popup.Show<UIPopupDialog_BattleDeck_SelectSupportTeam>("UIPopupDialog_BattleDeck_SelectSupportTeam", false, (dlg) =>
            {
                // 초기화.
                dlg.InitInfo(_DeckInfo);
            });
        }
    }
} // namespace UI
