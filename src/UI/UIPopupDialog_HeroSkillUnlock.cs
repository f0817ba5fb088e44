/*
 * Popup for unlocking one hero skill. InitInfo stores the hero, its Data_UnitHero row looked up by
 * ID and the chosen skill slot, then fills the skill widget and the hero widget from them.
 */
using UnityEngine;
using System.Collections.Generic;
using NetCommon;
using ExcelData;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupHero/UIPopupDialog_HeroSkillUnlock")]
    public class UIPopupDialog_HeroSkillUnlock : UIPopupDialog
    {
        [SerializeField] UIWidget_Slot_HeroSkill _Slot_Info;
        [SerializeField] UIWidget_Slot_Hero _Slot_Hero;

        private HeroInfo _HeroInfo;
        private Data_UnitHero _HeroData;
        private int _SkillSlot;

        public void InitInfo(HeroInfo heroInfo, int slotID)
        {
            _HeroInfo = heroInfo;
            // The row is found by the hero's ID and kept in a field next to the hero and the slot
            // number.
            _HeroData = DataManager.Data_UnitHero.Find(heroInfo.ID);
            _SkillSlot = slotID;

            _Slot_Info.Init(_HeroInfo, slotID);
            _Slot_Hero.Init(_HeroInfo);

            UpdateUI();
        }

        /// <summary>
        /// Returns early until InitInfo has set a hero; the money-changed event also lands here.
        /// </summary>
        public override void UpdateUI()
        {
            if (_HeroInfo == null)
                return;
        }

        protected override void OnAddContentsUpdater()
        {
            UIContentsUpdater.Add(Contents_Alarm.Event.Money_Changed, gameObject, OnEvent_Alarm_MoneyChanged);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        public void OnEvent_Alarm_MoneyChanged(params object[] args)
        {
            UpdateUI();
        }
    }
}
