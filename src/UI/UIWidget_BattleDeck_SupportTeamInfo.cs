/*
 * Renders one selectable team row in the support-team dialog, built from either a friend's team or
 * one of the player's own decks. Each Init method sets one source, clears the other and redraws.
 * UpdateUI takes the friend path when no deck is set. Hero slots are spawned from a hidden
 * template into a grid and tracked in a list, so the next redraw despawns them. Pressing the row
 * hands the widget itself back to the owning dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using ExcelData;
using NetCommon;

namespace UI
{
    public class UIWidget_BattleDeck_SupportTeamInfo : UIWidgetBase
    {
        [SerializeField] private UIGrid _Grid_HeroList;
        [SerializeField] private GameObject _Prefab_HeroListPrefab;
        [SerializeField] private UILabel _Label_TeamName;
        [SerializeField] private UILabel _Label_BattlePower;

        private UIPopupDialog_BattleDeck_SelectSupportTeam _ParentDlg;

        /// <summary>
        /// These fields are public so the owning dialog can read them on selection, and
        /// NonSerialized keeps Unity from serializing them. After an Init call, at most one of them
        /// is non-null.
        /// </summary>
        [System.NonSerialized]
        public NetCommon.FriendInfo _FriendInfo = null;
        [System.NonSerialized]
        public NetCommon.DeckInfo _DeckInfo = null;

        /// <summary>
        /// Holds the slots this widget spawned, so clearing despawns those and nothing else.
        /// </summary>
        private List<UIWidget_Slot_Hero> _HeroList = new List<UIWidget_Slot_Hero>();

        public void InitByFriendInfo(UIPopupDialog_BattleDeck_SelectSupportTeam dlg , NetCommon.FriendInfo friendInfo)
        {
            _ParentDlg = dlg;
            _FriendInfo = friendInfo;
            _DeckInfo = null;

            UpdateUI();
        }

        public void InitByDeckInfo(UIPopupDialog_BattleDeck_SelectSupportTeam dlg, NetCommon.DeckInfo deckInfo)
        {
            _ParentDlg = dlg;
            _DeckInfo = deckInfo;
            _FriendInfo = null;

            UpdateUI();
        }
        public override void UpdateUI()
        {
            if(_DeckInfo == null)
            {
                _Label_TeamName.text = _FriendInfo.NickName;
                _Label_BattlePower.text = _FriendInfo.BattlePower.ToString("N0");

                CreateHeroInfoSlot(_FriendInfo.HeroInfoList);
            }
            else
            {
                // Deck IDs are shown one-based, so ID 0 displays as team 1. Battle power uses the
                // N0 format, so 12345 becomes 12,345 with the current culture's group separator.
                _Label_TeamName.text = string.Format(ExcelData.DataManager.GetString("IDS_TEAM_title_1") , _DeckInfo.ID + 1);
                _Label_BattlePower.text = GetDeckBattlePower(_DeckInfo).ToString("N0");

                CreateHeroInfoSlot(_DeckInfo);
            }
        
        }
        /// <summary>
        /// Adds up CalcBattlePower over the stats of each hero in the deck, skipping ids of zero or
        /// below. A null deck yields 0.
        /// </summary>
        private int GetDeckBattlePower(NetCommon.DeckInfo info)
        {
            int BattlePower = 0;

            if (info == null)
                return 0;

            for (int h = 0; h < info.HeroIdList.Length; h++)
            {
                if (info.HeroIdList[h] <= 0)
                    continue;

                var heroInfo = NetCommon.NetDataContainer.GetHeroInfo(info.HeroIdList[h]);

                var stat = NetCommon.HeroStat.GetHeroStat(heroInfo, NetCommon.NetDataContainer.Item_InfoList, true);
                BattlePower += NetCommon.Stat.CalcBattlePower(stat);
            }

            return BattlePower;
        }
        public void OnButton_Select()
        {
            // The dialog reads _DeckInfo or _FriendInfo from this widget to decide what to report.
            _ParentDlg.OnTeamSelected(this);
        }

        private void CreateHeroInfoSlot(List<NetCommon.FriendHeroInfo> HeroInfoList)
        {
            // 전체 삭제
            for (int i = 0; i < _HeroList.Count; i++)
            {
                Entity.Despawn(_HeroList[i].transform);
            }
            _HeroList.Clear();
            _Grid_HeroList.transform.DetachChildren();

            _Prefab_HeroListPrefab.SetActive(true);
            var userHeroList = NetCommon.NetDataContainer.UserInfo.Hero_InfoList.HeroList;

            // A slot is spawned for every friend hero entry with no filtering, unlike the deck
            // overload, which skips empty ids.
            for (int i = 0; i < HeroInfoList.Count; i++)
            {              
                var go = Entity.Spawn(_Prefab_HeroListPrefab.transform).gameObject;
                var pref = go.GetComponent<UIWidget_Slot_Hero>();
                pref.transform.parent = _Grid_HeroList.transform;
                pref.transform.localScale = Vector3.one;
                pref.transform.localPosition = Vector3.zero;

                pref.Init(HeroInfoList[i]);

                _HeroList.Add(pref);
            }
            _Prefab_HeroListPrefab.SetActive(false);
            _Grid_HeroList.Reposition();
        }

        private void CreateHeroInfoSlot(NetCommon.DeckInfo DeckInfo)
        {
            // 전체 삭제
            for (int i = 0; i < _HeroList.Count; i++)
            {
                Entity.Despawn(_HeroList[i].transform);
            }
            _HeroList.Clear();
            _Grid_HeroList.transform.DetachChildren();

            _Prefab_HeroListPrefab.SetActive(true);
            
            for (int i = 0; i < DeckInfo.HeroIdList.Length; i++)
            {
                // Ids of zero or below mark empty deck positions and get no slot.
                if (DeckInfo.HeroIdList[i] <= 0)
                    continue;

                var heroInfo = NetCommon.NetDataContainer.GetHeroInfo(DeckInfo.HeroIdList[i]);

                var go = Entity.Spawn(_Prefab_HeroListPrefab.transform).gameObject;           
                var pref = go.GetComponent<UIWidget_Slot_Hero>();
                pref.transform.parent = _Grid_HeroList.transform;
                // Local scale and position are reset after reparenting, because setting parent
                // keeps world values.
                pref.transform.localScale = Vector3.one;
                
                pref.transform.localPosition = Vector3.zero;

                pref.Init(heroInfo);

                _HeroList.Add(pref);
            }
            _Prefab_HeroListPrefab.SetActive(false);
            _Grid_HeroList.Reposition();
        }
    }
}
