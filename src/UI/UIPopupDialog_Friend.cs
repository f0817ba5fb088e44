/*
 * Runs a friend dialog with three tabs that each rebuild one shared grid from lists in
 * NetDataContainer.UserInfo.FriendInfo_List: current friends, recommendations, and received plus
 * sent requests. UpdateUI activates the group for _TabType and calls the matching builder. Each
 * builder sets the scroll clip region, clears the grid through RemoveTeam, spawns one
 * UIWidget_FriendInfo row per entry from a hidden template, and repositions the grid. Tab buttons
 * only change _TabType and call UpdateUI. The friend events registered in OnAddContentsUpdater
 * also call UpdateUI, so each such event rebuilds the visible tab from scratch.
 */
using UnityEngine;
using NetCommon;
using System;
using System.Collections.Generic;

namespace UI
{    
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupFriend/UIPopupDialog_Friend")]
    public class UIPopupDialog_Friend : UIPopupDialog
    {
        [SerializeField]
        UIGridFreeSize  _Grid;
        [SerializeField]
        UIWidget_FriendInfo _Prefab_TeamInfo;
        [SerializeField]
        GameObject _Prefab_InfoTitle;
        [SerializeField]
        UILabel _Label_FriendList_Count;

        [SerializeField]
        UIButton _Button_FriendList_Edit;
        [SerializeField]
        UIButton _Button_FriendList_Gift;

        [SerializeField]
        GameObject[] _GroupList;

        [SerializeField]
        UIPanel _ScrollPanel;
        [SerializeField]
        float _ResizeViewHeight = 30;
        /// <summary>
        /// _InitViewRange is the clip region taken from the scene on awake. _RquestViewRange is the
        /// taller region, used only by the request tab.
        /// </summary>
        Vector4 _InitViewRange;
        Vector4 _RquestViewRange;

        TabType _TabType;

        /// <summary>
        /// These values double as indices into _GroupList, so the array order set in the inspector
        /// must follow FriendList, FriendAdd, FriendRequest.
        /// </summary>
        public enum TabType
        {
            FriendList = 0,
            FriendAdd,
            FriendRequest,
        }
        
        protected override void OnAwakeUI()
        {
            _InitViewRange = _ScrollPanel.baseClipRegion;

            // baseClipRegion holds center x, center y, width and height. Raising the center by
            // _ResizeViewHeight and growing the height by twice that keeps the bottom edge fixed
            // and extends the top. For example, with center y 0, height 600 and a value of 30, the
            // span goes from -300..300 to -300..360.
            _RquestViewRange = _InitViewRange;
            _RquestViewRange.y += _ResizeViewHeight;
            _RquestViewRange.w += _ResizeViewHeight * 2;
        }

        public void InitInfo()
        {     
            UpdateUI();
            _TabType = TabType.FriendList;
        }

        public override void UpdateUI()
        {
            for (int i = 0; i < _GroupList.Length; ++i)
            {
                _GroupList[i].SetActive(false);
            }
            // Every group is hidden first, so only the one indexed by _TabType stays active.
            _GroupList[(int)_TabType].SetActive(true);

            if(_TabType == TabType.FriendList)
            {
                UpdateFriendList();
            }
            else if (_TabType == TabType.FriendAdd)
            {
                UpdateFriendAdd();
            }
            else if (_TabType == TabType.FriendRequest)
            {
                UpdateFriendRequest();
            }
        }

        void UpdateFriendList()
        {
            _ScrollPanel.baseClipRegion = _InitViewRange;
            RemoveTeam();

            List<FriendInfo> list = NetDataContainer.UserInfo.FriendInfo_List.FriendList;
            for (int i = 0; i < list.Count; i++)
            {                
                CreateTeamInfo(list[i], UIWidget_FriendInfo.Mode.Button_Gift);
            }
            _Grid.Reposition();
            // All three builders assign this same reset callback, each replacing the previous one.
            _Grid.onReposition = () => { _ScrollPanel.GetComponent<UIScrollView>().ResetPosition(); };

            // The format string receives the current friend count and the fixed number 30.
            _Label_FriendList_Count.text = string.Format(ExcelData.DataManager.GetString("IDS_FRIENDS_title_5"), NetDataContainer.UserInfo.FriendInfo_List.FriendList.Count, 30);

            // Rebuilding the list always returns the header to gift mode: the edit button shows
            // and the gift-mode button hides, matching the Button_Gift rows just created.
            _Button_FriendList_Edit.gameObject.SetActive(true);
            _Button_FriendList_Gift.gameObject.SetActive(false);
        }

