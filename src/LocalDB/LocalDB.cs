/*
 * Holds the game's saved records for heroes, dungeons and the arena, items, quests, tactics and
 * the user as serializable classes, and routes client packets to local handlers that answer from
 * those records. LocalDBManager keeps one static instance of each record, loads them with a
 * fallback to fresh defaults, and saves them all together. LocalGameLogicServer picks a handler by
 * the packet's server type. LocalLogic_Auth answers account, server-list and connect requests
 * against the single stored account and user. Handlers read whatever LocalDBManager currently
 * holds, so Load should run before any packet is processed.
 */
using LocalDB;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using NetCommon;
using System.Xml.Serialization;
namespace LocalDB
{
	#region DB_영웅
	[LocalSaveIDAttribute("DB_HERO")]
	public class DB_HERO
	{		
		/// <summary>
		/// One hero's saved state; DB_HERO.dataList keys these by hero id.
		/// </summary>
		public class DATASET
		{
			public int id;
			public int lv;
			
			//여기부터 환생관련
			public int reincarnation = 1;
			public int reincarnationTimeSec;
            public List<int> reincarnationPassive = new List<int>();
			public int reincarnationSelectedPassive;
			//여기까지 환생관련

            //각성
			public int awake = 1;

			public int equipPromotion;
			/// <summary>
			/// Each entry pairs an item id with its enchant level; GetEquipEnchantTotal sums the
			/// enchant levels.
			/// </summary>
			public Dictionary<int, EQUIPINFO> equipList = new Dictionary<int, EQUIPINFO>();
			
			public class EQUIPINFO
			{
				public int id;
				public int enchant;
			};
			
			/// <summary>
			/// Nine fixed slots of item serial numbers, where 0 marks an empty slot, which is the
			/// value RemoveRune writes.
			/// </summary>
			public long[] runes = new long[9];

			public int hp;
			public int hpFullTimeSec;
			public int Daily_EquipmentEnchantCount;
			public int Daily_HeroLevelUp;
			public int Daily_HpHealCount;
			public int Total_HpHealCount;
			
			/// <summary>
			/// Adds up enchant over every equipped entry, so it returns 0 when nothing is equipped;
			/// for example, enchants 3 and 5 give 8.
			/// </summary>
			public int GetEquipEnchantTotal()
			{
				int total = 0;
				foreach(EQUIPINFO equipInfo in equipList.Values)
				{
					total += equipInfo.enchant;
				}
				return total;
			}

			/// <summary>
			/// Clears every slot holding sn, not only the first one; if sn is in no slot, the array
			/// is left unchanged.
			/// </summary>
			public void RemoveRune(long sn)
			{
				for(int i=0 ;i < runes.Length; ++i)
				{
					if(runes[i] == sn)
					{
						runes[i] = 0;
					}
				}
			}
		}
		public Dictionary<int, DATASET> dataList = new Dictionary<int, DATASET>();

		public DB_HERO()
		{
		}

		/// <summary>
		/// Returns null for an unknown id instead of throwing, so callers must check the result.
		/// </summary>
		public DATASET Find(int id)
		{
			if(this.dataList.ContainsKey(id))
			{
				return this.dataList[id];
			}
			
			return null;
		}
	}
	#endregion

	#region DB_던전
	[LocalSaveIDAttribute("DB_INDUN")]
	public class DB_INDUN 
	{	
		public int ArenaCooltime;
		public int ArenaExpireCooltimeSec;
		public int ArenaRank;
		public int ArenaDefenceDeckID;
		public int ArenaDailyPlayCount;
		public int ArenaTotalPlayCount;
		public int ArenaDailyRechargeCount;
		public long ArenaPlaySN;
		public List<long> ArenaRivalList = new List<long>();
		public List<ArenaHistoryInfo> ArenaHistoryList = new List<ArenaHistoryInfo>();
		public FarmingInfo FarmingInfo = new FarmingInfo();
		public class DATASET
		{
			public int id;
			public int maxStage;
			//각종 통계들
			public Dictionary<int, StageInfo> stageInfoList = new Dictionary<int, StageInfo>();
			public Dictionary<int, StageInfo> stageHellInfoList = new Dictionary<int, StageInfo>();
			
			/// <summary>
			/// Chooses the hell or the normal stage dictionary and sums each stage's daily clear
			/// count; an empty dictionary gives 0.
			/// </summary>
			public int DailyStageClearCount(bool isHell)
			{
				int value = 0;
				if(isHell)
				{
					foreach(StageInfo stageInfo in stageHellInfoList.Values)
					{
						value += stageInfo.DailyStageClearCount;
					}
				}
				else
				{
					foreach(StageInfo stageInfo in stageInfoList.Values)
					{
						value += stageInfo.DailyStageClearCount;
					}
				}
				return value;
			}
			
