/*
 * Shows the arena entry screen for a deck: ranking, remaining tries, cooldown, reset prices and
 * the chosen defence deck. SetDeckInfo stores the deck, hides the main group and raises
 * Arena_InfoDialogShow. The screen stays hidden until an Arena_Info update hands an S2C_Arena_Info
 * to OnEvent_Arena_Info, which caches it with the arena stage rows and calls UpdateUI. Most
 * buttons open popups or raise UI events carrying the stored deck. The four defence deck buttons
 * only change _SelectDeckID locally and redraw.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ExcelData;
using NetCommon;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_InGame/UIDialog_InGame_IndunReady_Arena")]
    public class UIDialog_InGame_IndunReady_Arena : UIDialogBase
    {
        [SerializeField]
        private UITexture _Sprite_Summoner_Icon;
        [SerializeField]
        private UILabel _Label_Summoner_NickName;
        [SerializeField]
        private UILabel _Label_Ranking;
        [SerializeField]
        private UILabel _Label_ChanceLeft;
        [SerializeField]
        private UIButton _Button_ResetTryCount;
        [SerializeField]
        private UILabel _Label_ResetTryCount_Price;
        [SerializeField]
        private UIButton _Button_CooltimeClear;
        [SerializeField]
        private UILabel _Label_CooltimeClear_Price;

        [SerializeField]
        private UILabel _Label_Cooltime;
        [SerializeField]
        private UILabel _Label_DefenceTeam_Name;
        [SerializeField]
        private GameObject _Group_SelectTeam;
        [SerializeField]
        private GameObject _Group_Pivot;

        /// <summary>
        /// Deck passed to SetDeckInfo. UpdateUI does nothing while it is null, and the history,
        /// camp and start buttons forward it.
        /// </summary>
        DeckInfo _DeckInfo;

        /// <summary>
        /// Latest server arena state, set only by OnEvent_Arena_Info. UpdateUI reads rank, tries,
        /// cooldown expiry and daily recharge count from it.
        /// </summary>
        S2C_Arena_Info _ArenaInfo;
        Data_StageInfo_Arena _StageData;
        Data_StageInstanceDungeon _StageIndunData;

        /// <summary>
        /// Zero-based defence deck number shown as "Deck N". It is seeded from the server's
        /// DefenceDeckId and then overwritten by the selection buttons.
        /// </summary>
        [HideInInspector]
        public int _SelectDeckID;

        public void SetDeckInfo(DeckInfo deckInfo)
        {
            _DeckInfo = deckInfo;

            // 리스트 쿼리 완료되기 전에는 스페트 감추기.
            _Group_Pivot.gameObject.SetActive(false);
            // The group hidden above reappears only when OnEvent_Arena_Info runs.
            UIEventCallback.EventCall(UIEvent.Arena_InfoDialogShow);
        }
        protected override void OnAddContentsUpdater()
        {
            // The handler is registered against this GameObject, so the single Remove call in
            // OnRemoveContentsUpdater drops it.
            UIContentsUpdater.Add(Contents_Arena.Event.Arena_Info, this.gameObject, OnEvent_Arena_Info);
        }
        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(this.gameObject);
        }
        public void OnEvent_Arena_Info(params object[] args)
        {
            // args[0] must be an S2C_Arena_Info; any other type makes this cast throw.
            S2C_Arena_Info res = (S2C_Arena_Info)args[0];

            _Group_Pivot.gameObject.SetActive(true);

            _ArenaInfo = res;
            // Each server update discards any defence deck choice made locally with the selection
            // buttons.
            _SelectDeckID = _ArenaInfo.DefenceDeckId;
            // Both stage tables are looked up with fixed keys, not with the deck's dungeon ID.
            _StageIndunData = DataManager.Data_StageInstanceDungeon.Find(10000);
            _StageData = DataManager.Data_StageInfo_Arena.Find(new TwoKey(10000, 1));

            // Closes the deck selector in case it was open when the update arrived.
            _Group_SelectTeam.SetActive(false);

            UpdateUI();
        }

        public override void UpdateUI()
        {
            if (null == _DeckInfo)
                return;

            _Label_Summoner_NickName.text = NetDataContainer.UserInfo.NickName;

            _Label_Ranking.text = string.Format(DataManager.GetString("IDS_ARENAENTRANCE_title_1"), _ArenaInfo.Rank);

            _Label_ChanceLeft.text = string.Format("{0}/{1}", _ArenaInfo.RemainTryCount, _StageData.LimitPlayCount);

            // Cooldown is active while the server's expiry, in Unix seconds, is later than the
            // current time converted with DataManager.GMT. Only one of the two purchase buttons is
            // visible at a time.
            bool isOnCoolTime = (_ArenaInfo.ExpireCooltimeSec > UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT));

            if (isOnCoolTime)
            {
                _Button_ResetTryCount.gameObject.SetActive(false);
                _Button_CooltimeClear.gameObject.SetActive(true);

                _Label_CooltimeClear_Price.text = _StageData.PlayCoolReset_Price.ToString();
                
                // Remaining time is the expiry minus now; for example, 125 seconds prints as
                // 00:02:05 after the localized prefix.
                long remainCoolRestSec = _ArenaInfo.ExpireCooltimeSec - UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);
                _Label_Cooltime.text = string.Format("{0} {1}", DataManager.GetString("IDS_ARENAENTRANCE_title_3"), TimeSpan.FromSeconds(remainCoolRestSec));
            }
            else
            {
                _Button_ResetTryCount.gameObject.SetActive(true);
                _Button_CooltimeClear.gameObject.SetActive(false);

                // PlayCountPrice is a comma-separated price list indexed by today's recharge
                // count, with the last entry reused once the count passes the end. For "10,20,50",
                // a count of 1 gives 20 and a count of 5 gives 50. int.Parse throws if an entry is
                // not a number.
                string[] arResetPriceList = _StageData.PlayCountPrice.Split(',');
                int index = Mathf.Min(_ArenaInfo.DailyRechargeCount, arResetPriceList.Length - 1);
                int price = int.Parse(arResetPriceList[index]);
                _Label_ResetTryCount_Price.text = price.ToString();
                // No cooldown text is shown when no cooldown is running.
                _Label_Cooltime.text = string.Empty;
            }

            // 선택되어 있는 Deck 이름 표시
            _Label_DefenceTeam_Name.text = string.Format("Deck {0}", _SelectDeckID);
        }

        /// <summary>
        /// Reachable from the cooldown button, which UpdateUI shows only while a cooldown is
        /// running.
        /// </summary>
        public void OnButton_CooltimeReset()
        {
            UIScreen_Popup.Show<UIPopupDialog_Arena_CooltimeReset>("UIPopupDialog_Arena_CooltimeReset", false, (dlg) =>
            {
                // 확인 창 Init 처리.
                dlg.InitInfo();
            });
        }
        /// <summary>
        /// Reachable from the try-count button, which UpdateUI shows only when no cooldown is
        /// running.
        /// </summary>
        public void OnButton_ResetPlayCount()
        {
            UIScreen_Popup.Show<UIPopupDialog_Arena_BuyChallengeChance>("UIPopupDialog_Arena_BuyChallengeChance", false, (dlg) =>
            {
                // 확인 창 Init 처리.
                dlg.InitInfo();
            });
        }

        public void OnButton_ShowSelectDefenceTeam()
        {
            // Opens the defence deck selector; each of the four deck buttons closes it again.
            _Group_SelectTeam.SetActive(true);
        }
        public void OnButton_SaveDefenceTeam()
        {
            // Raises Arena_ChangeDefenceTeam with the stored deck as its only argument.
            UIEventCallback.EventCall(UIEvent.Arena_ChangeDefenceTeam, _DeckInfo);
        }
        public void OnButton_ShowRules()
        {
            UIScreen_Popup.Show<UIPopupDialog_Arena_Rule>("UIPopupDialog_Arena_Rule", false, (dlg) =>
            {
            });
        }
        public void OnButton_ShowHistory()
        {
            UIScreen_Popup.Show<UIPopupDialog_Arena_History>("UIPopupDialog_Arena_History", false, (dlg) =>
            {
                dlg.InitInfo(_DeckInfo);
            });
        }
        public void OnButton_ShowRanking()
        {
            UIScreen_Popup.Show<UIPopupDialog_Arena_RankingList>("UIPopupDialog_Arena_RankingList", false, (dlg) =>
            {
                dlg.InitInfo();
            });
        }
        public void OnButton_GoCamp()
        {
            UIEventCallback.EventCall(UIEvent.DeckGoCamp, _DeckInfo);
        }
        public void OnButton_StartGame()
        {
            // If the deck has no battle hero, the press is ignored without any message.
            if (0 >= NetDataContainer.GetBattleHeroCount(_DeckInfo))
                return;

			UIScreen_Popup.Show<UIPopupDialog_Arena_FindRival>("UIPopupDialog_Arena_FindRival", false, (dlg) =>
			{
				dlg.InitInfo(_DeckInfo);
			});
        }
        public void OnButton_Back()
        {
            this.Hide();
        }

        public void OnButton_Select_DefenceDeck1()
        {
            // The deck buttons store the numbers 0 to 3 and redraw, so picking the first button
            // makes the label read "Deck 0".
            _SelectDeckID = 0;
            _Group_SelectTeam.gameObject.SetActive(false);

            UpdateUI();
        }
        public void OnButton_Select_DefenceDeck2()
        {
            _SelectDeckID = 1;
            _Group_SelectTeam.gameObject.SetActive(false);

            UpdateUI();
        }
        public void OnButton_Select_DefenceDeck3()
        {
            _SelectDeckID = 2;
            _Group_SelectTeam.gameObject.SetActive(false);

            UpdateUI();
        }
        public void OnButton_Select_DefenceDeck4()
        {
            _SelectDeckID = 3;
            _Group_SelectTeam.gameObject.SetActive(false);

            UpdateUI();
        }
    }

} // namespace UI 
