/*
 * Loads every game data table from CSV text assets into static keyed containers, then merges
 * related tables into combined lookup databases. Create registers a completion callback and, if no
 * instance exists yet, loads and instantiates the DataManager prefab; OnInstanceCreated then
 * starts the LoadTables coroutine. LoadTables parses one table per frame, reports progress through
 * the static loading delegates, builds the merged skill, stage, item and quest databases, and
 * reads the GMT offset. The static lookup helpers (GetSkill, GetString, GetSummonerLv and the
 * rest) read these static containers, so they only return data once LoadTables has finished.
 */
using UnityEngine;
using System.Collections;
using ExcelData;
using UnityLibrary.AssetBundle;
using System;
using Random = UnityEngine.Random;
using System.Reflection;
using System.Collections.Generic;

namespace ExcelData {
	public class DataManager : Utility.SingletonNew<DataManager>{

		#region TextAsset
		/// <summary>
		/// Serialized fields that Unity fills from the instantiated prefab. LoadTables reads each
		/// asset's bytes once, and GetTextAssetCount counts these fields by reflection to size the
		/// progress total.
		/// </summary>
		public TextAsset Text_Buff;
		public TextAsset Text_BuffState;
		public TextAsset Text_Config_GameSetting;
		public TextAsset Text_Config_Price;
		public TextAsset Text_Config_UserStartSetting;
		public TextAsset Text_DeckUnlock;
		public TextAsset Text_SkillEffect;
		public TextAsset Text_SoundEffect;
		public TextAsset Text_TextEffect;
		public TextAsset Text_EnchantEquipment;
		public TextAsset Text_EventAttendance;
		public TextAsset Text_EventItemMonthyShop;
		public TextAsset Text_EventLogin;
		public TextAsset Text_EventTimeEvent;
		public TextAsset Text_Item;
		public TextAsset Text_ItemAwakenRune;
		public TextAsset Text_ItemFragment;
		public TextAsset Text_ItemAwakenRuneStat;
		public TextAsset Text_LvStatBuff;
		public TextAsset Text_LvStatTacticSkill;
		public TextAsset Text_LvStatUnit;
		public TextAsset Text_LvStatUnitSkill;
		public TextAsset Text_LvStatMiscSkill;
		public TextAsset Text_LvUpPrice;
		public TextAsset Text_LvUpSummoner;
		public TextAsset Text_Projectile;
		public TextAsset Text_QuestAchievement;
		public TextAsset Text_QuestBook;
		public TextAsset Text_QuestDaily;
		public TextAsset Text_QuestGuide;
		public TextAsset Text_QuestReward;
		public TextAsset Text_ReincarnationHero;
		public TextAsset Text_ReincarnationHeroAwake;
		public TextAsset Text_ReincarnationHeroPassiveSkill;
		public TextAsset Text_ShopInfo;
		public TextAsset Text_ShopItemList;
		public TextAsset Text_ShopPackageItem;
		public TextAsset Text_SkillEquipment;
		public TextAsset Text_SkillUnit;
		public TextAsset Text_SkillTactic;
		public TextAsset Text_StageInfo_Arcade;
		public TextAsset Text_StageInfo_Arena;
		public TextAsset Text_StageInfo_Boss;
		public TextAsset Text_StageInfo_Farming;
		public TextAsset Text_StageInfo_Hero;
		public TextAsset Text_StageInfo_Mining;
		public TextAsset Text_StageInfo_Normal;
		public TextAsset Text_StageInfo_NormalHell;
		public TextAsset Text_StageInfo_Training;
		public TextAsset Text_StageInfo_Tutorial;
		public TextAsset Text_StageInstanceDungeon;
		public TextAsset Text_StageItemReward;
		public TextAsset Text_StageMapSetting;
		public TextAsset Text_StageRescueCharacter;
		public TextAsset Text_StageWavePattern;
		public TextAsset Text_StringTable;
		public TextAsset Text_StringTable_Nickname;
		public TextAsset Text_Tooltip;
		public TextAsset Text_TreasureItemList;
		public TextAsset Text_TreasureSetting;
		public TextAsset Text_UnitHero;
		public TextAsset Text_UnitMonster;
		public TextAsset Text_UnitSummon;
		#endregion
		#region Carrier
		/// <summary>
		/// Static parsed tables, shared through the class rather than the instance. Each stays null
		/// until its line in LoadTables runs. Single-key tables use CsvOneKeyDataContainer and
		/// two-key tables use CsvTwoKeyDataContainer.
		/// </summary>
		public static CsvOneKeyDataContainer<Data_Buff, PrimaryKey> Data_Buff;
		public static CsvOneKeyDataContainer<Data_BuffState, PrimaryKey> Data_BuffState;
		public static CsvOneKeyDataContainer<Data_Config_GameSetting, PrimaryKey> Data_Config_GameSetting;
		public static CsvOneKeyDataContainer<Data_Config_Price, PrimaryKey> Data_Config_Price;
		public static CsvOneKeyDataContainer<Data_Config_UserStartSetting, PrimaryKey> Data_Config_UserStartSetting;
		public static CsvOneKeyDataContainer<Data_DeckUnlock, PrimaryKey> Data_DeckUnlock;
		public static CsvOneKeyDataContainer<Data_EffectSkill, PrimaryKey> Data_SkillEffect;
		public static CsvOneKeyDataContainer<Data_EffectSound, PrimaryKey> Data_SoundEffect;
		public static CsvOneKeyDataContainer<Data_EffectText, PrimaryKey> Data_TextEffect;
		public static CsvTwoKeyDataContainer<Data_EnchantEquipment, PrimaryKey> Data_EnchantEquipment;
		public static CsvOneKeyDataContainer<Data_EventAttendance, PrimaryKey> Data_EventAttendance;
		public static CsvOneKeyDataContainer<Data_EventItemMonthyShop, PrimaryKey> Data_EventItemMonthyShop;
		public static CsvOneKeyDataContainer<Data_EventLogin, PrimaryKey> Data_EventLogin;
		public static CsvOneKeyDataContainer<Data_EventTimeEvent, PrimaryKey> Data_EventTimeEvent;
		public static CsvTwoKeyDataContainer<Data_Item, PrimaryKey> Data_Item;
		public static CsvTwoKeyDataContainer<Data_ItemFragment, PrimaryKey> Data_ItemFragment;
		public static CsvTwoKeyDataContainer<Data_ItemAwakenRune, PrimaryKey> Data_ItemAwakenRune;
		public static CsvOneKeyDataContainer<Data_ItemAwakenRuneStat, PrimaryKey> Data_ItemAwakenRuneStat;
		public static CsvTwoKeyDataContainer<Data_LvStatBuff, PrimaryKey> Data_LvStatBuff;
		public static CsvTwoKeyDataContainer<Data_LvStatTacticSkill, PrimaryKey> Data_LvStatTacticSkill;
		public static CsvTwoKeyDataContainer<Data_LvStatUnitSkill, PrimaryKey> Data_LvStatUnitSkill;
		public static CsvTwoKeyDataContainer<Data_LvStatActiveSkill, PrimaryKey> Data_LvStatMiscSkill;

