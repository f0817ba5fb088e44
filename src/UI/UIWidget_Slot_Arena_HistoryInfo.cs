/*
 * Fills one arena battle-history row: outcome, opponent, rank change and time since the battle.
 * Its revenge button raises a revenge event for the stored deck and the opponent's SN.
 */
using System;
using NetCommon;
using UnityEngine;

namespace UI
{
    public class UIWidget_Slot_Arena_HistoryInfo : UIWidgetBase
    {
        [SerializeField] private GameObject _Group_Slot;
        [SerializeField] private UISprite _Sprite_Win;
        [SerializeField] private UISprite _Sprite_Lose;
        [SerializeField] private UISprite _Sprite_Icon;
        [SerializeField] private UILabel _Label_Name;
        [SerializeField] private UILabel _Label_Time;
        [SerializeField] private UIButton _Button_Revenge;

        [SerializeField] private UISprite _Sprite_Up;
        [SerializeField] private UISprite _Sprite_Down;
        [SerializeField] private UILabel _Label_RankDelta_UP;
        [SerializeField] private UILabel _Label_RankDelta_Down;

        NetCommon.ArenaHistoryInfo _Info;
        private NetCommon.DeckInfo _DeckInfo;

        public void InitSlot(NetCommon.DeckInfo DeckInfo ,NetCommon.ArenaHistoryInfo info)
        {
            _DeckInfo = DeckInfo;
            _Info = info;
            UpdateUI();
        }

        /// <summary>
        /// Leaves the slot as it is; nothing is cleared or hidden.
        /// </summary>
        public void InitEmpty()
        {
           
        }

        public override void UpdateUI()
        {

            // The win and lose sprites are exclusive. The icon sprite is named after the
            // opponent's summoner type.
            _Sprite_Win.gameObject.SetActive(_Info.IsWin);
            _Sprite_Lose.gameObject.SetActive(!_Info.IsWin);

            _Sprite_Icon.spriteName = _Info.SummonerType.ToString();

            _Label_Name.text = _Info.NickName;

            _Button_Revenge.gameObject.SetActive(_Info.CanRevenge);

            // Both labels get the same text, but only the one matching the sign is shown. A delta
            // of 0 hides both arrows and both labels.
            _Label_RankDelta_UP.text = _Info.RankDelta.ToString();
            _Label_RankDelta_Down.text = _Info.RankDelta.ToString();

            _Sprite_Down.gameObject.SetActive(_Info.RankDelta < 0);
            _Label_RankDelta_Down.gameObject.SetActive(_Info.RankDelta < 0);
            _Sprite_Up.gameObject.SetActive(_Info.RankDelta > 0);
            _Label_RankDelta_UP.gameObject.SetActive(_Info.RankDelta > 0);

            // Elapsed seconds between now, converted with the configured GMT offset, and the
            // stored battle time.
            long current = (UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, ExcelData.DataManager.GMT)) - _Info.BattleDateTimeSec;

            TimeSpan spawnTime = TimeSpan.FromSeconds(current);
            int hour = spawnTime.Hours;
            int day = (int)spawnTime.TotalDays;
            // Under a full day, the hours component is shown: 7200 s gives 2 hours. From one day
            // on, whole days are shown: 90000 s is 1.04 days, which displays as 1 day.
            if (day <= 0)
            {              
                _Label_Time.text = string.Format(ExcelData.DataManager.GetString("IDS_ARENAPOPUP4_title_5"), hour);
            }
            else
            {               
                _Label_Time.text = string.Format(ExcelData.DataManager.GetString("IDS_ARENAPOPUP4_title_6"), day);
            }
        }

        public void OnButton_Revenge()
        {
            UIEventCallback.EventCall(UIEvent.Arena_Revenge, _DeckInfo , _Info.SN);
        }

    }
}
