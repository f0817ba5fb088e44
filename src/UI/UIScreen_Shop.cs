/*
 * Switches the shop screen between the item shop tab and the recharge tab. Each tab button hides
 * both dialogs, highlights its own tab by index and shows its dialog. The dialog reference is
 * stored in the show callback so a later switch can hide it.
 */
using UnityEngine;

namespace UI
{
    public class UIScreen_Shop : UIScreenBase
    {
        [SerializeField]
        private UIWidget_Shop_TabButton[]   _ButtonTab;

        private UIDialog_Shop_Item          _UIDialog_Shop_Item;
        private UIDialog_Shop_Recharge      _UIDialog_Shop_Recharge;

        protected override void OnShowUI()
        {
        }

        public void OnButtonShop()
        {
            CloseAllScreen();
            // Index 0 here and index 1 in OnButtonRecharge choose which entry of _ButtonTab is
            // drawn as pressed.
            UpdateButtonPressState(0);
            ShowDlg<UIDialog_Shop_Item>("UIDialog_Shop_Item", false, delegate(UIDialog_Shop_Item dlg) { _UIDialog_Shop_Item = dlg; _UIDialog_Shop_Item.InitInfo(); });
        }

        public void OnButtonRecharge()
        {
            CloseAllScreen();
            UpdateButtonPressState(1);
            ShowDlg<UIDialog_Shop_Recharge>("UIDialog_Shop_Recharge", false, delegate(UIDialog_Shop_Recharge dlg) { _UIDialog_Shop_Recharge = dlg; _UIDialog_Shop_Recharge.InitInfo(); });
        }
		
        private void CloseAllScreen()
        {
            // The null checks cover a tab that was never opened, since references are only stored
            // in the show callbacks.
            if (null != _UIDialog_Shop_Item) { _UIDialog_Shop_Item.Hide(); }
            if (null != _UIDialog_Shop_Recharge) { _UIDialog_Shop_Recharge.Hide(); }
        }

        private void UpdateButtonPressState(int selectID)
        {
            for (int i = 0; i < _ButtonTab.Length; ++i)
            {
                _ButtonTab[i].SetSelected(selectID == i);
            }
        }

        /// <summary>
        /// Reports whether the tab at selectID is selected; an index outside the array returns
        /// false.
        /// </summary>
        private bool GetButtonPressState(int selectID)
        {
            for (int i = 0; i < _ButtonTab.Length; ++i)
            {
                if (selectID == i)
                {
                    return _ButtonTab[i].IsSelected();
                }
            }

            return false;
        }
    }
}