		public static CsvTwoKeyDataContainer<Data_LvStatUnit, PrimaryKey> Data_LvStatUnit;
		public static CsvOneKeyDataContainer<Data_LvUpPrice, PrimaryKey> Data_LvUpPrice;
		public static CsvOneKeyDataContainer<Data_LvUpSummoner, PrimaryKey> Data_LvUpSummoner;
		public static CsvOneKeyDataContainer<Data_Projectile, PrimaryKey> Data_Projectile;
		public static CsvOneKeyDataContainer<Data_QuestAchievement, PrimaryKey> Data_QuestAchievement;
		public static CsvOneKeyDataContainer<Data_QuestBook, PrimaryKey> Data_QuestBook;
		/// <summary>
		/// A second container parsed from the same QuestBook text, keyed by SecondaryKey instead of
		/// PrimaryKey.
		/// </summary>
		public static CsvOneKeyDataContainer<Data_QuestBook, SecondaryKey> Data_QuestBookTargetID;
		public static CsvOneKeyDataContainer<Data_QuestDaily, PrimaryKey> Data_QuestDaily;
		public static CsvOneKeyDataContainer<Data_QuestGuide, PrimaryKey> Data_QuestGuide;
		public static CsvOneKeyDataContainer<Data_QuestReward, PrimaryKey> Data_QuestReward;
		public static CsvTwoKeyDataContainer<Data_ReincarnationHero, PrimaryKey> Data_ReincarnationHero;
		public static CsvTwoKeyDataContainer<Data_ReincarnationHeroAwake, PrimaryKey> Data_ReincarnationHeroAwake;
		public static CsvOneKeyDataContainer<Data_ReincarnationHeroPassiveSkill, PrimaryKey> Data_ReincarnationHeroPassiveSkill;
		public static CsvOneKeyDataContainer<Data_ShopInfo, PrimaryKey> Data_ShopInfo;
		public static CsvOneKeyDataContainer<Data_ShopItemList, PrimaryKey> Data_ShopItemList;
		public static CsvOneKeyDataContainer<Data_ShopPackageItem, PrimaryKey> Data_ShopPackageItem;

		public static CsvOneKeyDataContainer<Data_SkillUnit, PrimaryKey> Data_SkillUnit;
		public static CsvOneKeyDataContainer<Data_SkillTactic, PrimaryKey> Data_SkillTactic;
		public static CsvOneKeyDataContainer<Data_SkillEquipment, PrimaryKey> Data_SkillEquipment;

