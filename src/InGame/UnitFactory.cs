/*
 * Builds every battle unit from network and spreadsheet data: player deck heroes, support,
 * campaign, arena and intro heroes, stage and mining monsters, summons, and the user-side player
 * and opponent units. Each hero, monster or summon builder follows the same path: validate the ID
 * against the data tables, take a unit from ObjectPoolCollection, fill its CreateData through a
 * Create*Data helper, call Initialize, then register it with rpg.UnitManager.OnUnitCreated.
 * Monster waves first pick a pattern from the stage's wave tables with GetStagePatternData, then
 * size their level with GetMonsterLv. The InGame namespace adds comparers that order AUnitBattle
 * lists by HP, X distance, skill range or a random draw.
 */
using System.Collections.Generic;
using NetCommon;
using UnityEngine;
using ExcelData;
using InGame;
using Utility;
using System;
using Vector3 = UnityEngine.Vector3;

public static class UnitFactory
{
	/// <summary>
	/// Fixed far-away parking spot (x = 100000) where deck and support heroes are put after
	/// creation and where stage monsters are given as their start position.
	/// </summary>
	private static Vector3 _EmptyPosition = new Vector3 (100000.0f, 0, 0);

	/// <summary>
	/// 캐릭터 생성(핵심 로딩 부위)
	/// </summary>
	/// <param name="rpg">Rpg.</param>
	public static void Create_DeckHeroList( RPG_Player rpg )
	{
		// Deck and hero tables come from NetDataContainer, so the deck with createInfo.deckID has
		// to be loaded before this runs.
		Deck_InfoList deckList  = NetDataContainer.Deck_InfoList;
		DeckInfo deckInfo       = deckList.Find( rpg.BattleInfo.createInfo.deckID );

		for ( int i = 0; i < deckInfo.HeroIdList.Length; ++i )
		{
			// An ID of zero or less marks an empty slot; the array index, not a packed counter, is
			// passed on as the slot ID.
			if ( deckInfo.HeroIdList[i] <= 0 )	continue;

			Create_DeckHero ( i, rpg );
		}

	}

	/// <summary>
	/// 협동 캐릭터 생성(핵심 로딩 부위)
	/// </summary>
	/// <param name="rpg">Rpg.</param>
	public static void Create_SupportHeroList( RPG_Player rpg )
	{
		
		// Battles without a support team simply create no support heroes.
		if( rpg.BattleInfo.createInfo.supportTeamInfo == null ) return;


		List<NetCommon.HeroInfo> supportList = rpg.BattleInfo.createInfo.supportTeamInfo.HeroList;


		for ( int i = 0; i < supportList.Count; ++i )
		{
			// Support slot IDs start at 1000 so they do not overlap the deck heroes' index-based
			// slot IDs (0, 1, 2, ...).
			Create_SupportHero ( i + 1000, supportList[i], rpg );
		}
		
	}

	/// <summary>
	/// 캠페인 보스의 캐릭터 생성
	/// </summary>
	/// <param name="rpg">Rpg.</param>
	public static void Create_CampDeckHeroList( RPG_Player rpg )
	{
		Deck_InfoList deckList  = NetDataContainer.Deck_InfoList;
		DeckInfo deckInfo       = deckList.Find( rpg.BattleInfo.createInfo.deckID );

		// Unlike Create_DeckHeroList, a missing deck here returns quietly instead of being
		// dereferenced.
		if( deckInfo == null ) return;

		for ( int i = 0; i < deckInfo.HeroIdList.Length; ++i )
		{
			if ( deckInfo.HeroIdList[i] <= 0 )	continue;
			
			Create_CampDeckHero ( i, rpg );
		}
		
	}



	/// <summary>
	/// 유저 캐릭터 생성.
	/// </summary>
	/// <param name="slotId">슬롯 번호</param>
	/// <param name="rpg">Rpg.</param>
	public static Unit_Hero Create_DeckHero ( int slotId, RPG_Player rpg )
	{
		Deck_InfoList deckList  = NetDataContainer.Deck_InfoList;
		DeckInfo deckInfo       = deckList.Find( rpg.BattleInfo.createInfo.deckID );

		Hero_InfoList heroList  = NetDataContainer.Hero_InfoList;
		// Find may return null here; the null case is caught by the heroList check below, after
		// the revive check has been skipped.
		HeroInfo current        = heroList.Find( deckInfo.HeroIdList[slotId] );

		// A hero that is waiting to revive (RebirthTimeSec > 0) or is in its reincarnation period
		// is left out of the battle, and no log is written for it.
		if( current != null && ( current.RebirthTimeSec > 0 || current.ReincarnationExpireTimeSec > 0 ) )
		{
			return null;
		}


		int heroID              = deckInfo.HeroIdList[slotId];

		if ( heroList.Find( heroID ) == null )
		{
			Debug.LogError ( string.Format("[UnitFactory] Create_CampaignHero Error Cant Find id = {0} in GameData.HeroList ", heroID) );
			return null;
		}


		// The hero must exist both in the server hero list and in the Data_UnitHero spreadsheet,
		// because CreateHeroData reads its bounds and skills from that table.
		if ( !DataManager.Data_UnitHero.ContainsKey (heroID)  )
		{
			Debug.LogError( string.Format("[UnitFactory] Create_CampaignHero Error Cant Find id = {0} in ExcelData ", heroID) );
			return null;
		}


		Unit_Hero unit = ObjectPoolCollection.Hero.New();
		// CreateHeroData resets every flag, so per-case flags must be set after this call and
		// before Initialize.
		CreateHeroData(ref unit.Data, slotId, TeamType.Left, current);
		unit.Initialize( unit.Data, rpg );
		// The hero is parked at _EmptyPosition after Initialize; it is not placed on the field
		// here.
		unit.Move.SetPos( _EmptyPosition );
		rpg.UnitManager.OnUnitCreated(unit);
		return unit;
	}



