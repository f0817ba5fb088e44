/*
 * Popup that shows a hero after awakening: InitInfo stores the hero and UpdateUI fills the single
 * slot widget with that hero's stats.
 */
using UnityEngine;
using ExcelData;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupHero/UIPopupDialog_HeroAwakeSuccess")]
    public class UIPopupDialog_HeroAwakeSuccess : UIPopupDialog
    {
        [SerializeField]
        UIWidget_Slot_Hero _Widget_SlotInfo_After = null;
        
        private NetCommon.HeroInfo _HeroInfo = null;

        #region UIBase

        public void InitInfo(NetCommon.HeroInfo heroInfo)
        {
            _HeroInfo = heroInfo;
            UpdateUI();
        }     

        ///------------------------------------------------------------------
        public override void UpdateUI()
        {
            // Nothing is drawn until InitInfo has supplied a hero, so an earlier UpdateUI call
            // leaves the slot untouched.
            if (null == _HeroInfo)
                return;         

            _Widget_SlotInfo_After.Init(_HeroInfo.ID, _HeroInfo.LV, _HeroInfo.Reincarnation, _HeroInfo.Awake, _HeroInfo.GetEnchantTotal());
        }

        #endregion
    }
}
