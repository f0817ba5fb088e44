/*
 * Lets the player choose how many items of an owned stack to sell, then sends the sale. _SellCount
 * stays between zero and the owned count. Holding plus or minus runs a coroutine that steps the
 * count once right away and then once per delay; releasing the button stops it. UpdateUI shows the
 * count as "selected/owned" and the total resale price.
 */
using UnityEngine;
using System.Collections;
using ExcelData;
using InGame;
using UI;
using NetCommon;

namespace UI
{
    [UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_PopupItem/UIPopupDialog_ItemSell")]
    public class UIPopupDialog_ItemSell : UIPopupDialog
    {

        [SerializeField]
        private UIWidget_Slot_Item _Widget_ItemSlot;
        [SerializeField]
        private UILabel _Label_AmountOfSale;
        [SerializeField]
        private UILabel _Label_PriceOfSale;

        int _ItemID = 0;
        long _ItemSN = 0;
        int _ItemGrade = 0;
        int _ItemCount = 0;
        int _SellCount = 0;
        Data_Item _DataItem = null;
        ItemInfo _ItemInfo = null;

        /// <summary>
        /// Seconds between steps while a plus or minus button is held.
        /// </summary>
        float delay = 0.3f;

        public void InitItemInfo(long itemSN)
        {
            _ItemSN = itemSN;
            _ItemInfo = NetCommon.NetDataContainer.GetItemInfo(_ItemSN);

            _ItemID = _ItemInfo.ID;
            _ItemGrade = _ItemInfo.Grade;
            _DataItem = DataManager.GetItem<Data_Item>(new TwoKey(_ItemID, _ItemInfo.Grade));
            _ItemCount = _ItemInfo.Count;
            // Each opening starts from zero, so selling needs at least one plus or Max press.
            _SellCount = 0;
            UpdateUI();
        }

        public override void UpdateUI()
        {
            if(_DataItem == null)
            {
                return;
            }

            _Widget_ItemSlot.InitItemInfo(_DataItem, this._ItemCount);
            _Label_AmountOfSale.text = string.Format("{0}/{1}" , _SellCount, _ItemCount);
            // The total is the table resale price times the count: Resell 50 with 3 selected shows
            // 150.
            _Label_PriceOfSale.text = (_DataItem.Resell * _SellCount).ToString();
        }

        public void OnButton_Sale()
        {
            // With nothing selected the press is ignored and the dialog stays open.
            if(_SellCount > 0)
            {
                UIEventCallback.EventCall(UIEvent.ItemSell, _ItemSN, _ItemID, _SellCount);
                Hide();
            }
        }

        IEnumerator DecreaseSellCount()
        {
            WaitForSeconds wait = new WaitForSeconds(delay);
            // MAX_ITERATION caps how many steps one hold can make.
            for (int i = 0; i < GameConstData.MAX_ITERATION; i++)
            {
                _SellCount--;
                _SellCount = Mathf.Max(_SellCount, 0);
                UpdateUI();
                yield return wait;
            }
        }

        public void OnButton_Minus()
        {
            // Started by name because StopCoroutine with a string only stops coroutines that were
            // started with that same string.
            StartCoroutine("DecreaseSellCount");
        }

        public void OnButton_MinusOut()
        {
            // Stops the hold from OnButton_Minus; the count keeps its current value.
            StopCoroutine("DecreaseSellCount");            
        }

        IEnumerator IncreaseSellCount()
        {
            WaitForSeconds wait = new WaitForSeconds(delay);
            for (int i = 0; i < GameConstData.MAX_ITERATION; i++)
            {
                _SellCount++;
                _SellCount = Mathf.Min(_SellCount, _ItemCount);
                UpdateUI();
                yield return wait;
            }
        }

        public void OnButton_Plus()
        {
            StartCoroutine("IncreaseSellCount");
        }

        public void OnButton_PlusOut()
        {
            StopCoroutine("IncreaseSellCount");
        }

        public void OnButton_Max()
        {
            _SellCount = _ItemCount;
            UpdateUI();
        }
    }
}