		public static CsvTwoKeyDataContainer<Data_StageInfo_Normal, PrimaryKey> Data_StageInfo_Normal;
		/// <summary>
		/// Uses the Normal row type with its own text asset. BuildStageDB does not merge it, so it
		/// can only be reached through this field.
		/// </summary>
		public static CsvTwoKeyDataContainer<Data_StageInfo_Normal, PrimaryKey> Data_StageInfo_NormalHell;
		public static CsvTwoKeyDataContainer<Data_StageInfo_Arcade, PrimaryKey> Data_StageInfo_Arcade;
		public static CsvTwoKeyDataContainer<Data_StageInfo_Arena, PrimaryKey> Data_StageInfo_Arena;
		public static CsvTwoKeyDataContainer<Data_StageInfo_Boss, PrimaryKey> Data_StageInfo_Boss;
		public static CsvTwoKeyDataContainer<Data_StageInfo_Farming, PrimaryKey> Data_StageInfo_Farming;
		public static CsvTwoKeyDataContainer<Data_StageInfo_Hero, PrimaryKey> Data_StageInfo_Hero;
		public static CsvTwoKeyDataContainer<Data_StageInfo_Mining, PrimaryKey> Data_StageInfo_Mining;
		public static CsvTwoKeyDataContainer<Data_StageInfo_Training, PrimaryKey> Data_StageInfo_Training;
		public static CsvTwoKeyDataContainer<Data_StageInfo_Tutorial, PrimaryKey> Data_StageInfo_Tutorial;

		public static CsvOneKeyDataContainer<Data_StageInstanceDungeon, PrimaryKey> Data_StageInstanceDungeon;
		public static CsvOneKeyDataContainer<Data_StageMapSetting, PrimaryKey> Data_MapSetting;
		public static CsvOneKeyDataContainer<Data_StageItemReward, PrimaryKey> Data_StageItemReward;
		public static CsvOneKeyDataContainer<Data_StageResueCharacter, PrimaryKey> Data_StageResueCharacter;
		public static CsvOneKeyDataContainer<Data_StageWavePattern, PrimaryKey> Data_StageWavePattern;
		public static CsvOneKeyDataContainer<Data_StringTable, PrimaryKey> Data_StringTable;
		public static CsvOneKeyDataContainer<Data_StringTable_Nickname, PrimaryKey> Data_StringTable_Nickname;
		public static CsvOneKeyDataContainer<Data_Tooltip, PrimaryKey> Data_Tooltip;
		public static CsvOneKeyDataContainer<Data_TreasureItemList, PrimaryKey> Data_TreasureItemList;
		public static CsvOneKeyDataContainer<Data_TreasureSetting, PrimaryKey> Data_TreasureSetting;
		public static CsvOneKeyDataContainer<Data_UnitHero, PrimaryKey> Data_UnitHero;
		public static CsvOneKeyDataContainer<Data_UnitMonster, PrimaryKey> Data_UnitMonster;
		public static CsvOneKeyDataContainer<Data_UnitSummon, PrimaryKey> Data_UnitSummon;
		#endregion

		/// <summary>
		/// Fired once LoadTables finishes. Create adds every caller's callback here, so several
		/// callers can wait on a single load.
		/// </summary>
		public static Action OnCompleteDelegate;
		/// <summary>
		/// Invoked once before the first table is parsed, with the total number of progress steps.
		/// </summary>
		public static Action<int> OnLoadingStartDelegate;
		/// <summary>
		/// Invoked after each counted table with (total, index). The index starts at 0.
		/// </summary>
		public static Action<int,int> OnLoadingDelegate;

		/// <summary>
		/// Controls the per-table Debug.Log output. Create overwrites it with GameApplication's
		/// LogEnable setting when that singleton exists.
		/// </summary>
		static bool log = true;
		/// <summary>
		/// The callback is always subscribed. It is also called immediately when loading has
		/// already completed, so a late caller still gets it exactly once from this call.
		/// </summary>
		public static void Create(Action onComplete) {
			
			OnCompleteDelegate += onComplete;
			if (!IsExist()) {
				// Logs a timestamp in seconds, computed from the current tick count, to time the
				// startup steps.
				Debug.Log("DataManager 1. " +new TimeSpan( System.DateTime.Now.Ticks ).TotalSeconds);
				// The prefab loads asynchronously. If it comes back null the method returns
				// silently: no instance is created and the callbacks registered so far are not
				// invoked.
				AssetBundleManager.LoadObject("DataTable/DataManager.prefab", (obj) => {
					if ( null == obj ) {
						return;
					}
					if ( Utility.Singleton<GameApplication>.IsExist() ) {
						log = Utility.Singleton<GameApplication>.Instance.LogEnable;
					}
					var go = GameObject.Instantiate( obj as GameObject ) as GameObject;
					go.name = "DataManager";
				});
			}
		
			if (isLoadingComplete) {
				onComplete ();
			}
		}

