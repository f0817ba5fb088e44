/*
 * Shows one hero equipment slot: icon, name, enchant progress toward the hero's next equipment
 * promotion, an enchant alarm, and a border based on the promotion index. InitEquipSlot stores the
 * hero and the equipment, then renders the slot. After that, each Item_Changed event re-renders it
 * as long as both are set. The enchant button opens the enchant popup for that same pair.
 */
using UnityEngine;

using NetCommon;
using ExcelData;

namespace UI
{
	public class UIWidget_Slot_Equipment : UIWidgetBase
	{
		[SerializeField]
		private	UISprite		_Icon		= null;			// 장비 아이콘
		[SerializeField]
		private	UISprite		_Alarm		= null;			// 장비 인챈트 가능 알림
		[SerializeField]
		private UISprite		_BG			= null;			// 장비 배경
		[SerializeField]
		private	UILabel 		_Enchant	= null;			// 단계일 때 인챈트
		[SerializeField]
		private	UILabel			_Name		= null;			// 이름
		[SerializeField]
		private	UIButton		_Button_Enchant = null;
		
		private	NetCommon.HeroInfo	_HeroInfo = null;			// 어떤 히어로들 장비인지
		private	NetCommon.EquipInfo	_EquipInfo = null;			// 인챈트 정보

		/// <summary>
		/// Returns 0 when no equipment has been set.
		/// </summary>
		public int	EquipID
		{
			get
			{
				if(null == _EquipInfo)		{	return 0;	}
				return _EquipInfo.ID;
			}
		}
		
		public void InitEmtptySlot()
		{			
			//_EquipInfo 는 건들지 않는다.
		}

		/// <summary>
		/// Must be called before UpdateUI, which dereferences both the hero and the equipment
		/// without checking them.
		/// </summary>
		public void InitEquipSlot(NetCommon.HeroInfo heroInfo, NetCommon.EquipInfo equipInfo)
		{
			this._HeroInfo = heroInfo;
			this._EquipInfo = equipInfo;
			
			_Icon.gameObject.SetActive(true);
			_Enchant.gameObject.SetActive(true);
			
			this.UpdateUI();
		}
		

		protected override void OnAddContentsUpdater()
		{
			UIContentsUpdater.Add(Contents_Alarm.Event.Item_Changed, this.gameObject, OnEvent_Alarm_ItemChanged);
		}
		protected override void OnRemoveContentsUpdater()
		{
			UIContentsUpdater.Remove(this.gameObject);
		}
		/// <summary>
		/// Any item change refreshes the slot, unless no equipment was set yet.
		/// </summary>
		public void OnEvent_Alarm_ItemChanged(params object[] args)
		{
			if(null == _EquipInfo || null == _HeroInfo)
			{
				return;
			}
			UpdateUI();
		}
		
		public override void UpdateUI()
		{
			// The equipment ID needs a matching table row, because the icon and the name are read
			// from it.
			ExcelData.Data_SkillEquipment excelData = ExcelData.DataManager.Data_SkillEquipment.Find(_EquipInfo.ID);

			Utililty.SetSprite(_Icon, excelData.Icon);

			// 가운데 숫자 
			string[]		stepSplit	= DataManager.Data_Config_GameSetting.Find(GameSetting.EquipmentPromotion_Count).Value.Split(',');
			// Promotion thresholds come from a comma-separated setting. Index 0 keeps the floor at
			// 0, and index n uses threshold n-1 as the floor.
			int	minEnchantLevel	= 0;
			if(_HeroInfo.EquipPromotionIndex > 0)
			{
				minEnchantLevel	= int.Parse(stepSplit[_HeroInfo.EquipPromotionIndex-1]);
			}
			// 다음 진화를 못하면
			if(stepSplit.Length <= _HeroInfo.EquipPromotionIndex)
			{
				// Past the last threshold there is no next promotion, so the progress label is
				// blank.
				_Enchant.text = string.Format("{0}", "" );
			}
			// 다음 진화를 할 수 있다면
			else
			{
				// Example: with thresholds 5,10,15, promotion index 1 and enchant grade 7, the
				// floor is 5 and the target is 10, so the label shows 2/5.
				int	maxEnchantLevel	= int.Parse(stepSplit[_HeroInfo.EquipPromotionIndex]);
				int curEnchantLevel = _EquipInfo.EnchantGrade - minEnchantLevel;
				int	needMaxEnchantLevel = maxEnchantLevel - minEnchantLevel;
				_Enchant.text = string.Format("{0}/{1}", curEnchantLevel , needMaxEnchantLevel);
			}
			
			// 이름
			if(null != _Name)
			{
				_Name.text = DataManager.GetString(excelData.Name);
			}
			
			UpdateEnchantButtonState();
			UpdateEnchantAlarm();
			UpdateSlotBG();
		}
		private void UpdateSlotBG()
		{
			// The border follows the hero's promotion index, not the item: 0 uses the plain box,
			// and 2 uses rune_board_grade_2.
			int grade = _HeroInfo.EquipPromotionIndex;
			if(null != _BG)
			{
				if(grade != 0)
				{
					_BG.spriteName = "rune_board_grade_" + grade.ToString();
					_BG.SetDirty();
				}
				else
				{
					_BG.spriteName = "iconbgbox";
					_BG.SetDirty();
				}
			}
			
		}
		private void UpdateEnchantButtonState()
		{
			if(null == _Button_Enchant) return;

		}
		
		private void UpdateEnchantAlarm()
		{
			if(null == _Alarm)
			{
				return;
			}
			if(null == _EquipInfo)
			{
				return;
			}
			// The alarm is lit when HeroAlarmDictionary reports that this hero can enchant this
			// equipment.
			_Alarm.gameObject.SetActive(HeroAlarmDictionary.CanEnchantEquipment(_HeroInfo.ID, _EquipInfo.ID));

        }
		
		public void OnButtonEnchant()
		{
			// Does nothing until an equipment has been assigned.
			if(null == _EquipInfo)
			{
				return;
			}
			UIScreen_Popup.Show<UIPopupDialog_HeroEquipmentEnchant>("UIPopupDialog_HeroEquipmentEnchant", false, (UIPopupDialog_HeroEquipmentEnchant dlg) =>
	        {
		        dlg.InitHeroInfo(_HeroInfo, _EquipInfo);
			});
		}
	}
}
