/*
 * Lists a hero's skills in a popup. OnAwakeUI clones the slot template four times into a grid, and
 * InitInfo hands the hero to each slot with numbers 1 to 4. UpdateUI only checks that a hero is
 * set, and the money-changed event calls it.
 */
using UnityEngine;
using System.Collections.Generic;
using NetCommon;
using ExcelData;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupHero/UIPopupDialog_HeroSkillInfo")]
    public class UIPopupDialog_HeroSkillInfo : UIPopupDialog
    {
        [SerializeField] UIGrid _Grid_Slot;
        [SerializeField] UIWidget_HeroSkillInfo_Slot _Slot_Info;

        private HeroInfo _HeroInfo;
        private List<UIWidget_HeroSkillInfo_Slot> _Slot_List = new List<UIWidget_HeroSkillInfo_Slot>();

        /// <summary>
        /// Clones are parented to the grid with unit scale. The template is hidden afterwards, and
        /// Reposition lays out the four slots.
        /// </summary>
        private void CreateHeroSkillList()
        {
            for (int i = 0; i < 4; ++i)
            {
                GameObject clone = Instantiate(_Slot_Info.gameObject) as GameObject;
                UIWidget_HeroSkillInfo_Slot slot = clone.GetComponent<UIWidget_HeroSkillInfo_Slot>();
                slot.transform.parent = _Grid_Slot.transform;
                slot.transform.localScale = Vector3.one;
                slot.transform.localPosition = Vector3.zero;
                _Slot_List.Add(slot);
            }
            _Slot_Info.gameObject.SetActive(false);
            _Grid_Slot.Reposition();
        }

        protected override void OnAwakeUI()
        {
            CreateHeroSkillList();
        }

        public void InitInfo(HeroInfo heroInfo)
        {
            _HeroInfo = heroInfo;
            // Slots are numbered from 1, so the first slot gets 1 and the fourth gets 4.
            for (int i = 0; i < _Slot_List.Count; ++i)
                _Slot_List[i].InitInfo(_HeroInfo, i + 1);
            UpdateUI();
        }

        public override void UpdateUI()
        {
            if (_HeroInfo == null)
                return;
        }

        protected override void OnAddContentsUpdater()
        {
            // Registration is keyed by this gameObject, so the single Remove call in
            // OnRemoveContentsUpdater clears it.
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
