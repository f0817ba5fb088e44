/*
 * Drives one tactic slot in a battle screen's tactic slot list. Initialize caches the visible RPG
 * player, its dungeon row, the tactic's table row and the left user's live skill, and then
 * UpdateUI lays the slot out for one of two modes. In camp mode the slot offers add or remove, and
 * a tap opens the tactic info popup. In battle it shows the cooldown and uses the skill when
 * tapped, and a disable button covers it in farming dungeons. Update polls the cooldown every
 * frame, and level-up events re-run Initialize for the matching tactic.
 */
using System.Collections.Generic;
using UnityEngine;
using ExcelData;
using Utility;
using InGame;
using Vector3 = UnityEngine.Vector3;

namespace UI
{
	public class UIWidget_PlayInfo_TacticSlot : UIWidgetBase
	{
		[SerializeField]
		private UIWidget _Group_Slot;//전체 슬롯 그룹
		[SerializeField]
		private GameObject _Button_Disable;//구매를 위해 비활성화 버튼
		[SerializeField]
		private GameObject _Group_AddMode;//추가 모드
		[SerializeField]
		private GameObject _Group_RemoveMode;//제거 모드
		[SerializeField]
		private UISprite _Sprite_BG;
		[SerializeField]
		private UISprite _Sprite_BG_On;
		[SerializeField]
		private UISprite _Sprite_Icon;
		[SerializeField]
		private UISprite _Sprite_Cooltime;//인게임 쿨타임
		[SerializeField]
		private UISprite _Sprite_CooltimeOff;//인게임 쿨타임 비활성화 스프라이트
		[SerializeField]
		private UILabel _Label_Cooltime;//남은 재사용 대기 시간(쿨타임)
		[SerializeField]
		private UILabel _Label_Level;//택틱의 레벨
		[SerializeField]
		private UIButton _Button_Add;
		[SerializeField]
		private UIButton _Button_Remove;

		private NetCommon.TacticInfo _Info = null;
		private RPG_Player _rpg = null;						// rpg
		private UserSkill _userSkill = null;
		private Data_SkillTactic _dataTactic = null;			// datatable
		private UIWidget_Summoner_TacticSlotList _Dlg_Parent = null;//이 슬롯을 사용하는 슬롯리스트
		private Data_StageInstanceDungeon _Data_Indun = null;

		private int _SlotIndex;
		/// <summary>
		/// -1 when the slot has no tactic table row, as for an empty slot.
		/// </summary>
		public int TacticID
		{
			get
			{
				if (null != _dataTactic)
					return _dataTactic.Id;
				else
					return -1;
			}
		}

		public void Initialize(UIWidget_Summoner_TacticSlotList dlg_Parent, int slotIndex, NetCommon.TacticInfo tacticInfo)
		{
			_Dlg_Parent = dlg_Parent;
			_SlotIndex	= slotIndex;
			_Info		= tacticInfo;
			// With no visible RPG player, _Data_Indun and _userSkill stay null, UpdateUI returns
			// at once, and cooldown updates and skill use do nothing.
			_rpg		= GameManagerInterface.Instance.GetRPGVisible();
			_Data_Indun	= (null != _rpg) ? DataManager.Data_StageInstanceDungeon.Find(_rpg.BattleInfo.createInfo.indunID) : null;
			_userSkill	= null;

			if (null != tacticInfo)
			{
				_dataTactic = DataManager.Data_SkillTactic.Find(_Info.ID);
				if (null != _rpg && null != UnitManager.LeftUser)
				{
					// Only set when a battle user exists, so cooldown polling works only in that
					// case.
					_userSkill = UnitManager.LeftUser.Skill.GetSkill(_Info.ID);
				}
			}

			UpdateUI();
		}

