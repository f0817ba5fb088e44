/*
 * Drives one slot in a battle deck's hero list, showing either a hero or an empty placeholder in
 * one of five layouts: camp, play, regen, reincarnation or empty. The owning dialog calls
 * InitHeroSlot or InitEmptySlot, which cache the hero's records, level tables, RPG session and
 * live unit in fields. The parameterless ResetState derives a State from those fields, and
 * ResetState(State) toggles the layout groups before UpdateUI fills the labels, HP bar, skills and
 * alarms. Broadcast events registered in OnAddContentsUpdater re-run ResetState or UpdateUI after
 * filtering by hero ID or slot index, while Update refreshes the HP bar and countdowns every
 * frame. Button handlers check coins, rubies, HP charges or level limits locally, then raise UI
 * events or open popups.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ExcelData;
using NetCommon;
using InGame;
using UI;

namespace UI
{
	public class UIWidget_BattleDeck_HeroListInfo : UIWidgetBase
	{
		/// <summary>
		/// One root per State, indexed by the enum's numeric value, so the array order must follow
		/// Camp, Play, Regen, Reincarnation, Empty; ResetState(State) activates only the entry
		/// whose index equals the current state.
		/// </summary>
		[UnityEngine.SerializeField] GameObject[]   _StateGroupList = null;

		[UnityEngine.SerializeField] GameObject     _HeroInfoGroup_Camp = null;
		[UnityEngine.SerializeField] GameObject     _HeroInfoGroup_Play = null;
		[UnityEngine.SerializeField] UIWidget_Slot_Hero _SlotInfo = null;
		[UnityEngine.SerializeField] UIProgressBar     _Progress_Hp = null;

		[UnityEngine.SerializeField] GameObject		_Group_HeroSkillList = null;
		/// <summary>
		/// Template for the skill widgets; CreateHeroSkill clones it four times under its own
		/// parent and leaves the template itself inactive.
		/// </summary>
		[UnityEngine.SerializeField] UIWidget_BattleDeck_HeroSkillListInfo		_Prefab_HeroSkill = null;

		[UnityEngine.SerializeField] GameObject     _Group_Talk = null;
		[UnityEngine.SerializeField] UIPanel        _Group_TalkTargetPanel = null;
		/// <summary>
		/// Speech bubble used by PlayTalkHeroAdd; InitHeroSlot hides it, and PlayTalkHeroAdd
		/// re-activates it before showing text.
		/// </summary>
		[UnityEngine.SerializeField] UIPopupDialog_Talk     _Talk_Alarm = null;
		/// <summary>
		/// UpdateHeroAlarm switches all five alarm objects off, then turns on at most one of them
		/// in priority order.
		/// </summary>
		[UnityEngine.SerializeField] GameObject     _Talk_Alarm_HeroReincarnation = null;
		[UnityEngine.SerializeField] GameObject     _Talk_Alarm_HeroCanReincarnation = null;
		[UnityEngine.SerializeField] GameObject     _Talk_Alarm_HeroAwake = null;
		[UnityEngine.SerializeField] GameObject     _Talk_Alarm_EquipmentPromotion = null;
		[UnityEngine.SerializeField] GameObject     _Talk_Alarm_Equipment = null;

		[UnityEngine.SerializeField] UIButton		_Button_Remove = null;
		
		[UnityEngine.SerializeField] UIButton       _CampState_Button_Heal = null;

		/// <summary>
		/// Paired sprites for the heal button; OnUpdateState_Camp shows exactly one of the two.
		/// </summary>
		[UnityEngine.SerializeField] UISprite       _CampState_Button_Heal_Enable = null;
		[UnityEngine.SerializeField] UISprite       _CampState_Button_Heal_Disable = null;

		[UnityEngine.SerializeField] UILabel        _Label_BattlePower = null;

		[UnityEngine.SerializeField] UIButton       _PlayState_Button_LevelUp = null;
		[UnityEngine.SerializeField] UIButton       _PlayState_Button_Reincarnation = null;
		[UnityEngine.SerializeField] UIButton       _PlayState_Button_LevelUp_MaxLevel = null;
		/// <summary>
		/// Paired sprites for the level-up button; UpdateLvUpPrice shows the enabled one when coins
		/// cover the price and the disabled one otherwise.
		/// </summary>
		[UnityEngine.SerializeField] UISprite       _PlayState_Button_LevelUp_Enable = null;
		[UnityEngine.SerializeField] UISprite       _PlayState_Button_LevelUp_Disable = null;
		[UnityEngine.SerializeField] UILabel        _PlayState_Label_LevelUpPrice = null;

		[UnityEngine.SerializeField] UIButton       _RegenState_Button_DirectRegen = null;
		[UnityEngine.SerializeField] UILabel        _RegenState_Label_DirectRegenPrice = null;
		/// <summary>
		/// Countdown label rewritten every frame by UpdateRegenProgress while the slot is in Regen.
		/// </summary>
		[UnityEngine.SerializeField] UILabel        _RegenState_Label_RegenTimer = null;

		[UnityEngine.SerializeField] UIButton       _ReinState_Button_DirectRein = null;
		[UnityEngine.SerializeField] UILabel        _ReinState_Label_DirectReinPrice = null;
		/// <summary>
		/// Countdown label rewritten every frame by UpdateReinProgress while the slot is in
		/// Reincarnation.
		/// </summary>
		[UnityEngine.SerializeField] UILabel        _ReinState_Label_ReinTimer = null;

		[UnityEngine.SerializeField] UIButton		_EmtpyState_Button_HeroAdd = null;

		public enum State
		{
			Camp,
			Play,
			Regen,
			Reincarnation,
			Empty,
		}

		/// <summary>
		/// Stays -1 until an Init call; matched against the slot index in Hero_Change events, sent
		/// with switch and remove events, and used by the empty-slot add-button rule and Prev/Next
		/// navigation.
		/// </summary>
		int _SlotID = -1;

		/// <summary>
		/// Starts as Empty, so Update does no work and UpdateUI takes the empty path until an Init
		/// call sets a real state.
		/// </summary>
		State _CurState = State.Empty;

		/// <summary>
		/// A null _HeroInfo marks an empty slot; most hero event handlers test _HeroData instead,
		/// and InitEmptySlot clears both.
		/// </summary>
		HeroInfo		_HeroInfo = null;
		DeckInfo		_DeckInfo = null;
		Data_UnitHero	_HeroData = null;
		/// <summary>
		/// Row for the reincarnation count after the current one, looked up in InitHeroSlot with ID
		/// and Reincarnation+1.
		/// </summary>
		Data_ReincarnationHero _ReinNextData = null;
		/// <summary>
		/// Level-stat row for the hero's level at init; its MaxLv gates level-up, and its
		/// PriceTable selects _HeroUpPrice. Only the two Init methods reassign these fields.
		/// </summary>
		Data_LvStatUnit	_HeroLvStatData = null;
		/// <summary>
		/// Price row whose Price array is indexed by level minus one.
		/// </summary>
		Data_LvUpPrice	_HeroUpPrice = null;

		/// <summary>
		/// Live battle unit. It may be null after the `as` cast, so Update retries the lookup in
		/// Camp, and rebirth and wave-start handlers fetch it again.
		/// </summary>
		Unit_Hero		_HeroUnit = null;
		RPG_Player		_RPG = null;

		/// <summary>
		/// Stat snapshot recomputed at the start of every UpdateUI; UpdateStatInfo, UpdateHeroHp,
		/// OnUpdateState_Camp and OnButton_Heal all read the value left by the last UpdateUI.
		/// </summary>
		StatArray		_HeroStat;

		/// <summary>
		/// Survives re-initialisation; CreateHeroSkill fills it once and every later slot setup
		/// reuses the same four widgets.
		/// </summary>
		List<UIWidget_BattleDeck_HeroSkillListInfo> _HeroSkillList = new List<UIWidget_BattleDeck_HeroSkillListInfo>();

		/// <summary>
		/// Set only by InitHeroSlot and used by the Prev/Next buttons to reach sibling slots.
		/// </summary>
		UIDialog_BattleDeck_HeroList	_Dlg_Parent = null;

 
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	
		////////////////////////////////////////////////////////////////////////////////
		public int HeroID { get { return (_HeroData != null) ? _HeroData.Id : -1; } }

		#region Internal

		////////////////////////////////////////////////////////////////////////////////
		/// @brief	
		////////////////////////////////////////////////////////////////////////////////
		public void InitHeroSlot(UIDialog_BattleDeck_HeroList dlg_Parent, DeckInfo deckInfo, HeroInfo heroInfo, int slotID)
		{
			// Runs first so the skill widgets exist before ResetState → UpdateUI →
			// UpdateHeroSkillInfo walks them; on later calls it returns at once.
			CreateHeroSkill();

			_Dlg_Parent = dlg_Parent;
			_SlotID = slotID;
			_HeroInfo = heroInfo;
			_DeckInfo = deckInfo;
			// A non-null hero row is what most hero event handlers check to decide that this slot
			// holds a hero.
			_HeroData = DataManager.Data_UnitHero.Find(_HeroInfo.ID);

			// Stats for the hero's current level; the PriceTable key on this row picks the
			// level-up price row below, so both describe the level at init time.
			_HeroLvStatData = LvStatCalculator.Data_LvStatUnit( heroInfo.ID, heroInfo.LV ); 
			_HeroUpPrice = DataManager.Data_LvUpPrice.Find( _HeroLvStatData.PriceTable );

			_ReinNextData = DataManager.Data_ReincarnationHero.Find(new TwoKey(heroInfo.ID, heroInfo.Reincarnation+1));

			// The deck's RPG session supplies camp mode and the unit manager. ResetState,
			// UpdateHeroInfo and UpdateHeroHp read _RPG.BattleInfo without a null check, so a hero
			// slot needs this lookup to return a session.
			_RPG = Utility.Singleton<GameManagerInterface>.Instance.GetRPGByDeckID(_DeckInfo.ID);
			// `as` yields null when no unit with this ID exists or it is not a Unit_Hero;
			// UpdateHeroHp then falls back to the stored HP.
			_HeroUnit = _RPG.UnitManager.GetUnitByID(_HeroInfo.ID) as Unit_Hero;

			// Clears any bubble left from a previous hero and re-enables the talk group, which
			// InitEmptySlot turns off, before the state is derived.
			_Talk_Alarm.Hide();
			_Group_Talk.gameObject.SetActive(true);
			ResetState();
		}	
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	
		////////////////////////////////////////////////////////////////////////////////
		public void OnReposition()
		{
			// Moves the talk group under the target panel's transform; assigning Transform.parent
			// keeps the world position, so the bubble stays where it was while joining that
			// panel's hierarchy.
			_Group_Talk.transform.parent = _Group_TalkTargetPanel.transform;
		}

		////////////////////////////////////////////////////////////////////////////////
		/// @brief	
		////////////////////////////////////////////////////////////////////////////////
		public void InitEmptySlot(DeckInfo deckInfo, int slotID)
		{
			// Every hero field is cleared, so HeroID returns -1 and the hero event handlers that
			// test _HeroData or _HeroInfo return early for this slot.
			_SlotID = slotID;
			_HeroInfo = null;
			_DeckInfo = deckInfo;
			_HeroData = null;
			_HeroLvStatData = null;
			_HeroUpPrice = null;
			_HeroUnit = null;
			_RPG = null;

			// Empty slots never show the talk group; InitHeroSlot turns it back on.
			_Group_Talk.gameObject.SetActive(false);

			// Calls the State overload directly, because the parameterless ResetState returns at
			// once when _HeroInfo is null.
			ResetState(State.Empty);
		}

		////////////////////////////////////////////////////////////////////////////////
		/// @brief	
		////////////////////////////////////////////////////////////////////////////////
		void Update()
		{
			// Per-frame work depends on the current state; Empty does nothing here.
			if( _CurState == State.Camp )
			{
				// The unit may not exist yet while in camp, so the lookup is retried every frame
				// until it resolves; _RPG is null for empty slots, which stops the retry.
				if( _HeroUnit == null && _RPG != null )
				{
					_HeroUnit = _RPG.UnitManager.GetUnitByID(_HeroInfo.ID) as Unit_Hero;
				}
			}
			else if( _CurState == State.Play )
			{
				// In Play the HP bar follows the live unit's HPRate every frame.
				UpdateHeroHp();
			}
			else if( _CurState == State.Reincarnation )
			{
              // The reincarnation countdown and the direct-completion price label are rewritten
              // every frame.
              UpdateReinProgress();
              UpdateReincarnationPrice();
            }
			else if( _CurState == State.Regen )
			{
				// The regen countdown refreshes every frame, and the direct-regen button is
				// re-enabled or disabled as the ruby balance changes.
				UpdateRegenProgress();
				UpdateRegenPrice();
			}
		}
		#endregion

		#region Show/Hide
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	
		////////////////////////////////////////////////////////////////////////////////
		protected override void OnShowUI()
		{
			// Each time the widget is shown, it repaints from the current cached data.
			UpdateUI();
		}
		#endregion


		#region Updater
		////////////////////////////////////////////////////////////////////////////////
		/// @brief
		////////////////////////////////////////////////////////////////////////////////
		void CreateHeroSkill()
		{
			// A non-empty list means the clones already exist; returning keeps exactly four
			// widgets instead of adding four more on every InitHeroSlot.
			if( _HeroSkillList.Count > 0 )
				return;

			// The template is switched on so the clones come out active, because Instantiate
			// copies the active state; it is switched off again after the loop.
			_Prefab_HeroSkill.gameObject.SetActive(true);
			// Four skill widgets; UpdateHeroSkillInfo later hands them skill indices 1 to 4.
			for( int i=0; i<4; ++i )
			{
				GameObject clone = GameObject.Instantiate(_Prefab_HeroSkill.gameObject) as GameObject;
				// Clones share the template's parent and are reset to unit scale after
				// reparenting.
				clone.transform.parent = _Prefab_HeroSkill.transform.parent;
				clone.transform.localScale = Vector3.one;
				_HeroSkillList.Add( clone.GetComponent<UIWidget_BattleDeck_HeroSkillListInfo>() );
			}
			_Prefab_HeroSkill.gameObject.SetActive(false);
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief
		////////////////////////////////////////////////////////////////////////////////
		protected override void OnAddContentsUpdater() {
			// All registrations are keyed by gameObject, so OnRemoveContentsUpdater can drop them
			// with one call. Every slot receives each broadcast, which is why the handlers filter
			// by hero ID or slot index.
			UIContentsUpdater.Add( Contents_Alarm.Event.Money_Changed, gameObject, OnEvent_Alarm_MoneyChanged );
			UIContentsUpdater.Add( Contents_Alarm.Event.Item_Changed,  gameObject, OnEvent_Alarm_ItemChanged );

			UIContentsUpdater.Add( Contents_Hero.Event.Hero_LvUp, gameObject, OnEvent_BattleDeck_Hero_LvUp );
			UIContentsUpdater.Add( Contents_Hero.Event.Hero_HpHeal, gameObject, OnEvent_BattleDeck_Hero_HpHeal );

			UIContentsUpdater.Add( Contents_Hero.Event.Hero_Death, gameObject, OnEvent_BattleDeck_Hero_Death );

			UIContentsUpdater.Add( Contents_Hero.Event.Hero_RebirthByRuby, gameObject, OnEvent_BattleDeck_Hero_RebirthByRuby );
			UIContentsUpdater.Add( Contents_Hero.Event.Hero_RebirthByTime, gameObject, OnEvent_BattleDeck_Hero_RebirthByTime );
			UIContentsUpdater.Add( Contents_Hero.Event.Hero_Change, gameObject, OnEvent_BattleDeck_Hero_Change );

			UIContentsUpdater.Add( Contents_Hero.Event.Hero_ReincarnationByTime, gameObject, OnEvent_BattleDeck_Hero_ReincarnationByTime );
			UIContentsUpdater.Add( Contents_Hero.Event.Hero_ReincarnationByRuby, gameObject, OnEvent_BattleDeck_Hero_ReincarnationByRuby );
			UIContentsUpdater.Add( Contents_Hero.Event.Hero_ReincarnationCompelteByTime, gameObject, OnEvent_BattleDeck_Hero_ReincarnationCompelteByTime );
			UIContentsUpdater.Add( Contents_Hero.Event.Hero_ReincarnationCompelteByRuby, gameObject, OnEvent_BattleDeck_Hero_ReincarnationCompelteByRuby );

			UIContentsUpdater.Add( Contents_Hero.Event.Hero_Awake, gameObject, OnEvent_BattleDeck_Hero_Awake );

			UIContentsUpdater.Add( Contents_Hero.Event.Equipment_Promotion, gameObject, OnEvent_BattleDeck_Equipment_Promotion );

			UIContentsUpdater.Add( Contents_BattleDeck.Event.RPG_StageWaveStart, gameObject, OnEvent_BattleDeck_RPG_StageWaveStart);
			UIContentsUpdater.Add( Contents_BattleDeck.Event.RPG_StageWaveClear, gameObject, OnEvent_BattleDeck_RPG_StageWaveClear);
			UIContentsUpdater.Add( Contents_BattleDeck.Event.RPG_HeroSkillStart, gameObject, OnEvent_BattleDeck_RPG_HeroSkillStart);

			UIContentsUpdater.Add( Contents_BattleDeck.Event.UI_DeckGoCamp, gameObject, OnEvent_BattleDeck_UI_DeckGoCamp );
			UIContentsUpdater.Add( Contents_BattleDeck.Event.UI_DeckGoReady, gameObject, OnEvent_BattleDeck_UI_DeckGoReady );

			UIContentsUpdater.Add( Contents_Tutorial.Event.Event_UIVisible, gameObject, OnEvent_Tutorial_UIVisible );
		}

		////////////////////////////////////////////////////////////////////////////////
		/// @brief 
		////////////////////////////////////////////////////////////////////////////////
		protected override void OnRemoveContentsUpdater() {
			// Drops every handler registered for this gameObject in OnAddContentsUpdater.
			UIContentsUpdater.Remove(gameObject);
		}


		////////////////////////////////////////////////////////////////////////////////
		/// @brief	
		////////////////////////////////////////////////////////////////////////////////
		public void OnEvent_Tutorial_UIVisible(params object[] args)
		{
			// 타입 체크
			Tutorial_Function_UIVisible.UIElement elementType = (Tutorial_Function_UIVisible.UIElement) ( (int) args[ 0 ] );

			// 정보 
			bool isVisible = (bool)args[ 1 ];

			// Either tutorial element triggers a repaint, so the remove button's visibility is
			// re-read in UpdateHeroInfo and the empty-slot add-button rule runs again.
			if( elementType == Tutorial_Function_UIVisible.UIElement.Button_HeroAdd )
			{
				UpdateUI();
			}
			if( elementType == Tutorial_Function_UIVisible.UIElement.Button_HeroRemove )
            {
				UpdateUI();
			}
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief 
		////////////////////////////////////////////////////////////////////////////////
		public void OnEvent_BattleDeck_RPG_StageWaveStart(params object[] args)
		{
			// Empty slots ignore wave starts. ResetState first re-derives the layout, then
			// SetRpgUnit re-fetches the unit when args[0] is this slot's deck, so the Play HP bar
			// reads the current unit.
			if( _HeroData == null )
				return;

			var deckInfo = (DeckInfo)args[0];
			ResetState();
			SetRpgUnit(deckInfo);
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief 
		////////////////////////////////////////////////////////////////////////////////
		public void OnEvent_BattleDeck_RPG_StageWaveClear(params object[] args)
		{
			UpdateUI();
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief 
		////////////////////////////////////////////////////////////////////////////////
		public void OnEvent_BattleDeck_RPG_HeroSkillStart(params object[] args)
		{
			// args[0] is the casting hero and args[1] the skill ID; other heroes' skills are
			// ignored.
			if( _HeroData == null )
				return;

			var heroInfo = (HeroInfo)args[0];
			if( heroInfo == null )
				return;

			if( _HeroData.Id != heroInfo.ID )
				return;

			int skillID = (int)args[1];

			// Every widget whose skill ID matches plays its start animation; when none matches,
			// nothing happens.
			for( int i=0; i<_HeroSkillList.Count; ++i )
			{
				if( skillID == _HeroSkillList[ i ].GetSkillID() )
				{
					_HeroSkillList[ i ].PlaySkillStart();
				}
			}
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief 
		////////////////////////////////////////////////////////////////////////////////
		public void OnEvent_BattleDeck_UI_DeckGoCamp(params object[] args)
		{
			// Going to camp only repaints; the state itself is not recomputed here.
			UpdateUI();
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief 
		////////////////////////////////////////////////////////////////////////////////
		public void OnEvent_BattleDeck_UI_DeckGoReady(params object[] args)
		{
			// ResetState already ends in UpdateUI for a hero slot; the extra UpdateUI covers empty
			// slots, where ResetState returns before repainting.
			ResetState();
			UpdateUI();
		}


		////////////////////////////////////////////////////////////////////////////////
		/// @brief 
		////////////////////////////////////////////////////////////////////////////////
		public void OnEvent_BattleDeck_Hero_Death(params object[] args)
		{
			if( _HeroData == null )
				return;

			var heroInfo = (HeroInfo)args[0];
			if( _HeroData.Id != heroInfo.ID )
				return;

			// Re-deriving picks Regen when the hero info reports death and no reincarnation timer
			// is running.
			ResetState();
		}

		////////////////////////////////////////////////////////////////////////////////
		/// @brief 
		////////////////////////////////////////////////////////////////////////////////
		public void OnEvent_BattleDeck_Hero_LvUp(params object[] args)
		{
			// Level-up only plays an effect and does not repaint. `as` is used, so an argument of
			// another type is skipped instead of throwing.
			if( _HeroInfo == null || args == null )
				return;

			var heroInfo = args[ 0 ] as HeroInfo;
			if( heroInfo != null && heroInfo.ID == _HeroInfo.ID ) {
				// Effect prefab, duration, offset and delay come from shared constants, and the
				// effect is parented to this widget's transform.
				UIEffectList.PlayInfo effectInfo = Utility.Singleton<GameConstData>.Instance.UIEffectList.deckHeroLvUp;
				this.PlayEffect( effectInfo.prefabPath, effectInfo.duration, effectInfo.offset, this.transform, effectInfo.delay );
			}
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief 
		////////////////////////////////////////////////////////////////////////////////
		public void OnEvent_BattleDeck_Hero_HpHeal(params object[] args)
		{
			if( _HeroInfo == null || args == null )
				return;

			var heroInfo = args[ 0 ] as HeroInfo;
			// Repaints only when the healed hero is this slot's hero.
			if( heroInfo != null && heroInfo.ID == _HeroInfo.ID )
				UpdateUI();
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief 
		////////////////////////////////////////////////////////////////////////////////
		public void OnEvent_Alarm_MoneyChanged(params object[] args)
		{
			// Coin and ruby changes affect the level-up and regen affordability shown by UpdateUI.
			UpdateUI();
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief 
		////////////////////////////////////////////////////////////////////////////////
		public void OnEvent_Alarm_ItemChanged(params object[] args)
		{
			// Items feed HeroStat.GetHeroStat through NetDataContainer.Item_InfoList, so inventory
			// changes can alter battle power, max HP and alarms.
			UpdateUI();
		}
		
		////////////////////////////////////////////////////////////////////////////////
		/// @brief 
		////////////////////////////////////////////////////////////////////////////////
		public void OnEvent_BattleDeck_Hero_RebirthByRuby(params object[] args)
		{
			if( _HeroData == null )
				return;

			var heroInfo = (HeroInfo)args[0];

			if( _HeroData.Id != heroInfo.ID )
				return;

			// The unit is fetched again from the deck's unit manager before ResetState, so the
			// Play HP bar reads the unit that exists after revival.
			_HeroUnit = Utility.Singleton<GameManagerInterface>.Instance.GetRPGByDeckID(_DeckInfo.ID).UnitManager.GetUnitByID(_HeroInfo.ID) as Unit_Hero;
			ResetState();
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief 
		////////////////////////////////////////////////////////////////////////////////
		public void OnEvent_BattleDeck_Hero_RebirthByTime(params object[] args)
		{
			if( _HeroData == null )
				return;

			var heroInfo = (HeroInfo)args[0];
			if( _HeroData.Id != heroInfo.ID )
				return;

			// Same refresh as the ruby variant: fetch the unit again, then re-derive the state.
			_HeroUnit = Utility.Singleton<GameManagerInterface>.Instance.GetRPGByDeckID(_DeckInfo.ID).UnitManager.GetUnitByID(_HeroInfo.ID) as Unit_Hero;
			ResetState();
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief 
		////////////////////////////////////////////////////////////////////////////////
		public void OnEvent_BattleDeck_Hero_Change(params object[] args)
		{
			// Arguments are the deck, the index of the slot being replaced and the incoming hero's
			// ID.
			DeckInfo deckInfo = (DeckInfo)args[0];
			int slotIndex_Prev = (int)args[1];
			int heroID_Change = (int)args[2];

			// 타겟 게임오브젝트가 아니면 처리하지 않음
			if( slotIndex_Prev != _SlotID )
				return;

			// The bubble speaks for the incoming hero ID, not for the hero this widget still
			// caches.
			PlayTalkHeroAdd(heroID_Change);
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief 
		////////////////////////////////////////////////////////////////////////////////
		public void OnEvent_BattleDeck_Hero_ReincarnationByTime(params object[] args)
		{
			if( _HeroData == null )
				return;

			var heroInfo = (HeroInfo)args[0];
			if( _HeroData.Id != heroInfo.ID )
				return;

			// ResetState re-derives the layout from the cached hero info; a positive
			// ReincarnationExpireTimeSec selects Reincarnation ahead of every other state.
			ResetState();
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief 
		////////////////////////////////////////////////////////////////////////////////
		public void OnEvent_BattleDeck_Hero_ReincarnationByRuby(params object[] args)
		{
			if( _HeroData == null )
				return;

			var heroInfo = (HeroInfo)args[0];
			if( _HeroData.Id != heroInfo.ID )
				return;

			ResetState();
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief 
		////////////////////////////////////////////////////////////////////////////////
		public void OnEvent_BattleDeck_Hero_ReincarnationCompelteByTime(params object[] args)
		{
			if( _HeroData == null )
				return;

			var heroInfo = (HeroInfo)args[0];
			if( _HeroData.Id != heroInfo.ID )
				return;

			// Once the expire time is no longer positive, ResetState falls through to Regen, Camp
			// or Play.
			ResetState();
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief 
		////////////////////////////////////////////////////////////////////////////////
		public void OnEvent_BattleDeck_Hero_ReincarnationCompelteByRuby(params object[] args)
		{
			if( _HeroData == null )
				return;

			var heroInfo = (HeroInfo)args[0];
			if( _HeroData.Id != heroInfo.ID )
				return;

			ResetState();
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief 
		////////////////////////////////////////////////////////////////////////////////
		public void OnEvent_BattleDeck_Hero_Awake(params object[] args)
		{
			if( _HeroData == null )
				return;

			var heroInfo = (HeroInfo)args[0];
			if( _HeroData.Id != heroInfo.ID )
				return;

			// Re-deriving repaints the alarms and the max-level buttons, which compare the
			// Reincarnation and Awake counts.
			ResetState();
		}

		////////////////////////////////////////////////////////////////////////////////
		/// @brief 
		////////////////////////////////////////////////////////////////////////////////
		public void OnEvent_BattleDeck_Equipment_Promotion(params object[] args)
		{
			if( _HeroData == null )
				return;

			var heroInfo = (HeroInfo)args[0];
			if( _HeroData.Id != heroInfo.ID )
				return;

			// Rebuilding re-runs the alarm chain, where equipment promotion sits third in
			// priority.
			ResetState();
		}

		//////////////////////////////////////////////////////////////////////
		/// @brief	출격 영웅 추가시 대기실 영웅 표주
		//////////////////////////////////////////////////////////////////////
		void PlayTalkHeroAdd(int heroID)
		{
			// An unknown hero ID ends the method without showing any bubble.
			Data_UnitHero heroData = DataManager.Data_UnitHero.Find(heroID, false);
			if( heroData == null )
				return;

			// Talk_HeroChange is a comma-separated list of string IDs; Random.Range with ints
			// excludes its upper bound, so three entries yield index 0, 1 or 2.
			string[] stringIDList = heroData.Talk_HeroChange.Split(',');
			int      stringIndex  = UnityEngine.Random.Range( 0, stringIDList.Length );
			// The random pick is kept only at tutorial step 15; otherwise the first entry is
			// always used, so "a,b,c" shows the text for "a".
			if( NetCommon.NetDataContainer.UserInfo.TutorialStep != 15 )
				stringIndex = 0;

			string funnytalk_String = DataManager.GetString( stringIDList[ stringIndex ] );

			// The bubble object must be active before ShowTalk, since InitHeroSlot hid it.
			_Talk_Alarm.gameObject.SetActive(true);

			UITalkInfoList.TalkInfo talkInfo = Utility.Singleton<GameConstData>.Instance.UITalkInfoList.UI_Hero_Change;
			_Talk_Alarm.ShowTalk( funnytalk_String, talkInfo.duration, talkInfo.delay, talkInfo.resetScale, false );
		}					

		#endregion

		#region State
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	
		////////////////////////////////////////////////////////////////////////////////
		void ResetState()
		{
			// Empty slots get their layout from InitEmptySlot's direct ResetState(State.Empty)
			// call.
			if( _HeroInfo == null )
				return;


			State state = State.Empty;

			// _RPG is set whenever _HeroInfo comes from InitHeroSlot, so this read assumes a hero
			// slot.
			var isCampMode = (_RPG.BattleInfo.createInfo.isCampMode);

			// Priority order: a running reincarnation timer beats death, and death beats camp or
			// play; a dead hero that is also reincarnating shows Reincarnation.
			if( _HeroInfo.ReincarnationExpireTimeSec > 0 ) {
				state = State.Reincarnation;
			}
			else if( _HeroInfo.IsDeathState ) {
				state = State.Regen;
			}
			else if( isCampMode ) {
				state = State.Camp;
            }
            else
            {
                state = State.Play;
            }

            ResetState( state );
        }
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	
		////////////////////////////////////////////////////////////////////////////////
		void ResetState(State state)
		{
			// Example: Regen has value 2, so only _StateGroupList[2] stays active.
			_CurState = state;
			for( int i = 0; i < _StateGroupList.Length; ++i )
			{
				_StateGroupList[i].SetActive(i == (int)_CurState);
			}

			// Regen, Reincarnation and Empty hide the skill list and both info groups; the
			// UpdateUI call at the end can switch some of them on again.
			bool isBattle_Reincarnation = 
				state == State.Reincarnation ||
				state == State.Regen;

			_Group_HeroSkillList.SetActive( isBattle_Reincarnation == false && state != State.Empty);

			_HeroInfoGroup_Camp.SetActive( isBattle_Reincarnation == false && state != State.Empty);
			_HeroInfoGroup_Play.SetActive( isBattle_Reincarnation == false && state != State.Empty);

			// This sets the add button's first visibility from the tutorial flag; for empty slots,
			// OnUpdateState_Empty may override it when the deck has an RPG session.
			_EmtpyState_Button_HeroAdd.gameObject.SetActive(Tutorial_Function_UIVisible.IsVisible(Tutorial_Function_UIVisible.UIElement.Button_HeroAdd));

			UpdateUI();
		}
		#endregion

		#region Apply
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	Update Item
		////////////////////////////////////////////////////////////////////////////////
		public override void UpdateUI()
		{
			if( _HeroInfo != null )
			{
				// Stats are rebuilt from the hero info and current inventory before any branch
				// reads _HeroStat.
				_HeroStat = HeroStat.GetHeroStat(_HeroInfo, NetDataContainer.Item_InfoList, true);
			}

			// Hero states run UpdateHeroInfo before the state-specific method, so the state
			// method's group visibility is what remains.
			if( _CurState == State.Camp )
			{				
				UpdateHeroInfo();
				OnUpdateState_Camp();
			}
			else if( _CurState == State.Play )
			{
				UpdateHeroInfo();
				OnUpdateState_Play();
			}
			else if( _CurState == State.Regen )
			{
				UpdateHeroInfo();
				OnUpdateState_Regen();
			}
			else if( _CurState == State.Reincarnation )
			{				
				UpdateHeroInfo();
				OnUpdateState_Reincarnation();
			}
			else if( _CurState == State.Empty )
			{
				// Empty skips UpdateHeroInfo because there is no hero to read.
				OnUpdateState_Empty();
			}
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	Update State Info
		////////////////////////////////////////////////////////////////////////////////
		void OnUpdateState_Camp()
		{
			// In Camp, the skill list and camp info group end up visible, overriding the choice
			// UpdateHeroInfo made earlier in the same UpdateUI.
			_Group_HeroSkillList.SetActive(true);

			_HeroInfoGroup_Play.gameObject.SetActive(false);
			_HeroInfoGroup_Camp.gameObject.SetActive(true);

			_Progress_Hp.gameObject.SetActive(true);

			_SlotInfo.Show();

			bool isHealable = (NetDataContainer.UserInfo.HpCount > 0);

			int maxHp = Stat.CalcMaxHP(_HeroStat);
			int curHp = _HeroInfo.HP;
			// At full HP the disabled sprite shows regardless of charges; otherwise charges
			// decide, e.g. 800/1000 HP with HpCount 0 shows disabled and with HpCount 2 shows
			// enabled.
			if( curHp >= maxHp )
			{
				_CampState_Button_Heal_Enable.gameObject.SetActive(false);
				_CampState_Button_Heal_Disable.gameObject.SetActive(true);
			}
			else
			{
				_CampState_Button_Heal_Enable.gameObject.SetActive(isHealable);
				_CampState_Button_Heal_Disable.gameObject.SetActive(!isHealable);
			}	
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	Update State Info
		////////////////////////////////////////////////////////////////////////////////
		void OnUpdateState_Play()
		{
			_HeroInfoGroup_Play.gameObject.SetActive(true);
			_HeroInfoGroup_Camp.gameObject.SetActive(false);

			_Progress_Hp.gameObject.SetActive(true);

			_Group_HeroSkillList.SetActive(true);

			_SlotInfo.Show();
			// Play also evaluates the level-up price, the enchant dimming and the max-level
			// buttons.
			UpdateLvUpPrice();
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	Update State Info
		////////////////////////////////////////////////////////////////////////////////
		void OnUpdateState_Regen()
		{
			_HeroInfoGroup_Play.gameObject.SetActive(false);
			_HeroInfoGroup_Camp.gameObject.SetActive(false);

			_Progress_Hp.gameObject.SetActive(false);

			// Regen hides both info groups and the HP bar, leaving only the regen price and timer.
			UpdateRegenPrice();
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	Update State Info
		////////////////////////////////////////////////////////////////////////////////
		void UpdateRegenPrice()
		{
			int price = PriceChecker.GetRegenPrice(_HeroInfo);
			int ruby = NetDataContainer.UserInfo.Ruby;

			_RegenState_Label_DirectRegenPrice.text = price.ToString("n0");
			// Same comparison that OnButton_DirectRegen uses in reverse; e.g. 30 rubies against a
			// price of 50 disables the button.
			Utililty.SetButtonEnable(ruby >= price, _RegenState_Button_DirectRegen);

		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	Update State Info
		////////////////////////////////////////////////////////////////////////////////
		void OnUpdateState_Reincarnation()
		{
			_HeroInfoGroup_Play.gameObject.SetActive(false);
			_HeroInfoGroup_Camp.gameObject.SetActive(false);

			_Progress_Hp.gameObject.SetActive(false);

			// Only the price label is updated here; the button itself is not disabled, and
			// OnButton_DirectReincarnation checks rubies on click.
			UpdateReincarnationPrice();
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	환생 직접하기 버튼 
		////////////////////////////////////////////////////////////////////////////////
		void UpdateReincarnationPrice()
		{			
			int ruby = NetDataContainer.UserInfo.Ruby;
			int price = PriceChecker.GetReincarnationPrice(_HeroInfo);
			_ReinState_Label_DirectReinPrice.text = price.ToString("n0");
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	Update State Info
		////////////////////////////////////////////////////////////////////////////////
		void OnUpdateState_Empty()
		{	
			// Without a deck there is nothing to decide, and the layout keeps whatever ResetState
			// set.
			if( _DeckInfo == null )
				return;

			_HeroInfoGroup_Play.gameObject.SetActive(false);
			_HeroInfoGroup_Camp.gameObject.SetActive(false);

			_Group_HeroSkillList.SetActive(false);
			
			// If no session exists for the deck, the add button keeps the tutorial-driven
			// visibility set by ResetState(State).
			RPG_Player rpgPlayer = Utility.Singleton<GameManagerInterface>.Instance.GetRPGByDeckID(_DeckInfo.ID);
			if( null != rpgPlayer )
			{
				if( rpgPlayer.BattleInfo.createInfo.isCampMode == false )
				{
					// 전투중이다 => 영웅 전투 일단 막기
					_EmtpyState_Button_HeroAdd.gameObject.SetActive( false );
				}
				else if( _SlotID == 0 )
				{
					// 첫번째 슬롯은 보여준다..
					_EmtpyState_Button_HeroAdd.gameObject.SetActive( true );
				}
				else if( _DeckInfo.HeroIdList.Length <= _SlotID ||
						 _DeckInfo.HeroIdList[_SlotID-1] <= 0 ){
					// 영웅 추가 버튼은 막는다.
					_EmtpyState_Button_HeroAdd.gameObject.SetActive( false );
				}
				else
				{
					// Reached in camp mode for slot 1 or later, inside HeroIdList, when the
					// previous slot holds an ID above 0; e.g. slot 2 shows its button only if
					// HeroIdList[1] > 0, so slots fill in order. Handling slot 0 earlier keeps
					// _SlotID-1 from going negative.
					_EmtpyState_Button_HeroAdd.gameObject.SetActive( true );
				}
			}


			// No hero to show, so the slot card is hidden.
			_SlotInfo.Hide();
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief 영웅 정보를 업데이트 진행합니다!
		////////////////////////////////////////////////////////////////////////////////
		void UpdateHeroInfo()
		{
			if( _HeroInfo != null )
			{
				_SlotInfo.Init(_HeroInfo);

				// These readers depend on _HeroStat, which UpdateUI computed just before calling
				// this method.
				UpdateStatInfo();
				UpdateHeroSkillInfo();
				UpdateHeroAlarm();
				UpdateHeroHp();

				// Removal is offered only in camp with more than one hero, matching the HeroCount
				// check in OnButton_HeroInfo_Remove, and then only if the tutorial allows it.
				var isMultiMode = (_DeckInfo.HeroCount() > 1) && _RPG.BattleInfo.createInfo.isCampMode;
				if( isMultiMode )
				{
					_Button_Remove.gameObject.SetActive(Tutorial_Function_UIVisible.IsVisible(Tutorial_Function_UIVisible.UIElement.Button_HeroRemove));
					
				}
				else
				{
					_Button_Remove.gameObject.SetActive(false);
				}

				// The skill list shows outside camp mode; a state method running after this can
				// still change it.
				_Group_HeroSkillList.SetActive(!_RPG.BattleInfo.createInfo.isCampMode);
				_SlotInfo.Show();
			}
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	
		////////////////////////////////////////////////////////////////////////////////
		void UpdateHeroAlarm()
		{
			// Clearing all five first ensures an alarm from a previous call does not linger next
			// to the new one.
			_Talk_Alarm_HeroReincarnation.SetActive(false);
			_Talk_Alarm_HeroCanReincarnation.SetActive(false);
			_Talk_Alarm_HeroAwake.SetActive(false);
			_Talk_Alarm_EquipmentPromotion.SetActive(false);
			_Talk_Alarm_Equipment.SetActive(false);


			// All flags are computed up front; the early returns below show only the first true
			// one.
			bool isReincarnation = _HeroInfo.ReincarnationExpireTimeSec > 0;
			bool canAwake = HeroAlarmDictionary.CanAwake( _HeroInfo.ID );
			bool canEquipPromotion = HeroAlarmDictionary.CanEquipPromotion( _HeroInfo.ID );
			bool canEnchantEquipment = HeroAlarmDictionary.CanEnchantEquipment( _HeroInfo.ID );


			// 영웅 환생중 메세지 보여주기
			_Talk_Alarm_HeroReincarnation.SetActive( isReincarnation );

			// Priority chain: reincarnating, then awake-ready, then equipment promotion, then
			// reincarnation-ready, then enchantment.
			if( isReincarnation )
				return;


			// 각성 가능 메세지 보여주기
			_Talk_Alarm_HeroAwake.SetActive( canAwake );

			if( canAwake )
				return;


			// 장비승급이 이루어 질수있는지 확인한다.
			_Talk_Alarm_EquipmentPromotion.SetActive( canEquipPromotion );

			if( canEquipPromotion )
				return;

			// The reincarnation-ready alarm is considered only when CanStartGuideQuest(4010)
			// returns true; otherwise the chain falls through to the enchant check.
			bool isCanStartQuest = QuestConditionDictionary.CanStartGuideQuest( 4010 );
			if( isCanStartQuest )
			{
				// 영웅을 환생 시킬수 있는지 확인한다.
				// 환생퀘스트가 시작가능한지 먼저 물어본다.
				bool canReincarnation = HeroAlarmDictionary.CanReincarnation( _HeroInfo.ID );
				_Talk_Alarm_HeroCanReincarnation.SetActive( canReincarnation );
				
				if( canReincarnation )
					return;
			}


			// 장비 인챈팅 가능 체크
			_Talk_Alarm_Equipment.SetActive( canEnchantEquipment );



		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	Update State Info
		////////////////////////////////////////////////////////////////////////////////
		void UpdateHeroSkillInfo()
		{
			for( int i=0; i<_HeroSkillList.Count; ++i )
			{
				// Index i+1 gives the four widgets skill indices 1 to 4.
				_HeroSkillList[i].InitInfo(_HeroInfo, i+1);
			}
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	Update State Info
		////////////////////////////////////////////////////////////////////////////////
		void UpdateStatInfo()
		{
			int battlePower = Stat.CalcBattlePower(_HeroStat);
			// "N0" adds group separators, e.g. 12345 becomes "12,345" in cultures that group with
			// commas.
			_Label_BattlePower.text = battlePower.ToString("N0");
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	부활 진행 타이머
		////////////////////////////////////////////////////////////////////////////////
		void UpdateRegenProgress()
		{
			// Remaining time is the stored rebirth time minus the current Unix seconds from UtcNow
			// with the DataManager.GMT offset; a difference of 3725 shows 01:02:05.
			System.TimeSpan time = System.TimeSpan.FromSeconds(_HeroInfo.RebirthTimeSec - UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT) );
			// At zero or below, the label keeps its last text; the state change arrives through
			// the rebirth events instead.
			if( time.TotalSeconds <= 0.0 )
				return;

			string string_Regen = DataManager.GetString("IDS_HEROSLOT_title_4");

			_RegenState_Label_RegenTimer.text = string.Format( "{0}\n{1:D2}:{2:D2}:{3:D2}", string_Regen, time.Hours, time.Minutes, time.Seconds );
		}		
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	환생 진행 타이머
		////////////////////////////////////////////////////////////////////////////////
		void UpdateReinProgress()
		{
			// Same countdown against the reincarnation expire time; a difference of 59 shows
			// 00:00:59.
			System.TimeSpan time = System.TimeSpan.FromSeconds(_HeroInfo.ReincarnationExpireTimeSec - UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT) );
			if( time.TotalSeconds <= 0.0 )
				return;

			string string_Regen = DataManager.GetString("IDS_HEROSLOT_title_10");	// 환생	

			_ReinState_Label_ReinTimer.text = string.Format( "{0}\n{1:D2}:{2:D2}:{3:D2}", string_Regen, time.Hours, time.Minutes, time.Seconds );
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	HP BarUpdate Player 영웅 HP%
		////////////////////////////////////////////////////////////////////////////////
		void UpdateHeroHp()
		{
			if( _RPG.BattleInfo.createInfo.isCampMode )
			{
				// 베이스 캠프 출발 대기실
				int maxHp = Stat.CalcMaxHP(_HeroStat);
				int curHp = _HeroInfo.HP;					
				
				// In camp, the bar uses stored HP over computed max HP, e.g. 300/1200 gives 0.25.
				_Progress_Hp.value = (float)curHp / (float)maxHp;
			}
			else if( _HeroUnit != null && _HeroInfo.ReincarnationExpireTimeSec <= 0 )
			{
				// 게임 플레이중
				_Progress_Hp.value = _HeroUnit.HPRate;
			}
			else
			{
				// Fallback when no live unit exists or a reincarnation timer is running: stored HP
				// over computed max HP.
				int maxHp = Stat.CalcMaxHP(_HeroStat);
				int curHp = _HeroInfo.HP;				
				
				_Progress_Hp.value = (float)curHp / (float)maxHp;
			}
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	레벨업 가격 확인
		////////////////////////////////////////////////////////////////////////////////
		void UpdateLvUpPrice()
		{
			if( _HeroInfo == null )
				return;

			// The button is first shown enabled; below max level it is dimmed while the
			// enchant requirement is not met.
			Utililty.SetButtonDimmed(true, _PlayState_Button_LevelUp);


			// At max level, only the reincarnation or max-level button is shown, and price and
			// enchant checks are skipped.
			if( _HeroInfo.LV == _HeroLvStatData.MaxLv )
			{
				SetLvUpButtonMaxLevel(true);
				return;
			}

			// Below max level, reincarnation is never offered from the Play layout.
			_PlayState_Button_Reincarnation.gameObject.SetActive(false);


			SetLvUpButtonMaxLevel(false);

			int total = _HeroInfo.GetEnchantTotal();


			// The next level's row supplies the enchant requirement; e.g. a total of 12 against
			// LimitEquipEnchantAll 15 passes false and dims the button.
			Data_LvStatUnit nextLevelStat = LvStatCalculator.Data_LvStatUnit( _HeroInfo.ID, _HeroInfo.LV+1 );			
			_PlayState_Button_LevelUp.gameObject.SetActive(true);
			Utililty.SetButtonDimmed(total >= nextLevelStat.LimitEquipEnchantAll, _PlayState_Button_LevelUp);

			// Only coin-priced rows update the label and affordability sprites; other price types
			// leave them as they were.
			if( _HeroUpPrice.PriceType == PriceType.Coin )
			{
				int money = NetDataContainer.UserInfo.Coin;
				// Price is indexed by level minus one: level 1 reads Price[0], level 10 reads
				// Price[9].
				int price = _HeroUpPrice.Price[_HeroInfo.LV-1];
				_PlayState_Label_LevelUpPrice.text = price.ToString("n0");
				_PlayState_Button_LevelUp_Enable.gameObject.SetActive( money >= price );
				_PlayState_Button_LevelUp_Disable.gameObject.SetActive( money < price );
			}
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	
		////////////////////////////////////////////////////////////////////////////////
		void SetLvUpButtonMaxLevel(bool e)
		{
			if( e )
			{
				// At max level exactly one of the two buttons appears: reincarnation when the
				// counts differ, the max-level marker when they match, e.g. Reincarnation 1 and
				// Awake 2 shows reincarnation.
				_PlayState_Button_Reincarnation.gameObject.SetActive( _HeroInfo.Reincarnation != _HeroInfo.Awake );
				_PlayState_Button_LevelUp_MaxLevel.gameObject.SetActive( _HeroInfo.Reincarnation == _HeroInfo.Awake );
			}
			else
			{
				_PlayState_Button_Reincarnation.gameObject.SetActive( false );
				// e is false on this path, so the max-level marker is hidden.
				_PlayState_Button_LevelUp_MaxLevel.gameObject.SetActive(e);
			}


			// The level-up button appears only below max level.
			_PlayState_Button_LevelUp.gameObject.SetActive(!e);
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	rpg unit
		////////////////////////////////////////////////////////////////////////////////
		void SetRpgUnit(DeckInfo deckInfo)
		{
			// Empty slots and other decks' wave starts are ignored.
			if( _CurState == State.Empty )
				return;

			if( deckInfo.ID != _DeckInfo.ID )
				return;

			// Refetches the unit from this deck's session; the `as` cast can still leave it null.
			_HeroUnit = Utility.Singleton<GameManagerInterface>.Instance.GetRPGByDeckID(_DeckInfo.ID).UnitManager.GetUnitByID(_HeroInfo.ID) as Unit_Hero;
		}
		#endregion


		#region Button_Event
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	On Click Hero Info
		////////////////////////////////////////////////////////////////////////////////
		public void OnButton_HeroInfo()
		{
			UIScreen_Popup.Show<UIPopupDialog_HeroInfo>("UIPopupDialog_HeroInfo", false, (UIPopupDialog_HeroInfo dlg) =>
			{
				// The popup receives this widget along with the hero and the deck.
				dlg.InitDeckInfo(this, _HeroInfo, _DeckInfo);
			});
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	On Click LevelUp
		////////////////////////////////////////////////////////////////////////////////
		public void OnButton_LevelUp()
		{
			// Repeats UpdateLvUpPrice's checks, so a click on a dimmed or maxed button does
			// nothing.
			if( _HeroInfo.LV == _HeroLvStatData.MaxLv )
				return;
			
			int total = _HeroInfo.GetEnchantTotal();


			Data_LvStatUnit nextLevelStat = LvStatCalculator.Data_LvStatUnit( _HeroInfo.ID, _HeroInfo.LV+1 );

			// 일반적인 인챈트 조건 체크
			if( total < nextLevelStat.LimitEquipEnchantAll )
			{
				// A short enchant total returns silently, with no bubble.
				return;
			}


			// 골드가 있는지 체크한다.
			if( NetDataContainer.UserInfo.Coin < _HeroUpPrice.Price[ _HeroInfo.LV - 1 ] ) {
				// Uses the same Price[LV-1] entry as the label; a shortfall shows the coin bubble
				// at the level-up button.
				PlayTalk( Utility.Singleton<GameConstData>.Instance.UITalkInfoList.UI_Need_Coin, _PlayState_Button_LevelUp.transform );
				return;
			}

			// The request is handed off as an event; the level-up effect plays later through
			// OnEvent_BattleDeck_Hero_LvUp.
			UIEventCallback.EventCall( UIEvent.HeroLevelUp, _HeroInfo );
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	
		////////////////////////////////////////////////////////////////////////////////
		public void OnButton_Switch()
		{
			// The switch dialog needs the deck and this slot's index to know which position to
			// fill.
			UIEventCallback.EventCall( UIEvent.ShowHeroSwitchDialog, _DeckInfo, _SlotID );
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	
		////////////////////////////////////////////////////////////////////////////////
		public void OnButton_DirectRegen()
		{
			int price = PriceChecker.GetRegenPrice(_HeroInfo);
			// Same price as the label; too few rubies shows the ruby bubble at the regen button
			// instead of raising the event.
			if( price > NetDataContainer.UserInfo.Ruby ) {
				PlayTalk( Utility.Singleton<GameConstData>.Instance.UITalkInfoList.UI_Need_Ruby, _RegenState_Button_DirectRegen.transform );
				return;
			}

            UIEventCallback.EventCall( UIEvent.HeroDirectRegen, _DeckInfo, _HeroInfo.ID );
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	
		////////////////////////////////////////////////////////////////////////////////
		public void OnButton_DirectReincarnation()
		{
			int price = PriceChecker.GetReincarnationPrice(_HeroInfo);
			// Too few rubies shows the bubble; otherwise completion is requested with the hero
			// info.
			if( price > NetDataContainer.UserInfo.Ruby ) {
				PlayTalk( Utility.Singleton<GameConstData>.Instance.UITalkInfoList.UI_Need_Ruby, _ReinState_Button_DirectRein.transform );
				return;
			}

            UIEventCallback.EventCall( UIEvent.HeroReincarnationCompleteByRuby, _HeroInfo );
        }
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	
		////////////////////////////////////////////////////////////////////////////////
		public void OnButton_Reincarnation()
		{
			if( _HeroInfo == null )
				return;

			// Reads the row for the current reincarnation count; a count of 5 returns with no
			// feedback.
			Data_ReincarnationHero nextReinData = DataManager.Data_ReincarnationHero.Find(new TwoKey(_HeroInfo.ID, _HeroInfo.Reincarnation));
			if( nextReinData.Reincarnation_Count == 5 )
				return;
				

			// Rubies are checked before the confirmation popup, which then takes over.
			int price = PriceChecker.GetReincarnationPrice(_HeroInfo);
			if( price > NetDataContainer.UserInfo.Ruby ) {
				PlayTalk( Utility.Singleton<GameConstData>.Instance.UITalkInfoList.UI_Need_Ruby, _PlayState_Button_Reincarnation.transform );
				return;
			}

			UIScreen_Popup.Show<UIPopupDialog_HeroReincarnationConfirm>("UIPopupDialog_HeroReincarnationConfirm", false, (UIPopupDialog_HeroReincarnationConfirm dlg) =>
			{
				dlg.InitInfo(_HeroInfo);
			});
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	
		////////////////////////////////////////////////////////////////////////////////
		public void OnButton_Heal()
		{
			// Charges are checked first, so the missing-charges bubble appears even at full HP.
			if( NetDataContainer.UserInfo.HpCount <= 0 )
			{
				PlayTalk( Utility.Singleton<GameConstData>.Instance.UITalkInfoList.UI_Need_HpCount, _CampState_Button_Heal.transform );
				return;
			}

			int maxHp = Stat.CalcMaxHP(_HeroStat);
			int curHp = _HeroInfo.HP;
			// At full HP, nothing happens.
			if( curHp >= maxHp )
				return;

			UIScreen_Popup.Show<UIPopupDialog_HeroHpHeal>("UIPopupDialog_HeroHpHeal", false, (UIPopupDialog_HeroHpHeal dlg) =>
			{
				dlg.InitInfo(_HeroInfo);
			});
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	
		////////////////////////////////////////////////////////////////////////////////
		public void OnButton_HeroInfo_Prev()
		{
			// Passes the neighbouring slot index with no range check here; slot 0 passes -1.
			_Dlg_Parent.ShowHeroInfoByIndex( _SlotID - 1 );
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	
		////////////////////////////////////////////////////////////////////////////////
		public void OnButton_HeroInfo_Next()
		{
			_Dlg_Parent.ShowHeroInfoByIndex( _SlotID + 1 );
		}
		////////////////////////////////////////////////////////////////////////////////
		/// @brief	
		////////////////////////////////////////////////////////////////////////////////
		public void OnButton_HeroInfo_Remove()
		{
			// A deck always keeps at least one hero; otherwise HeroSwitch is raised for this slot
			// with hero ID 0.
			if(_DeckInfo.HeroCount() <= 1 )
				return;

			UIEventCallback.EventCall( UIEvent.HeroSwitch, _DeckInfo, _SlotID, 0 );
		}
		#endregion
	}
}