        void UpdateFriendAdd()
        {
            _ScrollPanel.baseClipRegion = _InitViewRange;
            RemoveTeam();

            List<FriendInfo> list = NetDataContainer.UserInfo.FriendInfo_List.FriendRecommendation;
            for (int i = 0; i < list.Count; i++)
            {
                CreateTeamInfo(list[i], UIWidget_FriendInfo.Mode.Button_AddRequest);
            }
            _Grid.Reposition();
            _Grid.onReposition = () => { _ScrollPanel.GetComponent<UIScrollView>().ResetPosition(); };
        }

        void UpdateFriendRequest()
        {
            // Only this tab switches to the taller region. The other tabs restore the initial one,
            // so leaving this tab undoes the change.
            _ScrollPanel.baseClipRegion = _RquestViewRange;
            RemoveTeam();

            // Received requests come first, under their own title and with accept buttons. Sent
            // requests follow under a second title with cancel buttons, and each title shows its
            // list's count in parentheses.
            CreateTitle(string.Format(ExcelData.DataManager.GetString("IDS_FRIENDS_title_7") + " ({0})", NetDataContainer.UserInfo.FriendInfo_List.FriendRecvList.Count));
            List<FriendInfo> list = NetDataContainer.UserInfo.FriendInfo_List.FriendRecvList;
            for (int i = 0; i < list.Count; i++)
            {
                CreateTeamInfo(list[i], UIWidget_FriendInfo.Mode.Button_RecvRequestCommit);
            }

            CreateTitle(string.Format(ExcelData.DataManager.GetString("IDS_FRIENDS_title_8") + " ({0})", NetDataContainer.UserInfo.FriendInfo_List.FriendReqList.Count));
            List<FriendInfo> list2 = NetDataContainer.UserInfo.FriendInfo_List.FriendReqList;
            for (int i = 0; i < list2.Count; i++)
            {
                CreateTeamInfo(list2[i], UIWidget_FriendInfo.Mode.Button_SendRequestCancel);
            }

            _Grid.Reposition();
			_Grid.onReposition = () => { _ScrollPanel.GetComponent<UIScrollView>().ResetPosition(); };
        }

        void RemoveTeam()
        {
            // The templates are moved back under the dialog and hidden, so the loop below, which
            // despawns grid children, cannot reach them.
            _Prefab_TeamInfo.transform.parent = transform;
            _Prefab_InfoTitle.transform.parent = transform;
            _Prefab_TeamInfo.gameObject.SetActive(false);
            _Prefab_InfoTitle.gameObject.SetActive(false);

            int childCount = _Grid.transform.childCount;
            // Each pass despawns the child at index 0, repeating once for each child counted
            // before the loop. DetachChildren then unparents anything still attached, so the grid
            // starts empty.
            for (int i = 0; i < childCount; ++i)
            {
                Entity.Despawn(_Grid.transform.GetChild(0));
            }
            _Grid.transform.DetachChildren();
        }

        void CreateTeamInfo(FriendInfo info, UIWidget_FriendInfo.Mode mode)
        {
            // The template is active only while it is cloned, so the spawned copy starts active.
            // It is then hidden again so it never shows as a row itself.
            _Prefab_TeamInfo.gameObject.SetActive(true);
            GameObject go = Entity.Spawn(_Prefab_TeamInfo.transform).gameObject;
            go.transform.parent = _Grid.transform;
            go.transform.localScale = Vector3.one;

            UIWidget_FriendInfo fi = go.GetComponent<UIWidget_FriendInfo>();
            fi.InitByFriendInfo(this, info, mode);

            _Prefab_TeamInfo.gameObject.SetActive(false);
        }

