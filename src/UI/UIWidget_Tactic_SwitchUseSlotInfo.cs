/*
 * One equipped-tactic slot in the tactic switch dialog, bound to a slot index and holding either
 * the tactic stored in that slot or nothing. UpdateUI switches between a blank sprite and the slot
 * widget, initializing the widget and its level-up alarm when a tactic is present. The parent sets
 * the selection visuals through SetSelectedState, and the select button reports this slot index
 * back to it. Item-change events trigger a refresh.
 */
using UnityEngine;

using NetCommon;

namespace UI
{
    public class UIWidget_Tactic_SwitchUseSlotInfo : UIWidgetBase
    {
        [SerializeField]
        private UIWidget_Slot_Tactic _Widget_SlotInfo;

        [SerializeField]
        private UISprite _Sprite_Selected;
        [SerializeField]
        private GameObject _Group_Unselected;
        [SerializeField]
        private UISprite _Sprite_Blank;

        [SerializeField]
        private UIButton _Button_Select;

        private NetCommon.TacticInfo _Info;
        private int _SlotID; 
        private UIPopupDialog_TacticSwitch _ParentDialog;

        /// <summary>
        /// Returns -1 for an empty slot, otherwise the bound tactic's ID.
        /// </summary>
        public int TacticID
        {
            get
            {
                if( _Info != null)
                {
                    return _Info.ID;
                }

                return -1;
            }
        }


        public void InitInfo(UIPopupDialog_TacticSwitch parent, int slotID)
        {
            _SlotID = slotID;
            _ParentDialog = parent;
            // slotID indexes SlotList directly, so it must be within that list's range; the stored
            // entry is then resolved to full tactic info.
            _Info = NetCommon.NetDataContainer.GetTacticInfo(NetDataContainer.Tactic_InfoList.SlotList[slotID]);
            UpdateUI();
        }

        public void InitEmpty(UIPopupDialog_TacticSwitch parent, int slotID)
        {
            _SlotID = slotID;
            _ParentDialog = parent;

            _Info = null;
            UpdateUI();
        }

        public override void UpdateUI()
        {
            // Exactly one of the blank sprite and the slot widget ends up active.
            _Sprite_Blank.gameObject.SetActive(_Info == null );
            _Widget_SlotInfo.gameObject.SetActive(_Info != null);

            if (_Info != null)
            {
                _Widget_SlotInfo.gameObject.SetActive(true);
                _Widget_SlotInfo.Init(_Info);
                UpdateEnchantAlarm();
            }
            else
            {
                _Widget_SlotInfo.gameObject.SetActive(false);
            }
        }

        
        private void UpdateEnchantAlarm()
        {
            if( _Info == null)
            {
                return;
            }

            // The alarm follows CanLevelUpTactic with false as its second argument, whereas the
            // switch list entry reads the alarm dictionary.
            _Widget_SlotInfo.SetAlarm(StateChecker.CanLevelUpTactic(_Info.ID, false));
        }

        public void SetSelectedState(bool s)
        {
            _Sprite_Selected.gameObject.SetActive(s);
            _Group_Unselected.SetActive(!s);
        }

        public bool IsSelectedState()
        {
            // Reads activeInHierarchy, so it returns false while any parent is inactive, even
            // after SetSelectedState(true).
            return _Sprite_Selected.gameObject.activeInHierarchy;
        }

        public void OnButton_Select()
        {
            // Sends the slot index, not the tactic ID, and empty slots report as well.
            _ParentDialog.OnSelected(_SlotID);
        }
        
        protected override void OnAddContentsUpdater()
        {
            UIContentsUpdater.Add( Contents_Alarm.Event.Item_Changed,                     gameObject, new UIContentsUpdater.CallbackFunction( OnEvent_Alarm_ItemChanged));
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        public void OnEvent_Alarm_ItemChanged(params object[] args)
        {
            UpdateUI();
        }
    }
}