	public static Unit_Hero Create_SupportHero( int slotId, HeroInfo heroInfo, RPG_Player rpg )
	{

		// Support heroes with no HP left are skipped, so a fully dead support team contributes no
		// units.
		if ( heroInfo.HP <= 0 )
		{	// 전멸했다.
			return null;
		}


		int heroID              = heroInfo.ID;

		if ( !DataManager.Data_UnitHero.ContainsKey (heroID)  )
		{
			Debug.LogError( string.Format("[UnitFactory] Create_CampaignHero Error Cant Find id = {0} in ExcelData ", heroID) );
			return null;
		}


		Unit_Hero unit = ObjectPoolCollection.Hero.New();
		CreateHeroData(ref unit.Data, slotId, TeamType.Left, heroInfo);
		// Set after CreateHeroData because that call clears IsSupportTeam to false.
		unit.Data.IsSupportTeam = true;
		unit.Initialize( unit.Data, rpg );
		unit.Move.SetPos( _EmptyPosition );
		rpg.UnitManager.OnUnitCreated(unit);
		return unit;
	}



	/// <summary>
	/// 캠페인전(보스) 캐릭터 생성.
	/// </summary>
	/// <param name="slotId">슬롯 번호</param>
	/// <param name="rpg">Rpg.</param>
	public static Unit_Hero Create_CampDeckHero ( int slotId, RPG_Player rpg )
	{
		Deck_InfoList deckList  = NetDataContainer.Deck_InfoList;
		DeckInfo deckInfo       = deckList.Find( rpg.BattleInfo.createInfo.deckID );

		Hero_InfoList heroList  = NetDataContainer.Hero_InfoList;
		HeroInfo current        = heroList.Find( deckInfo.HeroIdList[slotId] );
		
		
		int heroID              = deckInfo.HeroIdList[slotId];

		if ( heroList.Find( heroID ) == null )
		{
			Debug.LogError ( string.Format("[UnitFactory] Create_CampDeckHero Error Cant Find id = {0} in GameData.HeroList ", heroID) );
			return null;
		}
		
		if ( !DataManager.Data_UnitHero.ContainsKey (heroID)  )
		{
			Debug.LogError( string.Format("[UnitFactory] Create_CampDeckHero Error Cant Find id = {0} in ExcelData ", heroID) );
			return null;
		}
		
		Unit_Hero unit = ObjectPoolCollection.Hero.New();
		CreateHeroData(ref unit.Data, slotId, TeamType.Left, current);
		// Campaign heroes are created even when dead: HP of 0 or less turns them into ghosts, and
		// an active reincarnation timer sets IsReincarnation, instead of skipping them as
		// Create_DeckHero does. Both flags overwrite the false values CreateHeroData just wrote.
		unit.Data.IsGhost = (current.HP <= 0);
        unit.Data.IsReincarnation = (current.ReincarnationExpireTimeSec > 0);
        // Unlike deck and support heroes, campaign heroes are not moved to _EmptyPosition after
        // Initialize.
        unit.Initialize( unit.Data, rpg );
		rpg.UnitManager.OnUnitCreated(unit);
		return unit;
	}


	public static void Create_ArenaHeroList( RPG_Player rpg )
	{
		// Arena heroes come from the cached Arena_Play response; their list index becomes the slot
		// ID.
		List<HeroInfo> arenaList 	= NetDataContainer.GetData<S2C_Arena_Play> ( PacketType.Arena_Play ).InfoList;

		for ( int i = 0; i < arenaList.Count; ++i )
		{
			Create_ArenaHero ( i, arenaList[i], rpg );
		}
		
	}


	/// <summary>
	/// 아레나 캐릭터 생성.
	/// </summary>
	/// <param name="slotId">슬롯 번호</param>
	/// <param name="heroInfo">캐릭터 정보</param>
	/// <param name="rpg">Rpg.</param>
	public static Unit_Hero Create_ArenaHero( int slotId, HeroInfo heroInfo, RPG_Player rpg )
	{
		int heroID      = heroInfo.ID;

		// Dead arena heroes are skipped, the same way as support heroes.
		if ( heroInfo.HP <= 0 )
		{	// 전멸했다.
			return null;
		}

		if ( !DataManager.Data_UnitHero.ContainsKey (heroID)  )
		{
			Debug.LogError( string.Format("[UnitFactory] Create_ArenaHero Error Cant Find id = {0} in ExcelData ", heroID) );
			return null;
		}

		Unit_Hero unit = ObjectPoolCollection.Hero.New();
		// Arena heroes are the only heroes built on TeamType.Right, the side monsters use.
		CreateHeroData(ref unit.Data, slotId, TeamType.Right, heroInfo);
		unit.Initialize( unit.Data, rpg );
		rpg.UnitManager.OnUnitCreated(unit);
		return unit;
	}

