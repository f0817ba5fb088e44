/*
 * Asks the player whether to move a rune out of a hero's rune slot into the inventory, for a
 * configured price, or to destroy it. InitInfo stores the hero and slot, reads the price and shows
 * it. Each button raises a UI event carrying the hero info and slot, then hides the popup.
 */
using UnityEngine;
using ExcelData;

namespace UI
{
	[UIDialogPathAttribute(DialogResType.Resources, "Dialog/Dlg_PopupRune/UIPopupDialog_RuneTablePop")]
	public class UIPopupDialog_RuneTablePop : UIPopupDialog
	{
		/// <summary>
		/// UIs
		/// </summary>
		[SerializeField] private UILabel 		_Label_Desc;
		[SerializeField] private UILabel 		_Label_Price_Inven;
		[SerializeField] private UILabel 		_Label_Price_Destroy;
		
		// Data
		private int							_RuneSlot;
		private int 						_RunePopPrice;
		private NetCommon.HeroInfo 			_Info;
		
		// Method =============================================
		public void InitInfo(NetCommon.HeroInfo info, int runeSlot)
		{
			_Info = info;
			_RuneSlot = runeSlot;
			// The price table stores the price as text, so it is parsed here; a non-numeric entry
			// throws here, before UpdateUI runs.
			_RunePopPrice = int.Parse(DataManager.Data_Config_Price.Find(PriceConfig.RuneTable_Pop).Price);
			
			UpdateUI();
		}
		
		#region UIPopupDialog override method
		
		public override void UpdateUI()
		{
			// Only the inventory price label is written.
			_Label_Price_Inven.text = _RunePopPrice.ToString();
		}
		
		#endregion
		
		#region Button Listener
		public void OnButton_MoveToInven()
		{
			// With too few coins the button returns silently: no event is raised and the popup
			// stays open.
			if (_RunePopPrice > NetCommon.NetDataContainer.UserInfo.Coin)
			{
				return;
			}
			
			UIEventCallback.EventCall(UIEvent.RuneMoveToInven, _Info, _RuneSlot);
			Hide();
		}
		
		/// <summary>
		/// Destroying has no coin check and raises its event straight away.
		/// </summary>
		public void OnButton_Destoy()
		{
			UIEventCallback.EventCall(UIEvent.RuneDestroy, _Info, _RuneSlot);
			Hide();
		}
		#endregion
	}
}