			/// <summary>
			/// Same selection as DailyStageClearCount, but it sums lifetime clear counts.
			/// </summary>
			public int TotalStageClearCount(bool isHell)
			{
				int value = 0;
				if(isHell)
				{
					foreach(StageInfo stageInfo in stageHellInfoList.Values)
					{
						value += stageInfo.TotalStageClearCount;
					}
				}
				else
				{
					foreach(StageInfo stageInfo in stageInfoList.Values)
					{
						value += stageInfo.TotalStageClearCount;
					}
				}
				return value;
			}
			
			/// <summary>
			/// Looks only in stageInfoList, so hell stages are never returned here and have to be
			/// read from stageHellInfoList directly.
			/// </summary>
			public StageInfo Find(int id)
			{
				if(this.stageInfoList.ContainsKey(id) == false)
				{
					return null;
				}
				
				return this.stageInfoList[id];
			}
			
			
		}
		public Dictionary<int, DATASET> dataList = new Dictionary<int, DATASET>();

		public DB_INDUN()
		{
		}
		
		public DATASET Find(int id)
		{	
			if(this.dataList.ContainsKey(id) == false)
			{
				return null;
			}

			return this.dataList[id];
		}
		
		/// <summary>
		/// Dictionary.Add throws on a duplicate key, so an id that already exists raises an
		/// exception; check with Find first.
		/// </summary>
		public void Add(int id)
		{
			DB_INDUN.DATASET v = new DB_INDUN.DATASET();
			v.id = id;
			
			this.dataList.Add(id, v);
		}
	}
	#endregion

	#region DB_아이템
	[LocalSaveIDAttribute("DB_ITEM")]
	public class DB_ITEM
	{
		public int DailyTreasureCount;
		public int TotalTreasureCount;
		public int ShopNormalRefreshCount;
		
		public Treasure_Info Treasure_Info = new Treasure_Info();
		public ShopItemInfo ShopItemInfoNormal = new ShopItemInfo();
		public ShopItemInfo ShopItemInfoCamp = new ShopItemInfo();
		
		public int Daily_CoinBuyCount;
		public int ShopBuyCount;
		public List<MailInfo> MailList = new List<MailInfo>();
		
		public long EventShopExpireTimeSec;
		
		/// <summary>
		/// Starts at 1 rather than 0, and 0 is the empty-slot value in a hero's runes array.
		/// </summary>
		public long SN = 1;
		public class DATASET
		{
			public long sn;
			public int id;
			public int grade;
			public int count;
			public int Direction;
			public RuneInfo.StatInfo ExtraStat;
			public int HeroID;
			public List<RuneInfo.StatInfo> StatInfoList = new List<RuneInfo.StatInfo>();
		}
		/// <summary>
		/// Keyed by the item's serial number sn, not by its table id.
		/// </summary>
		public Dictionary<long, DATASET> dataList = new Dictionary<long, DATASET>();
		public DB_ITEM()
		{
		}
		
		public DATASET Find(long sn)
		{
			if(this.dataList.ContainsKey(sn))
			{
				return this.dataList[sn];
			}
			
			return null;
		}

		/// <summary>
		/// Removing a serial number that is not present does nothing and does not throw.
		/// </summary>
		public void Remove(long sn)
		{
			this.dataList.Remove(sn);
		}
		
		/// <summary>
		/// Linear scan that returns the first item whose id and grade both match, or null if none
		/// does. With several matches, which one comes back depends on dictionary enumeration
		/// order.
		/// </summary>
		public DATASET FindById(int id, int grade)
		{
			foreach(DATASET itemInfo in this.dataList.Values)
			{
				if(itemInfo.id == id && itemInfo.grade == grade)
				{
					return itemInfo;
				}
			}
			
			return null;
		}
	}
	#endregion

	#region DB_퀘스트
	[LocalSaveIDAttribute("DB_QUEST")]
	public class DB_QUEST
	{	
		public class DATASET
		{
			public int id;
		}

		public Dictionary<int, DATASET> dataList = new Dictionary<int, DATASET>();

		/// <summary>
		/// Plain lists of quest ids, so nothing here stops the same id from being added twice.
		/// </summary>
		public List<int> dailyCompleteList = new List<int>();
        public List<int> completeList = new List<int>();

		public DB_QUEST()
		{
		}
	}
	#endregion

