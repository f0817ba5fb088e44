/*
 * Drives the normal treasure purchase panel under a UIScreen_Treasure parent, following the same
 * flow as the advanced panel but paid in coins and normal hammers. Init stores the parent, calls
 * UpdateUI and then re-enables every buy button's collider; UpdateUI plays the parent's normal
 * idle animation, refreshes the free slot and writes prices from the treasure settings table. The
 * free slot's cooldown is the stored expiry second minus the current Unix second, and while it is
 * positive a once-per-second timer repaints it until it lapses and triggers a refresh. Buy
 * handlers compare the cost with the coin or hammer balance, then either show a shortage bubble or
 * disable their collider and raise TreasureFirstTry.
 */
using System;
using ExcelData;
using InGame;
using NetCommon;
using UnityEngine;
using Utility;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_Treasure/UIDialog_Treasure_Normal")]
    public class UIDialog_Treasure_Normal : UIDialogBase
    {
        [SerializeField] private UILabel _Label_Normal_Title;
        [SerializeField] private UILabel _Label_Normal_Condition;
        
        /// <summary>
        /// Buy1Coin and Buy1Free share one slot; UpdateNormalSlot activates exactly one of them.
        /// </summary>
        [SerializeField] private UIButton _Button_Buy1Coin;
        [SerializeField] private UIButton _Button_Buy1Free;
        [SerializeField] private UIButton _Button_Buy10Coin;
        [SerializeField] private UIButton _Button_Buy1Advanced;
        
        [SerializeField] private UILabel _Label_Buy1Coin;
        [SerializeField] private UILabel _Label_Buy1Free;
        [SerializeField] private UILabel _Label_Buy10Coin;
        [SerializeField] private UILabel _Label_Buy1Advanced;
        
        [SerializeField] private UISprite[] _Sprite_Alarm;

        private UIScreen_Treasure _ParentDlg;

        /// <summary>
        /// UpdateUI needs _ParentDlg, so the assignment must come first; the colliders are
        /// re-enabled after the refresh.
        /// </summary>
        public void Init(UIScreen_Treasure parentDlg)
        {
            _ParentDlg = parentDlg;
            UpdateUI();
            _Button_Buy1Coin.collider.enabled = true;
            _Button_Buy1Free.collider.enabled = true;
            _Button_Buy10Coin.collider.enabled = true;
            _Button_Buy1Advanced.collider.enabled = true;
        }

        public override void UpdateUI()
        {
            _ParentDlg.SetAnimation(_ParentDlg._Normal.Idle1);
            UpdateNormalSlot();
            UpdateButtonState();
        }

        /// <summary>
        /// The labels show table prices, not the user's balance, so they change only when the
        /// settings data does.
        /// </summary>
        private void UpdateButtonState()
        {
            _Label_Buy1Free.text = DataManager.Data_TreasureSetting.Find((int)TreasureType.Free_Normal).Price.ToString();
            _Label_Buy1Coin.text = DataManager.Data_TreasureSetting.Find((int)TreasureType.Coin_Normal1).Price.ToString();
            _Label_Buy10Coin.text = DataManager.Data_TreasureSetting.Find((int)TreasureType.Coin_Normal10).Price.ToString();
            _Label_Buy1Advanced.text = DataManager.Data_TreasureSetting.Find((int)TreasureType.Hammer_Normal).Price.ToString();
        }

        private void UpdateNormalSlot()
        {
            // Keeps UpdateUI from starting a second repeating countdown, including when
            // FreeCooltimeUpdate itself calls it.
            CancelInvoke("FreeCooltimeUpdate");
            
            var freeCount = NetDataContainer.UserInfo.Treasure_Info.FreeNormalTreasureCount;
            var freeCoolTime = NetDataContainer.UserInfo.Treasure_Info.FreeNormalTreasureExpireTimeSec -
                               UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);
            
            // Count 1 with cooldown 0 shows the free button; count 1 with cooldown 30 shows the
            // coin button and starts the countdown.
            var freeActive = freeCount > 0 && !(freeCoolTime > 0);
            _Button_Buy1Coin.gameObject.SetActive(freeActive == false);
            _Button_Buy1Free.gameObject.SetActive(freeActive);
            
            if (freeCoolTime > 0)
            {
                InvokeRepeating("FreeCooltimeUpdate", 0f, 1f);    
            }
            else if (freeCount > 0)
            {
                // Parsed from the game-setting text value; with 3 left of 5 the label reads 3/5.
                var maxFree = int.Parse(DataManager.Data_Config_GameSetting.Find(GameSetting.DailyGive_FreeNormalTreasure).Value);
                _Label_Normal_Title.text = DataManager.GetString("IDS_TREASURE_title_2");
                _Label_Normal_Condition.text = $"{freeCount}/{maxFree}";
            }
            else
            {
                _Label_Normal_Title.text = DataManager.GetString("IDS_TREASURE_title_4");
                _Label_Normal_Condition.text = DataManager.GetString("IDS_TREASURE_title_14");
            }
            
            // Index 0 tracks Free_Normal and index 1 Hammer_Normal, so the array needs two
            // entries.
            var alarmActive = TreasureAlarmDictionary.Can((int)TreasureType.Free_Normal);
            _Sprite_Alarm[0].gameObject.SetActive(alarmActive);

            var hammerAlarmActive = TreasureAlarmDictionary.Can((int)TreasureType.Hammer_Normal);
            _Sprite_Alarm[1].gameObject.SetActive(hammerAlarmActive);
        }

        /// <summary>
        /// Recomputes from the clock every second; 45 remaining seconds display as 00:00:45.
        /// </summary>
        private void FreeCooltimeUpdate()
        {
            _Label_Normal_Title.text = DataManager.GetString("IDS_TREASURE_title_3");
            
            var freeCoolTime = NetDataContainer.UserInfo.Treasure_Info.FreeNormalTreasureExpireTimeSec -
                               UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);
            // A strictly negative remainder stops the timer, and UpdateUI then picks the count or
            // exhausted state.
            if (freeCoolTime < 0)
            {
                CancelInvoke("FreeCooltimeUpdate");
                UpdateUI();
                return;
            }
            
            _Label_Normal_Condition.text = TimeSpan.FromSeconds(freeCoolTime).ToString();
        }

        public void OnButton_Close()
        {
            Hide();
            _ParentDlg.ShowMain();
        }

        public void OnButton_BuyFree()
        {
            // Rejects the tap when no free draws remain.
            if (NetDataContainer.UserInfo.Treasure_Info.FreeNormalTreasureCount <= 0)
                return;

            _Button_Buy1Free.collider.enabled = false;
            var freeCoolTime = NetDataContainer.UserInfo.Treasure_Info.FreeNormalTreasureExpireTimeSec -
                               UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);
            if (freeCoolTime > 0)
                return;
            
            // Reached only when a draw remains and the cooldown has ended.
            UIEventCallback.EventCall(UIEvent.TreasureFirstTry, (int)TreasureType.Free_Normal);
        }
        
        public void OnButton_Buy1Coin()
        {
            var fee = DataManager.Data_TreasureSetting.Find((int)TreasureType.Coin_Normal1).Price;
            // Compares against the coin balance; on a shortfall the coin talk bubble appears at
            // the pressed button and nothing is sent.
            if (fee > NetDataContainer.UserInfo.Coin)
            {
                PlayTalk(Singleton<GameConstData>.Instance.UITalkInfoList.UI_Need_Coin, _Button_Buy1Coin.transform);
                return;
            }
            
            _Button_Buy1Coin.collider.enabled = false;
            UIEventCallback.EventCall(UIEvent.TreasureFirstTry, (int)TreasureType.Coin_Normal1);
        }
        
        public void OnButton_Buy10Coin()
        {
            var fee = DataManager.Data_TreasureSetting.Find((int)TreasureType.Coin_Normal10).Price;
            if (fee > NetDataContainer.UserInfo.Coin)
            {
                PlayTalk(Singleton<GameConstData>.Instance.UITalkInfoList.UI_Need_Coin, _Button_Buy10Coin.transform);
                return;
            }
            
            _Button_Buy10Coin.collider.enabled = false;
            UIEventCallback.EventCall(UIEvent.TreasureFirstTry, (int)TreasureType.Coin_Normal10);
        }
        
        /// <summary>
        /// Spends normal hammers against the Hammer_Normal price; a shortfall shows the hammer
        /// bubble at _Button_Buy1Advanced.
        /// </summary>
        public void OnButton_Buy10Advanced()
        {
            var fee = DataManager.Data_TreasureSetting.Find((int)TreasureType.Hammer_Normal).Price;
            if (fee > NetDataContainer.UserInfo.NormalHammer)
            {
                PlayTalk(Singleton<GameConstData>.Instance.UITalkInfoList.UI_Need_Hammer, _Button_Buy1Advanced.transform);
                return;
            }
            
            _Button_Buy1Advanced.collider.enabled = false;
            UIEventCallback.EventCall(UIEvent.TreasureFirstTry, (int)TreasureType.Hammer_Normal);
        }

        protected override void OnAddContentsUpdater()
        {
        }

        protected override void OnRemoveContentsUpdater()
        {
            // Removes whatever registrations are keyed by this GameObject.
            UIContentsUpdater.Remove(this.gameObject);
        }
    }
}
