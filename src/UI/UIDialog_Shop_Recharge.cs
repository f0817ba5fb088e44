/*
 * Lists recharge packages by finding every active recharge slot widget under this dialog and
 * having each load its own package from the table. It registers no content events, so slots only
 * refresh when InitInfo or UpdateUI runs again.
 */
using UnityEngine;
using System.Collections.Generic;
using InGame;

namespace UI
{
    [UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_Lobby_Shop/UIDialog_Shop_Recharge")]
    public class UIDialog_Shop_Recharge : UIDialogBase
    {
        private SpringPanel                         _SpringPanel_ScrollView;
        private Dictionary<int, UIWidget_Warehouse_RuneItem> _ItemContainer     = new Dictionary<int, UIWidget_Warehouse_RuneItem>();

        public void InitInfo()
        {
            UpdateUI();
        }

        override public void UpdateUI()
        {
            // GetComponentsInChildren skips inactive objects by default, so hidden slots are not
            // initialized.
            UIWidget_Shop_Recharge_Slot[] slots = GetComponentsInChildren<UIWidget_Shop_Recharge_Slot>();
            for (int i = 0; i < slots.Length; ++i)
            {
                slots[i].Init(this);
            }
        }

        protected override void OnAddContentsUpdater()
        {
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }
    }

}
