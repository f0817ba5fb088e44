/*
 * Announces a newly unlocked instance dungeon with its boss icon and name. InitInfo stores the
 * dungeon data and refreshes, and UpdateUI does nothing until data is set and skips any widget
 * left unassigned.
 */
using ExcelData;
using UnityEngine;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupMisc/UIPopupDialog_MapUnlock")]
    public class UIPopupDialog_MapUnlock : UIPopupDialog
    {
        [SerializeField]
        private UITexture _Sprite_Icon;
        [SerializeField]
        private UILabel _Label_IndunName;

        private Data_StageInstanceDungeon _DataUnlocked;

        public void InitInfo(Data_StageInstanceDungeon value)
        {
            _DataUnlocked = value;

            UpdateUI();
        }

        public override void UpdateUI()
        {
            if (_DataUnlocked == null) { return; }

            if (null != _Sprite_Icon) { Utililty.SetBigSprite(_Sprite_Icon, "Big Icon Textures/Monster/" + _DataUnlocked.UIBossIcon); }
            if (null != _Label_IndunName) { _Label_IndunName.text = DataManager.GetString(_DataUnlocked.Name); }
        }

        public override void OnButton_Background()
        { 
            // Closing by the background or the close button both hide the dialog and notify the
            // popup screen, so either counts as the same dismissal.
            Hide();
            UIScreen_Popup.OnClosePopup();
        }

        public override void OnButton_Close()
        {
            Hide();
            UIScreen_Popup.OnClosePopup();
        }
    }
}
