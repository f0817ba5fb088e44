/*
 * Shows one row of the friend dialog: a friend's nickname, battle power and hero slots, plus one
 * action button chosen by Mode. InitByFriendInfo stores the friend, the mode and the owning
 * dialog, fills the labels and buttons, then rebuilds the hero slots. ChangeMode refreshes only
 * the labels and buttons. Button handlers raise UI events carrying the friend's UID, or the
 * nickname for an add request; the server work and the list refresh are left to other handlers.
 */
using UnityEngine;
using System;
using ExcelData;
using NetCommon;
using System.Collections.Generic;

namespace UI
{
    public class UIWidget_FriendInfo : UIWidgetBase
    {
        [SerializeField]
        UILabel _Label_NickName;
        [SerializeField]
        UILabel _Label_BattlePower;
        
        [SerializeField]
        UIGrid _Grid_HeroList;
        [SerializeField]
        GameObject _Prefab_HeroListPrefab;

        [SerializeField]
        UIButton _Button_Gift; // 선물버튼
        [SerializeField]
        UIButton _Button_Remove; // 삭제버튼
        [SerializeField]
        UIButton _Button_AddRequest; // 친구용 신청 버튼
        [SerializeField]
        UIButton _Button_RecvRequestCommit; // 친구 신청왔을 경우에 수락 버튼
        [SerializeField]
        UIButton _Button_SendRequestCancel; // 친구 신청 보냈을 경우에 취소 버튼


        UIPopupDialog_Friend _ParentDlg;


        [NonSerialized]
        public FriendInfo _FriendInfo;      // 현재 창에서 보여지는 친구 정보
        [NonSerialized]
        public DeckInfo _DeckInfo;          // 현재 창에서 보여주는 정보가 추천 목록일 경우

        public enum Mode
        {
            Button_Gift,
            Button_Remove,
            Button_AddRequest,
            Button_RecvRequestCommit,
            Button_SendRequestCancel,
        }
        /// <summary>
        /// Exactly one of the five action buttons is visible: the one matching this value.
        /// </summary>
        Mode _Mode;                         // 친구 위젯의 상태

        List<UIWidget_Slot_Hero> _HeroList = new List<UIWidget_Slot_Hero>(); // 친구 위젯 안의 보여주는 용 영웅 리스트

        public void InitByFriendInfo(UIPopupDialog_Friend dlg, FriendInfo friendInfo, Mode mode)
        {
            _Mode = mode;
            _ParentDlg = dlg;
            _FriendInfo = friendInfo;
            // Cleared so that a row built from a FriendInfo carries no deck info.
            _DeckInfo = null;

            UpdateUI();

            CreateFriendInfoList();
        }

        public override void UpdateUI()
        {
            _Label_NickName.text = _FriendInfo.NickName;
            _Label_BattlePower.text = _FriendInfo.BattlePower.ToString("N0");

            _Button_Gift.gameObject.SetActive(_Mode == Mode.Button_Gift);
            _Button_Remove.gameObject.SetActive(_Mode == Mode.Button_Remove);
            _Button_AddRequest.gameObject.SetActive(_Mode == Mode.Button_AddRequest);
            _Button_RecvRequestCommit.gameObject.SetActive(_Mode == Mode.Button_RecvRequestCommit);
            _Button_SendRequestCancel.gameObject.SetActive(_Mode == Mode.Button_SendRequestCancel);


            // 선물보내기는 하루 한번만 가능하게
            if (_Mode == Mode.Button_Gift)
            {
                // A gift is allowed again only if the last send came before one day prior to
                // GetSystemResetTime(). For example, a reset time of 05:00 sets the cutoff at
                // 05:00 the day before. A RecentSendTimeSec of 0 means never sent, and the gift
                // is allowed.
                DateTime resetTime = Utililty.GetSystemResetTime().AddDays(-1);

                DateTime sendtime = UnixDateTimeHelper.FromUnixTime(_FriendInfo.RecentSendTimeSec);

                bool enable = _FriendInfo.RecentSendTimeSec <= 0 || sendtime < resetTime;

                // Outside gift mode the gift button is hidden, so this enable state matters only
                // while that button shows.
                Utililty.SetButtonEnable( enable , _Button_Gift);
            }
        }

        public void ChangeMode(Mode mode)
        {
            _Mode = mode;
            UpdateUI();
        }

        /// <summary>
        /// Slots from an earlier build are despawned and the grid is detached before new slots
        /// spawn, so calling this again does not duplicate heroes.
        /// </summary>
        void CreateFriendInfoList()
        {
            List<NetCommon.FriendHeroInfo> heroInfoList = _FriendInfo.HeroInfoList;

            //기본 정보 삭제
            for(int i = 0; i < _HeroList.Count; ++i)
            {
                Entity.Despawn(_HeroList[i].transform);
            }
            _HeroList.Clear();
            _Grid_HeroList.transform.DetachChildren();

            // The template is active only during spawning, so clones start active. It is then
            // hidden so it never appears in the grid.
            _Prefab_HeroListPrefab.SetActive (true);

            List<NetCommon.HeroInfo> userinfoList = NetCommon.NetDataContainer.UserInfo.Hero_InfoList.HeroList;
            for (int i = 0; i < heroInfoList.Count; i++)
            {
                GameObject go = Entity.Spawn(_Prefab_HeroListPrefab.transform).gameObject;
                UIWidget_Slot_Hero slot = go.GetComponent<UIWidget_Slot_Hero>();

                // Each slot is parented to the grid and has its scale and position reset before
                // Init. Reposition lays the slots out once all of them exist.
                slot.transform.parent = _Grid_HeroList.transform;
                slot.transform.localScale = Vector3.one;
                slot.transform.localPosition = Vector3.zero;
                slot.Init(heroInfoList[i]);

                _HeroList.Add(slot);
            }

            _Prefab_HeroListPrefab.SetActive (false);

            _Grid_HeroList.Reposition();
        }


        public void OnButton_Gift()
        {
            UIEventCallback.EventCall(UIEvent.Friend_SendGift, _FriendInfo.FriendUID);
        }

        public void OnButton_Remove()
        {
			UIEventCallback.EventCall(UIEvent.Friend_Remove, _FriendInfo.FriendUID);
        }

        public void OnButton_AddFriendRequest()
        {			
            // The add request passes the nickname, as the search popup does with typed text. The
            // completion popup opens right after the event is raised, without waiting for a server
            // reply.
            UIEventCallback.EventCall(UIEvent.Friend_AddRequest, _FriendInfo.NickName);
            
            UIScreen_SystemPopup.PopupFriend_AddFriendReqComplete( () =>
            {

            });
        }

        public void OnButton_RequestSummit()
        {			
			UIEventCallback.EventCall(UIEvent.Friend_AddSummit, _FriendInfo.FriendUID);

            // The confirmation opens right after the accept event is raised, with the friend's
            // nickname in its text.
            string title = ExcelData.DataManager.GetString( "IDS_FRIENDS_title_9");
            string desc = string.Format(ExcelData.DataManager.GetString( "IDS_FRIENDS_title_15"), _FriendInfo.NickName);
            UIScreen_SystemPopup.instance.ShowDialog_Confirm(title, desc, () =>{});
        }
    }
}