	public static void Create_IntroHeroList( RPG_Player rpg, string heroIDList )
	{
		// heroIDList is a comma-separated list of hero IDs such as "101,102"; int.Parse throws on
		// any entry that is not a plain integer, so spaces or empty entries stop the whole list.
		string[] heroList  = heroIDList.Split(',');
		
		for ( int i = 0; i < heroList.Length; ++i )
		{
			// The integer overload of Random.Range excludes its maximum, so intro levels fall
			// between 21 and 98.
			Create_IntroHero( i, int.Parse ( heroList[i] ), UnityEngine.Random.Range( 21, 99 ), rpg );
		}
		
	}
	
	
	/// <summary>
	/// 인트로 캐릭터 생성.
	/// </summary>
	/// <param name="slotId">슬롯 번호</param>
	/// <param name="heroID">캐릭터 ID</param>
	/// <param name="heroLv">캐릭터 레벨</param>
	/// <param name="rpg">Rpg.</param>
	public static Unit_Hero Create_IntroHero( int slotId, int heroID, int heroLv, RPG_Player rpg )
	{
	
		if (!DataManager.Data_UnitHero.ContainsKey (heroID))
		{
			Debug.LogError( string.Format("[UnitFactory] Create_ArenaHero Error Cant Find id = {0} in ExcelData ", heroID) );
			return null;
		}

		Unit_Hero unit = ObjectPoolCollection.Hero.New();
		
		// A throwaway HeroInfo is built because intro heroes have no server record; HP is fixed at
		// 10000 and equipment promotion keeps its default.
		HeroInfo heroInfo   = new HeroInfo();
		heroInfo.ID         = heroID;
		heroInfo.LV         = heroLv;
		heroInfo.HP         = 10000;
		
		CreateHeroData(ref unit.Data, slotId, TeamType.Left, heroInfo);
		// Set after CreateHeroData, which resets IsEventUnit to false.
		unit.Data.IsEventUnit = true;
		unit.Initialize ( unit.Data, rpg );
		rpg.UnitManager.OnUnitCreated(unit);
		return unit;
	}


	/// <summary>
	/// Fills the pooled CreateData for any hero. Because the data is reused from the pool, every
	/// flag and CustomStat is reset so that nothing from the unit's previous use carries over.
	/// Callers must have checked that heroInfo.ID is in Data_UnitHero, otherwise data.UnitData is
	/// null on the next line.
	/// </summary>
	public static void CreateHeroData(ref AUnitBattle.CreateData data, int slotId, TeamType team, HeroInfo heroInfo)
	{
		data.SlotID         = slotId;
		data.UnitData       = DataManager.Data_UnitHero.Find(heroInfo.ID);
		data.ID             = data.UnitData.Id;
		data.LV             = heroInfo.LV;
		data.HP             = heroInfo.HP;
		data.EquipPromotion = heroInfo.EquipPromotionIndex;
		data.TeamType       = team;
		data.Scale          = GameConstData.Instance.InGameCommonSetting.Scale_Character_InGame;
		// Extents are half the table size, giving a box centred on the unit with zero depth;
		// BoundW 2 and BoundH 4 give extents (1, 2, 0).
		data.Bound.extents  = new Vector3(data.UnitData.BoundW * 0.5f, data.UnitData.BoundH * 0.5f);
        data.IsGhost        = false;
        data.IsReincarnation = false;
        data.IsSupportTeam  = false;
        data.IsEventUnit    = false;
        data.CustomStat     = null;
        // The cast relies on Data_UnitHero.Find returning hero rows; if it yielded another type,
        // heroData would be null inside UpdateHeroSkillList.
        UpdateHeroSkillList(ref data, data.UnitData  as ExcelData.Data_UnitHero);
    }

	/// <summary>
	/// Rebuilds the hero's skill lists from the hero table row at data.LV, so LV must be set before
	/// this call. SkillData and SkillStatData are kept parallel: index i of one belongs with index
	/// i of the other.
	/// </summary>
	public static void UpdateHeroSkillList(ref AUnitBattle.CreateData data, Data_UnitHero heroData)
	{
		data.SkillData.Clear();
		data.SkillStatData.Clear();

		for (int i = 0; i < heroData.Skill.Length; ++i)
		{
			// Skill IDs of zero or less are empty skill slots.
			if (heroData.Skill[i] <= 0) continue;

			var skillBasicData = DataManager.GetSkill<Data_SkillUnit>(heroData.Skill[i]);
			if (skillBasicData == null)
			{
				Debug.LogError(string.Format("[AUnitBattle] Cant Find Hero Skill id:{0}\n", heroData.Skill[i]));
				// A missing skill stops the whole loop, so later skills are not added and the
				// lists hold only the skills read before it.
				return;
			}
			data.SkillData.Add(skillBasicData);

			// Skill stats are looked up by the hero's level, so the same skill ID yields different
			// stat rows at different levels.
			var skillStatData = LvStatCalculator.Data_LvStatUnitSkill(heroData.Skill[i], data.LV);
			if (skillStatData == null)
			{
				Debug.LogError(string.Format("[AUnitBattle] Cant Find Hero Skill Stat id:{0},lv:{1}\n", heroData.Skill[i], data.LV));
				return;
			}
			data.SkillStatData.Add(skillStatData);

			if (skillBasicData.UnitSkillType == UnitSkillType.UnitDefault)
			{
				// If several skills are UnitDefault, the last one read wins. DefaultSkillData is
				// not cleared at the start of this method, so a hero with no default skill keeps
				// whatever value the data already held.
				data.DefaultSkillData = skillBasicData;
			}
		}
	}