	#region DB_무장
	[LocalSaveIDAttribute("DB_TACTIC")]
	public class DB_TACTIC
	{
		public class DATASET
		{
			public int id;
			public int lv;
			public int lvUpCompleteTimeSec;
			public int Daily_TacticLevelUp = 0;
		}

		/// <summary>
		/// Four slots of tactic ids.
		/// </summary>
		public int[] equipTactics = new int[4];
		public Dictionary<int, DATASET> dataList = new Dictionary<int, DATASET>();
		
		public DB_TACTIC()
		{
		}
	}
	#endregion

	#region DB_계정
	[LocalSaveIDAttribute("DB_USER")]
	public class DB_USER
	{	
		public class DATASET
		{
            public long InstanceID;
			public string name;
			
			//이하 성장관련 정보
			public int exp;
			public int coin;
			public int hp;
			public long nextHpRechargeTimeSec;
			public int normalHammer;
			public int advancedHammer;
			
			public int ruby;
			
			public long lastLogoutTime;
			
			public int TutorialStep;
			public _Event_Info EventInfo = new _Event_Info();
		}
		
		public DATASET data = new DATASET();
		
		// 테스트를 위해서 static 함수를 사용하지 않고 정의 	
		public int GetLv()
		{
			return ExcelData.DataManager.GetSummonerLv(this.data.exp);
		}
	}
	#endregion

	#region LocalDBManager
	/// <summary>
	/// Load replaces each static field with a new object, so any reference to a record taken before
	/// Load points at the old, discarded instance.
	/// </summary>
	public static class LocalDBManager
	{
		public static DB_ACCOUNT DB_ACCOUNT = new DB_ACCOUNT();
		public static DB_USER DB_USER = new DB_USER();
		public static DB_HERO DB_HERO = new DB_HERO();
		public static DB_TACTIC DB_TACTIC = new DB_TACTIC();
		public static DB_ITEM DB_ITEM = new DB_ITEM();
		public static DB_DECK DB_DECK = new DB_DECK();
		public static DB_INDUN DB_INDUN = new DB_INDUN();
		public static DB_QUEST DB_QUEST = new DB_QUEST();
		// 중요! 업데이트가 있으면 여기도 추가 필요		
		
		public static void Save()
		{
			LocalSaveSystem.Save(DB_ACCOUNT);
			LocalSaveSystem.Save(DB_USER);
			LocalSaveSystem.Save(DB_HERO);
			LocalSaveSystem.Save(DB_TACTIC);
			LocalSaveSystem.Save(DB_ITEM);
			LocalSaveSystem.Save(DB_DECK);
			LocalSaveSystem.Save(DB_INDUN);
			LocalSaveSystem.Save(DB_QUEST);
			// 중요! 업데이트가 있으면 여기도 추가 필요			
			
		}
		
		/// <summary>
		/// Each record is loaded. When Load returns null, a default instance is created and saved
		/// at once, so the record exists on the next start.
		/// </summary>
		public static void Load()
		{	
			DB_ACCOUNT = LocalSaveSystem.Load<DB_ACCOUNT>();
			if(DB_ACCOUNT == null)
			{
				LocalSaveSystem.Save(DB_ACCOUNT = new DB_ACCOUNT());
			}

			DB_USER = LocalSaveSystem.Load<DB_USER>();
			if(DB_USER == null)
			{
				LocalSaveSystem.Save(DB_USER = new DB_USER());
			}
			
			DB_HERO = LocalSaveSystem.Load<DB_HERO>();
			if(DB_HERO == null)
			{
				LocalSaveSystem.Save(DB_HERO = new DB_HERO());
			}
			
			DB_TACTIC = LocalSaveSystem.Load<DB_TACTIC>();
			if(DB_TACTIC == null)
			{
				LocalSaveSystem.Save(DB_TACTIC = new DB_TACTIC());
			}
			
			DB_ITEM = LocalSaveSystem.Load<DB_ITEM>();
			if(DB_ITEM == null)
			{
				LocalSaveSystem.Save(DB_ITEM = new DB_ITEM());
			}
			
			
			DB_DECK = LocalSaveSystem.Load<DB_DECK>();
			if(DB_DECK == null)
			{
				LocalSaveSystem.Save(DB_DECK = new DB_DECK());
			}
			
			DB_INDUN = LocalSaveSystem.Load<DB_INDUN>();
			if(DB_INDUN == null)
			{
				LocalSaveSystem.Save(DB_INDUN = new DB_INDUN());
			}
			
			DB_QUEST = LocalSaveSystem.Load<DB_QUEST>();
			if(DB_QUEST == null)
			{
				LocalSaveSystem.Save(DB_QUEST = new DB_QUEST());
			}
			
			// 중요! 업데이트가 있으면 여기도 추가 필요			
			
		}
	}
	#endregion
}

