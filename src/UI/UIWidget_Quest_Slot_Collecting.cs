/*
 * Shows one entry of a quest-book collecting group. _Index picks a book ID and a book type from
 * the group's data, and the slot then shows either a hero or a tactic. The entry is dimmed to 0.3
 * alpha when the user does not own that hero or tactic.
 */
using System.Collections.Generic;
using UnityEngine;
using NetCommon;
using ExcelData;

namespace UI
{
	public class UIWidget_Quest_Slot_Collecting : UIWidgetBase
	{
		[SerializeField]
		private UIWidget_Slot_Hero	_Hero_SlotInfo;
		[SerializeField]
		private UIWidget_Slot_Tactic _Tactic_SlotInfo;
		[SerializeField]
		private UIWidget			_Widget;

		public int					_Index;
		private Data_QuestBook		_Data;

		public void Init(UIWidget_Quest_Slot_CollectingGroup parent, Data_QuestBook data, int index)
		{
			// The widget is fetched again on every Init before UpdateUI sets its alpha.
			_Widget = GetComponent<UIWidget>();
			_Index = index;
			_Data = data;

			// A book ID of 0 or less marks an empty entry, which hides both sub-slots.
			if( _Data.BookId[_Index] <= 0 )
			{
				// EMPTY
				InitEmpty();
			}
			else
			{
				UpdateUI();
			}
		}
		
		public void InitEmpty()
		{
			_Hero_SlotInfo.gameObject.SetActive(false);
			_Tactic_SlotInfo.gameObject.SetActive(false);
		}

		public override void UpdateUI()
		{
			_Hero_SlotInfo.gameObject.SetActive(_Data.BookType[_Index] == BookType.HeroBook);
			_Tactic_SlotInfo.gameObject.SetActive(_Data.BookType[_Index] == BookType.TacticBook);

			// Any type other than HeroBook takes the tactic path.
			if (_Data.BookType[_Index] == BookType.HeroBook)
			{
				Data_UnitHero data = DataManager.Data_UnitHero.Find(_Data.BookId[_Index]);
				_Hero_SlotInfo.Init(_Data.BookId[_Index], 1, 1, data.StartAwake, 0);
				_Widget.alpha = NetDataContainer.GetHeroInfo(_Data.BookId[_Index]) == null ? 0.3f : 1f;
			}
			else
			{
				_Tactic_SlotInfo.Init(_Data.BookId[_Index], 1);
				_Widget.alpha = NetDataContainer.GetTacticInfo(_Data.BookId[_Index]) == null ? 0.3f : 1f;
			}
		}

		public void OnButton_Selected()
		{

		}

		protected override void OnAddContentsUpdater()
		{
		}

		protected override void OnRemoveContentsUpdater()
		{
			UIContentsUpdater.Remove(gameObject);
		}
	}
}
