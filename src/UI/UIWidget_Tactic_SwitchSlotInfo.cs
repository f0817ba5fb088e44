/*
 * One tactic entry in the tactic switch dialog, with three display states that each own a
 * GameObject group. SetState activates the group whose index equals the state's value and
 * refreshes through UpdateUI. UpdateUI shows the slot in Normal and Play, hides it in Delete, and
 * in Normal also refreshes the upgrade alarm. The buttons forward to the parent dialog: Select
 * passes this tactic's ID and Delete passes 0. Item-change alarm events trigger a refresh.
 */
using UnityEngine;
using NetCommon;

namespace UI
{
    public class UIWidget_Tactic_SwitchSlotInfo : UIWidgetBase
    {
        [SerializeField]        
        GameObject[] _StateGroupList;

        [SerializeField]
        private UIWidget_Slot_Tactic        _SlotInfo;

        [SerializeField]
        private UILabel _PlayState_Label_Message;

        /// <summary>
        /// These numeric values double as indexes into _StateGroupList, so they must stay aligned
        /// with that array's order.
        /// </summary>
        public enum State
        {
            Normal = 0,
            Play = 1,
            Delete = 2,
        }
        private State _CurState = State.Normal;

        private NetCommon.TacticInfo _Info;
        private UIPopupDialog_TacticSwitch _ParentDialog;

        /// <summary>
        /// Both buttons rely on the parent stored here; the state is reset to Normal.
        /// </summary>
        public void InitDeckInfo(UIPopupDialog_TacticSwitch parent)
        {
            _ParentDialog = parent;
            SetState(State.Normal);
        }

        public void InitTacticInfo(NetCommon.TacticInfo info)
        {
            _Info = info;
            _SlotInfo.Init(info);
            // The no-argument SetState overload has an empty body, so the current state and active
            // group are left as they were.
            SetState();
        }

        protected override void OnShowUI() 
        {
            UpdateUI();
        }

        void SetState()
        {
        }

        public void SetState(State state)
        {
            _CurState = state;
            // Only the group at the state's index is active. Groups past index 2 never activate,
            // and a list shorter than 3 leaves some states with no group.
            for (int i = 0; i < _StateGroupList.Length; ++i)
            {
                _StateGroupList[i].SetActive(i == (int)_CurState);
            }

            UpdateUI();
        }


        private void UpdateEnchantAlarm()
        {
            if (_Info == null)
            {
                return;
            }

            // The alarm shows when the alarm dictionary reports an upgrade for this tactic's ID.
            _SlotInfo.SetAlarm(TacticAlarmDictionary.HaveUpgrade(_Info.ID));
        }

        public override void UpdateUI()
        {
            if( _CurState == State.Normal)
            {
                OnUpdateState_Normal();
            }
            else if( _CurState == State.Play)
            {
                OnUpdateState_Play();
            }
            else if( _CurState ==  State.Delete)
            {
                OnUpdateState_Delete();
            }
        }

        void OnUpdateState_Normal()
        {
            _SlotInfo.Show();
            UpdateEnchantAlarm();
        }

        void OnUpdateState_Play()
        {
            _SlotInfo.Show();
        }

        void OnUpdateState_Delete()
        {
            _SlotInfo.Hide();
        }

        public void OnButton_Select()
        {
            // Pressing Select does nothing until InitTacticInfo has supplied a tactic.
            if (_Info == null)
            {
                return;
            }

            _ParentDialog.OnChangeSelected(_Info.ID);
        }

        public void OnButton_Delete()
        {
            // 0 is sent to the parent in place of a tactic ID.
            _ParentDialog.OnChangeSelected(0);
        }


        protected override void OnAddContentsUpdater()
        {
            UIContentsUpdater.Add(Contents_Alarm.Event.Item_Changed,                gameObject, new UIContentsUpdater.CallbackFunction(OnEvent_Alarm_ItemChanged));
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        /// <summary>
        /// Refreshes the display for the current state whenever any item changes.
        /// </summary>
        public void OnEvent_Alarm_ItemChanged(params object[] args)
        {
            UpdateUI();
        }
    }
}