		public override void UpdateUI()
		{
			if (null == _rpg)
				return;
			bool isEmptySlot	= (null == _Info);					// 슬롯이 비었나?
			bool isCampMode		= _rpg.BattleInfo.createInfo.isCampMode;

			_Group_Slot.gameObject.SetActive(!isEmptySlot);

			if (isCampMode)
			{
				_Sprite_BG.gameObject.SetActive(true);
				_Label_Cooltime.gameObject.SetActive(false);

				_Group_RemoveMode.SetActive(!isEmptySlot);			// 택틱이 있으면 보여주고	-> 제거 모드
				_Group_AddMode.SetActive(isEmptySlot);				// 택틱이 없으면 보여준다   -> 추가 모드
				// Slots fill in order: an empty slot offers add only if the previous slot holds a
				// tactic. Example: slot 2 is empty and slot 1 holds a tactic, so add shows; if
				// slot 1 is also empty, add stays hidden. Slot 0 always offers add when empty.
				if(isEmptySlot == true)
				{
					if(_SlotIndex > 0)
					{
						int prevSlotIndex					= _SlotIndex - 1;
						NetCommon.TacticInfo prevTacticInfo = NetCommon.NetDataContainer.GetTacticInfoBySlot(prevSlotIndex);
						_Group_AddMode.SetActive(null != prevTacticInfo);
					}
					else
					{
						_Group_AddMode.SetActive(isEmptySlot);
					}
				}

				_Button_Disable.SetActive(false);
			}
			else
			{
				_Label_Cooltime.gameObject.SetActive(true);
				_Sprite_BG.gameObject.SetActive(null != _Info);		// 택틱이 있으면 보여준다
				_Group_AddMode.SetActive(false);
				_Group_RemoveMode.SetActive(false);

				if(isEmptySlot == true)
				{
					_Button_Disable.SetActive(false);
				}
				else
				{
					// _Data_Indun is read without a null check, so this branch relies on the
					// dungeon row having been found.
					_Button_Disable.SetActive(_Data_Indun.DungeonType == DungeonType.Farming);
				}
			}

			_Group_Slot.gameObject.SetActive(!isEmptySlot);
			if (null != _Info)
			{
				// The level label is optional and is filled only when assigned.
				Utililty.SetSprite(_Sprite_Icon, _dataTactic.Icon);
				if(null != _Label_Level)
					_Label_Level.text = string.Format("Lv.{0}", _Info.LV);
			}

			// The add and remove buttons follow the tutorial visibility rules in both modes.
			_Button_Add.gameObject.SetActive(Tutorial_Function_UIVisible.IsVisible(Tutorial_Function_UIVisible.UIElement.Button_TacticAdd));
			_Button_Remove.gameObject.SetActive(Tutorial_Function_UIVisible.IsVisible(Tutorial_Function_UIVisible.UIElement.Button_TacticRemove));
		}

		void Update()
		{
			UpdateCooltime();
		}

		public void UpdateCooltime()
		{
			if(_userSkill == null)
				return;

			// A ratio of 1 or more means ready. The background and cooldown sprites then give way
			// to the ready background, which is optional.
			bool isReady = ( _userSkill.CooltimeRatio >= 1f );

			_Sprite_CooltimeOff.gameObject.SetActive(!isReady);
			_Sprite_Cooltime.gameObject.SetActive(!isReady);
			_Sprite_BG.gameObject.SetActive(!isReady);
			if(null != _Sprite_BG_On)
				_Sprite_BG_On.gameObject.SetActive(isReady);

			if( !isReady )
			{
				_Sprite_Cooltime.fillAmount = _userSkill.CooltimeRatio;
				// Cooltime is split into whole minutes and seconds, so 75.4 shows as 01:15.
				int limitTimeMin	= (int)(_userSkill.Cooltime / 60f);
				int limitTimeSec	= (int)(_userSkill.Cooltime % 60f);
				_Label_Cooltime.text	= string.Format("{0:D2}:{1:D2}", limitTimeMin, limitTimeSec);
			}
			else
			{
				_Label_Cooltime.text = string.Empty;
				// When the skill is ready, the slot drops to half alpha if the target query around
				// the auto-shot position finds no unit. This query runs every frame while the
				// skill is ready.
				Vector3 pos = BattleUtil.GetUserSkillAutoShotPosition(_userSkill._UnitBase, _userSkill._UserSkillData);
				List<AUnitBattle> enemyList = BattleUtil.GetUserSkillTargetList(_userSkill._UnitBase, _userSkill._ProjectileData, pos);
				if(enemyList.Count == 0)
					_Group_Slot.alpha = 0.5f;
				else
					_Group_Slot.alpha = 1.0f;
			}
		}

		protected override void OnAddContentsUpdater()
		{
			UIContentsUpdater.Add(Contents_BattleDeck.Event.RPG_StageWaveStart,	gameObject,	OnEvent_BattleDeck_RPG_StageWaveStart);
			UIContentsUpdater.Add(Contents_BattleDeck.Event.Deck_Selected,		gameObject,	OnEvent_Deck_Selected);
			UIContentsUpdater.Add(Contents_Tutorial.Event.Event_UIVisible,		gameObject,	OnEvent_Tutorial_UIVisible);
			UIContentsUpdater.Add(Contents_Tactic.Event.Tactic_LvUpCompleteByTime,gameObject,OnEvent_Tactic_LvUpCompleteByTime);
			UIContentsUpdater.Add(Contents_Tactic.Event.Tactic_LvUpCompleteByRuby,gameObject,OnEvent_Tactic_LvUpCompleteByRuby);
		}