		/// <summary>
		/// Passes the current index and then post-increments it. With N counted tables the listener
		/// sees 0 through N-1, always alongside N.
		/// </summary>
		void NotifyLoadComplete() {
			if (OnLoadingDelegate != null) {
				OnLoadingDelegate( loading_max, loading_cur++ );
			}
		}

		/// <summary>
		/// Passed to every container constructor as its zip argument. It is true for every load in
		/// this class.
		/// </summary>
		bool zip = true;
		protected override void OnInstanceCreated() {
			Debug.Log("DataManager 2. " + new TimeSpan( System.DateTime.Now.Ticks ).TotalSeconds);
			// Moves the object to the scene root. Unity's DontDestroyOnLoad only keeps root
			// GameObjects, so this must happen before that call.
			transform.parent = null;
			StartCoroutine(LoadTables());
			Debug.Log("DataManager 3. " + new TimeSpan( System.DateTime.Now.Ticks ).TotalSeconds);
			DontDestroyOnLoad(gameObject);
		}

		//--------------------------------------------------
		static bool isLoading = false;
		/// <summary>
		/// Static flags, so they outlive scene changes. isLoading stops a second LoadTables run.
		/// isLoadingComplete lets Create call late subscribers straight away.
		/// </summary>
		static bool isLoadingComplete = false;
		/// <summary>
		/// Progress counters, set at the start of LoadTables and advanced by NotifyLoadComplete.
		/// </summary>
		int loading_max;
		int loading_cur;
		//--------------------------------------------------
		IEnumerator LoadTables() {
			
			// Guards against a second coroutine from another instance starting the load again. The
			// flag is never reset in this class, so the tables are parsed once per session.
			if(isLoading)
				yield break;
			isLoading = true;

			// The total must be known before any notification is sent, so that listeners can size
			// a progress bar.
			loading_max = GetTextAssetCount();
			loading_cur = 0;

			if (OnLoadingStartDelegate != null) {
				OnLoadingStartDelegate( loading_max );
			}

			if (log)
				Debug.Log (string.Format ("\t\t- LoadTable Start ==================================================================\n"));

			Load_SingleKey( ref Data_Buff, Text_Buff );
			// Yielding after each table spreads the parsing over many frames, which lets progress
			// listeners redraw between tables.
			yield return 0;
			Load_SingleKey( ref Data_BuffState, Text_BuffState );
			yield return 0;
			Load_SingleKey( ref Data_Config_GameSetting, Text_Config_GameSetting );
			yield return 0;
			Load_SingleKey( ref Data_Config_UserStartSetting, Text_Config_UserStartSetting );
			yield return 0;
			Load_SingleKey( ref Data_Config_Price, Text_Config_Price );
			yield return 0;
			Load_SingleKey( ref Data_DeckUnlock, Text_DeckUnlock );
			yield return 0;
			Load_SingleKey( ref Data_SkillEffect, Text_SkillEffect );
			yield return 0;
			Load_SingleKey( ref Data_SoundEffect, Text_SoundEffect );
			yield return 0;
			Load_SingleKey( ref Data_TextEffect, Text_TextEffect );
			yield return 0;
			Load_DoubleKey( ref Data_EnchantEquipment, Text_EnchantEquipment );
			yield return 0;
			Load_SingleKey( ref Data_EventAttendance, Text_EventAttendance );
			yield return 0;
			Load_SingleKey( ref Data_EventItemMonthyShop, Text_EventItemMonthyShop );
			yield return 0;
			Load_SingleKey( ref Data_EventLogin, Text_EventLogin );
			yield return 0;
			Load_SingleKey( ref Data_EventTimeEvent, Text_EventTimeEvent );
			yield return 0;
			Load_DoubleKey( ref Data_Item, Text_Item );
			yield return 0;
			Load_DoubleKey( ref Data_ItemFragment, Text_ItemFragment );
			yield return 0;
			Load_DoubleKey( ref Data_ItemAwakenRune, Text_ItemAwakenRune );
			yield return 0;
			Load_SingleKey( ref Data_ItemAwakenRuneStat, Text_ItemAwakenRuneStat );
			yield return 0;
			Load_DoubleKey( ref Data_LvStatBuff, Text_LvStatBuff );
			yield return 0;
			Load_DoubleKey( ref Data_LvStatTacticSkill, Text_LvStatTacticSkill );
			yield return 0;
			Load_DoubleKey( ref Data_LvStatUnit, Text_LvStatUnit );
			yield return 0;
			Load_DoubleKey( ref Data_LvStatUnitSkill, Text_LvStatUnitSkill );
			yield return 0;
			Load_DoubleKey( ref Data_LvStatMiscSkill, Text_LvStatMiscSkill );
			yield return 0;
			Load_SingleKey( ref Data_LvUpSummoner, Text_LvUpSummoner );
			yield return 0;
			Load_SingleKey( ref Data_LvUpPrice, Text_LvUpPrice );
			yield return 0;
			Load_SingleKey( ref Data_Projectile, Text_Projectile );
			yield return 0;
			Load_SingleKey( ref Data_QuestAchievement, Text_QuestAchievement );
			yield return 0;
			Load_SingleKey( ref Data_QuestBook, Text_QuestBook );
			yield return 0;
			// Parses the QuestBook bytes a second time into the secondary-key index. This loader
			// sends no progress notification, because QuestBook was already counted by the
			// primary-key load above.
			Load_SingleKeyBySecondaryKey( ref Data_QuestBookTargetID, Text_QuestBook);
			yield return 0;
			Load_SingleKey( ref Data_QuestDaily, Text_QuestDaily );
			yield return 0;
			Load_SingleKey( ref Data_QuestGuide, Text_QuestGuide );
			yield return 0;
			Load_SingleKey( ref Data_QuestReward, Text_QuestReward );
			yield return 0;
			Load_DoubleKey( ref Data_ReincarnationHero, Text_ReincarnationHero );
			yield return 0;
			Load_DoubleKey( ref Data_ReincarnationHeroAwake, Text_ReincarnationHeroAwake );	
			yield return 0;
			Load_SingleKey( ref Data_ReincarnationHeroPassiveSkill, Text_ReincarnationHeroPassiveSkill );
			yield return 0;
			Load_SingleKey( ref Data_ShopInfo, Text_ShopInfo );
			yield return 0;
			Load_SingleKey( ref Data_ShopItemList, Text_ShopItemList );
			yield return 0;
			Load_SingleKey( ref Data_ShopPackageItem, Text_ShopPackageItem );
			yield return 0;
			Load_SingleKey( ref Data_SkillUnit, Text_SkillUnit );
			yield return 0;
			Load_SingleKey( ref Data_SkillTactic, Text_SkillTactic );
			yield return 0;
			Load_SingleKey( ref Data_SkillEquipment, Text_SkillEquipment );
			yield return 0;
			Load_DoubleKey( ref Data_StageInfo_Normal, Text_StageInfo_Normal );
			yield return 0;
			Load_DoubleKey( ref Data_StageInfo_NormalHell, Text_StageInfo_NormalHell );
			yield return 0;
			Load_DoubleKey( ref Data_StageInfo_Arcade, Text_StageInfo_Arcade );
			yield return 0;
			Load_DoubleKey( ref Data_StageInfo_Arena, Text_StageInfo_Arena );
			yield return 0;
			Load_DoubleKey( ref Data_StageInfo_Boss, Text_StageInfo_Boss );
			yield return 0;
			Load_DoubleKey( ref Data_StageInfo_Farming, Text_StageInfo_Farming );
			yield return 0;
			Load_DoubleKey( ref Data_StageInfo_Hero, Text_StageInfo_Hero );
			yield return 0;
			Load_DoubleKey( ref Data_StageInfo_Mining, Text_StageInfo_Mining );
			yield return 0;
			Load_DoubleKey( ref Data_StageInfo_Training, Text_StageInfo_Training );
			yield return 0;
			Load_DoubleKey( ref Data_StageInfo_Tutorial, Text_StageInfo_Tutorial );
			yield return 0;
			Load_SingleKey( ref Data_StageInstanceDungeon, Text_StageInstanceDungeon );
			yield return 0;
			Load_SingleKey( ref Data_MapSetting, Text_StageMapSetting );
			yield return 0;
			Load_SingleKey( ref Data_StageItemReward, Text_StageItemReward );
			yield return 0;
			Load_SingleKey( ref Data_StageResueCharacter, Text_StageRescueCharacter );
			yield return 0;
			Load_SingleKey( ref Data_StageWavePattern, Text_StageWavePattern );
			yield return 0;
			Load_SingleKey( ref Data_StringTable, Text_StringTable );
			yield return 0;
			Load_SingleKey( ref Data_StringTable_Nickname, Text_StringTable_Nickname );
			yield return 0;
			Load_SingleKey( ref Data_Tooltip, Text_Tooltip );
			yield return 0;
			Load_SingleKey( ref Data_TreasureItemList, Text_TreasureItemList );
			yield return 0;
			Load_SingleKey( ref Data_TreasureSetting, Text_TreasureSetting );
			yield return 0;
			Load_SingleKey( ref Data_UnitHero, Text_UnitHero );
			yield return 0;
			Load_SingleKey( ref Data_UnitMonster, Text_UnitMonster );
			yield return 0;
			Load_SingleKey( ref Data_UnitSummon, Text_UnitSummon );
			yield return 0;

			// 로딩 끝난 후 추가 작업 및 데이터 체크 ( 빌드 할때 하나만 ) ...
			BuildDatabase();
			// Runs after BuildDatabase and after Data_Config_GameSetting has been loaded, because
			// it reads that table.
			CalcGMT();

			if (log)
				Debug.Log (string.Format ("\t\t- LoadTable End ==================================================================\n"));

			// The flag is set before the delegates run, so a callback that calls Create is invoked
			// at once instead of waiting again.
			isLoadingComplete = true;
			if (OnCompleteDelegate != null) {
				OnCompleteDelegate ();
			}
		}