        void CreateTitle(string title)
        {
            _Prefab_InfoTitle.gameObject.SetActive(true);
            GameObject go = Entity.Spawn(_Prefab_InfoTitle.transform).gameObject;
            go.transform.parent = _Grid.transform;
            go.transform.localScale = Vector3.one;
            UILabel label = go.GetComponentInChildren<UILabel>();
            label.text = title;
            _Prefab_InfoTitle.gameObject.SetActive(false);
        }

        public void OnTabButton_FriendInfo()
        {
            _TabType = TabType.FriendList;
            UpdateUI();
        }

        public void OnTabButton_FriendAdd()
        {
            _TabType = TabType.FriendAdd;
            UpdateUI();
        }

        public void OnTabButton_FriendRequest()
        {
            _TabType = TabType.FriendRequest;
            UpdateUI();
        }

        /// <summary>
        /// Switches every row in the grid to remove mode and swaps which header button shows, and
        /// OnButton_FriendGiftMode reverses both. Rows created by a later rebuild come back in gift
        /// mode.
        /// </summary>
        public void OnButton_FriendEditMode()
        {
            _Button_FriendList_Edit.gameObject.SetActive(false);
            _Button_FriendList_Gift.gameObject.SetActive(true);

            int childCount = _Grid.transform.childCount;
            for (int i = 0; i < childCount; ++i)
            {
                _Grid.transform.GetChild(i).GetComponent<UIWidget_FriendInfo>().ChangeMode(UIWidget_FriendInfo.Mode.Button_Remove);
            }
        }

        public void OnButton_FriendGiftMode()
        {
            _Button_FriendList_Edit.gameObject.SetActive(true);
            _Button_FriendList_Gift.gameObject.SetActive(false);

            int childCount = _Grid.transform.childCount;
            for (int i = 0; i < childCount; ++i)
            {
                _Grid.transform.GetChild(i).GetComponent<UIWidget_FriendInfo>().ChangeMode(UIWidget_FriendInfo.Mode.Button_Gift);
            }
        }

        public void OnButton_FriendFind()
        {
            UIScreen_Popup.Show<UIPopupDialog_FriendFind>("UIPopupDialog_FriendFind", false, (dlg) =>
            {

            });                    
        }

        public void OnButton_FriendFacebook()
        {
            // Without a Facebook manager instance, the call only logs an error.
            if (null == FBManager.instance)
            {
                Debug.LogError("페이스북 매니저 없음");
                return;
            }

            if (FBManager.instance.IsLogin())
            {
                FBManager.instance.AppInvite();
            }
            else
            {
                // The completion callback is set before Login, so the invite starts once login
                // finishes. This replaces any earlier OnLoginComplete handler.
                FBManager.instance.OnLoginComplete = () =>
                {
                    OnFacebook_LoginComplete();
                };
                FBManager.instance.Login();
            }
        }

        void OnFacebook_LoginComplete()
        {
            FBManager.instance.AppInvite();
        }

        protected override void OnAddContentsUpdater()
        {
            // All six friend events go to the same handler, which rebuilds whichever tab is
            // current.
            UIContentsUpdater.Add(Contents_Friend.Event.Friend_List, gameObject, OnEvent_FriendUpdate);
            UIContentsUpdater.Add(Contents_Friend.Event.Friend_AddRequest, gameObject, OnEvent_FriendUpdate);
            UIContentsUpdater.Add(Contents_Friend.Event.Friend_AddSummit, gameObject, OnEvent_FriendUpdate);
            UIContentsUpdater.Add(Contents_Friend.Event.Friend_AddReject, gameObject, OnEvent_FriendUpdate);
            UIContentsUpdater.Add(Contents_Friend.Event.Friend_Remove, gameObject, OnEvent_FriendUpdate);
            UIContentsUpdater.Add(Contents_Friend.Event.Friend_SendGift, gameObject, OnEvent_FriendUpdate);

        }

        protected override void OnRemoveContentsUpdater()
        {
            // Removes every handler registered for this game object in one call.
            UIContentsUpdater.Remove(gameObject);

        }

        public void OnEvent_FriendUpdate(params object[] args)
        {
            UpdateUI();
        }
    }
}
