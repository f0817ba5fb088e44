/*
 * Lists support-team candidates for a deck: first the player's other decks that hold heroes, then
 * friends' teams, each section under a title row with a count. Team rows are spawned copies of a
 * hidden template. The two title rows and two empty placeholders are single objects that are moved
 * in and out of the grid. UpdateUI clears the grid, rebuilds both sections in order and
 * repositions it. Picking a row calls back into OnTeamSelected, which raises the selection event
 * and closes.
 */
using System.Linq;
using UnityEngine;

namespace UI
{
    [UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_PopupBattleDeck/UIPopupDialog_BattleDeck_SelectSupportTeam")]
    public class UIPopupDialog_BattleDeck_SelectSupportTeam : UIPopupDialog
    {
        [SerializeField] private UIGridFreeSize _Grid;
        [SerializeField] private UIWidget_BattleDeck_SupportTeamInfo _Prefab_TeamInfo;
        [SerializeField] private GameObject _Prefab_TeamTitle_MyTeam;
        [SerializeField] private GameObject _Prefab_TeamTitle_FriendTeam;
        [SerializeField] private GameObject _Prefab_Empty_MyTeam;
        [SerializeField] private GameObject _Prefab_Empty_FriendTeam;

        /// <summary>
        /// This is the deck the support team is being chosen for. It is left out of the player's
        /// own list and passed along with the selection.
        /// </summary>
        private NetCommon.DeckInfo _DeckInfo;

        protected override void OnAwakeUI()
        {
            base.OnAwakeUI();

            // Moving the fixed objects under the dialog keeps them out of the grid until a section
            // needs them.
            _Prefab_TeamInfo.transform.parent = transform;
            _Prefab_TeamTitle_MyTeam.transform.parent = transform;
            _Prefab_TeamTitle_FriendTeam.transform.parent = transform;
            _Prefab_Empty_MyTeam.transform.parent = transform;
            _Prefab_Empty_FriendTeam.transform.parent = transform;
        }

        public void InitInfo(NetCommon.DeckInfo info)
        {
            _DeckInfo = info;

            UpdateUI();
        }

        public override void UpdateUI()
        {
            // Nothing is drawn until InitInfo supplies a deck.
            if (_DeckInfo == null)
                return;

            RemoveTeam();

            CreateMyTeam();
          
            CreateFriendTeam();

            _Grid.Reposition();
        }

        private void RemoveTeam()
        {
            // The fixed title and placeholder objects are pulled back to the dialog and hidden
            // first, so the despawn loop below reaches only spawned team rows.
            _Prefab_TeamInfo.transform.parent = transform;
            _Prefab_TeamTitle_MyTeam.transform.parent = transform;
            _Prefab_TeamTitle_FriendTeam.transform.parent = transform;
            _Prefab_Empty_MyTeam.transform.parent = transform;
            _Prefab_Empty_FriendTeam.transform.parent = transform;
           
            _Prefab_TeamInfo.gameObject.SetActive(false);
            _Prefab_TeamTitle_MyTeam.gameObject.SetActive(false);
            _Prefab_TeamTitle_FriendTeam.gameObject.SetActive(false);
            _Prefab_Empty_MyTeam.gameObject.SetActive(false);
            _Prefab_Empty_FriendTeam.gameObject.SetActive(false);

            // 전체 삭제
            var count = _Grid.transform.childCount;
            // Each pass despawns the current first child, count times. DetachChildren then
            // unparents anything still under the grid.
            for (int i = 0; i < count; i++)
            {
                Entity.Despawn(_Grid.transform.GetChild(0));
            }

            _Grid.transform.DetachChildren();
        }

        private void CreateMyTeam()
        {
            var TeamList = NetCommon.NetDataContainer.UserInfo.Deck_InfoList.DeckInfoList;

            int OwnDeckCount = 0;
            // With a single deck there is nothing else to offer, so the count stays 0. Decks
            // without heroes and the current deck are skipped. For example, three decks, one of
            // them current and one empty, give a count of 1.
            if(TeamList.Count > 1)
            {
                for(int i=0; i< TeamList.Count; ++i)
                {
                    if (TeamList[i].HeroCount() <= 0)
                        continue;

                    if (TeamList[i] != _DeckInfo)
                        ++OwnDeckCount;
                }
            }
            CreateMyTeamTitle(string.Format(ExcelData.DataManager.GetString("IDS_TEAMHELP_title_2") , OwnDeckCount));

            // 나의 팀
            if (TeamList.Count > 1)  // 자신의 덱만 있으면 비워둔다
            {
                for (int i=0; i< TeamList.Count; ++i)
                {
                    if (TeamList[i].HeroCount() <= 0)
                        continue;

                    if( TeamList[i] != _DeckInfo )
                        CreateTeamInfoByDeck(TeamList[i]);
                }

            }

            // When no deck qualifies, the empty placeholder goes under the title.
            if(OwnDeckCount == 0)
                CreateMyTeamEmpty();

        }

        private void CreateFriendTeam()
        {
            // Without a friend list, the section shows a zero count and the empty placeholder. A
            // list that exists but is empty shows the title with 0 and no placeholder.
            if(NetCommon.NetDataContainer.UserInfo.FriendInfo_List == null)
            {
                CreateFriendTeamTitle(string.Format(ExcelData.DataManager.GetString("IDS_TEAMHELP_title_3"), 0));
                CreateFriendTeamEmpty();
                return;
            }          

            // 친구
            var FriendList = NetCommon.NetDataContainer.UserInfo.FriendInfo_List.FriendList;
            CreateFriendTeamTitle(string.Format(ExcelData.DataManager.GetString("IDS_TEAMHELP_title_3"), FriendList.Count));
            for (int i = 0; i < FriendList.Count; ++i)
            {       
                CreateTeamInfoByFriendInfo(FriendList[i]);
            }
        }


   
        private void CreateTeamInfoByDeck(NetCommon.DeckInfo deck)
        {
            // The template is switched on only for the Spawn call and off again after it, so the
            // template itself stays hidden.
            _Prefab_TeamInfo.gameObject.SetActive(true);

            var go = Entity.Spawn(_Prefab_TeamInfo.transform).gameObject;
            go.transform.parent = _Grid.transform;
            // Setting parent keeps world scale, so the local scale is reset to match the grid.
            go.transform.localScale = Vector3.one;          

            var Info = go.GetComponent<UIWidget_BattleDeck_SupportTeamInfo>();
            Info.InitByDeckInfo(this, deck);
            _Prefab_TeamInfo.gameObject.SetActive(false);
        }

        private void CreateTeamInfoByFriendInfo(NetCommon.FriendInfo info)
        {
            _Prefab_TeamInfo.gameObject.SetActive(true);

            var go = Entity.Spawn(_Prefab_TeamInfo.transform).gameObject;
            go.transform.parent = _Grid.transform;
            go.transform.localScale = Vector3.one;           

            var Info = go.GetComponent<UIWidget_BattleDeck_SupportTeamInfo>();
            Info.InitByFriendInfo(this, info);

            _Prefab_TeamInfo.gameObject.SetActive(false);
        }

        private void CreateMyTeamTitle(string msg)
        {
            // The single title object is reused rather than copied, so calling this again only
            // rewrites its text.
            _Prefab_TeamTitle_MyTeam.gameObject.SetActive(true);
            _Prefab_TeamTitle_MyTeam.transform.parent = _Grid.transform;
            _Prefab_TeamTitle_MyTeam.transform.localScale = Vector3.one;

            var Title = _Prefab_TeamTitle_MyTeam.GetComponentInChildren<UILabel>();
            Title.text = msg;
        }

        private void CreateFriendTeamTitle(string msg)
        {
            _Prefab_TeamTitle_FriendTeam.gameObject.SetActive(true);
            _Prefab_TeamTitle_FriendTeam.transform.parent = _Grid.transform;
            _Prefab_TeamTitle_FriendTeam.transform.localScale = Vector3.one;

            var Title = _Prefab_TeamTitle_FriendTeam.GetComponentInChildren<UILabel>();
            Title.text = msg;
        }

        /// <summary>
        /// Like the titles, the placeholder is one object moved into the grid, not a copy.
        /// </summary>
        private void CreateMyTeamEmpty()
        {
            _Prefab_Empty_MyTeam.gameObject.SetActive(true);
            _Prefab_Empty_MyTeam.transform.parent = _Grid.transform;
            _Prefab_Empty_MyTeam.transform.localScale = Vector3.one;
        }

        private void CreateFriendTeamEmpty()
        {
            _Prefab_Empty_FriendTeam.gameObject.SetActive(true);
            _Prefab_Empty_FriendTeam.transform.parent = _Grid.transform;
            _Prefab_Empty_FriendTeam.transform.localScale = Vector3.one;
        }

        public void OnTeamSelected(UIWidget_BattleDeck_SupportTeamInfo team)
        {
            // A row holds either a deck or a friend, and the deck case is checked first. The
            // unused argument is sent as null, and a row with neither does nothing.
            if(team._DeckInfo != null)
            {
                UIEventCallback.EventCall(UIEvent.DeckSelectSupportTeam, _DeckInfo, team._DeckInfo, null);
                Hide();
            }
            else if(team._FriendInfo != null)
            {
                UIEventCallback.EventCall(UIEvent.DeckSelectSupportTeam, _DeckInfo, null, team._FriendInfo);
                Hide();
            }
        }
    }
}
