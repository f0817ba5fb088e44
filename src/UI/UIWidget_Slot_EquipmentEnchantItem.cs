/*
 * Shows one enchant material slot as an icon with a held/required count, and reports whether
 * enough of that material is held. InitItemInfo stores the item key and the required count, reads
 * the held count from NetDataContainer capped at the required count, reveals the controls and
 * calls UpdateUI, which looks up the item table row for the icon. CanEnchant depends on that cap.
 * The info button opens the item popup for the stored id and grade, and InitEmpty only hides the
 * controls.
 */
using UnityEngine;
using NetCommon;

namespace UI
{
	public class UIWidget_Slot_EquipmentEnchantItem : UIWidgetBase
    {     
        [SerializeField] UISprite _Sprite_Icon;
        [SerializeField] UISprite _Sprite_BG;
        [SerializeField] UILabel _Label_ItemCount;
        [SerializeField] UIButton _Button_ItemInfo;

        [SerializeField] UnityEngine.Color _Color_Enchant_Enable;
        [SerializeField] UnityEngine.Color _Color_Enchant_Disable;

        int _ItemID;
        int _ItemGrade;
        /// <summary>
        /// Required count passed to InitItemInfo; the held count is capped at this value.
        /// </summary>
        int _maxItemCount;
        int _curItemCount;

        public void InitItemInfo(int itemID, int itemGrade, int itemCount1)
        {
            _ItemID = itemID;
            _ItemGrade = itemGrade;
            _maxItemCount = itemCount1;

            _curItemCount = NetCommon.NetDataContainer.GetItemCount(itemID);
            // Capping keeps the label within the requirement: needing 5 while holding 7 stores 5
            // and shows "5/5", while holding 3 shows "3/5".
            if (_curItemCount > _maxItemCount)
            {
                _curItemCount = _maxItemCount;
            }
            
            _Sprite_Icon.gameObject.SetActive(true);
            _Label_ItemCount.gameObject.SetActive(true);
            _Button_ItemInfo.gameObject.SetActive(true);

            UpdateUI();
        }

        public void InitEmpty()
        {
            _Sprite_Icon.gameObject.SetActive(false);
            _Label_ItemCount.gameObject.SetActive(false);
            _Button_ItemInfo.gameObject.SetActive(false);
        }

        public override void UpdateUI()
        {
            ExcelData.Data_Item _DataItem = ExcelData.DataManager.GetItem<ExcelData.Data_Item>
                (new ExcelData.TwoKey(_ItemID, _ItemGrade));

            Utililty.SetSprite(_Sprite_Icon, _DataItem.Icon);

            if (_curItemCount == _maxItemCount)
            {
                _Label_ItemCount.text = string.Format("{0}/{1}", _curItemCount, _maxItemCount);
            }
            else
            {
                _Label_ItemCount.text = string.Format("{0}/{1}", _curItemCount, _maxItemCount);
            }
        }

        /// <summary>
        /// 보유한 재료 갯수 가 필요한 재료갯수보다 같거나 높아야 true
        /// </summary>
        public bool CanEnchant()
        {
            // Because the held count is capped at the requirement, equality here means at least
            // the required amount is held.
            if (_curItemCount == _maxItemCount)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void OnButton_ItemInfo()
        {
            UIScreen_Popup.Show<UIPopupDialog_ItemInfo>("UIPopupDialog_ItemInfo", false, (dlg) =>
            {
                dlg.InitItemInfo(_ItemID, _ItemGrade);
            });
        }
    }
}
