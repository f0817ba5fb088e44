/*
 * Shows a mail with rewards: title, body, hours until deletion and a table of reward entries.
 * Awake creates eight item slots once. Each UpdateUI moves every currency group and slot either
 * into the table or back under the dialog root, so the table's Reposition lays out only what is
 * shown. Currency rewards take table places first, and the remaining slots hold reward items,
 * padded with empty slots. The acquire button sends the mail serial number and closes the dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using NetCommon;
using ExcelData;

namespace UI
{
    [UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_PopupMail/UIPopupDialog_MailItemContent")]
    public class UIPopupDialog_MailItemContent : UIPopupDialog
    {
        [SerializeField]
        private UIScrollView _ScrollView;
        [SerializeField]
        private UIGridFreeSize _Grid_Contents;

        [SerializeField]
        private UILabel _Label_Title;
        [SerializeField]
        private UILabel _Label_DeleteNotice;
        [SerializeField]
        private UILabel _Label_Content;

        [SerializeField]
        private GameObject _Prefab_ItemSlot;
        [SerializeField]
        private UITable _Table_ItemList;

        [SerializeField]
        private UILabel _Label_Reward_Ruby;
        [SerializeField]
        private UILabel _Label_Reward_Coin;
        [SerializeField]
        private UILabel _Label_Reward_Hp;
        [SerializeField]
        private UILabel _Label_Reward_AdvancedHammer;
        [SerializeField]
        private UILabel _Label_Reward_NormalHammer;

        [SerializeField]
        private GameObject _Group_Contents;
        [SerializeField]
        private GameObject _Group_Reward_Ruby;
        [SerializeField]
        private GameObject _Group_Reward_Coin;
        [SerializeField]
        private GameObject _Group_Reward_Hp;
        [SerializeField]
        private GameObject _Group_Reward_AdvancedHammer;
        [SerializeField]
        private GameObject _Group_Reward_NormalHammer;
        [SerializeField]
        private GameObject _Group_Reward_Item;

        S2C_Mail_Read _Info = null;
        MailInfo _MailInfo = null;
        /// <summary>
        /// Filled once in OnAwakeUI with eight slots; UpdateUI indexes it up to 7, so it must be
        /// built before the first UpdateUI.
        /// </summary>
        List<UIWidget_Slot_Item> _ItemSlotList = new List<UIWidget_Slot_Item>();

        protected override void OnAwakeUI()
        {
            CreateItemInfoList();
        }

        public void InitInfo(S2C_Mail_Read info)
        {
            _Info = info;
            // The list entry supplies the title, deletion time and rewards; the read response
            // supplies only the body and the serial number.
            _MailInfo = NetCommon.NetDataContainer.GetData<NetCommon.S2C_Mail_List>(NetCommon.PacketType.Mail_List).Find(info.SN);
            UpdateUI();
        }

        public override void UpdateUI()
        {
            if (_MailInfo.IsStringTable)
            {
                _Label_Title.text = DataManager.GetString(_MailInfo.Title);
            }
            else
            {
                _Label_Title.text = _MailInfo.Title;
            }

            if (_Info.IsStringTable)
            {
                _Label_Content.text = DataManager.GetString(_Info.Text);
            }
            else
            {
                _Label_Content.text = _Info.Text;
            }

            // 컨텐츠 길이 조절.
            BoxCollider collider = (BoxCollider)_Group_Contents.collider;
            // The collider's height follows the printed body text, and its centre moves down by
            // half that height, so it spans from the group origin downward: a printed height of
            // 200 gives size.y 200 and center.y -100, covering 0 to -200.
            Vector3 size = collider.size;
            Vector3 center = collider.center;
            size.y = _Label_Content.printedSize.y;            
            center.y = -size.y * 0.5f;
            collider.size = size;
            collider.center = center;

            // 삭제 여부
            long deleteTime = _MailInfo.RemoveDateTimeSec - UnixDateTimeHelper.ToUnixTimeTotalSecond(System.DateTime.UtcNow, DataManager.GMT);
            _Label_DeleteNotice.text = string.Format(DataManager.GetString("IDS_MAILBOX_title_2"), Mathf.Max(1, deleteTime / 3600));

            // 아이템 목록
            int activeSlotListCount = 0;
            _Group_Reward_Ruby.SetActive(_MailInfo.Ruby > 0);
            // Groups with nothing to give are moved back under the dialog so the table does not
            // place them.
            _Group_Reward_Ruby.transform.parent = (_MailInfo.Ruby > 0) ? _Table_ItemList.transform : transform;

            if (_MailInfo.Ruby > 0)
            {
                activeSlotListCount++;
                _Label_Reward_Ruby.text = string.Format("X{0}", _MailInfo.Ruby);
            }

            _Group_Reward_Coin.SetActive(_MailInfo.Coin > 0);
            _Group_Reward_Coin.transform.parent = (_MailInfo.Coin > 0) ? _Table_ItemList.transform : transform;
            if (_MailInfo.Coin > 0)
            {
                activeSlotListCount++;
                _Label_Reward_Coin.text = string.Format("X{0}", _MailInfo.Coin);
            }

            _Group_Reward_AdvancedHammer.SetActive(_MailInfo.AdvancedHammer > 0);
            _Group_Reward_AdvancedHammer.transform.parent = (_MailInfo.AdvancedHammer > 0) ? _Table_ItemList.transform : transform;
            if (_MailInfo.AdvancedHammer > 0)
            {
                activeSlotListCount++;
                _Label_Reward_AdvancedHammer.text = string.Format("X{0}", _MailInfo.AdvancedHammer);
            }

            _Group_Reward_NormalHammer.SetActive(_MailInfo.NormalHammer > 0);
            _Group_Reward_NormalHammer.transform.parent = (_MailInfo.NormalHammer > 0) ? _Table_ItemList.transform : transform;
            if (_MailInfo.NormalHammer > 0)
            {
                activeSlotListCount++;
                _Label_Reward_NormalHammer.text = _MailInfo.NormalHammer.ToString();
            }

            _Group_Reward_Hp.SetActive(_MailInfo.HpCount > 0);
            _Group_Reward_Hp.transform.parent = (_MailInfo.HpCount > 0) ? _Table_ItemList.transform : transform;
            if (_MailInfo.HpCount > 0)
            {
                activeSlotListCount++;
                _Label_Reward_Hp.text = _MailInfo.HpCount.ToString();
            }

            // Must match the eight slots made in CreateItemInfoList; currency groups and shown
            // item slots together never exceed this many table entries.
            int limit = 8;
            for (int i = 0; i < limit; i++)
            {
                // Slots from index limit minus the currency count onward are hidden and moved out
                // of the table: with ruby and coin rewards, activeSlotListCount is 2, so slots 0
                // to 5 are shown and slots 6 and 7 are hidden.
                if (i > limit - activeSlotListCount - 1)
                {
                    _ItemSlotList[i].gameObject.SetActive(false);
                    _ItemSlotList[i].transform.parent = transform;
                    continue;
                }

                _ItemSlotList[i].transform.parent = _Table_ItemList.transform;
                _ItemSlotList[i].gameObject.SetActive(true);

                //idx행이 부족해
                if (_MailInfo.RewardItemList.Count - 1 < i)
                {
                    // Shown slots past the end of the reward list are set empty: with three reward
                    // items and six shown slots, slots 3 to 5 are empty.
                    _ItemSlotList[i].SetEmpty(true);
                }
                else
                {
                    ItemInfo info = _MailInfo.RewardItemList[i];
                    // Each reward's table row is found by its id and grade and shown with its
                    // count.
                    _ItemSlotList[i].InitItemInfo(DataManager.GetItem<Data_Item>(new TwoKey(info.ID, info.Grade)), _MailInfo.RewardItemList[i].Count);
                }
            }

            // Layout runs only after every entry has been moved in or out and filled.
            _Table_ItemList.Reposition();
            _Grid_Contents.Reposition();
            _ScrollView.Scroll(0.0f);
        }

        private void CreateItemInfoList()
        {
            for (int i = 0; i < 8; i++)
            {
                GameObject itemSlotObject = Object.Instantiate(_Prefab_ItemSlot.gameObject) as GameObject;
                UIWidget_Slot_Item slot = itemSlotObject.GetComponent<UIWidget_Slot_Item>();
                slot.transform.parent = _Table_ItemList.transform;
                slot.transform.localScale = Vector3.one;
                slot.transform.localPosition = Vector3.zero;
                _ItemSlotList.Add(slot);
            }
            // The template is switched off after the clones are made, so it does not appear in the
            // table.
            _Prefab_ItemSlot.gameObject.SetActive(false);
            _Table_ItemList.Reposition();
        }

        public void OnButton_Acquire()
        {
            // Only the serial number is sent; the rewards are not read here.
            UIEventCallback.EventCall(UIEvent.MailAcceptGift, _Info.SN);
            Hide();
        }
    }
}