		/// <summary>
		/// Parses the Time_GMT setting's Value as a TimeSpan and keeps its whole seconds. For
		/// example, "09:00:00" gives 32400. TimeSpan.Parse throws FormatException on malformed
		/// text.
		/// </summary>
		void CalcGMT() {
			GMT = (int)System.TimeSpan.Parse( Data_Config_GameSetting.Find( GameSetting.Time_GMT ).Value ).TotalSeconds;
		}
		/// <summary>
		/// Counts public instance fields of type TextAsset, including any inherited ones. Each
		/// TextAsset field declared here is fed to exactly one notifying loader, so loading_cur
		/// ends equal to loading_max.
		/// </summary>
		int GetTextAssetCount()
		{
			int count = 0;
			MemberInfo[] infos = this.GetType().GetMembers(BindingFlags.Instance|BindingFlags.Public);
			foreach(MemberInfo info in infos)
			{
				if(info.MemberType != MemberTypes.Field)
					continue;
				FieldInfo _fieldInfo = info as FieldInfo;

				if( _fieldInfo.FieldType == typeof(TextAsset) )
				{
					count++;
				}
			}
			return count;
		}

		// 데이터테이블 로드
		void Load_SingleKey<T>( ref CsvOneKeyDataContainer< T , PrimaryKey > container, TextAsset dataText ) where T : DataBase, new()
		{
			if ( log )
				Debug.Log (string.Format ("\t\t- Load {0} \n", (typeof(T)).Name));
			// Writes the new container back into the static field through the ref parameter. The
			// zip flag is passed to the constructor together with the raw asset bytes.
			container = new CsvOneKeyDataContainer<T, PrimaryKey>( dataText.bytes, zip );
			if ( null == container ) {
				Debug.LogError( string.Format( "Load {0} Failed \n", (typeof( T )).Name ) );
			}
			// Advances progress for this table.
			NotifyLoadComplete();
		}

