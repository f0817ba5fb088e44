/*
 * Drives the advanced treasure purchase panel shown under a UIScreen_Treasure parent. Init stores
 * the parent, re-enables every buy button's collider and calls UpdateUI, which plays the parent's
 * advanced idle animation, refreshes the free-draw slot and writes prices from the treasure
 * settings table. The free slot subtracts the current Unix second from the stored expiry second,
 * and while that is positive a once-per-second timer repaints the countdown until it lapses and
 * triggers a full refresh. Each buy handler checks the cost against the user's balance, then
 * either shows a shortage talk bubble or disables its own collider and raises TreasureFirstTry
 * with the treasure type. A guide event can press the hammer button programmatically.
 */
using System;
using ExcelData;
using InGame;
using NetCommon;
using UnityEngine;
using Utility;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_Treasure/UIDialog_Treasure_Advanced")]
    public class UIDialog_Treasure_Advanced : UIDialogBase
    {
        /// <summary>
        /// The title switches between the available, cooldown and exhausted strings, and the
        /// condition line shows a count, a countdown or the exhausted text.
        /// </summary>
        [SerializeField] private UILabel _Label_Normal_Title;
        [SerializeField] private UILabel _Label_Normal_Condition;
        
        /// <summary>
        /// Buy1Ruby and Buy1Free share one slot: UpdateNormalSlot activates exactly one of them,
        /// depending on whether a free draw is available.
        /// </summary>
        [SerializeField] private UIButton _Button_Buy1Ruby;
        [SerializeField] private UIButton _Button_Buy10Ruby;
        [SerializeField] private UIButton _Button_Buy1Advanced;
        [SerializeField] private UIButton _Button_Buy1Free;
        
        [SerializeField] private UILabel _Label_Buy1Ruby;
        [SerializeField] private UILabel _Label_Buy10Ruby;
        [SerializeField] private UILabel _Label_Buy1Advanced;
        [SerializeField] private UILabel _Label_Buy1Free;
        
        /// <summary>
        /// Index 0 flags a claimable free draw and index 1 a hammer draw, so the array needs at
        /// least two entries.
        /// </summary>
        [SerializeField] private UISprite[] _Sprite_Alarm;

        /// <summary>
        /// Assigned by Init; UpdateUI dereferences it, so Init must run before any refresh.
        /// </summary>
        private UIScreen_Treasure _ParentDlg;

        public void Init(UIScreen_Treasure parentDlg)
        {
            _ParentDlg = parentDlg;
            // Buy handlers disable their collider after sending a request, so running Init again
            // is what makes the buttons tappable.
            _Button_Buy1Ruby.collider.enabled = true;
            _Button_Buy10Ruby.collider.enabled = true;
            _Button_Buy1Advanced.collider.enabled = true;
            _Button_Buy1Free.collider.enabled = true;
            _Button_Buy1Ruby.UpdateColor(false, true);
            _Button_Buy10Ruby.UpdateColor(false, true);
            _Button_Buy1Advanced.UpdateColor(false, true);
            _Button_Buy1Free.UpdateColor(false, true);
            UpdateUI();
        }

        public override void UpdateUI()
        {
            _ParentDlg.SetAnimation(_ParentDlg._Advanced.Idle1);
            UpdateNormalSlot();
            UpdateButtonState();
        }

        private void UpdateButtonState()
        {
            _Label_Buy1Free.text = DataManager.Data_TreasureSetting.Find((int)TreasureType.Free_Advanced).Price.ToString();
            _Label_Buy1Ruby.text = DataManager.Data_TreasureSetting.Find((int)TreasureType.Ruby_Advanced1).Price.ToString();
            _Label_Buy10Ruby.text = DataManager.Data_TreasureSetting.Find((int)TreasureType.Ruby_Advanced10).Price.ToString();
            _Label_Buy1Advanced.text = DataManager.Data_TreasureSetting.Find((int)TreasureType.Hammer_Advanced).Price.ToString();
        }

        private void UpdateNormalSlot()
        {
            // Clears any running countdown so repeated refreshes, including the one the countdown
            // triggers on expiry, never stack a second repeating call.
            CancelInvoke("FreeCooltimeUpdate");
            
            var freeCount = NetDataContainer.UserInfo.Treasure_Info.FreeAdvancedTreasureCount;
            // Remaining cooldown in seconds: an expiry of 1000 with a current Unix second of 940
            // gives 60, a minute to wait; zero or negative means the cooldown is over.
            var freeCoolTime = NetDataContainer.UserInfo.Treasure_Info.FreeAdvancedTreasureExpireTimeSec -
                               UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);
            
            // Count 2 with cooldown -5 shows Buy1Free; count 0 shows Buy1Ruby whatever the time;
            // count 2 with cooldown 30 also shows Buy1Ruby.
            var freeActive = freeCount > 0 && !(freeCoolTime > 0);
            _Button_Buy1Ruby.gameObject.SetActive(freeActive == false);
            _Button_Buy1Free.gameObject.SetActive(freeActive);
            
            if (freeCoolTime > 0)
            {
                // No initial delay and then every second, so the countdown text replaces the
                // labels from the first tick onward.
                InvokeRepeating("FreeCooltimeUpdate", 0f, 1f);    
            }
            else if (freeCount > 0)
            {
                // The daily allowance is stored as text and parsed here, so a non-numeric setting
                // throws; with 2 left of 3 the label reads 2/3.
                var maxFree = int.Parse(DataManager.Data_Config_GameSetting.Find(GameSetting.DailyGive_FreeAdvancedTreasure).Value);
                _Label_Normal_Title.text = DataManager.GetString("IDS_TREASURE_title_2");
                _Label_Normal_Condition.text = $"{freeCount}/{maxFree}";
            }
            else
            {
                _Label_Normal_Title.text = DataManager.GetString("IDS_TREASURE_title_4");
                _Label_Normal_Condition.text = DataManager.GetString("IDS_TREASURE_title_14");
            }
            
            var alarmActive = TreasureAlarmDictionary.Can((int)TreasureType.Free_Advanced);
            _Sprite_Alarm[0].gameObject.SetActive(alarmActive);
            
            var hammerAlarmActive = TreasureAlarmDictionary.Can((int)TreasureType.Hammer_Advanced);
            _Sprite_Alarm[1].gameObject.SetActive(hammerAlarmActive);
        }

        /// <summary>
        /// Recomputes from the clock on each tick instead of decrementing, so slow frames do not
        /// make the display drift.
        /// </summary>
        private void FreeCooltimeUpdate()
        {
            _Label_Normal_Title.text = DataManager.GetString("IDS_TREASURE_title_3");
            
            var freeCoolTime = NetDataContainer.UserInfo.Treasure_Info.FreeAdvancedTreasureExpireTimeSec -
                               UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);
            // Only a strictly negative remainder ends the countdown; the timer stops itself and
            // UpdateUI picks the count or exhausted state.
            if (freeCoolTime < 0)
            {
                CancelInvoke("FreeCooltimeUpdate");
                UpdateUI();
                return;
            }
            
            // 3725 seconds render as 01:02:05.
            _Label_Normal_Condition.text = TimeSpan.FromSeconds(freeCoolTime).ToString();
        }

        public void OnButton_Close()
        {
            Hide();
            _ParentDlg.ShowMain();
        }

        public void OnButton_BuyFree()
        {
            if (NetDataContainer.UserInfo.Treasure_Info.FreeAdvancedTreasureCount <= 0)
                return;
            
            var freeCoolTime = NetDataContainer.UserInfo.Treasure_Info.FreeAdvancedTreasureExpireTimeSec -
                               UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);
            if (freeCoolTime > 0)
                return;
            
            _Button_Buy1Free.collider.enabled = false;
            // The collider stays off until Init runs again, blocking a second request for the same
            // draw.
            UIEventCallback.EventCall(UIEvent.TreasureFirstTry, (int)TreasureType.Free_Advanced);
        }
        
        public void OnButton_Buy1Ruby()
        {
            var fee = DataManager.Data_TreasureSetting.Find((int)TreasureType.Ruby_Advanced1).Price;
            // On a shortfall nothing is sent; the talk bubble is anchored at the pressed button.
            if (fee > NetDataContainer.UserInfo.Ruby)
            {
                PlayTalk(Singleton<GameConstData>.Instance.UITalkInfoList.UI_Need_Ruby, _Button_Buy1Ruby.transform);
                return;
            }
            
            _Button_Buy1Ruby.collider.enabled = false;
            UIEventCallback.EventCall(UIEvent.TreasureFirstTry, (int)TreasureType.Ruby_Advanced1);
        }
        
        public void OnButton_Buy10Ruby()
        {
            var fee = DataManager.Data_TreasureSetting.Find((int)TreasureType.Ruby_Advanced10).Price;
            if (fee > NetDataContainer.UserInfo.Ruby)
            {
                PlayTalk(Singleton<GameConstData>.Instance.UITalkInfoList.UI_Need_Ruby, _Button_Buy10Ruby.transform);
                return;
            }
            
            _Button_Buy10Ruby.collider.enabled = false;
            UIEventCallback.EventCall(UIEvent.TreasureFirstTry, (int)TreasureType.Ruby_Advanced10);
        }
        
        public void OnButton_Buy10Advanced()
        {
            var fee = DataManager.Data_TreasureSetting.Find((int)TreasureType.Hammer_Advanced).Price;
            if (fee > NetDataContainer.UserInfo.AdvancedHammer)
            {
                PlayTalk(Singleton<GameConstData>.Instance.UITalkInfoList.UI_Need_Hammer, _Button_Buy1Advanced.transform);
                return;
            }
            
            _Button_Buy1Advanced.collider.enabled = false;
            UIEventCallback.EventCall(UIEvent.TreasureFirstTry, (int)TreasureType.Hammer_Advanced);
        }

        protected override void OnAddContentsUpdater()
        {
            // Registration is keyed by this GameObject, which is how OnRemoveContentsUpdater
            // removes it.
            UIContentsUpdater.Add(Contents_Guide.Event.Guide_UIEvent, this.gameObject, OnEvent_Guide_UIEvent);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(this.gameObject);
        }
        private void OnEvent_Guide_UIEvent(params object[] args)
        {
            // The first argument must be a boxed int; it is unboxed before the enum cast, and any
            // other boxed type throws.
            var guideUIEvent = (Contents_Guide.GuideUIEvent) (int) args[0];

            if (guideUIEvent == Contents_Guide.GuideUIEvent.UIEvent_4001_OnButton_UseAdvanced)
            {
				// Goes through the same affordability check as a real tap, so the shortage bubble
				// still appears when hammers are short.
				OnButton_Buy10Advanced();
            }
        }
    }
}
