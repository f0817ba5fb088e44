/*
 * Shows one skill slot of a hero in the battle deck. InitInfo picks the hero's skill at the slot
 * index, and UpdateUI draws its icon, dimmed and labelled with the required level while the hero
 * is below the skill's level limit.
 */
using System;
using System.Collections.Generic;
using ExcelData;
using NetCommon;
using Utility;
using UI;
using InGame;
using UnityEngine;

namespace UI
{
	public class UIWidget_BattleDeck_HeroSkillListInfo : UIWidgetBase
	{
		[SerializeField]
		private UISprite _Sprite_Icon;

		[SerializeField]
		private UILabel _Label_Lv;

		// 영웅 정보.
		NetCommon.HeroInfo _Info;

		// 영웅 데이터.
		Data_UnitHero _Data;

		// 스킬 데이터.
		Data_SkillUnit _SkillData;

		// 슬롯 인덱스.
		int _SlotIndex;
		
		UIEffectList.PlayInfo playInfo;

		protected override void OnAddContentsUpdater()
		{

		}

		protected override void OnRemoveContentsUpdater()
		{
			UIContentsUpdater.Remove( gameObject );

		}

		//----------------------------------------------------------------
		public int GetSkillID()
		{
			// Returns -1 when no skill data is set for this slot.
			if ( _SkillData != null ) {
				return _SkillData.Id;
			}
			return -1;
		}

		//----------------------------------------------------------------
		public void InitInfo( NetCommon.HeroInfo info, int slotIndex )
		{
			_Info = info;
			_SlotIndex = slotIndex;

			_Data = DataManager.Data_UnitHero.Find(_Info.ID);
			
			playInfo = Singleton<GameConstData>.Instance.UIEffectList.deckHeroSkillOn;
			
			// If the hero has no skill at this slot index, _SkillData is not assigned here, and
			// UpdateUI stops early while it is null.
			if (_Data.Skill.Length > slotIndex)
				_SkillData = DataManager.GetSkill<Data_SkillUnit>(_Data.Skill[_SlotIndex]);

			UpdateUI();
		}

		public void PlaySkillStart()
		{
			// Uses the effect settings cached in InitInfo, so InitInfo must run first.
			PlayEffect(playInfo.prefabPath, playInfo.duration, playInfo.offset, transform, playInfo.delay);
		}

		public override void UpdateUI()
		{
			if ( _SkillData == null ) {
				return;
			}

			// For example, a level 10 hero with a skill limit of 15 gets alpha 0.5 and a label
			// built from 15.
			bool isOpen = _Info.LV >= _SkillData.LimitLv;
			_Sprite_Icon.spriteName = _SkillData.Icon;
			_Sprite_Icon.SetDirty();
			_Sprite_Icon.alpha = isOpen?1.0f:0.5f;

			if ( isOpen ) {
				_Label_Lv.text = "";
			}
			else {
				_Label_Lv.text = String.Format( DataManager.GetString("IDS_HEROINFOPOPUP2_title_3"), _SkillData.LimitLv );
			}
		}

	}
}
