/*
 * Shows the four hero slots of one battle deck as widgets cloned from a template object under a
 * grid. InitDeckInfo builds the widgets on its first call and refills the same widgets on later
 * calls. A hero-change event refreshes one slot and then every widget. A stage-start event reloads
 * all four slots from the stored deck and updates the block button, which covers the list in arena
 * stages outside camp mode.
 */
using ExcelData;
using NetCommon;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_BattleDeck/UIDialog_BattleDeck_HeroList")]
    public class UIDialog_BattleDeck_HeroList : UIDialogBase
    {
        [SerializeField]
        private UIGrid _Grid_List;
        [SerializeField]
        private GameObject _ScrollObject;
        [SerializeField]
        private UIButton _Button_BlockHeroList;

        private DeckInfo _DeckInfo;
        /// <summary>
        /// Indexed by slot number 0 to 3 and filled only once, by CreateDeckInfoList. ChangeInfo,
        /// UpdateDeckInfoList and ShowHeroInfoByIndex all index it by slot, so they assume all four
        /// widgets already exist.
        /// </summary>
        private List<UIWidget_BattleDeck_HeroListInfo> _HeroSlotList = new List<UIWidget_BattleDeck_HeroListInfo>();

        protected override void OnAddContentsUpdater()
        {
            UIContentsUpdater.Add(Contents_Hero.Event.Hero_Change, gameObject, OnEvent_BattleDeck_Hero_Change);
            UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_StageStart, gameObject, OnEvent_BattleDeck_RPG_StageStart);
            UIContentsUpdater.Add(Contents_Tutorial.Event.Event_ContentsUpdate, gameObject, OnEvent_Tutorial_ContentsUpdate);
        }

        protected override void OnRemoveContentsUpdater()
        {
            // Removing by game object drops all three handlers registered in OnAddContentsUpdater
            // at once.
            UIContentsUpdater.Remove(this.gameObject);
        }

        protected override void OnShowUI()
        {
            base.OnShowUI();
        }

        protected override void OnHideUI()
        {
            base.OnHideUI();
        }

        private void OnEvent_Tutorial_ContentsUpdate(params object[] args)
        {
            Contents_Tutorial.TutorialStep tutorialState = (Contents_Tutorial.TutorialStep)args[0];
            int nextState = (int)args[1];
        }

        private void OnEvent_BattleDeck_Hero_Change(params object[] args)
        {
			// args[1] is the slot index and args[2] the new hero id; args[0] is not read.
			// ChangeInfo rebuilds only that slot, and UpdateUI then refreshes all four widgets.
			int index = (int)args[1];
			int heroID = (int)args[2];
			ChangeInfo(index,heroID);
			UpdateUI();
        }

        public override void UpdateUI()
        {
            for (int i = 0; i < _HeroSlotList.Count; ++i)
            {
                _HeroSlotList[i].UpdateUI();
            }
        }

        private void OnEvent_BattleDeck_RPG_StageStart(params object[] args)
        {
			// A stage start that arrives before any InitDeckInfo call is ignored. Otherwise all
			// four slots are reloaded from the deck object held here.
			if(_DeckInfo == null){
				return;
			}
            UpdateDeckInfoList(_DeckInfo);
        }

        /// <summary>
        /// 전투덱 관련 이벤트에 따른 전투덱 갱신
        /// </summary>
        public void InitDeckInfo(DeckInfo deckInfo)
        {
            // The first call builds the slot widgets; later calls reuse them.
            if (_HeroSlotList.Count == 0)
            {
                CreateDeckInfoList(deckInfo);
            }
            else
            {
                UpdateDeckInfoList(deckInfo);
            }
        }

		/// <summary>
		///  리스트 최초 생성
		/// </summary>
        private void CreateDeckInfoList(DeckInfo deckInfo)
        {
            _DeckInfo = deckInfo;
            // The deck always has four slots, so HeroIdList needs at least four entries. A
            // positive id makes a hero slot and any other id an empty slot. A null deck gives four
            // empty slots.
            for (int i = 0; i < 4; ++i)
            {
                if( _DeckInfo == null )
                {
                    CreateEmptyInfo(deckInfo,i);
                }
                else
                {
                    if (_DeckInfo.HeroIdList[i] > 0)
                    {
                        HeroInfo heroInfo = NetDataContainer.GetHeroInfo(_DeckInfo.HeroIdList[i]);
                        CreateHeroInfo(deckInfo,heroInfo, i);
                    }
                    else
                    {
                        CreateEmptyInfo(deckInfo,i);
                    }
                }
            }


            _Grid_List.Reposition();
            // Forwards each grid reposition to every slot widget, so they can adjust their own
            // layout.
            _Grid_List.onReposition = () =>
            {
                for (int i = 0; i < _HeroSlotList.Count; ++i)
                {
                    _HeroSlotList[i].OnReposition();
                }
            };
            // The template is hidden only after all four clones exist, so each clone was copied
            // while it was still active.
            _ScrollObject.SetActive(false);
        }
        private void CreateHeroInfo(DeckInfo deckInfo, HeroInfo heroInfo, int slotID)
        {
            GameObject heroSlot = Instantiate(_ScrollObject) as GameObject;
            UIWidget_BattleDeck_HeroListInfo widget = heroSlot.GetComponent<UIWidget_BattleDeck_HeroListInfo>();
            _HeroSlotList.Add(widget);
            widget.transform.parent = _Grid_List.transform;
            widget.transform.localScale = Vector3.one;
            widget.InitHeroSlot(this, deckInfo, heroInfo, slotID);
        }
        private void CreateEmptyInfo(DeckInfo deckInfo, int slotID)
        {
            GameObject heroSlot = Instantiate(_ScrollObject) as GameObject;
            UIWidget_BattleDeck_HeroListInfo widget = heroSlot.GetComponent<UIWidget_BattleDeck_HeroListInfo>();
            _HeroSlotList.Add(widget);
            widget.InitEmptySlot(deckInfo, slotID);
            widget.transform.parent = _Grid_List.transform;
            widget.transform.localScale = Vector3.one;
        }

        /// <summary>
		/// 전투덱 리스트 중앙탭
		/// </summary>
        private void UpdateHeroDeckLockState()
        {
            if (_DeckInfo == null)
                return;

            // If the deck or its dungeon row is missing, the method returns early and the block
            // button keeps its previous state.
            ExcelData.Data_StageInstanceDungeon stageInstanceIndun = ExcelData.DataManager.Data_StageInstanceDungeon.Find(_DeckInfo.IndunID, false);
            if (stageInstanceIndun == null)
                return;

            InGame.RPG_Player rpgPlayer = Utility.Singleton<InGame.GameManagerInterface>.Instance.GetRPGByDeckID(_DeckInfo.ID);
            // The block button is shown only for arena dungeons outside camp mode. An arena run in
            // camp mode, or any non-arena dungeon, hides it.
            if( stageInstanceIndun.DungeonType == DungeonType.Arena && rpgPlayer.BattleInfo.createInfo.isCampMode == false )
            {
                _Button_BlockHeroList.gameObject.SetActive(true);
            }
            else
            {
                _Button_BlockHeroList.gameObject.SetActive(false);
            }
        }

		/// <summary>
		/// 전투덱 리스트 갱신
		/// </summary>
        private void UpdateDeckInfoList(DeckInfo deckInfo)
        {
            // Unlike the create path, this reuses the existing widgets and needs a non-null deck,
            // because it reads HeroIdList directly.
            _DeckInfo = deckInfo;
            UpdateHeroDeckLockState();
            for (int i = 0; i < 4; ++i)
            {
                if (_DeckInfo.HeroIdList[i] > 0)
                {
                    HeroInfo heroInfo = NetDataContainer.GetHeroInfo(_DeckInfo.HeroIdList[i]);
                    _HeroSlotList[i].InitHeroSlot(this, _DeckInfo, heroInfo, i);
                }
                else
                {
                    _HeroSlotList[i].InitEmptySlot(_DeckInfo, i);
                }
            }

        }
        /// <summary>
		/// 전투덱 리스트 갱신
		/// </summary>
        private void UpdateDeckInfoList(DeckInfo deckInfo , HeroInfo heroInfo)
        {
            _DeckInfo = deckInfo;
            UpdateHeroDeckLockState();
            
            for (int i = 0; i < 4; ++i)
            {
                // Only slots holding heroInfo.ID are refreshed. For example, if the ids are [5, 0,
                // 5, 7] and heroInfo.ID is 5, slots 0 and 2 are rebuilt. If heroInfo.ID is 0 or
                // less, the matching slots are emptied instead.
                if (_DeckInfo.HeroIdList[i] == heroInfo.ID)
                {
                    if (_DeckInfo.HeroIdList[i] > 0)
                    {
                        HeroInfo _heroInfo = NetDataContainer.GetHeroInfo(_DeckInfo.HeroIdList[i]);
                        _HeroSlotList[i].InitHeroSlot(this, _DeckInfo, _heroInfo, i);
                    }
                    else
                    {
                        _HeroSlotList[i].InitEmptySlot(_DeckInfo, i);
                    }
                }
                else
                    continue;
            }
            
        }

		/// <summary>
		/// 전투덱 리스트 갱신
		/// </summary>
        private void ChangeInfo(int slotID, int heroID)
        {
			//영웅이 없다면 슬롯 리스트를 빈값으로 넣는다.
			if(heroID<=0){
				// A heroID of 0 or less empties the slot. Any other value loads the hero from the
				// stored deck's id list for that slot, not from heroID, so _DeckInfo must already
				// hold the new id.
				_HeroSlotList[slotID].InitEmptySlot(_DeckInfo, slotID);
				return;
			}
			_HeroSlotList[slotID].InitHeroSlot(this, _DeckInfo, NetDataContainer.GetHeroInfo(_DeckInfo.HeroIdList[slotID]), slotID);
        }

        /// <summary>
        /// RPG 상태에서 인덱스로 히어로 정보보기
        /// </summary>
        public void ShowHeroInfoByIndex(int index)
        {
            int heroCount = _DeckInfo.HeroCount();
            // The valid range is 0 to HeroCount()−1, not 0 to 3. With two heroes in the deck, an
            // index of 2 or 3 is ignored.
            if (0 > index || heroCount <= index)
                return;

            _HeroSlotList[index].OnButton_HeroInfo();
        }
    }
}
