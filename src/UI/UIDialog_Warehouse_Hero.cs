/*
 * Shows every hero definition in one scrolling list, or an empty-state panel when there is none.
 * InitInfo builds the ordered list once and passes its length and a row callback to the scroll
 * panel. The callback binds each row's widget to the hero id at that row's index. Hero events
 * registered while the dialog is active redraw only the affected row and the two groups. The list
 * is not rebuilt by these events, so the order set in InitInfo stays until InitInfo runs again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    [UIDialogPath(DialogResType.Resources, "Dialog/Dlg_Lobby_Warehouse/UIDialog_Warehouse_Hero")]
    public class UIDialog_Warehouse_Hero : UIDialogBase {
		#region Serialized field
		[SerializeField] private GameObject	_Group_ItemList		= null;
		[SerializeField] private GameObject	_Group_Empty		= null;
		[SerializeField] private UIDraggablePanel2	_ScrollView			= null;
		[SerializeField] private UILabel	_Label_TotalAmount	= null;
		[SerializeField] private GameObject	_Prefab_Widget_BagItemList	= null;
		#endregion Serialized field

		#region Private field
		/// <summary>
		/// Rows are bound by position in this list. Row indexes, GetItemIndex and
		/// ShowHeroInfoByIndex all refer to the list as MakeItemList last built it.
		/// </summary>
		private List<ExcelData.Data_UnitHero> _HeroDataList = new List<ExcelData.Data_UnitHero>();
		#endregion Private field

		/// <summary>
		/// The list and rows are built first because UpdateUI reads the list count to choose which
		/// group to show.
		/// </summary>
		public void InitInfo()
		{
			CreateItemList();
			UpdateUI();
		}
		
		public override void UpdateUI()
		{
			// Exactly one of the two groups is active: the item list when at least one hero is
			// listed, otherwise the empty group.
			_Group_ItemList.gameObject.SetActive(_HeroDataList.Count > 0 ? true : false);
			_Group_Empty.gameObject.SetActive(_HeroDataList.Count == 0 ? true : false);
		}

		void CreateItemList()
		{
			MakeItemList();

			// The row template is active only while Init runs and is switched off right after, so
			// the template object is not left showing.
			_Prefab_Widget_BagItemList.SetActive(true);
			// Init receives the row count and UpdateUIListItemCallback, which binds a row widget
			// to the hero at a given index.
			_ScrollView.Init(_HeroDataList.Count, UpdateUIListItemCallback);
			_Prefab_Widget_BagItemList.SetActive(false);
			_ScrollView.ResetPosition();
		}

		void MakeItemList()
		{
			_HeroDataList.Clear();

			//전체
			List<ExcelData.Data_UnitHero> dataList = HeroListGenerator.All(false);
			//보유중인 영웅
			List<ExcelData.Data_UnitHero> ownedHeroList = HeroListGenerator.OwnedHero(dataList, true);
			// The final order has three blocks: summonable heroes sorted by fragment count, then
			// owned heroes sorted by level, then dataList sorted by fragment count.
			ownedHeroList.Sort(new Sort_Hero_Lv());
			// otherHeroList is the same list object as dataList, not a copy. Sorting it therefore
			// also reorders the list that CanSummonHero receives next.
			List<ExcelData.Data_UnitHero> otherHeroList = dataList;
			otherHeroList.Sort(new Sort_Hero_FragmentCount());
			// The summonable result becomes the new list object, and the other two blocks are
			// appended after it below.
			_HeroDataList = HeroListGenerator.CanSummonHero(dataList, true);
			_HeroDataList.Sort(new Sort_Hero_FragmentCount());

			//정렬
			_HeroDataList.AddRange(ownedHeroList);
			_HeroDataList.AddRange(otherHeroList);
		}

		/// <summary>
		/// Returns -1 when no listed hero has the id; the event handlers pass that value straight
		/// to UpdateItemContents.
		/// </summary>
		int GetItemIndex(int id)
		{
			return _HeroDataList.FindIndex((item) => { return item.Id == id; });
		}

		void UpdateUIListItemCallback(UIListItem item, int index)
		{
			UIWidget_Warehouse_HeroItem widgetInfo = item.Target.GetComponent<UIWidget_Warehouse_HeroItem>();
			// The id is read from the list at the row's index, so index must be below the count
			// given to Init.
			widgetInfo.Init(index, this, _HeroDataList[index].Id);
		}

		/// <summary>
		/// Every handler is registered under this dialog's gameObject, and OnRemoveContentsUpdater
		/// unregisters with one call that takes only that gameObject.
		/// </summary>
		protected override void OnAddContentsUpdater()
		{
			//이벤트 연결
			UIContentsUpdater.Add(Contents_Hero.Event.Hero_Summon, gameObject, OnEvent_HeroSummon);
			UIContentsUpdater.Add(Contents_Hero.Event.Hero_ReincarnationCompelteByTime, gameObject, OnEvent_Hero_ReincarnationCompelteByTime);
			UIContentsUpdater.Add(Contents_Hero.Event.Hero_ReincarnationCompelteByRuby, gameObject, OnEvent_Hero_ReincarnationCompelteByRuby);
			UIContentsUpdater.Add(Contents_Hero.Event.Hero_Awake, gameObject, OnEvent_Hero_Awake);
			UIContentsUpdater.Add(Contents_Hero.Event.Hero_LvUp, gameObject, OnEvent_HeroLvUp);
			UIContentsUpdater.Add(Contents_Hero.Event.Equipment_Enchant, gameObject, OnEvent_EquipmentEnchant);
			UIContentsUpdater.Add(Contents_Tutorial.Event.Event_ContentsUpdate, gameObject, OnEvent_Tutorial_ContentsUpdate);
		}

		protected override void OnRemoveContentsUpdater()
		{
			//이벤트 연결 해제
			UIContentsUpdater.Remove(gameObject);
		}

		void OnEvent_Tutorial_ContentsUpdate(params object[] args)
		{
			Contents_Tutorial.TutorialStep step		= (Contents_Tutorial.TutorialStep)(int)args[0];
			int					   contentsValue	= (int)args[1];
		}

		/// <summary>
		/// A null hero payload is ignored. Otherwise only that hero's row is redrawn, and the row
		/// keeps its place because the list is not rebuilt.
		/// </summary>
		public void OnEvent_Hero_ReincarnationCompelteByTime(params object[] args)
		{
			NetCommon.HeroInfo heroInfo = (NetCommon.HeroInfo)args[0];
			
			if (heroInfo == null)
				return;
			
			_ScrollView.UpdateItemContents(GetItemIndex(heroInfo.ID));
			
			UpdateUI();
		}

		public void OnEvent_Hero_ReincarnationCompelteByRuby(params object[] args)
		{
			NetCommon.HeroInfo heroInfo = (NetCommon.HeroInfo)args[0];
			
			if (heroInfo == null)
				return;
			
			_ScrollView.UpdateItemContents(GetItemIndex(heroInfo.ID));
			
			UpdateUI();
		}

		public void OnEvent_Hero_Awake(params object[] args)
		{
			NetCommon.HeroInfo heroInfo = (NetCommon.HeroInfo)args[0];
			
			if (heroInfo == null)
				return;
			
			_ScrollView.UpdateItemContents(GetItemIndex(heroInfo.ID));
			
			UpdateUI();
		}
		
		public void OnEvent_HeroLvUp(params object[] args)
		{
			NetCommon.HeroInfo heroInfo = (NetCommon.HeroInfo)args[0];

			if (heroInfo == null)
				return;

			_ScrollView.UpdateItemContents(GetItemIndex(heroInfo.ID));
			
			UpdateUI();
		}

		/// <summary>
		/// Even after a summon, the hero stays in the block it was sorted into at InitInfo; only
		/// its row contents change.
		/// </summary>
		public void OnEvent_HeroSummon(params object[] args)
		{
			NetCommon.HeroInfo heroInfo = (NetCommon.HeroInfo)args[0];

			if (heroInfo == null)
				return;

			_ScrollView.UpdateItemContents(GetItemIndex(heroInfo.ID));

			UpdateUI();
		}

		public void OnEvent_HeroReincarnation(params object[] args)
		{
			NetCommon.HeroInfo heroInfo = (NetCommon.HeroInfo)args[0];

			if (heroInfo == null)
				return;

			_ScrollView.UpdateItemContents(GetItemIndex(heroInfo.ID));

			UpdateUI();
		}

		/// <summary>
		/// Both the hero in args[0] and the equipment in args[1] must be non-null. Only the hero's
		/// row is redrawn; the equipment info is not used beyond the check.
		/// </summary>
		public void OnEvent_EquipmentEnchant(params object[] args)
		{
			NetCommon.HeroInfo heroInfo = (NetCommon.HeroInfo)args[0];

			if (heroInfo == null)
				return;

			NetCommon.EquipInfo equipInfo = (NetCommon.EquipInfo)args[1];

			if (equipInfo == null)
				return;

			_ScrollView.UpdateItemContents(GetItemIndex(heroInfo.ID));

			UpdateUI();
		}

		public void ShowHeroInfoByIndex(int index)
		{
			// An index outside 0..Count-1 is ignored, for example -1, or 5 in a five-entry list.
			if (index < 0 || _HeroDataList.Count <= index)
				return;

			// Runtime hero info is looked up by the definition id at that index, and the popup is
			// set up in the Show callback with this dialog and that info.
			NetCommon.HeroInfo heroInfo = NetCommon.NetDataContainer.GetHeroInfo(_HeroDataList[index].Id);

			UIScreen_Popup.Show<UIPopupDialog_HeroInfo>("UIPopupDialog_HeroInfo", false, (dlg) => {
				dlg.InitDeckInfo(this, heroInfo, null);
			});
		}
	}
}