	// ────────────────────────────────────────────────────────────────────────────────────────

	
	
	
	/// <summary>
	/// 몬스터 생성
	/// </summary>
	public static void Create_StageMonsters ( int indunID, int stageID, int waveIndex, RPG_Player rpg, Data_StageWavePattern pattenData )
	{
		// Cleared before the wave is built; CreateMonster sets it back to true if any monster in
		// this wave is a boss.
		rpg.BattleInfo.bossExist = false;

		Data_StageInfoBase stageInfo = DataManager.GetStageInfo<Data_StageInfoBase>( new TwoKey( indunID, stageID ) );
		
		if ( stageInfo == null )
		{
			Debug.LogError ( string.Format("[BattleManager] Create_StageMonsters() Cant Find stageID : {0}\n", stageID ) );
			return;
		}

		// One level is rolled for the whole wave, so every monster in the pattern shares it.
		int monsterlv = GetMonsterLv(rpg);
		
		for ( int i = 0; i < pattenData.Monster_Id.Length; ++i )
		{
			// The pattern's array index becomes the slot ID; entries with ID 0 or less return null
			// from CreateMonster and are skipped.
			var unit = CreateMonster( rpg, stageInfo, waveIndex, pattenData.Monster_Id[i], monsterlv, i );
            if(unit != null)
            {
                unit.Move.MoveToStartPos(_EmptyPosition);
            }
		}

	}

	/// <summary>
	/// Rolls a monster level from the left team's average level and the stage data. Example:
	/// Standard_Level 30 and Standard_LevelRange 5 give the band 25 to 35; with ChangeLevel_Range 3
	/// and an average of 40, the roll is 40 plus -3 to 2, i.e. 37 to 42, which the clamp brings to
	/// 35. With NormalMode_AddLvByWave 2 and waveCount 3, the result is 41.
	/// </summary>
	public static int GetMonsterLv(RPG_Player rpg)
	{
		int minLv = rpg.BattleInfo.stageData.Standard_Level - rpg.BattleInfo.stageData.Standard_LevelRange;
		int maxLv = rpg.BattleInfo.stageData.Standard_Level + rpg.BattleInfo.stageData.Standard_LevelRange;
		int range = rpg.BattleInfo.stageData.ChangeLevel_Range;

		
		// The left team's heroes must already be registered with UnitManager, or the average is
		// taken over whatever units it holds at that moment.
		int myAvgLv = rpg.UnitManager.GetAverageLv(TeamType.Left);
		
		// The integer Random.Range excludes its upper bound, so the offset runs from -range to
		// range - 1.
		int monsterLv = myAvgLv + UnityEngine.Random.Range(-range, range);
		monsterLv = Mathf.Clamp( monsterLv, minLv, maxLv);

		// ▶ 웨이브만큼 레벨을 올려줄 것인가.
		{
			// The wave bonus is added after the clamp, so later waves can go above maxLv.
			// CreateMonster later caps the level at 200.
			monsterLv += rpg.BattleInfo.stageData.NormalMode_AddLvByWave * rpg.BattleInfo.waveCount;

		}

		return monsterLv;
	}

	/// <summary>
	/// 스테이지인포, 웨이브 카운트를 입력으로 하여, 어떠한 패턴이 소비되어야 하는지를 알아낸다.
	/// </summary>
	public static Data_StageWavePattern GetStagePatternData ( RPG_Player rpg, int indunID, int stageID, int waveTotal )
	{
		
		Data_StageInfoBase data = null;
		
		// Hell mode reads the separate Data_StageInfo_NormalHell table; other modes use the
		// generic stage lookup.
		if ( rpg.BattleInfo.createInfo.isHellMode )
		{
			data = DataManager.Data_StageInfo_NormalHell.Find( new TwoKey ( indunID, stageID ) );
		}
		else
		{
			data = DataManager.GetStageInfo<Data_StageInfoBase>( new TwoKey ( indunID, stageID ) );
		}
		
		if ( data == null )
		{
			Debug.LogError ( string.Format("[BattleManager] GetStagePatternData() Cant Find stageID : {0}\n", stageID ) );
			return null;
		}
		

		// waveTotal is the number of waves already played, so the next wave number is waveTotal +
		// 1. It is capped at MaxWave, so once the stage runs past its last defined wave it keeps
		// reusing that wave's patterns: with MaxWave 5 and waveTotal 7, targetWave is 5.
		int targetWave = Mathf.Min( waveTotal + 1, data.MaxWave );
		int patternIndex = -1;
		string[] patternStringList = null;
		
		// Each Wave_Index entry is a comma list of wave numbers, for example "1,2,3"; the first
		// entry whose list contains targetWave gives the index into Wave_Patten. int.Parse throws
		// on an entry that is not a number.
		for ( int i = 0; i < data.Wave_Index.Length; ++i )
		{
			string[] curWaveStringList = data.Wave_Index[i].Split(',');
			for ( int j = 0; j < curWaveStringList.Length; ++j )
			{
				int curStageWave = int.Parse(curWaveStringList[j]);
				if ( curStageWave == targetWave )
				{
					patternIndex = i;
					break;
				}
			}
			if ( patternIndex > -1 ) break;
		}
		
		if ( patternIndex < 0 )
		{
			Debug.LogError( string.Format("[UnitFactoryMonster] GetStagePatternData id:{0}-{1}, wave:{2} Cant find ", data.IndunId, data.StageId, targetWave) );
			return null;
		}
		
		// Wave_Index and Wave_Patten are read as parallel arrays, so a matching index with no
		// pattern entry is reported as a data error.
		if ( patternIndex >= data.Wave_Patten.Length )
		{
			Debug.LogError( string.Format("[UnitFactoryMonster] GetStagePatternData id:{0}-{1}, wave:{2} Wave_Patten Data Error", data.IndunId, data.StageId, targetWave) );
			return null;
		}
		
		patternStringList = data.Wave_Patten[patternIndex].Split(',');

		// The Wave_Patten entry is a comma list of pattern IDs, and one is picked with equal
		// chance; the integer Random.Range never returns the list length, so the index stays in
		// bounds.
		int patternID = int.Parse( patternStringList[ UnityEngine.Random.Range( 0, patternStringList.Length) ] );

		
		Data_StageWavePattern patternData = DataManager.Data_StageWavePattern.Find(patternID);
		if ( patternData == null )
		{
			Debug.LogError( string.Format("[UnitFactoryMonster] GetStagePatternData id:{0}-{1}, wave:{2} cant find {3}pattern", data.IndunId, data.StageId, targetWave, patternID) );
			return null;
		}

		
		return patternData;
	}

	
	/// <summary>
	/// Builds one monster on TeamType.Right. The order matters: data is filled before Initialize,
	/// the unit is registered before RecalculateDistID so that it is counted, and the model is
	/// loaded last.
	/// </summary>
	public static Unit_Monster CreateMonster ( RPG_Player rpg, Data_StageInfoBase dataStage, int wave, int monsterID, int monsterLV, int slot )
	{
		if ( monsterID <= 0 )
			return null;
		
		int   id       = monsterID;
		// The monster level is capped at 200, whatever GetMonsterLv returned.
		int   lv       = Mathf.Min(200, monsterLV);
		
		var unitData = DataManager.Data_UnitMonster.Find(id);
		if ( unitData == null )
		{
			Debug.LogError ( string.Format("[BattleManager] CreateMonsters() Cant Find monsterID {0}: \n", id ) );
			return null;
		}
		
		// This flag is only ever set to true here; Create_StageMonsters clears it at the start of
		// each wave.
		if ( unitData.MonsterType == MonsterType.Boss )
			rpg.BattleInfo.bossExist = true;
		
		Unit_Monster unit = ObjectPoolCollection.Monster.New();
		
		// If stat data is missing, the pooled unit is handed back with Delete so it is not left
		// taken out of the pool unused.
		if (CreateMonsterData(rpg, ref unit.Data, unitData, lv, slot, dataStage, wave) == null)
		{
			ObjectPoolCollection.Monster.Delete(unit);
			return null;
		}
		
		unit.Initialize( unit.Data, rpg );
		
		rpg.UnitManager.OnUnitCreated(unit);

		rpg.UnitManager.RecalculateDistID(TeamType.Right);

		unit.LoadModel( true );
        return unit;
	}

