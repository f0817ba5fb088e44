/*
 * Drives the treasure hub that summarizes the normal and advanced free-draw slots and routes to
 * their detail panels through the parent UIScreen_Treasure. Init stores the parent and calls
 * UpdateUI, which plays the parent's normal idle animation and refreshes both slots. Each slot
 * follows the same three-way rule: a positive remaining cooldown starts its own once-per-second
 * countdown, otherwise a remaining count shows as count over daily allowance, otherwise the
 * exhausted text appears. When either countdown expires it calls UpdateUI, which refreshes both
 * slots together.
 */
using System;
using ExcelData;
using InGame;
using NetCommon;
using UnityEngine;
using Utility;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_Treasure/UIDialog_Treasure_Main")]
    public class UIDialog_Treasure_Main : UIDialogBase
    {
        [SerializeField] private UILabel _Label_Normal_Title;
        [SerializeField] private UILabel _Label_Normal_Condition;
        
        [SerializeField] private UILabel _Label_Advanced_Title;
        [SerializeField] private UILabel _Label_Advanced_Condition;
        
        /// <summary>
        /// Index 0 flags the normal tier and index 1 the advanced tier; each lights when either a
        /// hammer draw or a free draw of that tier can be claimed.
        /// </summary>
        [SerializeField] private UISprite[] _Sprite_Alarm;

        /// <summary>
        /// Assigned by Init and required by UpdateUI and both navigation buttons.
        /// </summary>
        private UIScreen_Treasure _ParentDlg;

        public void Init(UIScreen_Treasure parentDlg)
        {
            _ParentDlg = parentDlg;
            UpdateUI();
        }

        public override void UpdateUI()
        {
            _ParentDlg.SetAnimation(_ParentDlg._Normal.Idle1);
            UpdateNormalSlot();
            UpdateAdvancedSlot();
        }

        private void UpdateNormalSlot()
        {
            // Each slot has its own invoke name, so cancelling one countdown leaves the other
            // running.
            CancelInvoke("Normal_FreeCooltimeUpdate");
            
            var normalAlarmActive = TreasureAlarmDictionary.Can((int)TreasureType.Hammer_Normal) 
                                    || TreasureAlarmDictionary.Can((int)TreasureType.Free_Normal);
            _Sprite_Alarm[0].gameObject.SetActive(normalAlarmActive);
            
            var freeCount = NetDataContainer.UserInfo.Treasure_Info.FreeNormalTreasureCount;
            // Expiry second minus current Unix second; a positive value means the free draw is
            // still cooling down.
            var freeCoolTime = NetDataContainer.UserInfo.Treasure_Info.FreeNormalTreasureExpireTimeSec -
                               UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);

            if (freeCoolTime > 0)
            {
                InvokeRepeating("Normal_FreeCooltimeUpdate", 0f, 1f);
            }
            else if (freeCount > 0)
            {
                // With 1 remaining of a configured 2 the label reads 1/2; a non-numeric setting
                // makes int.Parse throw.
                var maxFree = int.Parse(DataManager.Data_Config_GameSetting.Find(GameSetting.DailyGive_FreeNormalTreasure).Value);
                _Label_Normal_Title.text = DataManager.GetString("IDS_TREASURE_title_2");
                _Label_Normal_Condition.text = $"{freeCount}/{maxFree}";
            }
            else
            {
                _Label_Normal_Title.text = DataManager.GetString("IDS_TREASURE_title_4");
                _Label_Normal_Condition.text = DataManager.GetString("IDS_TREASURE_title_14");
            }
        }
        
        private void UpdateAdvancedSlot()
        {
            CancelInvoke("Advanced_FreeCooltimeUpdate");
            
            var advancedAlarmActive = TreasureAlarmDictionary.Can((int)TreasureType.Hammer_Advanced) 
                                      || TreasureAlarmDictionary.Can((int)TreasureType.Free_Advanced);
            _Sprite_Alarm[1].gameObject.SetActive(advancedAlarmActive);
            
            var freeCount = NetDataContainer.UserInfo.Treasure_Info.FreeAdvancedTreasureCount;
            var freeCoolTime = NetDataContainer.UserInfo.Treasure_Info.FreeAdvancedTreasureExpireTimeSec -
                               UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);
            
            if (freeCoolTime > 0)
            {
                InvokeRepeating("Advanced_FreeCooltimeUpdate", 0f, 1f);
            }
            else if (freeCount > 0)
            {
                var maxFree = int.Parse(DataManager.Data_Config_GameSetting.Find(GameSetting.DailyGive_FreeAdvancedTreasure).Value);
                _Label_Advanced_Title.text = DataManager.GetString("IDS_TREASURE_title_2");
                _Label_Advanced_Condition.text = $"{freeCount}/{maxFree}";
            }
            else
            {
                _Label_Advanced_Title.text = DataManager.GetString("IDS_TREASURE_title_4");
                _Label_Advanced_Condition.text = DataManager.GetString("IDS_TREASURE_title_14");
            }
        }

        /// <summary>
        /// On expiry this calls the full UpdateUI, which also cancels and, if still needed,
        /// restarts the advanced slot's countdown.
        /// </summary>
        private void Normal_FreeCooltimeUpdate()
        {
            _Label_Normal_Title.text = DataManager.GetString("IDS_TREASURE_title_3");
            
            var freeCoolTime = NetDataContainer.UserInfo.Treasure_Info.FreeNormalTreasureExpireTimeSec -
                               UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);
            if (freeCoolTime < 0)
            {
                CancelInvoke("Normal_FreeCooltimeUpdate");
                UpdateUI();
                return;
            }
            
            // 90 seconds render as 00:01:30.
            _Label_Normal_Condition.text = TimeSpan.FromSeconds(freeCoolTime).ToString();
        }
        
        /// <summary>
        /// Same tick logic as the normal slot, reading the advanced expiry time and writing the
        /// advanced labels.
        /// </summary>
        private void Advanced_FreeCooltimeUpdate()
        {
            _Label_Advanced_Title.text = DataManager.GetString("IDS_TREASURE_title_3");
            
            var freeCoolTime = NetDataContainer.UserInfo.Treasure_Info.FreeAdvancedTreasureExpireTimeSec -
                               UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);
            if (freeCoolTime < 0)
            {
                CancelInvoke("Advanced_FreeCooltimeUpdate");
                UpdateUI();
                return;
            }
            
            _Label_Advanced_Condition.text = TimeSpan.FromSeconds(freeCoolTime).ToString();
        }

        public void OnButton_Normal()
        {
            // Hides the hub before the parent shows the normal panel in its place.
            Hide();
            _ParentDlg.ShowNormal();
        }

        public void OnButton_Advanced()
        {
            Hide();
            _ParentDlg.ShowAdvanced();
        }

        protected override void OnAddContentsUpdater()
        {
            UIContentsUpdater.Add(Contents_Guide.Event.Guide_UIEvent, this.gameObject, OnEvent_Guide_UIEvent);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(this.gameObject);
        }

        private void OnEvent_Guide_UIEvent(params object[] args)
        {
            var guideUIEvent = (Contents_Guide.GuideUIEvent) (int) args[0];

            // Guide step 4000 opens the advanced panel as if the player had tapped it.
            if (guideUIEvent == Contents_Guide.GuideUIEvent.UIEvent_4000_BuyTreasure_Normal_Advanced)
            {
                this.OnButton_Advanced();
            }
        }
    }
}
