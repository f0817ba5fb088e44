/*
 * Popup for swapping the hero in one deck slot. InitDeckInfo records the deck and slot, parks the
 * row template and builds the list. CreateHeroList clears earlier rows, then clones the template
 * for each owned hero that is neither the slot's current hero nor already in any deck, and
 * tutorial flags can cut the list short. Each row calls back into OnChangeHeroSelected, which
 * raises the HeroSwitch UI event with deck, slot and chosen hero ID and closes the popup. The
 * empty label shows when no row was made.
 */
using System.Collections.Generic;

using UnityEngine;

using NetCommon;

namespace UI
{
	[UIDialogPath(DialogResType.Resources, "Dialog/Dlg_PopupHero/UIPopupDialog_HeroSwitch")]
	public class UIPopupDialog_HeroSwitch : UIPopupDialog
	{
        /// <summary>
        /// Static, so the last opened slot ID is shared by every instance and outlives the dialog.
        /// </summary>
        public static int _SelectedTabIndex = 0;

		[SerializeField]
		private UITable _Grid_PageTable;
		[SerializeField]
		private UILabel _Label_Empty;
		[SerializeField]
		private GameObject _Prefab_Widget_SwitchListInfo;

		private DeckInfo _DeckInfo;

		private int _SlotID;

		private List<UIWidget_HeroSwitch_ChangeSlotInfo> _ChangeHeroList = new List<UIWidget_HeroSwitch_ChangeSlotInfo>();

		public void InitDeckInfo(DeckInfo deckInfo, int slotID)
		{
			// Without a deck there is no current hero to compare against, so the popup closes
			// before building any list.
			if (deckInfo == null)
			{
				Hide();
				return;
			}

            _SlotID = slotID;

            _SelectedTabIndex = slotID;

			_DeckInfo = deckInfo;

            // Keeps the inactive template under the dialog rather than the grid, so DetachChildren
            // on the grid leaves it alone and Reposition sees only spawned rows.
            _Prefab_Widget_SwitchListInfo.transform.parent = transform;
			_Prefab_Widget_SwitchListInfo.SetActive(false);
            
			UpdateUI();
		}

		public override void UpdateUI()
		{
			CreateHeroList();

			_Label_Empty.gameObject.SetActive(_ChangeHeroList.Count == 0);
		}

        void RemoveInvenList()
        {
            // Rows go back through Entity.Despawn, then the grid loses all its children so the
            // later Reposition lays out only the new rows.
            for (int i = 0; i < _ChangeHeroList.Count; ++i)
            {
                Entity.Despawn(_ChangeHeroList[i].transform);
            }
            _ChangeHeroList.Clear();
            _Grid_PageTable.transform.DetachChildren();
        }

        public void OnChangeHeroSelected(int heroID)
		{
			UIEventCallback.EventCall(UIEvent.HeroSwitch, _DeckInfo, _SlotID, heroID);

			Hide();
		}

		void CreateHeroList()
		{
            _Prefab_Widget_SwitchListInfo.SetActive(false);

            RemoveInvenList();

            List<HeroInfo> infoList = NetDataContainer.Hero_InfoList.HeroList;
            int tableIndex = 0;

			GameObject tablePivot = null;

            // tableIndex counts rows created so far, and the tutorial checks run before each
            // candidate. If Slot1 is visible but Slot2 is hidden, the first row is made,
            // tableIndex becomes 1, and the next pass breaks, leaving one row. If Slot1 is hidden,
            // no row is made and the empty label shows. From the fourth row on, no tutorial check
            // applies.
            for (int i = 0; i < infoList.Count; ++i)
			{
                // 튜토리얼
                if (tableIndex == 0 && !Tutorial_Function_UIVisible.IsVisible(Tutorial_Function_UIVisible.UIElement.HeroSwitch_Slot1))
                    break;
                if (tableIndex == 1 && !Tutorial_Function_UIVisible.IsVisible(Tutorial_Function_UIVisible.UIElement.HeroSwitch_Slot2))
                    break;
                if (tableIndex == 2 && !Tutorial_Function_UIVisible.IsVisible(Tutorial_Function_UIVisible.UIElement.HeroSwitch_Slot3))
                    break;

                // Skips the hero now in the slot being replaced, and next any hero that some deck
                // already holds.
                if (infoList[i].ID == _DeckInfo.HeroIdList[_SlotID])
					continue;

				DeckInfo deckInfo = NetDataContainer.GetDeckInfoByHeroID(infoList[i].ID);
				if (deckInfo != null)
					continue;

                CreateHeroInfoSlot(i, tablePivot, infoList[i]);
				tableIndex++;
            }
			
			_Grid_PageTable.Reposition();
		}

		void CreateHeroInfoSlot(int index, GameObject tablePivot, HeroInfo heroInfo)
		{
			// The template is switched on just for the spawn so the clone comes out active, then
			// switched off again at the end.
			_Prefab_Widget_SwitchListInfo.SetActive(true);

            GameObject go = Entity.Spawn(_Prefab_Widget_SwitchListInfo.transform).gameObject;

            UIWidget_HeroSwitch_ChangeSlotInfo changeSlot = go.GetComponent<UIWidget_HeroSwitch_ChangeSlotInfo>();
			changeSlot.InitDeckInfo(this, _DeckInfo);
			changeSlot.InitHeroInfo(heroInfo);
            // Reparented to the grid with scale and position reset so the table's Reposition
            // places it.
            changeSlot.transform.parent = _Grid_PageTable.transform;
			changeSlot.transform.localScale = Vector3.one;
			changeSlot.transform.localPosition = Vector3.zero;

			_ChangeHeroList.Add(changeSlot);

			_Prefab_Widget_SwitchListInfo.SetActive(false);
        }

		public void OnButton_Back()
		{
			Hide();
		}


        protected override void OnAddContentsUpdater()
        {
            UIContentsUpdater.Add(Contents_Tutorial.Event.Event_ContentsUpdate, gameObject, OnEvent_Tutorial_ContentsUpdate);
        }

        protected override void OnRemoveContentsUpdater()
        {
            UIContentsUpdater.Remove(gameObject);
        }

        private void OnEvent_Tutorial_ContentsUpdate(params object[] args)
        {
            var step = (Contents_Tutorial.TutorialStep)(int)args[0];
            var subStep = (int)args[1];
        }
    }
}