	/// <summary>
	/// Fills a monster's CreateData in three stages: skills, then base stats from the level stat
	/// table, then current stats derived from the base and adjusted for level and job. It returns
	/// null when a skill stat row or the level stat row is missing; the ref data may already be
	/// partly filled by then.
	/// </summary>
	public static AUnitBattle.CreateData CreateMonsterData(RPG_Player rpg, ref AUnitBattle.CreateData data, Data_UnitMonster unitData, int lv, int slot, Data_StageInfoBase dataStage, int wave)
	{
		data.UnitData     = unitData;
		data.SlotID       = slot;
		data.ID           = unitData.Id;
		data.LV           = lv;
		data.WaveID       = wave;
		data.TeamType     = TeamType.Right;
		data.Scale        = unitData.ModelScale * GameConstData.Instance.InGameCommonSetting.Scale_Character_InGame;
		data.Bound.extents  = new Vector3( unitData.BoundW * 0.5f, unitData.BoundH * 0.5f);

		// Stat
		data.Stat.Clear();
		data.BaseStat.Clear();

		// Skill
		data.SkillData.Clear();
		data.SkillStatData.Clear();
		
		for ( int i = 0; i < unitData.Skill.Length; ++i )
		{
			// Unlike heroes, only an ID of exactly 0 is treated as an empty skill slot here.
			if ( unitData.Skill[i] == 0 ) continue;
			
			Data_SkillUnit skillData = DataManager.GetSkill<Data_SkillUnit> ( unitData.Skill[i] );
			data.SkillData.Add ( skillData );
			
			Data_LvStatUnitSkill skillStat = LvStatCalculator.Data_LvStatUnitSkill ( unitData.Skill[i], lv );
			
			if ( skillStat == null )
			{
				Debug.LogError ( string.Format("[AUnitBattle] 몬스터 스킬 스탯 정보 없음 id:{0},lv:{1}\n", unitData.Skill[i], lv) );
				return null;
			}
			
			data.SkillStatData.Add ( skillStat );
			
			if ( skillData.UnitSkillType == UnitSkillType.UnitDefault )
			{
				data.DefaultSkillData   = skillData;
			}
		}


		// BaseStat Setting
		Data_LvStatUnit lvStatUnit = LvStatCalculator.Data_LvStatUnit ( unitData.LevelStatID, data.LV );
		
		if ( lvStatUnit == null )
		{
			Debug.LogError ( string.Format("[AUnitBattle] MonsterUnitData Cant Find Monster Stat id:{0},lv:{1}\n", data.ID, data.LV) );
			return null;
		}
		
		data.BaseStat.Add( lvStatUnit );

		// 현재 Stat setting
		data.Stat.Reset ( data.BaseStat );

		// StatCalc 레벨에 따른 스탯 변경
		StatCalculator.Make(ref data.Stat, data.LV, unitData.Job);

		// Battle power is taken before the arcade HP scaling below, so the scaling does not change
		// it.
		data.BattlePower = Stat.CalcBattlePower(data.Stat);

		if ( rpg.BattleInfo.indunData.DungeonType == DungeonType.Arcade )
		{
			// Only arcade dungeons scale monster HP, and dataStage must then be an arcade stage
			// row for this cast to succeed. A scale of 1.5 turns 1200 HP into 1800.
			data.Stat[StatType.HP] = ((Data_StageInfo_Arcade)dataStage).MonsterHpScale * data.Stat[StatType.HP];
		}
		// The float HP is truncated toward zero when it is stored as the unit's starting HP.
		data.HP = (int)data.Stat[StatType.HP];



		return data;
	}
	

