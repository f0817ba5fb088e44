/*
 * Options screen for sound, push preferences, the user's nickname and the version. UpdateUI copies
 * the values stored in LocalSave onto the toggles. Each button handler flips the stored flag
 * itself instead of reading its toggle, then saves at once. Flag and toggle therefore stay in step
 * only while each click calls its handler exactly once.
 */
using ExcelData;
using UnityEngine;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupMisc/UIPopupDialog_Option")]
    public class UIPopupDialog_Option : UIPopupDialog
    {
        [SerializeField]
        private UIToggle _Toggle_BGM;
        [SerializeField]
        private UIToggle _Toggle_SFX;

        [SerializeField]
        private UIToggle _Toggle_Push_HpPotion;
        [SerializeField]
        private UIToggle _Toggle_Push_Farming;
        [SerializeField]
        private UIToggle _Toggle_Push_Hero_Rebirth;
        [SerializeField]
        private UIToggle _Toggle_Push_Event_Alarm;
        [SerializeField]
        private UIToggle _Toggle_Push_Tactic_Research;

        [SerializeField]
        private UILabel _Label_UserID;
        [SerializeField]
        private UILabel _Label_Version;

        public void Init()
        {
            UpdateUI();
        }

        public override void UpdateUI()
        {
            _Label_UserID.text = NetCommon.NetDataContainer.UserInfo.NickName;
            // The first version number is always 1; the other two come from the application
            // singleton and the saved build version.
            _Label_Version.text = string.Format("ver. {0}.{1}.{2}", 1, Utility.Singleton<GameApplication>.Instance._MinverVersion, LocalSave.UserInfoData.BuildVersion);
            _Toggle_BGM.value = LocalSave.OptionData.BGM;
            _Toggle_SFX.value = LocalSave.OptionData.SFX;

            _Toggle_Push_HpPotion.value = LocalSave.OptionData.Push_HpPotion;
            _Toggle_Push_Farming.value = LocalSave.OptionData.Push_Farming;
            _Toggle_Push_Hero_Rebirth.value = LocalSave.OptionData.Push_Hero_Rebirth;
            _Toggle_Push_Event_Alarm.value = LocalSave.OptionData.Push_Event_Alarm;
            _Toggle_Push_Tactic_Research.value = LocalSave.OptionData.Push_Tactic_Research;
        }

        public void OnButton_BGM()
        {
            // Toggling music also sets the BGM category volume to full or silent straight away, so
            // the change is heard while the screen is still open.
            LocalSave.OptionData.BGM = !LocalSave.OptionData.BGM;

            AudioCategory bgm = AudioController.Instance._GetCategory("BGM");
            bgm.Volume = LocalSave.OptionData.BGM ? 1 : 0;
            // Saving after each change keeps the latest setting without a separate confirm step.
            LocalSave.Save();
        }

        public void OnButton_SFX()
        {
            LocalSave.OptionData.SFX = !LocalSave.OptionData.SFX;

            AudioCategory sfx = AudioController.Instance._GetCategory("SFX");
            // The SFX category is looked up by name and may be absent; the preference is saved
            // either way.
            if (sfx != null)
            {
                sfx.Volume = LocalSave.OptionData.SFX ? 1 : 0;
            }
            LocalSave.Save();
        }

        public void OnButton_Alarm_HpCharge()
        {
            // Push preferences are only stored here; nothing in this class schedules or cancels
            // notifications.
            LocalSave.OptionData.Push_HpPotion = !LocalSave.OptionData.Push_HpPotion;

            LocalSave.Save();

        }

        public void OnButton_Alarm_Farming()
        {
            LocalSave.OptionData.Push_Farming = !LocalSave.OptionData.Push_Farming;

            LocalSave.Save();
        }

        public void OnButton_Alarm_HeroRevive()
        {
            LocalSave.OptionData.Push_Hero_Rebirth = !LocalSave.OptionData.Push_Hero_Rebirth;

            LocalSave.Save();
        }

        public void OnButton_Alarm_Event()
        {
            LocalSave.OptionData.Push_Event_Alarm = !LocalSave.OptionData.Push_Event_Alarm;

            LocalSave.Save();
        }

        public void OnButton_Alarm_TacticResearch()
        {
            LocalSave.OptionData.Push_Tactic_Research = !LocalSave.OptionData.Push_Tactic_Research;

            LocalSave.Save();
        }
    }
}