		protected override void OnRemoveContentsUpdater()
		{
			UIContentsUpdater.Remove(gameObject);
		}

		public void OnEvent_Tactic_LvUpCompleteByTime(params object[] args)
		{
			NetCommon.TacticInfo tacticInfo = (NetCommon.TacticInfo)args[0];
			// Ignores level-ups of other tactics and events on empty slots. The event's TacticInfo
			// replaces _Info, so the level label updates.
			if(null == _Info || tacticInfo.ID != _Info.ID)
				return;

			Initialize(_Dlg_Parent, _SlotIndex, tacticInfo);
		}

		public void OnEvent_Tactic_LvUpCompleteByRuby(params object[] args)
		{
			OnEvent_Tactic_LvUpCompleteByTime(args);
		}

		public void OnEvent_Tutorial_UIVisible(params object[] args)
		{
			Tutorial_Function_UIVisible.UIElement uiElement = (Tutorial_Function_UIVisible.UIElement)(int)args[0];
			// args[1] is read, but the shown visibility is queried again from IsVisible for the
			// element that changed.
			bool visible = (bool)args[1];

			if(uiElement == Tutorial_Function_UIVisible.UIElement.Button_TacticAdd)
				_Button_Add.gameObject.SetActive(Tutorial_Function_UIVisible.IsVisible(Tutorial_Function_UIVisible.UIElement.Button_TacticAdd));

			if(uiElement == Tutorial_Function_UIVisible.UIElement.Button_TacticRemove)
				_Button_Remove.gameObject.SetActive(Tutorial_Function_UIVisible.IsVisible(Tutorial_Function_UIVisible.UIElement.Button_TacticRemove));
		}

		public void OnEvent_BattleDeck_RPG_StageWaveStart(params object[] args)
		{
			UpdateUI();
		}

		public void OnEvent_Deck_Selected(params object[] args)
		{
			int deckID = (int)args[0];
			RPG_Player rpgData = GameManagerInterface.Instance.GetRPGByDeckID(deckID);
			if (null != rpgData)
			{
			}
		}

		public void OnButton_UseSkill()
		{
			// Returns before either branch when no live skill exists, so in camp mode the info
			// popup also needs _userSkill.
			if( _Info == null || _userSkill == null)
				return;

			bool isCampMode	= _rpg.BattleInfo.createInfo.isCampMode;
			if(isCampMode == true)
			{
				UIScreen_Popup.Show<UIPopupDialog_TacticInfo>("UIPopupDialog_TacticInfo", false, delegate(UIPopupDialog_TacticInfo dlg)
					{
						// The visible player is fetched again inside the callback, and the popup
						// hides itself when none is left.
						_rpg				= GameManagerInterface.Instance.GetRPGVisible();
						if(null == _rpg)
						{
							dlg.Hide();
							return;
						}
						NetCommon.DeckInfo deckInfo		= NetCommon.NetDataContainer.GetDeckInfo(_rpg.BattleInfo.createInfo.deckID);
						dlg.InitDeckInfo(this, deckInfo, _Info);
					} );
			}
			else
			{
				// In battle, the skill fires only once IsReadyToUse is true.
				if(_userSkill.IsReadyToUse == false)
					return;

				UnitManager.LeftUser.Skill.UseSkill(_userSkill, false);
			}
		}

		public void OnButton_Remove()
		{
			UIEventCallback.EventCall(UIEvent.TacticSwitch, _SlotIndex, 0 );
		}

		public void OnButton_Add()
		{
			UIScreen_Popup.Show<UIPopupDialog_TacticSwitch>("UIPopupDialog_TacticSwitch", false, delegate(UIPopupDialog_TacticSwitch dlg)
				{
					dlg.InitDeckInfo(_SlotIndex);
				} );
		}

		public void OnButton_TacticInfo_Prev()
		{
			// No bounds check here; slot 0 passes -1 to the parent.
			_Dlg_Parent.ShowTacticInfoByIndex( _SlotIndex - 1);
		}

		public void OnButton_TacticInfo_Next()
		{
			_Dlg_Parent.ShowTacticInfoByIndex( _SlotIndex + 1);
		}
	}
}