	// ──────────────────────────────────────────────

	#region ● 채집
	/**
	 * 채집전용 몬스터 생성.
	 */
	public static void Create_MiningEventMonster ( Vector3 startPos, int indunID, int stageID, int waveIndex, RPG_Player rpg )
	{
		// Mining stages use their own stage row type, which holds the TrapMonster wave tables that
		// GetMiningEventPatternData reads.
		Data_StageInfo_Mining stageInfo = DataManager.GetStageInfo<Data_StageInfo_Mining>( new TwoKey( indunID, stageID ) );
		
		if ( stageInfo == null )
		{
			Debug.LogError ( string.Format("[BattleManager] Create_MiningEventMonster() Cant Find stageID : {0}\n", stageID ) );
			return;
		}

		Data_StageWavePattern pattenData = GetMiningEventPatternData( rpg, stageInfo, waveIndex );
		if ( pattenData == null ) return;
		int monsterlv = GetMonsterLv(rpg);
		
		for ( int i = 0; i < pattenData.Monster_Id.Length; ++i )
		{
			// Slots start at 100, so mining monsters do not overlap the index-based slots of
			// regular wave monsters.
			var unit = CreateMonster( rpg, stageInfo, waveIndex, pattenData.Monster_Id[i], monsterlv, i + 100 );
            if(unit != null)
            {
                // Mining monsters appear at the given position and play the regen effect in their
                // facing direction, rather than starting at _EmptyPosition.
                unit.Move.MoveToStartPos(startPos);
                unit.Effect.PlayGraphic(GameConstData.Instance.InGameEffectList.Effect_ExploreMonsterRegen, unit.Direction.DirectionType);
            }
			
		}
		
		
	}

	private static Data_StageWavePattern GetMiningEventPatternData ( RPG_Player rpg, Data_StageInfo_Mining data, int waveTotal )
	{
		// Same wave-to-pattern lookup as GetStagePatternData, but over the TrapMonster_* columns
		// and capped by TrapMonster_MaxWave.
		int targetWave = Mathf.Min( waveTotal + 1, data.TrapMonster_MaxWave );
		int patternIndex = -1;
		string[] patternStringList = null;
		
		for ( int i = 0; i < data.TrapMonster_Wave_Index.Length; ++i )
		{
			string[] curWaveStringList = data.TrapMonster_Wave_Index[i].Split(',');
			for ( int j = 0; j < curWaveStringList.Length; ++j )
			{
				int curStageWave = int.Parse(curWaveStringList[j]);
				if ( curStageWave == targetWave )
				{
					patternIndex = i;
					break;
				}
			}
			if ( patternIndex > -1 ) break;
		}
		
		if ( patternIndex < 0 )
		{
			Debug.LogError( string.Format("[UnitFactoryMonster] GetExploreEventPatternData id:{0}-{1}, wave:{2} cant find ", data.IndunId, data.StageId, targetWave) );
			return null;
		}
		
		patternStringList = data.TrapMonster_Wave_Patten[patternIndex].Split(',');
		
		int patternID = int.Parse( patternStringList[ UnityEngine.Random.Range( 0, patternStringList.Length) ] );
		// Find may return null for an unknown pattern ID; Create_MiningEventMonster checks for
		// that and stops.
		return DataManager.Data_StageWavePattern.Find(patternID);
	}
	#endregion
	
	#region ● 소환
	public static void Create_Summon( RPG_Player rpgPlayer, AUnit caster, Vector3 startPos, int id)
	{
		if ( id <= 0 ) return;
		
		// The ID is validated in Data_UnitSummon before a pooled summon is taken.
		var unitData = DataManager.Data_UnitSummon.Find(id);
		if ( unitData == null )
		{
			UnityEngine.Debug.LogError( string.Format("[BattleManager] Create_Summon() Cant Find SummonID : {0}\n", id)  );
			return;
		}
		
		Unit_Summon summon = ObjectPoolCollection.Summon.New();
		CreateSummonData(ref summon.Data, unitData, caster);
		// StartPos is set after CreateSummonData and before Initialize, so the summon has its
		// spawn point when it initializes.
		summon.Data.StartPos = startPos;
		summon.Initialize( summon.Data, rpgPlayer );
		rpgPlayer.UnitManager.OnUnitCreated(summon);
	}