		// 데이터테이블 로드
		void Load_SingleKeyBySecondaryKey<T>( ref CsvOneKeyDataContainer< T , SecondaryKey > container, TextAsset dataText ) where T : DataBase, new()
		{
			if ( log )
				Debug.Log (string.Format ("\t\t- Load {0} \n", (typeof(T)).Name));
			// Builds a container keyed by SecondaryKey over the same row type. No progress is
			// reported here; see the QuestBook call in LoadTables.
			container = new CsvOneKeyDataContainer<T, SecondaryKey>( dataText.bytes, zip );
			if ( null == container ) {
				Debug.LogError( string.Format( "Load {0} Failed \n", (typeof( T )).Name ) );
			}
		}

		// 2중키 데이터 테이블 로드
		void Load_DoubleKey<T>( ref CsvTwoKeyDataContainer<T, PrimaryKey> container, TextAsset dataText) where T : DataBase,new()
		{
			if ( log )
				Debug.Log (string.Format ("\t\t- Load {0} \n", (typeof(T)).Name));
			// Same flow as Load_SingleKey, but builds a container addressed by a two-part key.
			container = new CsvTwoKeyDataContainer<T, PrimaryKey>( dataText.bytes, zip );
			if ( null == container ) {
				Debug.LogError( string.Format( "Load {0} Failed \n", (typeof( T )).Name ) );
			}
			NotifyLoadComplete();
		}
		#region Build DataBase
		/// <summary>
		/// Merges the per-type tables into base-typed databases, so callers can look up by id
		/// without knowing the source table. This must run after every source table has loaded.
		/// </summary>
		void BuildDatabase()
		{
			BuildSkillDB();
			BuildStageDB();
			BuildItemDB();
			BuildQuestDB();
		}
		/// <summary>
		/// Order matters: when two tables share a key, the table added first keeps it. For example,
		/// a SkillTactic row with the same id as a SkillUnit row is logged and dropped.
		/// </summary>
		void BuildSkillDB()
		{
			DB_Skill = new CsvOneKeyDataContainer<Data_SkillBase, PrimaryKey>();
			AddToDB( Data_SkillUnit, ref DB_Skill );
			AddToDB( Data_SkillTactic, ref DB_Skill );
			AddToDB( Data_SkillEquipment, ref DB_Skill );
		}
		/// <summary>
		/// Only the stage types listed here become reachable through GetStageInfo.
		/// </summary>
		void BuildStageDB()
		{
			DB_Stage = new CsvTwoKeyDataContainer<Data_StageInfoBase, PrimaryKey>();
			AddToDB( Data_StageInfo_Normal, ref DB_Stage );
			AddToDB( Data_StageInfo_Arcade, ref DB_Stage );
			AddToDB( Data_StageInfo_Arena, ref DB_Stage );
			AddToDB( Data_StageInfo_Boss, ref DB_Stage );
			AddToDB( Data_StageInfo_Farming, ref DB_Stage );
			AddToDB( Data_StageInfo_Hero, ref DB_Stage );
			AddToDB( Data_StageInfo_Mining, ref DB_Stage );
			AddToDB( Data_StageInfo_Training, ref DB_Stage );
			AddToDB( Data_StageInfo_Tutorial, ref DB_Stage );
		}
		void BuildQuestDB()
		{
			DB_Quest = new CsvOneKeyDataContainer<Data_QuestBase, PrimaryKey>();
			AddToDB( Data_QuestAchievement, ref DB_Quest );
			AddToDB( Data_QuestBook, ref DB_Quest );
			AddToDB( Data_QuestDaily, ref DB_Quest );
			AddToDB( Data_QuestGuide, ref DB_Quest );
		}
		/// <summary>
		/// Fragment and awaken-rune rows are stored as Data_Item, so each of their rows must be
		/// castable to Data_Item.
		/// </summary>
		void BuildItemDB()
		{
			DB_Item = new CsvTwoKeyDataContainer<Data_Item, PrimaryKey>();
			AddToDB( Data_Item, ref DB_Item );
			AddToDB( Data_ItemFragment, ref DB_Item );
			AddToDB( Data_ItemAwakenRune, ref DB_Item );
		}

