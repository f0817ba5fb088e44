/*
 * Keeps one RPG_Player per deck ID in a list and routes outside calls to the matching player by
 * that deck ID: stage start, background loading, hero changes, rewards and sounds. Battle events
 * raised from inside a player are passed first to that player's BattleStateController and then to
 * the multicast _eventReceiver. There is no null check before _eventReceiver is invoked, so a
 * receiver must be registered through AddGameEventReceiver before any stage starts or event is
 * raised. The object survives scene loads, ticks the left user's skill every frame, and can show
 * or hide a log window on the log manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityLibrary.Log;
using Utility;
using Vector3 = UnityEngine.Vector3;

namespace InGame
{
	public class GameManagerInterface : Singleton<GameManagerInterface>
	{
		/// <summary>
		/// Multicast delegate that stays null until the first AddGameEventReceiver call; every
		/// event method below invokes it directly.
		/// </summary>
		OnGameEvent _eventReceiver;//event receiver
		
		/// <summary>
		/// Kept in insertion order, which GetRPGFirst, GetRPGAt and GetRPGVisible depend on;
		/// AddRpgPlayer reuses an existing entry for a deck ID instead of adding a second one.
		/// </summary>
		List<RPG_Player> _rpgList = new List<RPG_Player>();
		
		//AddRPGListener
		public void AddGameEventReceiver(OnGameEvent eventReceiver)
		{
			// Adding the same delegate twice makes it fire twice per event; each remove takes away
			// one occurrence.
			_eventReceiver += eventReceiver;
		}
		//RemoveRPGListener
		public void RemoveGameEventReceiver(OnGameEvent eventReceiver)
		{
			_eventReceiver -= eventReceiver;
		}
		
		/// <summary>
		/// Returns the live list itself, so a caller that adds or removes entries changes what this
		/// manager iterates.
		/// </summary>
		public List<RPG_Player> RPGList
		{
			get { return _rpgList; }
		}
		
		protected override void OnInstanceCreated()
		{
			// Keeps the manager, its player list and its receivers alive across scene loads.
			DontDestroyOnLoad(gameObject);
		}
		
		protected override void OnInstanceDestroyed()
		{
		}
		
		public void ShowLogger()
		{
			// The log manager is created on demand the first time the logger is shown.
			if (!UnityLogManager.IsExist())
			{
				UnityLogManager.CreateInstance();
			}
			
			LogWindow logWindow = UnityLogManager.Instance.gameObject.GetComponent<LogWindow>();
			// The LogWindow is added and initialized only once; later calls just re-enable the
			// existing component.
			if (null == logWindow)
			{
				logWindow = UnityLogManager.Instance.gameObject.AddComponent<LogWindow>();
				logWindow.Initialize(string.Empty, string.Empty, new Rect(0, 0, 480, 300), new Rect(0, 0, 100, 0));
			}

			logWindow.enabled = true;
		}
		
		public void HideLogger()
		{
			// Hiding never creates the log manager or a window; with neither present it does
			// nothing.
			if (!UnityLogManager.IsExist())
			{
				return;
			}
			
			LogWindow logWindow = UnityLogManager.Instance.gameObject.GetComponent<LogWindow>();
			if (null != logWindow)
			{
				logWindow.enabled = false;
			}
		}
		/// <summary>
		/// Each entry goes through the single-item overload, so repeated deck IDs re-initialize one
		/// player rather than creating two.
		/// </summary>
		public virtual void AddRpgPlayer(BattleInfo.CreateInfo[] createInfo)
		{
			for (int i = 0; i < createInfo.Length; i++)
			{
				BattleInfo.CreateInfo info = createInfo[i];
				AddRpgPlayer(info);	
			}
		}
		
		#region 유닛 매니저
		/// <summary>
		/// Finds or creates the player for info.deckID, re-initializes it, and settles visibility:
		/// if no player is visible this one is shown, if another is visible this one is hidden, and
		/// if this one is the visible one it stays shown.
		/// </summary>
		public virtual RPG_Player AddRpgPlayer(BattleInfo.CreateInfo info)
		{
			if (GameApplication.LogRPGMessage)
			{
				Debug.Log(string.Format("[GameManager] AddRpgPlayer"));
			}

			RPG_Player rpg = GetRPGByDeckID(info.deckID);

			if (null == rpg)
			{
				// New players are placed at a height of 1000 times the deck ID, so deck 2 starts
				// at y = 2000 and deck 0 at the origin.
				rpg = RPG_Player.CreateObject(info,new Vector3(0,1000 * info.deckID,0));

				_rpgList.Add(rpg);
			}
			
			// Runs for both new and reused players, so calling AddRpgPlayer again for a deck
			// resets it with the new info.
			rpg.InitializeRPG(info);
			
			// The visibility check runs after the player is already in the list, so it can find
			// this same player.
			RPG_Player visible = GetRPGVisible();
			
			
			if (null == visible)
			{
				rpg.SetVisible(true);
			}
			else if (visible != rpg)
			{
				rpg.SetVisible(false);
			}

			return rpg;
		}

		void Update()
		{
			// Only the left user's skill is ticked here, with the frame's deltaTime; if LeftUser
			// is null nothing happens.
			UpdateUserSkill();
		}

		void UpdateUserSkill()
		{
			if (UnitManager.LeftUser != null)
				UnitManager.LeftUser.UpdateEx(Time.deltaTime);
		}
		
		public virtual int GetRPGCount()
		{
			return _rpgList.Count;
		}
		
		/// <summary>
		/// Each player is released before its GameObject is destroyed, and the list is cleared only
		/// after the loop so that no index is skipped while iterating.
		/// </summary>
		public virtual void RPGRemoveAll()
		{
			for (int i = 0; i < _rpgList.Count; i++)
			{
				RPG_Player rpg = _rpgList[i];
				rpg.Release();
				GameObject.Destroy(rpg.gameObject);
			}
			
			_rpgList.Clear();
		}

		/// <summary>
		/// Toggles the component's enabled flag on every player, which turns its Unity update
		/// callbacks on or off.
		/// </summary>
		public virtual void RPGEnableAll(bool enable)
		{
			for (int i = 0; i < _rpgList.Count; i++)
			{
				RPG_Player rpg = _rpgList[i];
				rpg.enabled = enable;
			}
		}
		
		/// <summary>
		/// Only the first player with the deck ID is removed; the method returns right after the
		/// list removal, so changing the list inside the loop causes no skipped element. If the ID
		/// is unknown, nothing happens.
		/// </summary>
		public virtual void RpgRemove(int deckID)
		{
			for (int i = 0; i < _rpgList.Count; i++)
			{
				RPG_Player rpg = _rpgList[i];
				if (rpg.DeckID != deckID)
				{
					continue;
				}
				
				rpg.Release();
				GameObject.Destroy(rpg.gameObject);
				_rpgList.Remove(rpg);
				
				return;
			}
		}
		
		/// <summary>
		/// Applies the same visibility to every player in the list.
		/// </summary>
		public virtual RPG_Player SetRPGVisible(bool visible)
		{
			RPG_Player visibleRPG = null;
			for (int i = 0; i < _rpgList.Count; i++)
			{
				RPG_Player rpg = _rpgList[i];
				rpg.SetVisible(visible);
			}

			return visibleRPG;
		}

		/// <summary>
		/// Shows the player whose create info has this deck ID and hides all others; if there is no
		/// match every player ends up hidden and null is returned.
		/// </summary>
		public virtual RPG_Player SetRPGVisible(int deckId)
		{
			RPG_Player visibleRPG = null;
			
			for (int i = 0; i < _rpgList.Count; i++)
			{
				RPG_Player rpg = _rpgList[i];
				bool flag = deckId == rpg.BattleInfo.createInfo.deckID;
				rpg.SetVisible(flag);

				if (flag)
				{
					visibleRPG = rpg;
				}
			}
			
			return visibleRPG;
		}
		
		/// <summary>
		/// noDamageMode is written through the BattleInfo type itself, not through the player for
		/// deckId.
		/// </summary>
		public virtual void SetRPGNoDamageMode(int deckId, bool mode)
		{
			BattleInfo.noDamageMode = mode;
		}
		
		/// <summary>
		/// Only the first matching player is changed, because of the break.
		/// </summary>
		public virtual void SetRPGEnable(int deckId, bool e)
		{
			for (int i = 0; i < _rpgList.Count; i++)
			{
				RPG_Player rpg = _rpgList[i];

				if (rpg.DeckID == deckId)
				{
					rpg.SetEnableUpdate(e);
					break;
				}
			}
		}
		
		public virtual RPG_Player GetRPGFirst()
		{
			if (_rpgList.Count == 0)
			{
				return null;
			}

			return _rpgList[0];
		}
		
		/// <summary>
		/// Returns the first player in list order whose camera reports visible, or null if none
		/// does.
		/// </summary>
		public virtual RPG_Player GetRPGVisible()
		{
			for (int i = 0; i < _rpgList.Count; i++)
			{
				RPG_Player rpg = _rpgList[i];

				if (rpg.Camera.IsVisible())
				{
					return rpg;
				}
			}

			return null;
		}

		/// <summary>
		/// The deck must exist: for an unknown ID GetRPGByDeckID returns null and the property
		/// access throws.
		/// </summary>
		public virtual bool IsRpgCampMode(int deck)
		{
			return GetRPGByDeckID(deck).BattleInfo.createInfo.isCampMode;
		}
		
		/// <summary>
		/// Gives null instead of throwing for an index below zero or at or past Count.
		/// </summary>
		public virtual RPG_Player GetRPGAt(int index)
		{
			for (int i= 0; i < _rpgList.Count; i++)
			{
				RPG_Player rpg = _rpgList[i];
				if (i == index)
				{
					return rpg;
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// The parameter is compared to DeckID, not used as a list position; this is a linear
		/// search that returns the first match or null.
		/// </summary>
		public virtual RPG_Player GetRPGByDeckID(int index)
		{
			for (int i = 0; i < _rpgList.Count; i++)
			{
				if (index == _rpgList[i].DeckID)
				{
					return _rpgList[i];
				}
			}
			
			return null;
		}
		#endregion

		#region SystemAPI

		/// <summary>
		/// The stat broadcast goes out before the hero lookup, so it still fires when heroID is not
		/// a Unit_Hero. Then the order is: refresh stats, set HP with false, and play the level-up
		/// effect.
		/// </summary>
		public void OnHeroLevelUp(int deckID, int heroID, int hp)
		{
			RPG_Player rpg = GetRPGByDeckID(deckID);
			
			if (null == rpg)
			{
				return;
			}
			
			UnitBroardCastEvent.OnHeroStatUpdate(rpg, heroID);

			Unit_Hero hero = rpg.UnitManager.GetUnitByID(heroID) as Unit_Hero;
            if (hero == null) return;

            hero.UpdateStat();
			hero.UpdateHP(hp, false);
			rpg.Effect.HeroLevelUp(heroID);
		}

		/// <summary>
		/// Same lookup as level-up, but HP is set with true and no stat refresh or effect follows.
		/// </summary>
		public void OnHeroHpHeal(int deckID, int heroID, int hp)
		{
			RPG_Player rpg = GetRPGByDeckID(deckID);
			
			if (null == rpg)
			{
				return;
			}

			Unit_Hero hero = rpg.UnitManager.GetUnitByID(heroID) as Unit_Hero;

			if (hero != null)
			{
				hero.UpdateHP(hp, true);
			}
		}

		
		public void OnHeroEquipmentPromotion(int deckID, int heroID)
		{
			RPG_Player rpg = GetRPGByDeckID(deckID);
			
			if (null == rpg)
			{
				return;
			}

			Unit_Hero hero = rpg.UnitManager.GetUnitByID(heroID) as Unit_Hero;

			if (hero != null)
			{
				hero.OnEquipmentPromotion();
			}
		}

		/// <summary>
		/// Players in the None or StageEnd state are skipped. Unlike HeroChange, this loop does not
		/// return after a match, so it keeps scanning the rest of the list.
		/// </summary>
		public void HeroRebirth(int deckID, int heroSlotIndex)
		{
			for (int i = 0; i < _rpgList.Count; i++)
			{
				RPG_Player rpg = _rpgList[i];
				
				if (rpg.BattleStateController.CurState == BattleState.None || 
				    rpg.BattleStateController.CurState == BattleState.StageEnd)
				{
					continue;
				}

				if (rpg.DeckID == deckID)
				{
					rpg.ChangeHero (heroSlotIndex);

					if (rpg.BattleInfo.createInfo.isCampMode)
					{
						BattleUtil.CampRepositionHeros(rpg);
					}
				}
			}
		}

		/// <summary>
		/// Has no battle-state check, unlike rebirth and hero change.
		/// </summary>
		public void HeroReincarnation(int deckID, int heroID)
		{
			for (int i = 0; i < _rpgList.Count; i++)
			{
				RPG_Player rpg = _rpgList[i];
				
				if (rpg.DeckID == deckID)
				{
					rpg.ReincarnationHero(heroID);
				}
			}
		}
		
		/// <summary>
		/// If the hero is missing, the slot is filled through ChangeHero; otherwise the hero is
		/// told that reincarnation has finished. In camp mode, heroes are repositioned in both
		/// cases.
		/// </summary>
		public void HeroReincarnationComplete(int deckID, int heroID, int heroSlotIndex)
		{
			for (int i = 0; i < _rpgList.Count; i++)
			{
				RPG_Player rpg = _rpgList[i];
				
				if (rpg.DeckID == deckID)
				{
					Unit_Hero hero = rpg.UnitManager.GetUnitByID(heroID) as Unit_Hero;
					
					if (null == hero)
					{
						//Hero 객체가 없다면 새로운 RPG List에는 없는 히어로
						rpg.ChangeHero(heroSlotIndex);		
					}
					else
					{
						hero.OnReincarnationComplete();
					}
					
					if (rpg.BattleInfo.createInfo.isCampMode)
					{
						BattleUtil.CampRepositionHeros(rpg);
					}
				}
			}
		}

		/// <summary>
		/// Only the None state is skipped, so a player at StageEnd can still change heroes here.
		/// The method stops at the first match.
		/// </summary>
		public void HeroChange(int deckID, int heroSlotIndex)
		{
			for (int i = 0; i < _rpgList.Count; i++)
			{
				RPG_Player rpg = _rpgList[i];
				if (rpg.BattleStateController.CurState == BattleState.None)
				{
					continue;
				}

				if (rpg.DeckID == deckID)
				{
					
					rpg.ChangeHero(heroSlotIndex);
					
					if (rpg.BattleInfo.createInfo.isCampMode)
					{
						BattleUtil.CampRepositionHeros(rpg);
					}

					return;
				}
			}
		}
		
		public void TacticChange(int fromTacticSkill, NetCommon.TacticInfo tacticInfo)
		{
			// Goes straight to UnitManager.LeftUser with no deck lookup, so LeftUser must be set
			// before this is called.
			UnitManager.LeftUser.Skill.ChangeSkill(fromTacticSkill, tacticInfo);
		}


		/// <summary>
		/// Order matters: write the stage fields into info, clear rewards, look up stage data, then
		/// initialize, play, switch to Loading, start the background load and raise StartStage. If
		/// the stage data is missing, only an error is logged, and the player is neither started
		/// nor announced.
		/// </summary>
		public virtual void PlayStage(int deckID, int indunID, int stageID, bool isHellMode = false, NetCommon.Hero_InfoList supportTeam = null)
		{
			RPG_Player rpg = GetRPGByDeckID(deckID);
			
			if (null == rpg)
			{
				return;
			}
			
			// The fields are written on info, which is what InitializeRPG receives below;
			// isCampMode is forced off for a normal stage.
			BattleInfo.CreateInfo info = rpg.BattleInfo.createInfo;
			info.stageID = stageID;
			info.indunID = indunID;
			info.isHellMode = isHellMode;
			info.isCampMode = false;
			info.supportTeamInfo = supportTeam;

			//InGame RewardReset
			rpg.BattleInfo._RewardCoinTotal = 0;
			// Rewards are cleared before the stage data lookup, so they are reset even when the
			// lookup fails.
			rpg.BattleInfo._RewardItemList.Clear();
			
			// Stage data is keyed by the (indunID, stageID) pair.
			ExcelData.Data_StageInfoBase stageData = ExcelData.DataManager.GetStageInfo<ExcelData.Data_StageInfoBase>(new ExcelData.TwoKey(info.indunID, info.stageID));
			if (stageData == null)
			{
				Debug.LogError(string.Format("RPG Play Stage Failed : Stage Data is null indunID : {0},stageID :{1}, ", info.indunID, info.stageID));
			}
			
			if (stageData != null)
			{
				rpg.InitializeRPG(info);
				rpg.PlayRPG();

				if (GameApplication.LogRPGMessage)
				{
					Debug.Log(string.Format("[GameManager] RPG Play {0}", rpg.DeckID));
				}
				rpg.BattleStateController.SwitchState(BattleState.Loading);

				// Reads stageData from BattleInfo after InitializeRPG has run; the completion
				// callback is empty, so nothing here waits for the background to finish loading.
				rpg.BG.LoadStageBG(rpg.BattleInfo.stageData.BGData, () =>
					{
					});
				
				_eventReceiver(GameEvent.StartStage, rpg, null);
			}
		}
		
		/// <summary>
		/// Repeats PlayStage's setup up to the background load, but does not call PlayRPG, switch
		/// state, reset rewards, raise an event, or touch isHellMode and supportTeamInfo.
		/// </summary>
		public virtual void LoadStageBG(int deckID, int indunID, int stageID)
		{
			RPG_Player rpg = GetRPGByDeckID(deckID);
			
			if (null == rpg)
			{
				return;
			}
			
			BattleInfo.CreateInfo info = rpg.BattleInfo.createInfo;
			info.stageID = stageID;
			info.indunID = indunID;
			info.isCampMode = false;

			ExcelData.Data_StageInfoBase stageData = ExcelData.DataManager.GetStageInfo<ExcelData.Data_StageInfoBase>(new ExcelData.TwoKey(info.indunID, info.stageID));
			if (stageData == null)
			{
				Debug.LogError(string.Format("RPG Play Stage Failed : Stage Data is null indunID : {0},stageID :{1}, ", info.indunID, info.stageID));
			}
			
			if (stageData != null)
			{
				rpg.InitializeRPG(info);

				if (GameApplication.LogRPGMessage)
				{
					Debug.Log(string.Format("[GameManager] RPG LoadStageBG {0}", rpg.DeckID));
				}

				rpg.BG.LoadStageBG(rpg.BattleInfo.stageData.BGData, () => { });
			}
		}

		/// <summary>
		/// Like PlayStage with isCampMode set to true, but without a reward reset or background
		/// load.
		/// </summary>
		public virtual void PlayCampMode(int deckID, int indunID, int stageID)
		{
			RPG_Player rpg = GetRPGByDeckID(deckID);
			
			if (null == rpg)
			{
				return;
			}
			
			BattleInfo.CreateInfo info = rpg.BattleInfo.createInfo;
			info.stageID = stageID;
			info.indunID = indunID;
			info.isCampMode = true;
			
			ExcelData.Data_StageInfoBase stageData = ExcelData.DataManager.GetStageInfo<ExcelData.Data_StageInfoBase>(new ExcelData.TwoKey(info.indunID, info.stageID));
			if (stageData == null)
			{
				Debug.LogError(string.Format("PlayCampMode Failed : Stage Data is null indunID : {0},stageID :{1}, ", info.indunID, info.stageID));
			}
			
			if (stageData != null)
			{
				rpg.InitializeRPG(info);
				
				rpg.PlayRPG();
				
				
				if (GameApplication.LogRPGMessage)
				{
					Debug.Log(string.Format("[GameManager] PlayCampMode {0}", rpg.DeckID));
				}
				
				rpg.BattleStateController.SwitchState(BattleState.Loading);
				
				_eventReceiver(GameEvent.StartStage, rpg, null);
			}
		}
		
		/// <summary>
		/// 프리팹 없는 사운드 출력
		/// </summary>
		/// <param name="soundID"></param>
		public void PlaySound(int soundID)
		{
			// Any soundID of zero or less is ignored; the sound plays with no player passed.
			if (soundID <= 0)
			{
				return;
			}
			
			BattleUtil.PlaySound(null, soundID);
		}

		public void PlaySound(int deckID, int soundID)
		{
			// Non-positive IDs are dropped before the deck lookup; unknown decks are also ignored.
			if (soundID <= 0)
			{
				return;
			}
			
			RPG_Player rpg = GetRPGByDeckID(deckID);
			
			if (null == rpg)
			{
				return;
			}
			
			BattleUtil.PlaySound(rpg, soundID);
		}
		
		/// <summary>
		/// rewardCoin only acts as a greater-than-zero test here; its amount is never passed on,
		/// while rewardItem is passed to CreateItemGroup.
		/// </summary>
		public void CreateWaveReward(int DeckID, int rewardCoin, int rewardItem)
		{
			RPG_Player rpg = GetRPGByDeckID(DeckID);
			
			if (null == rpg)
			{
				return;
			}
			
			// If both counts are zero or below, the wave is treated as empty and gives no reward.
			bool exist = rewardCoin > 0 || rewardItem > 0;
	
			//안던전에서 빈웨이브시--광산에서는 몬스터 특수몬스터가 떨어지게한다.
			if (rpg.BattleInfo.indunData.DungeonType == ExcelData.DungeonType.Mining 
					&& exist == false)
			{
				// The wave index is waveCount minus one, floored at zero: a waveCount of 3 gives
				// 2, and 0 gives 0. The monster spawns where the last monster died.
				UnitFactory.Create_MiningEventMonster(
					rpg.UnitManager.MonsterLastDeathPosition,
					rpg.BattleInfo.indunData.Id,
					rpg.BattleInfo.stageData.StageId,
					Mathf.Max(0, rpg.BattleInfo.waveCount - 1),
					rpg
					);
			}
			
			if (exist == true)
			{
				
				if (rewardItem > 0)
				{
					rpg.TriggerManager.CreateItemGroup(rpg.UnitManager.MonsterLastDeathPosition, rewardItem);
				}
				
				if (rewardCoin > 0)
				{
					// The coin drop type depends only on whether a boss existed in this battle.
					if (rpg.BattleInfo.bossExist == true)
					{
						rpg.TriggerManager.CreateCoinGroup(DropCoinEntity.Type.BossMonster, rpg.UnitManager.MonsterLastDeathPosition);	
					}
					else
					{
						rpg.TriggerManager.CreateCoinGroup(DropCoinEntity.Type.Monster, rpg.UnitManager.MonsterLastDeathPosition);	
					}
				}
			}
		}
		
		public virtual void UnitMoveToNextStage(int deckID)
		{
			RPG_Player rpg = GetRPGByDeckID(deckID);
			
			if (null == rpg)
			{
				return;
			}
			
			UnitBroardCastEvent.OnGotoNextStage(rpg);
		}
		#endregion

		#region Message
		#region BattleStateController Event

		/// <summary>
		/// Each event method below follows the same order: the player's BattleStateController
		/// handles the event first, then the registered receivers get it.
		/// </summary>
		public virtual void StartWave(RPG_Player rpg, int waveIndex)
		{
			if (GameApplication.LogRPGMessage)
			{
				Debug.Log(string.Format("[GameManager] StartWave wave:{0}", waveIndex));
			}

			rpg.BattleStateController.OnGameEvent(GameEvent.StartWave, rpg, waveIndex, null);

			// Receivers get the waveIndex argument as the event payload.
			_eventReceiver(GameEvent.StartWave, rpg, waveIndex);	
		}


		public virtual void WaveClear(RPG_Player rpg, int waveIndex)
		{
			if (GameApplication.LogRPGMessage)
			{
				Debug.Log(string.Format("[GameManager] WaveClear deck{0} wave:{1}", rpg.DeckID, rpg.BattleInfo.waveCount));
			}
		
			// The state controller gets no wave index here, while the receivers do.
			rpg.BattleStateController.OnGameEvent(GameEvent.WaveClear, rpg);
			
			_eventReceiver(GameEvent.WaveClear, rpg, waveIndex);
		}
		
		public virtual void StageClear(RPG_Player rpg)
		{
			if (GameApplication.LogRPGMessage)
			{
				Debug.Log(string.Format("[GameManager] StageClear deck:{0}", rpg.DeckID));
			}
			
			rpg.BattleStateController.OnGameEvent(GameEvent.StageClear, rpg);

			_eventReceiver(GameEvent.StageClear, rpg);
		}
		
		public virtual void GameFailed(RPG_Player rpg, GameEndType endType)
		{
			if (GameApplication.LogRPGMessage)
			{
				Debug.Log(string.Format("[GameManager] GameEnd {0}", endType));
			}

			rpg.BattleStateController.OnGameEvent(GameEvent.StageFailed, rpg, endType);

			_eventReceiver(GameEvent.StageFailed, rpg, endType);
		}
		#endregion

		/// <summary>
		/// Passes the skill both to the controller and to the receivers, in that order.
		/// </summary>
		public void UnitSkillStart(RPG_Player rpg, SkillBase skill)
		{
			rpg.BattleStateController.OnGameEvent(GameEvent.UnitSkillStart, rpg, skill);

			_eventReceiver(GameEvent.UnitSkillStart, rpg, skill);
		}
		
		public void UnitSkillHit(RPG_Player rpg, AUnitBattle target, SkillBase skill)
		{
			rpg.BattleStateController.OnGameEvent(GameEvent.UnitSkillHit, rpg, target, skill);
			_eventReceiver(GameEvent.UnitSkillHit, rpg, target, skill);
		}

	
		/// <summary>
		/// The dead unit reaches the state controller before any receiver sees it.
		/// </summary>
		public void UnitDeath(RPG_Player rpg, AUnitBattle unit)
		{
			rpg.BattleStateController.OnGameEvent(GameEvent.UnitDeath, rpg, unit);
			_eventReceiver(GameEvent.UnitDeath, rpg, unit);
		}
		
		public void UserSkillCooltime(RPG_Player rpg, UserSkill skill)
		{
			rpg.BattleStateController.OnGameEvent(GameEvent.TacticSkillCooltimeComplete, rpg, skill, null);
			_eventReceiver(GameEvent.TacticSkillCooltimeComplete, rpg, skill);
		}
		
		public void UserSkillShoot(RPG_Player rpg, SkillUseInfo skill)
		{
			rpg.BattleStateController.OnGameEvent(GameEvent.TacticSkillStart, rpg, skill, null);
			_eventReceiver(GameEvent.TacticSkillStart, rpg, skill);
		}

		public virtual void GetItemBox(RPG_Player rpg)
		{
			rpg.BattleStateController.OnGameEvent(GameEvent.GetItemBox, rpg, null, null);
			_eventReceiver(GameEvent.GetItemBox, rpg);
		}

		public virtual void BossMonsterEnter(RPG_Player rpg)
		{
			rpg.BattleStateController.OnGameEvent(GameEvent.BossMonsterEnter, rpg, null, null);
			_eventReceiver(GameEvent.BossMonsterEnter, rpg);
		}

		public virtual void FarmingComplete(RPG_Player rpg)
		{
			rpg.BattleStateController.OnGameEvent(GameEvent.FarmingComplete, rpg, null, null);
			_eventReceiver(GameEvent.FarmingComplete, rpg);
		}
		
		#endregion 
	}
}