	/// <summary>
	/// Fills a summon's CreateData: it always gets level 1 and slot 0, and joins the caster's ally
	/// team. Its stat row is looked up by the summon's own ID, unlike monsters, which use
	/// LevelStatID.
	/// </summary>
	public static AUnitBattle.CreateData CreateSummonData(ref AUnitBattle.CreateData data, Data_UnitSummon unitData, AUnit caster)
	{
		data.UnitData = unitData;
		data.SlotID = 0;
		data.ID = unitData.Id;
		data.LV = 1;
		data.TeamType = caster.AllyTeam;
		data.Scale = unitData.ModelScale * GameConstData.Instance.InGameCommonSetting.Scale_Character_InGame;
		data.Bound.extents = new Vector3(unitData.BoundW * 0.5f, unitData.BoundH * 0.5f);

		// Skill
		data.SkillData.Clear();
		data.SkillStatData.Clear();

		for (int i = 0; i < unitData.Skill.Length; ++i)
		{
			if (unitData.Skill[i] == 0) continue;

			Data_SkillUnit skillData = DataManager.GetSkill<Data_SkillUnit>(unitData.Skill[i]);
			data.SkillData.Add(skillData);

			Data_LvStatUnitSkill skillStat = LvStatCalculator.Data_LvStatUnitSkill(unitData.Skill[i], data.LV);
			// No null check is made here, so a missing stat row is added to SkillStatData as null
			// at the same index as its skill.
			data.SkillStatData.Add(skillStat);

			if (skillData.UnitSkillType == UnitSkillType.UnitDefault)
			{
				data.DefaultSkillData = skillData;
			}
		}

		// UnitStat Setting
		Data_LvStatUnit lvStatUnit = LvStatCalculator.Data_LvStatUnit(data.ID, data.LV);

		if (lvStatUnit == null)
		{
			Debug.LogError(string.Format("[AUnitBattle] SummonUnitData Cant Find Summon Stat id:{0},lv:{1}\n", data.ID, data.LV));
			return null;
		}

		data.BaseStat.Reset( lvStatUnit );
		data.Stat.Reset( data.BaseStat );

		// StatCalc
		StatCalculator.Make(ref data.Stat, data.LV, unitData.Job);

		// HP is read from BaseStat, the level table value, whereas monsters read it from Stat
		// after StatCalculator.Make.
		data.HP = (int)data.BaseStat[StatType.HP];
		return data;
	}
	#endregion
	
	#region ● 전장
	public static Unit_Player Create_Player(RPG_Player rpgPlayer)
	{
		// Player units are built with new, not taken from ObjectPoolCollection, and are not
		// registered with UnitManager here; InitController must run once the unit is constructed.
		Unit_Player unit = new Unit_Player(PlayerUnitData(), rpgPlayer);
		unit.InitController();
		
		return unit;
	}
	
	public static Unit_Player Create_Opponent(RPG_Player rpgPlayer)
	{
		NetCommon.S2C_Arena_Play arenaData = NetCommon.NetDataContainer.GetData<NetCommon.S2C_Arena_Play>(NetCommon.PacketType.Arena_Play);
		// Without a cached Arena_Play response there is no opponent, and null is returned.
		if ( arenaData == null ) return null;
		
		Unit_Player unit = new Unit_Player(OpponentUnitData(), rpgPlayer);
		unit.InitController();
		
		return unit;
	}

	/// <summary>
	/// Player unit data carries the user's name and the tactics in their equipped slots, in slot
	/// order.
	/// </summary>
	public static AUnitUser.CreateData PlayerUnitData()
	{
		NetCommon.Tactic_InfoList tacticList = NetCommon.NetDataContainer.Tactic_InfoList;
		AUnitUser.CreateData data = new AUnitUser.CreateData();
		
		data.UserName 	= NetCommon.NetDataContainer.UserInfo.NickName;
		data.TeamType = TeamType.Left;
		
		//skill
		for ( int skilli = 0; skilli < tacticList.SlotList.Length; ++skilli)
		{
			NetCommon.TacticInfo current = tacticList.Find ( tacticList.SlotList[skilli] );
			// Slots whose tactic is not in the tactic list are skipped, so SkillData can hold
			// fewer entries than SlotList.
			if ( current == null ) continue;
			
			data.SkillData.Add ( current );
		}


		return data;
	}

	public static AUnitUser.CreateData OpponentUnitData ()
	{
		AUnitUser.CreateData data 	= new AUnitUser.CreateData();

		data.UserName 	= NetCommon.NetDataContainer.UserInfo.NickName;
		data.TeamType = TeamType.Right;
		// The opponent is identified only by the OpponentSN from the Arena_Play response;
		// Create_Opponent has already checked that this response exists.
		data.SN = NetCommon.NetDataContainer.GetData<NetCommon.S2C_Arena_Play>(NetCommon.PacketType.Arena_Play).OpponentSN;
		
		return data;
	}
	#endregion

}

namespace InGame
{
    /// <summary>
    /// Orders units from highest to lowest HP; units with equal HP compare as 0, so their order
    /// depends on the sort algorithm.
    /// </summary>
    public class Sort_Unit_HP_Descending : System.Collections.IComparer, IComparer<AUnitBattle>
    {
        public Sort_Unit_HP_Descending() { }
        public int Compare(object x, object y)
        {
            AUnitBattle x1 = (AUnitBattle)x;
            AUnitBattle y1 = (AUnitBattle)y;

            if ( x1.HP > y1.HP )
            {
                return -1;
            }
            else if ( x1.HP < y1.HP )
            {
                return 1;
            }

            return 0;
        }

        public int Compare(AUnitBattle x, AUnitBattle y)
        {
            if (x.HP > y.HP)
            {
                return -1;
            }
            else if (x.HP < y.HP)
            {
                return 1;
            }

            return 0;
        }
    }

    /// <summary>
    /// Orders units from lowest to highest HP, the reverse of Sort_Unit_HP_Descending.
    /// </summary>
    public class Sort_Unit_HP_Ascending : System.Collections.IComparer, IComparer<AUnitBattle>
    {
        public Sort_Unit_HP_Ascending() { }

        public int Compare(object x, object y)
        {
            AUnitBattle	x1 = (AUnitBattle)x;
            AUnitBattle y1 = (AUnitBattle)y;

            if ( x1.HP < y1.HP )
            {
                return -1;
            }
            else if ( x1.HP > y1.HP )
            {
                return 1;
            }

            return 0;
        }

        public int Compare(AUnitBattle x, AUnitBattle y)
        {
            if (x.HP < y.HP)
            {
                return -1;
            }
            else if (x.HP > y.HP)
            {
                return 1;
            }

            return 0;
        }
    }