		//---------------------------------------------------------
		// Get Data From DataBase 
		//---------------------------------------------------------
		public static CsvOneKeyDataContainer<Data_SkillBase, PrimaryKey> DB_Skill;
		/// <summary>
		/// The merged databases, filled by the Build methods. The Get methods below read them.
		/// </summary>
		public static CsvTwoKeyDataContainer<Data_StageInfoBase, PrimaryKey> DB_Stage;
		public  static CsvOneKeyDataContainer<Data_QuestBase,PrimaryKey> DB_Quest;
		public  static CsvTwoKeyDataContainer<Data_Item,PrimaryKey> DB_Item;

		/// <summary>
		/// Returns null and logs an error when the id is missing. It also returns null, without
		/// logging, when the row exists but is not a T; for example, asking for Data_SkillTactic
		/// with a unit skill's id.
		/// </summary>
		public static T GetSkill<T>( int id) where T : Data_SkillBase
		{
			Data_SkillBase skill = DB_Skill.Find( id );
			if (skill == null) {
				Debug.LogError (string.Format("[DataManager] 스킬 찾기 실패 [아이디:{0}]",id));
				return null;	
			}
			return skill as T;
		}
		/// <summary>
		/// TwoKey lookup: Key1 and Key2 are both printed in the error message. As with GetSkill, a
		/// found row of the wrong subtype yields null without a log.
		/// </summary>
		public static T GetStageInfo<T>( TwoKey id ) where T : Data_StageInfoBase
		{

			Data_StageInfoBase stage = DB_Stage.Find( id );
			if (stage == null) {
				Debug.LogError (string.Format( "[DataManager] 스테이지데이터 찾기 실패 [인던:{0},스테이지{1}]", id.Key1, id.Key2 ));
				return null;	
			}
			return stage as T;
		}

		/// <summary>
		/// Same pattern as GetSkill, over the merged quest database.
		/// </summary>
		public static T GetQuest<T>( int id ) where T : Data_QuestBase
		{
			Data_QuestBase quest = DB_Quest.Find( id );
			if (quest == null) {
				Debug.LogError (string.Format("[DataManager] 퀘스트 찾기 실패 [아이디:{0}]",id));
				return null;	
			}
			return quest as T;
		}

		/// <summary>
		/// Looks up by id and grade. A miss logs both key parts and returns null.
		/// </summary>
		public static T GetItem<T>(TwoKey id) where T : Data_Item
		{
			Data_Item item = DB_Item.Find (id);
			if (item == null) {
				Debug.LogError( string.Format("[DataManager] 아이템 찾기실패 [아이디:{0},등급:{1}]",id.Key1,id.Key2));
				return null;
			}
			return item as T;
		}
		#endregion

		public enum LanguageCode
		{
			kr,
			jp,
			us,
		}

