/*
 * Stage picker that shows one instance dungeon at a time. OnAwakeUI caches the dungeon map groups
 * once. Init resolves the dungeon and its neighbours and calls UpdateUI. UpdateUI first rebuilds
 * the stage widgets and the _StageList lookup in UpdateIndun, then places markers for the user's
 * decks in UpdateTeamInfo, which needs that lookup. Prev and Next call Init again with a
 * neighbour's ID. Picking an unlocked stage raises UIEvent.DeckWorldMapSelected and hides the
 * dialog.
 */
using ExcelData;
using NetCommon;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupMisc/UIPopupDialog_StageSelect")]
    public class UIPopupDialog_StageSelect : UIPopupDialog
    {
        [SerializeField]
        private UIButton _Button_Prev;
        [SerializeField]
        private UIButton _Button_Next;
        [SerializeField]
        private UILabel _Label_IndunName;
        [SerializeField]
        private UILabel _Label_IndunDesc;
        [SerializeField]
        private GameObject _Group_IndunList_Root;
        [SerializeField]
        private UITexture _Sprite_StageBG;
        [SerializeField]
        private GameObject _Prefab_StageInfo;
        [SerializeField]
        private UIWidget_StageSelect_TeamInfo _Prefab_TeamInfo_CurrentDeck;
        [SerializeField]
        private UIWidget_StageSelect_TeamInfo _Prefab_TeamInfo_OtherDeck;

        private DeckInfo _DeckInfo;
        private int _IndunID;
        private IndunInfo _IndunInfo;
        private IndunInfo _IndunInfoNext;
        private IndunInfo _IndunInfoPrev;
        private Data_StageInstanceDungeon _StageIndunData;


        /// <summary>
        /// Map groups in child order; the group at index i belongs to dungeon ID i + 1.
        /// </summary>
        private List<GameObject> _Group_IndunList = new List<GameObject>();
        private List<UIWidget_StageSelect_TeamInfo> _TeamList = new List<UIWidget_StageSelect_TeamInfo>();
        /// <summary>
        /// Stage widgets of the shown dungeon keyed by stage ID, filled by UpdateIndun and read by
        /// UpdateTeamInfo.
        /// </summary>
        private Dictionary<int, UIWidget_StageSelect_StageInfo> _StageList = new Dictionary<int, UIWidget_StageSelect_StageInfo>();


        protected override void OnAwakeUI()
        {
            for (int i = 0; i < _Group_IndunList_Root.transform.childCount; ++i)
            {
                _Group_IndunList.Add(_Group_IndunList_Root.transform.GetChild(i).gameObject);
            }
        }

        public void Init(DeckInfo deckInfo, int indunID)
        {
            // ID 80000 is redirected to dungeon 1 before anything is looked up.
            if(indunID == 80000) { indunID = 1; }
            _IndunID = indunID;

            _IndunInfo = NetDataContainer.GetIndunInfo(_IndunID);
            // Neighbours are simply the ID plus and minus one; a null result hides the matching
            // arrow in UpdateUI.
            _IndunInfoNext = NetDataContainer.GetIndunInfo(_IndunID + 1);
            _IndunInfoPrev = NetDataContainer.GetIndunInfo(_IndunID - 1);
            _DeckInfo = deckInfo;
            _StageIndunData = DataManager.Data_StageInstanceDungeon.Find(_IndunID);

            UpdateUI();
        }

        public override void UpdateUI()
        {
            _Button_Prev.gameObject.SetActive(null != _IndunInfoPrev);
            _Button_Next.gameObject.SetActive(null != _IndunInfoNext);

            _Label_IndunName.text = DataManager.GetString(_StageIndunData.Name);
            _Label_IndunDesc.text = DataManager.GetString(_StageIndunData.Desc);
            Utililty.SetBigSprite(_Sprite_StageBG, "Big Icon Textures/StageMap/" + _StageIndunData.Id);

            // Order matters: UpdateTeamInfo indexes _StageList, which UpdateIndun clears and
            // refills.
            UpdateIndun();
            UpdateTeamInfo();
        }

        private void UpdateTeamInfo()
        {
            // Markers from the previous refresh are despawned first, so repeated refreshes or page
            // changes do not stack them.
            for (int i = 0; i < _TeamList.Count; ++i)
            {
                Entity.Despawn(_TeamList[i].transform);
            }
            _TeamList.Clear();

            List<DeckInfo> infoList = NetDataContainer.UserInfo.Deck_InfoList.DeckInfoList;
            Dictionary<int, List<DeckInfo>> mapInfoList = new Dictionary<int, List<DeckInfo>>();
            // Groups the user's decks in this dungeon by their most recent stage, so each stage
            // gets one marker listing all of its decks.
            for (int i = 0; i < infoList.Count; ++i)
            {
                if (_IndunID != infoList[i].IndunID) { continue; }
                if (mapInfoList.ContainsKey(infoList[i].RecentStageID) == false)
                {
                    mapInfoList.Add(infoList[i].RecentStageID, new List<DeckInfo>());
                }
                mapInfoList[infoList[i].RecentStageID].Add(infoList[i]);
            }

            foreach (var map in mapInfoList)
            {
                // The stage holding the deck this dialog was opened for gets the current-deck
                // marker, and every other occupied stage gets the other-deck one. Both receive
                // that deck and the stage's deck list.
                if (_DeckInfo.IndunID == _IndunID && _DeckInfo.RecentStageID == map.Key)
                {
                    // Every grouped RecentStageID needs a stage slot on the map; a missing key
                    // throws KeyNotFoundException.
                    CreateCurrentDeckTeamInfo(_StageList[map.Key].transform, map.Value);
                }
                else
                {
                    CreateOtherDeckTeamInfo(_StageList[map.Key].transform, map.Value);
                }
            }

            _Prefab_TeamInfo_CurrentDeck.gameObject.SetActive(false);
            _Prefab_TeamInfo_OtherDeck.gameObject.SetActive(false);
        }

        private void CreateCurrentDeckTeamInfo(Transform pivot, List<DeckInfo> deckList)
        {
            // The template is switched on only around the spawn and off again afterwards, so it
            // stays hidden in the dialog while the spawned marker is used.
            _Prefab_TeamInfo_CurrentDeck.gameObject.SetActive(true);
            GameObject obj = Entity.Spawn(_Prefab_TeamInfo_CurrentDeck.transform).gameObject;
            var teamInfo = obj.GetComponent<UIWidget_StageSelect_TeamInfo>();
            // Reparented under the stage slot, with unit scale and zero offset, so the marker sits
            // on the slot.
            teamInfo.transform.parent = pivot;
            teamInfo.transform.localScale = Vector3.one;
            teamInfo.transform.localPosition = Vector3.zero;
            teamInfo.Init(_DeckInfo, deckList);
            _Prefab_TeamInfo_CurrentDeck.gameObject.SetActive(false);
            _TeamList.Add(teamInfo);
        }

        private void CreateOtherDeckTeamInfo(Transform pivot, List<DeckInfo> deckList)
        {
            _Prefab_TeamInfo_OtherDeck.gameObject.SetActive(true);
            GameObject obj = Entity.Spawn(_Prefab_TeamInfo_OtherDeck.transform).gameObject;
            var teamInfo = obj.GetComponent<UIWidget_StageSelect_TeamInfo>();
            teamInfo.transform.parent = pivot;
            teamInfo.transform.localScale = Vector3.one;
            teamInfo.transform.localPosition = Vector3.zero;
            teamInfo.Init(_DeckInfo, deckList);
            _Prefab_TeamInfo_OtherDeck.gameObject.SetActive(false);
            _TeamList.Add(teamInfo);
        }

        private void UpdateIndun()
        {
            _StageList.Clear();

            GameObject indunRoot = null;
            for (int i = 0; i < _Group_IndunList.Count; ++i)
            {
                // Only the group for the current ID is shown. The ID must be between 1 and the
                // group count; otherwise indunRoot stays null and the FindChild call below throws.
                _Group_IndunList[i].SetActive(_IndunID == i + 1);
                if (_IndunID == i + 1)
                {
                    indunRoot = _Group_IndunList[i];
                }
            }

            // Each child of the "pivot" object is one stage slot, and its place among the children
            // gives the stage ID, so the third child is stage 3.
            Transform parent = indunRoot.transform.FindChild("pivot");
            if (null == parent) 
            {
                Debug.LogError("pivot을 찾을수 없습니다.");
                return;
            }

            for (int i = 0; i < parent.childCount; ++i)
            {
                UpdateStageInfo(parent.GetChild(i), i + 1);
            }
        }

        private void UpdateStageInfo(Transform pivot, int stageID)
        {
            UIWidget_StageSelect_StageInfo stageInfo = pivot.GetComponentInChildren<UIWidget_StageSelect_StageInfo>();

            // A widget already in the slot is reused; one is spawned only the first time a slot is
            // filled.
            if (null == stageInfo)
            {
                stageInfo = CreateStageInfo(pivot);
            }
            
            stageInfo.Init(this, DataManager.GetStageInfo<Data_StageInfo_Normal>(new TwoKey(_IndunID, stageID)));
            // Add would throw on a repeated stage ID. That cannot happen here because UpdateIndun
            // clears the dictionary before numbering the slots.
            _StageList.Add(stageID, stageInfo);
        }

        private UIWidget_StageSelect_StageInfo CreateStageInfo(Transform pivot)
        {
            _Prefab_StageInfo.gameObject.SetActive(true);
            GameObject obj = Entity.Spawn(_Prefab_StageInfo.transform).gameObject;
            var stageInfo = obj.GetComponent<UIWidget_StageSelect_StageInfo>();
            stageInfo.transform.parent = pivot;
            stageInfo.transform.localScale = Vector3.one;
            stageInfo.transform.localPosition = Vector3.zero;
            _Prefab_StageInfo.gameObject.SetActive(false);
            return stageInfo;
        }

        #region Event Methods
        protected override void OnAddContentsUpdater()
        {
            // The listener is registered with this gameObject as its key, and
            // OnRemoveContentsUpdater passes the same key to remove it.
            UIContentsUpdater.Add(Contents_Tutorial.Event.Event_ContentsUpdate, gameObject, OnEvent_Tutorial_ContentsUpdate);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        private void OnEvent_Tutorial_ContentsUpdate(params object[] args)
        {
            Contents_Tutorial.TutorialStep step = (Contents_Tutorial.TutorialStep)(int)args[0];
            int indunId = (int)args[1];
        }
        #endregion

        #region NGUI Button Methods
        public void OnButton_Prev()
        {
            // Keeps the same deck and rebuilds everything for the neighbouring dungeon.
            if (_IndunInfoPrev != null) { Init(_DeckInfo, _IndunInfoPrev.ID); }
        }

        public void OnButton_Next()
        {
            if(_IndunInfoNext != null) { Init(_DeckInfo, _IndunInfoNext.ID); }
        }

        public void OnButton_StageSelected(UIWidget_StageSelect_StageInfo stage)
        {
            // Clicks on locked stages are ignored and the dialog stays open.
            if(NetCommon.StateChecker.IsStageLock(_IndunID, stage._StageData.StageId)) { return; }

            UIEventCallback.EventCall(UIEvent.DeckWorldMapSelected, _DeckInfo, _IndunID, stage._StageData.StageId);
            Hide();
        }
        #endregion
    }
}
