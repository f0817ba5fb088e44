/*
 * One row in the tactic info list. It shows a tactic in its slot widget, shows a researching group
 * while a level-up completion time is pending, and has a selection sprite that the parent toggles.
 * Its select button hands the tactic to the parent dialog.
 */
using UnityEngine;

using NetCommon;


namespace UI
{
    public class UIWidget_Tactic_TacticListInfo : UIWidgetBase
    {
        [SerializeField]
        UIWidget_Slot_Tactic        _SlotInfo;

        [SerializeField]
        GameObject                          _Group_Reserching;

        [SerializeField]
        UISprite                            _Sprite_Selected;

        UIPopupDialog_TacticInfo          _ParentDialog;
        NetCommon.TacticInfo              _TacticInfo;
        public void InitDeckInfo(UIPopupDialog_TacticInfo parent, NetCommon.TacticInfo tacticInfo)
        {
            _ParentDialog = parent;
            _TacticInfo = tacticInfo;

            // The row starts unselected each time it is bound.
            _Sprite_Selected.gameObject.SetActive(false);
            UpdateUI();
        }

        public override void UpdateUI()
        {
            _SlotInfo.Init(_TacticInfo);
            // Any LevelUpCompleteTimeSec above 0 shows the researching group; 0 or below hides it.
            _Group_Reserching.gameObject.SetActive(_TacticInfo.LevelUpCompleteTimeSec > 0);
        }

        public void SetSelected(bool e)
        {
            _Sprite_Selected.gameObject.SetActive(e);
        }

        /// <summary>
        /// With no content events registered, the row only refreshes when InitDeckInfo or UpdateUI
        /// is called.
        /// </summary>
        protected override void OnAddContentsUpdater()
        {
        }

        protected override void OnRemoveContentsUpdater()
        {
            
        }
        public void OnButton_Select()
        {
            // Pressing Select before a tactic is bound does nothing.
            if( _TacticInfo == null)
            {
                return;
            }
            _ParentDialog.OnTacticSelected(_TacticInfo);
        }
    }
}