		/// <summary>
		/// Chooses the column GetString reads. Being a static enum field, it defaults to kr, the
		/// first member.
		/// </summary>
		public static LanguageCode contryCode;
		/// <summary>
		/// Null or empty ids and missing rows both produce string.Empty rather than null, so
		/// callers can display the result directly.
		/// </summary>
		public static string GetString( string id )
		{
			if (string.IsNullOrEmpty(id)) {
				return string.Empty;
			}
			Data_StringTable table = Data_StringTable.Find( id );
			if (table == null) {
				return string.Empty;
			}
			if (contryCode == LanguageCode.kr) {
				return table.kr;
			}
			else if (contryCode == LanguageCode.jp) {
				return table.jp;
			}
			else if (contryCode == LanguageCode.us) {
				return table.us;
			}
			// Fallback for any contryCode value outside the three named members, such as an
			// integer cast to the enum.
			return table.us;
		}
		/// <summary>
		/// Offset in seconds, written by CalcGMT after loading. It stays 0 until then.
		/// </summary>
		public static int GMT;

		static Action<UnityEngine.Object> vh;
		/// <summary>
		/// Rejects a nickname if it contains any non-empty table entry as a substring, using
		/// ordinal, case-sensitive matching. For example, the entry "adm" rejects "xadmx". A null
		/// nick throws once a non-empty entry is reached.
		/// </summary>
		public static bool IsValidNickname( string nick ) {
			var enumer = Data_StringTable_Nickname.GetEnumerator();
			while (enumer.MoveNext()) {
				// Null rows and empty entries are skipped, because an empty string is contained in
				// every nickname and would reject everything.
				Data_StringTable_Nickname nickname = (Data_StringTable_Nickname)enumer.Value;
				if (nickname == null) {
					continue;
				}
				if ( string.IsNullOrEmpty(nickname.Nickname) ) {
					continue;
				}
				if (nick.Contains( nickname.Nickname )) {
					return false;
				}
			}
			return true;
		}

		// 특정 액셀 데이터 테이블을 특정 종류의 데이터 베이스에 포함시키기 . 간편화하기 보단 별도로 함수 만들어주는게 좋아보임.
		void AddToDB<T1,T2,KeyType>(CsvOneKeyDataContainer<T1,KeyType> d1, ref CsvOneKeyDataContainer<T2,KeyType> d2 )
			where T1 : class, new()
			where T2 : class, new()
			where KeyType : System.Attribute
		{
			// Copies every row of d1 into d2 under the same key. The explicit cast to T2 fails at
			// run time if a row is not a T2.
			var enumer = d1.GetEnumerator();
			while (enumer.MoveNext()) {
				if (d2.Find (enumer.Key,false) != null) {
					// 키값가 중복되는 경우. 빌드시 발생시키기.
					Debug.LogError( string.Format("[DataManager] {0} 데이터 입력중 에러, id ={1} 동일한 키값이 존재 합니다.", typeof(T1).ToString(), enumer.Key ));	
				}else {
					// Only reached when the key is free, so d2 never receives a second row under
					// the same key.
					d2.Add(enumer.Key, (T2)enumer.Value );
				}
			}
		}

		void AddToDB<T1,T2,KeyType>(CsvTwoKeyDataContainer<T1,KeyType> d1, ref CsvTwoKeyDataContainer<T2,KeyType> d2 )
			where T1 : class, new()
			where T2 : class, new()
			where KeyType : System.Attribute
		{
			// Same copy for two-key containers: duplicates are logged and skipped, and the first
			// table added keeps the key.
			var enumer = d1.GetEnumerator();
			while (enumer.MoveNext()) {
				if (d2.Find (enumer.Key,false) != null) {
					// 키값가 중복되는 경우. 빌드시 발생시키기.
					Debug.LogError( string.Format("[DataManager] {0} 데이터 입력중 에러, id ={1} 동일한 키값이 존재 합니다.", typeof(T1).ToString(), enumer.Key ));	
				}else {
					d2.Add(enumer.Key, (T2)enumer.Value );
				}
			}
		}


		/// <summary>
		/// Returns one less than the level of the first row whose Exp exceeds exp, so the result is
		/// a level lookup only when rows enumerate in ascending Exp order. With rows Lv1/0,
		/// Lv2/100, Lv3/250, an exp of 100 or 150 finds Lv3 and returns 2. If no row exceeds exp,
		/// it returns 99.
		/// </summary>
		public static int GetSummonerLv(int exp)
		{
			var enumer = Data_LvUpSummoner.GetEnumerator();
			while (enumer.MoveNext()) {
				Data_LvUpSummoner expTable = enumer.Value as Data_LvUpSummoner;
				if(expTable.Exp > exp)
					return expTable.Lv -1;
			}

			return 99;
		}
	}
}