    /// <summary>
    /// Orders units by nearest horizontal distance to a fixed X origin. Only LocalPosX is compared,
    /// so vertical position plays no part; the origin is captured when the comparer is constructed
    /// and does not follow a moving unit.
    /// </summary>
    public class Sort_Unit_Dist_Near : System.Collections.IComparer, IComparer<AUnitBattle>
    {
        float _orginX;

        public Sort_Unit_Dist_Near(AUnit orgin) { _orginX = orgin.LocalPosX; }
        public Sort_Unit_Dist_Near(float x) { _orginX = x; }

        public int Compare(object x, object y)
        {
            AUnitBattle x1 = (AUnitBattle)x;
            AUnitBattle y1 = (AUnitBattle)y;

            // The same unit compared with itself returns 0 at once, before any distance is
            // computed.
            if (x1 == y1) { return 0; }

            float x1Val = Mathf.Abs( x1.LocalPosX - _orginX );
            float y1Val = Mathf.Abs( y1.LocalPosX - _orginX );

            if ( x1Val < y1Val )
            {
                return -1;
            }
            else if ( x1Val > y1Val )
            {
                return 1;
            }

            return 0;
        }

        public int Compare(AUnitBattle x1, AUnitBattle y1)
        {
            if (x1 == y1) { return 0; }

            float x1Val = Mathf.Abs(x1.LocalPosX - _orginX);
            float y1Val = Mathf.Abs(y1.LocalPosX - _orginX);

            if (x1Val < y1Val)
            {
                return -1;
            }
            else if (x1Val > y1Val)
            {
                return 1;
            }

            return 0;
        }
    }

    /// <summary>
    /// Same as Sort_Unit_Dist_Near with the result reversed, so the farthest unit along X comes
    /// first.
    /// </summary>
    public class Sort_Unit_Dist_Far : System.Collections.IComparer, IComparer<AUnitBattle>
    {
        float _orginX;

        public Sort_Unit_Dist_Far(AUnit orgin) { _orginX = orgin.LocalPosX; }
        public Sort_Unit_Dist_Far(float x) { _orginX = x; }

        public int Compare(object x, object y)
        {
            AUnitBattle x1 = (AUnitBattle)x;
            AUnitBattle y1 = (AUnitBattle)y;

            if (x1 == y1) { return 0; }

            float x1Val = Mathf.Abs(x1.LocalPosX - _orginX);
            float y1Val = Mathf.Abs(y1.LocalPosX - _orginX);

            if (x1Val > y1Val)
            {
                return -1;
            }
            else if (x1Val < y1Val)
            {
                return 1;
            }

            return 0;
        }

        public int Compare(AUnitBattle x1, AUnitBattle y1)
        {
            if (x1 == y1) { return 0; }

            float x1Val = Mathf.Abs(x1.LocalPosX - _orginX);
            float y1Val = Mathf.Abs(y1.LocalPosX - _orginX);

            if (x1Val > y1Val)
            {
                return -1;
            }
            else if (x1Val < y1Val)
            {
                return 1;
            }

            return 0;
        }
    }

    /// <summary>
    /// Gives a random order by answering each comparison with a coin flip from the battle's own
    /// random source (x's RpgPlayer.BattleRandom) rather than UnityEngine.Random. It never returns
    /// 0, and only x is read; y is not used.
    /// </summary>
    public class Sort_Unit_Random : System.Collections.IComparer, IComparer<AUnitBattle>
    {
        public Sort_Unit_Random() { }
        public int Compare(object x, object y)
        {
            AUnitBattle x1 = x as AUnitBattle;

            float val = x1.RpgPlayer.BattleRandom.Value();

            if ( val > 0.5f )
            {
                return -1;
            }

            return 1;
        }

        public int Compare(AUnitBattle x, AUnitBattle y)
        {
            float val = x.RpgPlayer.BattleRandom.Value();

            if (val > 0.5f)
            {
                return -1;
            }

            return 1;
        }
    }

	/// <summary>
	/// Orders units by the Range value of their unit data, shortest first; units with equal Range
	/// are ordered by ascending unit ID, so the result does not depend on the starting order.
	/// </summary>
	public class Sort_Unit_DefaultSkillRange : System.Collections.IComparer, IComparer<AUnitBattle>
	{
		public Sort_Unit_DefaultSkillRange () {}
		public int Compare (object x, object y)
		{
			AUnitBattle x1 = (AUnitBattle)x;
			AUnitBattle y1 = (AUnitBattle)y;
			
			if ( x1.Data.UnitData.Range == y1.Data.UnitData.Range )
			{
                if (x1.Data.ID < y1.Data.ID)
                {
                    return -1;
                }
                else if (x1.Data.ID > y1.Data.ID)
                {
                    return 1;
                }

                return 0;
			}
			
			else if ( x1.Data.UnitData.Range < y1.Data.UnitData.Range )
			{
				return -1;
			}
			else if ( x1.Data.UnitData.Range > y1.Data.UnitData.Range )
			{
				return 1;
			}
			
			return 0;
		}

        public int Compare(AUnitBattle x, AUnitBattle y)
        {
            if (x.Data.UnitData.Range == y.Data.UnitData.Range)
            {
                if (x.Data.ID < y.Data.ID)
                {
                    return -1;
                }
                else if (x.Data.ID > y.Data.ID)
                {
                    return 1;
                }

                return 0;
            }

            else if (x.Data.UnitData.Range < y.Data.UnitData.Range)
            {
                return -1;
            }
            else if (x.Data.UnitData.Range > y.Data.UnitData.Range)
            {
                return 1;
            }

            return 0;
        }
    }

}
