/*
 * Lists the player's mail, with one spawned slot per entry. InitInfo hides the slot template and
 * fires a MailList request. The list is drawn when a Mail_List or Mail_AcceptGift contents event
 * arrives; the handler then reads the cached S2C_Mail_List and rebuilds the rows. Until the first
 * such event, _Info is null and UpdateUI draws nothing.
 */
using UnityEngine;
using NetCommon;
using ExcelData;


namespace UI
{
    [UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_PopupMail/UIPopupDialog_MailList")]
    public class UIPopupDialog_MailList : UIPopupDialog
    {
        [SerializeField]
        private GameObject _Widget_ItemSlot;
        [SerializeField]
        private UIGrid _Grid_MailList;

        private S2C_Mail_List _Info;

        public void InitInfo()
        {
            _Widget_ItemSlot.gameObject.SetActive(false);
            UIEventCallback.EventCall(UIEvent.MailList);
        }

        public override void UpdateUI()
        {
            CreateList();
        }

        private void CreateList()
        {
            if (_Info == null)
                return;

            // Old rows are cleared first so a refresh replaces the list instead of adding to it.
            RemoveAll();

            for (int i = 0; i < _Info.InfoList.Count; i++)
            {
                // Rows are spawned from the template and given this dialog as their parent.
                GameObject element = Entity.Spawn(_Widget_ItemSlot.transform).gameObject;
                UIWidget_MailList_Slot slot = element.GetComponent<UIWidget_MailList_Slot>();
                slot.transform.parent = _Grid_MailList.transform;
                slot.transform.localScale = Vector3.one;
                slot.transform.localPosition = Vector3.zero;
                slot.InitInfo(this, _Info.InfoList[i]);
            }
            // Hidden again after spawning so the template never shows as a row.
            _Widget_ItemSlot.gameObject.SetActive(false);
            _Grid_MailList.Reposition();
        }

        private void RemoveAll()
        {
            _Widget_ItemSlot.transform.parent = transform;
            // Child 0 is despawned once for each child counted before the loop, and DetachChildren
            // unparents anything still left.
            for (int i = 0, max = _Grid_MailList.transform.childCount; i < max; i++)
            {
                Entity.Despawn(_Grid_MailList.transform.GetChild(0));
            }
            _Grid_MailList.transform.DetachChildren();
             
        }        

        protected override void OnAddContentsUpdater()
        {
            UIContentsUpdater.Add(Contents_Mail.Event.Mail_List, gameObject, OnEvent_MailList);
            UIContentsUpdater.Add(Contents_Mail.Event.Mail_AcceptGift, gameObject, OnEvent_Mail_AcceptGift);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        #region Event Function
        public void OnEvent_MailList(params object[] args)
        {
            _Info = NetCommon.NetDataContainer.GetData<NetCommon.S2C_Mail_List>(NetCommon.PacketType.Mail_List);
            UpdateUI();
        }

        public void OnEvent_Mail_AcceptGift(params object[] args)
        {
            // Both events re-read the same cached list, so accepting a gift redraws the rows from
            // whatever the cache now holds.
            _Info = NetCommon.NetDataContainer.GetData<NetCommon.S2C_Mail_List>(NetCommon.PacketType.Mail_List);
            UpdateUI();
        }
        #endregion
    }
}