namespace NetCommon
{
	// Local Server Logics..
	
	//게임 패킷 본체
	public static class LocalGameLogicServer
	{
		/// <summary>
		/// Dispatches on the packet's server type. An unknown type returns null, as do packet types
		/// a handler does not recognise, so callers must handle null.
		/// </summary>
		public static PacketBase Process(HTTP_C2S_PacketBase packet)
		{
			switch(packet.GetServerType())
			{
			case ServerType.Session:
				return LocalLogic_Session.Process(packet);
			case ServerType.Auth:
				return LocalLogic_Auth.Process(packet);
			case ServerType.Game:
				return LocalLogic_Game.Process(packet);
			default:
				return null;
			}
		}
	}
	
	//2. 인증서버(Auth)
	//처리되는 패킷은 Account - (Info / Create / Login / Auth) 4가지와 GameServerList, 그리고 ConnectGame이 (다른곳에 쓰일 지 모르겠지만) ConnectGame pickType값은 Game Server이다
	public static class LocalLogic_Auth
	{
		/// <summary>
		/// Only one account is stored locally, so every account check compares the request's UUID
		/// against that single record.
		/// </summary>
		public static PacketBase Process(HTTP_C2S_PacketBase packet)
		{
			if(packet.packetType == PacketType.Account_Info)
			{
				C2S_Account_Info info = packet as C2S_Account_Info;
				
				bool process = LocalDB.LocalDBManager.DB_ACCOUNT.data.UUID == info.UUID;
				
				return new S2C_Account_Info() {ErrorCodeEnum = process ? ErrorCode.Success : ErrorCode.Auth_Account_IsNotExist};
			}
			else if(packet.packetType == PacketType.Account_Create)
			{
				C2S_Account_Create info = packet as C2S_Account_Create;
				
				// Replaces any existing account data with a new record holding only the request's
				// UUID. Save then rewrites every record, not only the account.
				DB_ACCOUNT.DATASET data = new DB_ACCOUNT.DATASET();
				data.UUID = info.UUID; // MacAddress (같은 디비를 쓸려면 UUID를 같게 해야한다)
				
				LocalDBManager.DB_ACCOUNT.data = data;
				LocalDBManager.Save();
				
				return new S2C_Account_Create() {ErrorCodeEnum = ErrorCode.Success};
			}
			else if(packet.packetType == PacketType.Account_Login)
			{
				C2S_Account_Login login = packet as C2S_Account_Login;
				
				bool process = LocalDB.LocalDBManager.DB_ACCOUNT.data.UUID == login.UUID;
				
				return new S2C_Account_Login() {ErrorCodeEnum = process ? ErrorCode.Success : ErrorCode.Auth_Account_IsNotExist  };
			}		
			else if(packet.packetType  == PacketType.GameServerInfo)
			{
				// Always reports exactly one server, at index 0, with a character present,
				// whatever the stored data says.
				S2C_GameServerInfo _s2cinfo = new S2C_GameServerInfo();
				
				_s2cinfo.InfoList = new List<GameServerInfo>();
				GameServerInfo _info = new GameServerInfo();
				_info.CharacterExist = true;
				_info.i = 0;
				_s2cinfo.InfoList.Add(_info);
				
				//적어도 하나는 있단 소리니까
				//캐릭터 생성으로 넘어갈지 그 전단계로 넘어갈지 정하는 과정
				
				_s2cinfo.ErrorCodeEnum = ErrorCode.Success;
				return _s2cinfo;
			}
			else if(packet.packetType == PacketType.ConnectGame)
			{
				// The instance id is fixed at 1. CreateGameUser(1) is called whenever the stored
				// user's InstanceID differs from 1, for example on a fresh default user.
				S2C_ConnectGame info = new S2C_ConnectGame();
				info.InstanceID = 1;
				if(LocalDB.LocalDBManager.DB_USER.data.InstanceID != info.InstanceID) // C2S ConnectGame에서 고유값을 리턴해주지 않기때매 임의 작업
				{
					CustomFunctions.CreateGameUser(info.InstanceID); // 테스트 용도
				}
				info.BaseURL_Game = "Game server base URL fjfjfj:faweFAweF:a///sdkfjsdlkfjsdf.weflwejofijwe";
				info.ErrorCodeEnum = ErrorCode.Success;
				return info;
			}
			
			// Packet types not handled above fall through to null.
			return null;
		}
	}
}
