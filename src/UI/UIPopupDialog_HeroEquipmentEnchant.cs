/*
 * Dialog for enchanting one equipped item of a hero to its next grade. InitHeroInfo stores the
 * hero and item and calls UpdateUI. UpdateUI looks up the next-grade enchant row, writes the stat
 * preview and price, rebuilds four material slots from a hidden template, and sets the button
 * state. OnButton_Enchant only raises the EquipmentEnchant event. The dialog then waits for the
 * Equipment_Enchant contents event, which rebuilds everything and replays the success effect, so
 * enchanting can repeat without reopening.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ExcelData;
using System.Text;
using System.Linq;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupHero/UIPopupDialog_HeroEquipmentEnchant")]
    public class UIPopupDialog_HeroEquipmentEnchant : UIPopupDialog
    {
        [SerializeField]
        GameObject _Effect_Success = null;

        [SerializeField]
        UIWidget_Slot_Equipment _Widget_Slot = null;

        [SerializeField]
        UILabel _Label_Description = null;

        [SerializeField]
        UILabel _Label_EnchantItemListTitle = null;

        [SerializeField]
        UIGrid _Grid_EnchantItemList = null;

        /// <summary>
        /// Template for material slots; it is cloned for each slot and kept inactive between
        /// rebuilds.
        /// </summary>
        [SerializeField]
        GameObject _Widget_Slot_EquipmentEnchantItem = null;

        [SerializeField]
        UILabel _Label_Price = null;

        [SerializeField]
        UIButton _Button_Enchant = null;

        //------------------------------------------------------------------
        // 데이터
        private Data_EnchantEquipment _DataEnchantEquip;
        private NetCommon.HeroInfo _HeroInfo;
        private NetCommon.EquipInfo _EquipInfo;

        //------------------------------------------------------------------
        // 슬롯
        private List<UIWidget_Slot_EquipmentEnchantItem> _EnchantItems = new List<UIWidget_Slot_EquipmentEnchantItem>();

        //------------------------------------------------------------------
        // 초기화
        public void InitHeroInfo(NetCommon.HeroInfo heroInfo, NetCommon.EquipInfo equipInfo)
        {
            _HeroInfo = heroInfo;
            _EquipInfo = equipInfo;

            // Moves the template out of the grid so that RemoveEquipmentItemList, which destroys
            // every grid child, cannot destroy it.
            _Widget_Slot_EquipmentEnchantItem.transform.parent = this.transform;

            _Effect_Success.SetActive( false );

            UpdateUI();
        }

        //------------------------------------------------------------------
        public override void UpdateUI()
        {
            // 착용 슬롯 초기화
            _Widget_Slot.InitEquipSlot(_HeroInfo, _EquipInfo);

            // 강화 데이터
            _DataEnchantEquip = DataManager.Data_EnchantEquipment.Find(new TwoKey(_EquipInfo.ID, _EquipInfo.EnchantGrade + 1));
            // The row is keyed by item ID and the next grade, e.g. grade 3 looks up grade 4; no
            // row means no further enchant is possible, so the dialog closes.
            if (null == _DataEnchantEquip)
            {
                Hide();
                return;
            }

            // 스텟 정보 그리기
            UpdateStatInfo();

            // 가격
            _Label_Price.text = _DataEnchantEquip.PriceCoin.ToString();            

            // 재료 아이템 슬롯들 제거
            RemoveEquipmentItemList();

            // 재료 아이템 슬롯들 생성
            CreateEquipmentItemList();

            // Called after the row is loaded because the coin check reads its PriceCoin.
            UpdateEnableEnchantButton();
        }

        //------------------------------------------------------------------
        private void UpdateEnableEnchantButton()
        {
            var enable = true;

            enable = HeroAlarmDictionary.CanEnchantEquipment(_HeroInfo.ID, _EquipInfo.ID);
            if (enable)
            {
                // Coins are checked only when the hero and item pass the enchant check; the button
                // is enabled only if both hold.
                enable = _DataEnchantEquip.PriceCoin <= NetCommon.NetDataContainer.UserInfo.Coin;
            }
                        
            Utililty.SetButtonDimmed(enable, _Button_Enchant);
        }

        //------------------------------------------------------------------
        private void UpdateStatInfo()
        {
            StringBuilder builder = new StringBuilder();

            var tooltip = TooltipEquipment.Enchant(_EquipInfo, 3);
            for (int i = 0; i < tooltip.Count; i++)
            {
                var statType    = tooltip[i].type;
                var statName    = Tooltip.GetStatName(statType);
                // Example: value1 10 and value2 12.5 give "10(+2.5)" inside the colour tags; a
                // negative difference keeps its own minus sign, and zero shows as "0.0" with no
                // sign.
                var addition    = tooltip[i].value2 - tooltip[i].value1;
                var statValue   = string.Format( "{0}[009900]({1}{2:F1})[-]", tooltip[i].value1, addition > 0 ? "+" : string.Empty, addition );
                builder.Append( string.Format( "{0} : {1}", statName, statValue));

                // Entries are joined with newlines, with none after the last.
                if (i + 1 < tooltip.Count)
                {
                    builder.Append("\n");
                }
            }

            _Label_Description.text = builder.ToString();
        }

        //------------------------------------------------------------------
        private void RemoveEquipmentItemList()
        {
            _EnchantItems.Clear();

            int childcount = _Grid_EnchantItemList.transform.childCount;
            for ( int i = 0; i < childcount; ++i )
            {
                // DestroyImmediate removes the child at once, so index 0 names the next remaining
                // child; for that reason the count is taken before the loop.
                GameObject.DestroyImmediate(_Grid_EnchantItemList.transform.GetChild(0).gameObject);
            }

            _Grid_EnchantItemList.transform.DetachChildren();
        }
        
        //------------------------------------------------------------------
        private void CreateEquipmentItemList()
        {
            // The template is active only while cloning, so every clone starts active; it is
            // hidden again at the end.
            _Widget_Slot_EquipmentEnchantItem.SetActive(true);

            // There are always four slots: the first Count take material item and count from the
            // row, and the rest are empty, e.g. Count 2 gives two items and two empty slots.
            for (int i = 0; i < 4; i++)
            {
                if (_DataEnchantEquip.Count > i)
                {
                    CreateEquipItem(_DataEnchantEquip.ItemId[i], _DataEnchantEquip.ItemCount[i], i);
                }
                else
                {
                    CreateEmpty(i);
                }
            }         

            _Grid_EnchantItemList.Reposition();

            _Widget_Slot_EquipmentEnchantItem.SetActive(false);
        }

        private void CreateEquipItem(int itemID, int itemCount, int slotID)
        {
            var obj = GameObject.Instantiate(_Widget_Slot_EquipmentEnchantItem) as GameObject;
            var widget = obj.GetComponent<UIWidget_Slot_EquipmentEnchantItem>();
            widget.InitItemInfo(itemID, 0, itemCount);
            widget.transform.parent = _Grid_EnchantItemList.transform;
            // Setting the parent keeps the world transform, which can change local scale, so the
            // scale is reset to one.
            widget.transform.localScale = Vector3.one;
            _EnchantItems.Add(widget);
        }

        private void CreateEmpty(int slotID)
        {
            var obj = GameObject.Instantiate(_Widget_Slot_EquipmentEnchantItem) as GameObject;
            var widget = obj.GetComponent<UIWidget_Slot_EquipmentEnchantItem>();
            // Empty slots are not added to _EnchantItems, which lists only material slots.
            widget.InitEmpty();
            widget.transform.parent = _Grid_EnchantItemList.transform;
            widget.transform.localScale = Vector3.one;            
        }

        // 이하는 버튼 이벤트
        /***************************************************/
        //------------------------------------------------------------------
        // 강화 버튼
        public void OnButton_Enchant()
        {
            // Returns without action unless InitHeroInfo and a successful UpdateUI have supplied
            // the hero, item and row.
            if (null == _HeroInfo || null == _EquipInfo || null == _DataEnchantEquip)
                return;

            var enable = HeroAlarmDictionary.CanEnchantEquipment(_HeroInfo.ID, _EquipInfo.ID);
            if (!enable)
            {
                return;
            }

            if (_DataEnchantEquip.PriceCoin > NetCommon.NetDataContainer.UserInfo.Coin)
            {
                PlayTalk(Utility.Singleton<InGame.GameConstData>.Instance.UITalkInfoList.UI_Need_Coin, _Button_Enchant.transform);
                return;
            }

            // The dialog stays open; the result arrives through the Equipment_Enchant contents
            // event.
            UIEventCallback.EventCall(UIEvent.EquipmentEnchant, _HeroInfo, _EquipInfo);
        }

        protected override void OnAddContentsUpdater()
        {
            // Both handlers are registered against this gameObject, so OnRemoveContentsUpdater
            // removes them with one call.
            UIContentsUpdater.Add(Contents_Tutorial.Event.Event_ContentsUpdate, gameObject, OnEvent_Tutorial_ContentsUpdate);

            UIContentsUpdater.Add(Contents_Hero.Event.Equipment_Enchant, gameObject, OnEvent_Equipment_Enchant);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        private void OnEvent_Equipment_Enchant(params object[] args)
        {
            // 강화된 영웅 정보와, 현재 정보가 동일하지 않으면 무시
            NetCommon.HeroInfo heroInfo = args[0] as NetCommon.HeroInfo;
            if (_HeroInfo.ID != heroInfo.ID)
                return;

            NetCommon.EquipInfo equipInfo = args[1] as NetCommon.EquipInfo;
            // The event's item ID is compared with the Id of the loaded enchant row; a mismatch
            // leaves the dialog unchanged.
            if(_DataEnchantEquip.Id != equipInfo.ID)
                return;


            UpdateUI();

            // Turning the effect off before on restarts it even if it is still active from an
            // earlier enchant.
            _Effect_Success.SetActive(false);
            _Effect_Success.SetActive(true);
        }

        private void OnEvent_Tutorial_ContentsUpdate(params object[] args)
        {
            Contents_Tutorial.TutorialStep step = (Contents_Tutorial.TutorialStep)args[0];
            int sub_step = (int)args[1];
        }
    }
}
