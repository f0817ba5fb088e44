/*
 * Shows HP recharge timing: time to the next point, time until full, and the recharge interval.
 * InitInfo reads the cooldown from the game settings and the level-based HP cap. Update then
 * redraws every frame from the cached user info, so InitInfo must run first or the cap and
 * cooldown stay at zero.
 */
using ExcelData;
using NetCommon;
using System;
using UnityEngine;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupMisc/UIPopupDialog_HPRechargeInfo")]
    public class UIPopupDialog_HPRechargeInfo : UIPopupDialog
    {
        [SerializeField]
        private UILabel _Label_Recharge;
        [SerializeField]
        private UILabel _Label_RechargeTotal;
        [SerializeField]
        private UILabel _Label_RechargeInterval;

        private TimeSpan _RechargeCool;
        private int _HpRechargeMax;

        public void InitInfo()
        {
            // The setting value is parsed as a TimeSpan string, and TimeSpan.Parse throws here if
            // it is malformed.
            _RechargeCool = TimeSpan.Parse(DataManager.Data_Config_GameSetting.Find(GameSetting.Time_HpRechargeCool).Value);
            _HpRechargeMax = GetHpMaxCount();

            UpdateUI();
        }

        private void Update()
        {
            UpdateUI();
        }

        public int GetHpMaxCount()
        {
            int lv = DataManager.GetSummonerLv(NetCommon.NetDataContainer.UserInfo.Exp);
            Data_LvUpSummoner data = DataManager.Data_LvUpSummoner.Find(lv);
            return data.HpMaxCount;
        }

        public override void UpdateUI()
        {
            bool isFullHp = NetDataContainer.UserInfo.HpCount >= _HpRechargeMax;
            if (isFullHp)
            {
                _Label_Recharge.text = DataManager.GetString("IDS_HPPosion_title_4");
                _Label_RechargeTotal.text = DataManager.GetString("IDS_HPPosion_title_5");
                _Label_RechargeInterval.text = string.Format(DataManager.GetString("IDS_HPPosion_title_3"), _RechargeCool.TotalMinutes);
            }
            else
            {
                DateTime nextRechargeTime = NetDataContainer.UserInfo.NextHpRechargeTimeSec.FromUnixTime();
                // Seconds until the next recharge, measured against the current UTC time in Unix
                // seconds adjusted by DataManager.GMT.
                long remainSec = NetDataContainer.UserInfo.NextHpRechargeTimeSec - DateTime.UtcNow.ToUnixTimeTotalSecond(DataManager.GMT);

                // Once the stored time has passed, the labels keep their last text until the user
                // info changes.
                if(remainSec < 0) { return; }

                int remainCount = _HpRechargeMax - NetDataContainer.UserInfo.HpCount;

                _Label_Recharge.text = string.Format(DataManager.GetString("IDS_HPPosion_title_1"), TimeSpan.FromSeconds(remainSec).ToString());
                // Full time is the wait for the next point plus one cooldown per further missing
                // point: 90 s left, a 600 s cooldown, cap 5 and 2 HP give 90 + 600 × 2 = 1290 s,
                // shown as 00:21:30.
                _Label_RechargeTotal.text = string.Format(DataManager.GetString("IDS_HPPosion_title_2"), TimeSpan.FromSeconds(remainSec + _RechargeCool.TotalSeconds * (remainCount - 1)).ToString());
                _Label_RechargeInterval.text = string.Format(DataManager.GetString("IDS_HPPosion_title_3"), _RechargeCool.TotalMinutes);
            }
        }
    }
}
