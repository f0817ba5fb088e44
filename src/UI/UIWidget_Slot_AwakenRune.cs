/*
 * Shows one awaken-rune material slot with its name, icon and grade border, taken from the
 * Data_ItemAwakenRune row for an item ID and grade. Every widget reference is optional and is
 * skipped when unassigned.
 */
using UnityEngine;

using UI;
using NetCommon;
using Utility;
using ExcelData;

namespace UI
{
	/// <summary>
	/// 룬 각성에 필요한 재료 슬롯 위젯
	/// </summary>
	public class UIWidget_Slot_AwakenRune : UIWidgetBase
	{
		[SerializeField]
		private	UILabel		_Label_Name = null;
		[SerializeField]
		private UISprite	_Sprite_Icon = null;
		[SerializeField]
		private	UISprite	_Sprite_Direction = null;
		[SerializeField]
		private	UISprite	_Sprite_GradeBorder = null;

		private Data_ItemAwakenRune	_ExcelInfo = null;



		protected override void OnAwakeUI()
		{
		}
		public void InitItemInfo(int id, int grade)
		{
			// The table is keyed on the (id, grade) pair, not on id alone.
			_ExcelInfo = ExcelData.DataManager.Data_ItemAwakenRune.Find(
				new TwoKey(id, grade)
				);
			UpdateUI();
		}

		public override void UpdateUI()
		{
			// If no row matches, the slot keeps whatever it showed before.
			if(_ExcelInfo == null) return;
			if(null != _Label_Name)
			{
				_Label_Name.text = DataManager.GetString(_ExcelInfo.Name);
			}

			if(null != _Sprite_Icon)
			{
				Utililty.SetSprite(_Sprite_Icon, _ExcelInfo.Icon);
			}

			if(null != _Sprite_GradeBorder)
			{
				// Grade 0 uses the plain box sprite; grade 3, for example, uses
				// rune_board_grade_3.
				if(_ExcelInfo.Grade != 0)
				{
					_Sprite_GradeBorder.spriteName = "rune_board_grade_" + _ExcelInfo.Grade.ToString();
					_Sprite_GradeBorder.SetDirty();
				}
				else
				{
					_Sprite_GradeBorder.spriteName = "iconbgbox";
					_Sprite_GradeBorder.SetDirty();
				}
			}


		}
		
	}
}
