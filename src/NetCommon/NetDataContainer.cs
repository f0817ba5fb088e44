/*
 * Keeps the latest server response packet for each packet type in one static dictionary and
 * derives the client's local player state from it. Each incoming packet goes through SetData,
 * which stores it by type, logs a non-success result code, and then hands the same packet to eight
 * SetData_By_OtherPacket_* handlers in a fixed order. Each handler checks the packet type and,
 * mostly only on success, patches fields of other stored packets. Most player data lives inside
 * the stored InitializeLoading packet, so the accessor properties and the lookup and mutation
 * helpers all read through it and need that packet stored first.
 */
using System;
using System.Collections.Generic;
using ExcelData;
using UnityEngine;
using ResultCode = NetCommon.ErrorCode;

namespace NetCommon
{
	/// <summary>
	/// All state is static, so every caller in the process shares one container and sees every edit
	/// the handlers make.
	/// </summary>
	public static class NetDataContainer
	{
		#region 데이터 저장
		// 패킷, 데이터
		private static Dictionary<PacketType, PacketBase> container = new Dictionary<PacketType, PacketBase>();

		/// <summary>
		/// 데이터 컨테이너에서 로컬에서 가지고 있을 데이터 업데이트가 일어났을때 호출
		/// </summary>
		public static void SetData(PacketBase recvData)
		{
			#region 근본 로컬 데이터 업데이트

			// 로컬 데이터 컨테이너에 업데이트
			if (!container.ContainsKey(recvData.packetType))
			{
				// The first packet of a type is added here. A later packet of the same type takes
				// the else branch instead.
				container.Add(recvData.packetType, recvData);
			}
			else
			{
				// Replacing the reference discards the older object from the container, together
				// with any edits the handlers made to it. For example, a second InitializeLoading
				// drops hero or item changes applied to the first one.
				container[recvData.packetType] = recvData;
			}

			// The as cast yields null for packets that do not derive from HTTP_S2C_PacketBase. The
			// next line reads ErrorCode directly, so every packet passed in is expected to derive
			// from that type.
			var data = recvData as HTTP_S2C_PacketBase;
			// A failed result is only logged. The packet is still stored and the handlers still
			// run, and most handler branches repeat the success check before they change anything.
			if (data.ErrorCode != (int)ResultCode.Success)
			{
				Debug.LogError(string.Format("RecvError:{0} => {1}", data.ErrorCodeEnum, data.ToString()));
			}
			#endregion
			#region 다른패킷의 내용이 로컬 데이터를 강제로 업데이트 해야하는 경우들을 업데이트

			#region 아레나
			// The handlers run after the packet is stored. Each one compares packetType and
			// ignores other types, and no packet type is matched by branches in two handlers, so
			// at most one branch acts on a given packet.
			SetData_By_OtherPacket_Arena(recvData);
			#endregion
			#region 덱
			SetData_By_OtherPacket_Deck(recvData);
			#endregion
			#region 영웅
			SetData_By_OtherPacket_Hero(recvData);
			#endregion
			#region 전술
			SetData_By_OtherPacket_Tactic(recvData);
			#endregion
			#region 룬
			SetData_By_OtherPacket_Rune(recvData);
			#endregion
			#region 아이템
			SetData_By_OtherPacket_Item(recvData);
			#endregion
			#region 기타
			SetData_By_OtherPacket_Misc(recvData);
			#endregion
			#region 친구
			SetData_By_OtherPacket_Friend(recvData);
			#endregion

			#endregion
		}

		/// <summary>
		/// 패킷에 맞는 데이터를 반환합니다.
		/// </summary>
		public static PacketBase GetData(PacketType type)
		{
			// Returns null for a type never stored. The accessor properties below dereference the
			// result without checking it.
			if (container.ContainsKey(type))
			{
				return container[type];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 패킷에 맞는 데이터를 반환합니다.
		/// </summary>
		public static T GetData<T>(PacketType type) where T : PacketBase
		{
			if (container.ContainsKey(type))
			{
				// The as cast returns null when the stored packet is not a T, the same result as a
				// missing key, so callers cannot tell the two cases apart.
				return container[type] as T;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 룬 리스트 반환
		/// </summary>
		public static List<ItemInfo> GetRuneList()
		{
			// Builds a new list on each call, keeping inventory order. An item counts as a rune
			// when its RuneInfo is non-null.
			var list = new List<ItemInfo>();

			// Item_InfoList is a property that repeats the dictionary lookup on every access
			// inside this loop.
			for (int i = 0; i < Item_InfoList.InfoList.Count; i++)
			{
				if (Item_InfoList.InfoList[i].RuneInfo != null)
				{
					list.Add(Item_InfoList.InfoList[i]);
				}
			}

			return list;
		}
		#endregion

		#region 유틸리티 함수
		/// <summary>
		/// Returns the stored InitializeLoading packet, or null before one has arrived. Most
		/// handlers write player fields through this property.
		/// </summary>
		public static S2C_InitializeLoading UserInfo
		{
			get { return GetData<S2C_InitializeLoading>(PacketType.InitializeLoading); }
		}

		/// <summary>
		/// This getter and the ones below dereference the InitializeLoading packet without a null
		/// check, so they require that packet to have been stored. The null checks in the helpers
		/// below only cover a stored packet whose list field is null.
		/// </summary>
		public static Deck_InfoList Deck_InfoList
		{
			get { return (GetData<S2C_InitializeLoading>(PacketType.InitializeLoading)).Deck_InfoList; }
		}

		public static Hero_InfoList Hero_InfoList
		{
			get { return (GetData<S2C_InitializeLoading>(PacketType.InitializeLoading)).Hero_InfoList; }
		}

		public static Tactic_InfoList Tactic_InfoList
		{
			get { return (GetData<S2C_InitializeLoading>(PacketType.InitializeLoading)).Tactic_InfoList; }
			// The setter replaces the list on the stored packet itself, so every later read of
			// Tactic_InfoList sees the new list.
			set { (GetData<S2C_InitializeLoading>(PacketType.InitializeLoading)).Tactic_InfoList = value; }
		}
		public static Item_InfoList Item_InfoList
		{
			get { return (GetData<S2C_InitializeLoading>(PacketType.InitializeLoading)).Item_InfoList; }
		}

		public static Indun_InfoList Indun_InfoList
		{
			get { return (GetData<S2C_InitializeLoading>(PacketType.InitializeLoading)).Indun_InfoList; }
		}

		/// <summary>
		/// 덱 추가
		/// </summary>
		public static void AddDeckInfo(DeckInfo info)
		{
			// Appends without checking for a deck with the same ID, unlike AddHero and AddTactic.
			Deck_InfoList.Add(info);
		}

		/// <summary>
		/// 덱 정보
		/// </summary>
		public static DeckInfo GetDeckInfo(int deckID)
		{
			// Returns null when the deck list is null. Otherwise the list's Find decides the
			// match.
			var list = Deck_InfoList;
			if (list == null)
			{
				return null;
			}

			var returnValue = list.Find(deckID);
			return returnValue;
		}

		public static DeckInfo GetDeckInfo(HeroInfo heroInfo)
		{
			var deckList = Deck_InfoList;
			if (deckList == null)
			{
				return null;
			}

			// Scans decks in stored order and each deck's hero ID slots, returning the first deck
			// whose slots contain the hero's ID. heroInfo is dereferenced, so it must not be null.
			for (int i = 0; i < deckList.DeckInfoList.Count; i++)
			{
				for (int j = 0; j < deckList.DeckInfoList[i].HeroIdList.Length; j++)
				{
					if (deckList.DeckInfoList[i].HeroIdList[j] == heroInfo.ID)
					{
						return deckList.DeckInfoList[i];
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Same scan as the HeroInfo overload, but takes the hero ID directly, so no hero object is
		/// needed.
		/// </summary>
		public static DeckInfo GetDeckInfoByHeroID(int id)
		{
			var deckList = Deck_InfoList;
			if (deckList == null)
			{
				return null;
			}

			for (int i = 0; i < deckList.DeckInfoList.Count; i++)
			{
				for (int j = 0; j < deckList.DeckInfoList[i].HeroIdList.Length; j++)
				{
					if (deckList.DeckInfoList[i].HeroIdList[j] == id)
					{
						return deckList.DeckInfoList[i];
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the first deck assigned to the dungeon ID. A second deck on the same dungeon is
		/// never returned.
		/// </summary>
		public static DeckInfo GetDeckInfoByIndunID(int id)
		{
			var deckList = Deck_InfoList;
			if (deckList == null)
			{
				return null;
			}

			for (int i = 0; i < deckList.DeckInfoList.Count; i++)
			{
				if (deckList.DeckInfoList[i].IndunID == id)
				{
					return deckList.DeckInfoList[i];
				}
			}

			return null;
		}

		public static List<DeckInfo> GetDeckList()
		{
			var deckList = Deck_InfoList;
			if (deckList == null)
			{
				return null;
			}

			// Returns the stored list itself rather than a copy, so a caller that adds or removes
			// entries changes the container's state.
			return deckList.DeckInfoList;
		}

		/// <summary>
		/// 영웅 정보
		/// </summary>
		public static HeroInfo GetHeroInfo(int heroID)
		{
			var list = Hero_InfoList;
			if (list == null)
			{
				return null;
			}

			// Returns null when the hero list is null. Otherwise the list's Find decides the
			// match.
			var returnValue = list.Find(heroID);
			return returnValue;
		}

		public static List<HeroInfo> GetHeroList()
		{
			var list = Hero_InfoList;
			if (list == null)
			{
				return null;
			}

			// Returns the stored hero list itself, not a copy.
			return list.HeroList;
		}

		/// <summary>
		/// 덱 슬롯 번호로 영웅정보 구하는 함수
		/// </summary>
		public static HeroInfo GetHeroInfoByDeckSlot(int deckID, int deckSlot)
		{
			// A missing deck short-circuits to null before the hero list is read.
			var deck = GetDeckInfo(deckID);
			if (deck == null)
			{
				return null;
			}

			var heroList = Hero_InfoList;
			if (heroList == null)
			{
				return null;
			}

			// deckSlot indexes HeroIdList directly, so it must be inside the array. Whatever ID
			// sits in the slot is passed to Find, which decides the result.
			var returnValue = heroList.Find(deck.HeroIdList[deckSlot]);
			return returnValue;
		}

		public static int GetAliveHeroCount(DeckInfo deck)
		{
			int aliveCount = 0;

			// Counts slots whose hero exists and has HP above zero. Example: slots [5, 0, 7, 9],
			// where hero 7 has HP 0 and no hero has ID 0, give 2, for heroes 5 and 9.
			for (int i = 0; i < deck.HeroIdList.Length; i++)
			{
				HeroInfo info = GetHeroInfo(deck.HeroIdList[i]);
				if (info != null && info.HP > 0)
				{
					aliveCount++;
				}
			}

			return aliveCount;
		}

		public static int GetBattleHeroCount(DeckInfo deck)
		{
			int aliveCount = 0;

			for (int i = 0; i < deck.HeroIdList.Length; i++)
			{
				HeroInfo info = GetHeroInfo(deck.HeroIdList[i]);
				// Besides positive HP, a hero must have no reincarnation timer and no rebirth
				// wait, meaning both values are zero or below. Example: HP 50 with RebirthTimeSec
				// 120 counts in GetAliveHeroCount but not here.
				if (info != null && info.HP > 0 && info.ReincarnationExpireTimeSec <= 0 && info.RebirthTimeSec <= 0)
				{
					aliveCount++;
				}
			}

			return aliveCount;
		}

		public static TacticInfo GetTacticInfo(int tacticID)
		{
			var list = Tactic_InfoList;
			if (list == null)
			{
				return null;
			}

			// Returns null when the tactic list is null. Otherwise the list's Find decides the
			// match.
			var returnValue = list.Find(tacticID);
			return returnValue;
		}

		public static TacticInfo GetTacticInfoBySlot(int slot)
		{
			var tct = Tactic_InfoList;
			// There is no null check on the tactic list. slot indexes SlotList directly and must
			// be inside it.
			var tactic = tct.Find(Tactic_InfoList.SlotList[slot]);
			return tactic;
		}


		public static int GetTacticSlotIndex(int id)
		{
			// Checks only the first four slots and returns the first match, or -1 when none
			// matches. Example: SlotList [3, 8, 0, 5] with id 5 returns 3.
			for (int i = 0; i < 4; i++)
			{
				if (Tactic_InfoList.SlotList[i] == id)
				{
					return i;
				}
			}

			return -1;
		}

		public static EquipInfo GetEquipmentInfo(int heroID, int equipID)
		{
			HeroInfo heroInfo = GetHeroInfo(heroID);
			if (heroInfo == null)
			{
				return null;
			}

			// An equipment entry is reached through its hero. An unknown hero yields null before
			// FindEquip is called.
			return heroInfo.FindEquip(equipID);
		}

		public static ItemInfo GetItemInfo(int id)
		{
			var list = Item_InfoList;
			if (list == null)
			{
				return null;
			}

			// This int overload matches by item ID through FindById, while the long overload below
			// matches one instance by SN. An int argument selects this overload, so a serial
			// number must be passed as a long to reach FindBySN.
			var returnValue = list.FindById(id);
			return returnValue;
		}

		public static ItemInfo GetItemInfo(long sn)
		{
			var list = Item_InfoList;
			if (list == null)
			{
				return null;
			}

			// SN lookup for a single inventory entry. Returns null when the item list is null.
			var returnValue = list.FindBySN(sn);
			return returnValue;
		}

		public static IndunInfo GetIndunInfo(int id)
		{
			var list = Indun_InfoList;
			if (list == null)
			{
				return null;
			}
			// Returns null when the dungeon list is null. Otherwise the list's Find decides the
			// match.
			var returnValue = list.Find(id);
			return returnValue;
		}

		public static void SetStagePlayCount(int indunID, int stageID, int count, bool isHell, bool isDaily)
		{
			#region 인던 정보가 없을 경우 새로 생성한다.

			// Dungeon ID 0 is logged and rejected before any list is touched.
			if (indunID == 0)
			{
				Debug.LogError(string.Format("SetStagePlayCount 인던아이디가 0 으로 들어옴"));
				return;
			}

			var list = Indun_InfoList;
			if (list == null)
			{
				return;
			}
			// A dungeon with no record gets a new one appended, so play counts can be written for
			// a dungeon the client had not seen. Assigning ID afterwards is harmless for an
			// existing record, because Find matched that same ID.
			var indunInfo = list.Find(indunID);
			if (null == indunInfo)
			{
				indunInfo = new IndunInfo();
				list.IndunList.Add(indunInfo);
			}
			indunInfo.ID = indunID;

			#endregion

			// IndunInfo decides how the count is stored for this stage, mode and daily-or-total
			// choice.
			indunInfo.SetStagePlayCount(stageID, count, isHell, isDaily);
		}

		public static void SetIndunStageClearCount(int indunid, int stageid, int count, bool isHell, bool isDaily)
		{
			#region 인던 정보가 없을 경우 새로 생성한다.

			// Same guard and record creation as SetStagePlayCount.
			if (indunid == 0)
			{
				Debug.LogError(string.Format("SetIndunStageClearCount 인던아이디가 0 으로 들어옴"));
				return;
			}

			var list = Indun_InfoList;
			if (list == null)
			{
				return;
			}
			var indunInfo = list.Find(indunid);
			if (null == indunInfo)
			{
				indunInfo = new IndunInfo();
				list.IndunList.Add(indunInfo);
			}
			indunInfo.ID = indunid;

			#endregion

			// Stage records are looked up by stage ID and mode. A new record goes into the hell or
			// the normal list to match isHell, so the two modes of one stage ID stay separate.
			var stageinfo = indunInfo.GetStageInfo(stageid, isHell);
			if (null == stageinfo)
			{
				stageinfo = new StageInfo();
				stageinfo.ID = stageid;
				stageinfo.IsHell = isHell;
				if (isHell)
				{
					indunInfo.HellStageInfoList.Add(stageinfo);
				}
				else
				{
					indunInfo.NormalStageInfoList.Add(stageinfo);
				}
			}

			// isDaily picks which counter is overwritten. The value replaces the old one rather
			// than adding to it, which is why callers make one call for daily and one for total.
			if (isDaily)
			{
				stageinfo.DailyStageClearCount = count;
			}
			else
			{
				stageinfo.TotalStageClearCount = count;
			}
		}

		public static void AddIndunInfo(int id)
		{
			// IDs of zero or below are ignored. No existing record is checked, so adding the same
			// ID twice appends two records, and Find then decides which one is seen.
			if (id <= 0)
			{
				return;
			}

			var m = new IndunInfo();
			m.ID = id;
			Indun_InfoList var = Indun_InfoList;
			if (var == null)
			{
				return;
			}

			var.IndunList.Add(m);
		}

		public static bool IsUnlockIndun(int indunID)
		{
			// A dungeon counts as unlocked once any record exists, including records created by
			// SetStagePlayCount or SetIndunStageClearCount. The dungeon list is not null-checked
			// here.
			return null != Indun_InfoList.Find(indunID);
		}

		public static int GetItemCount(int itemID)
		{
			// Uses the int overload, so this counts by item ID and returns 0 when the item is
			// absent.
			ItemInfo item = GetItemInfo(itemID);
			if (item == null)
			{
				return 0;
			}

			return item.Count;
		}

		/// <summary>
		/// 영웅이 속한 덱을 반환한다.
		/// </summary>
		public static DeckInfo GetHeroDeck(int heroID)
		{
			var list = Deck_InfoList;
			if (list == null)
			{
				return null;
			}

			// Uses the deck's own IsHeroExist instead of scanning HeroIdList the way
			// GetDeckInfoByHeroID does.
			for (int i = 0; i < list.DeckInfoList.Count; i++)
			{
				if (list.DeckInfoList[i].IsHeroExist(heroID))
				{
					return list.DeckInfoList[i];
				}
			}

			return null;
		}

		public static void AddItem(ItemInfo item)
		{
			var var = Item_InfoList;
			if (var == null)
			{
				return;
			}

			// An SN of 0 is only logged, and the item is still added below.
			if (item.SN == 0)
			{
				Debug.LogError("아이템 SN에러 0");
			}

			// The table row is keyed by the item ID and grade pair. Its Type is read directly, so
			// the row must exist.
			ExcelData.Data_Item data_Item = ExcelData.DataManager.GetItem<ExcelData.Data_Item>(new ExcelData.TwoKey(item.ID, item.Grade));
			// Awaken-rune items are appended as new entries carrying their RuneInfo, even when the
			// SN is already present. Other items merge by SN: stored SN 42 with count 3 plus
			// incoming count 2 becomes 5.
			if (data_Item.Type == ExcelData.ItemType.AwakenRune)
			{
				ItemInfo newItem = new ItemInfo();
				newItem.ID = item.ID;
				newItem.SN = item.SN;
				newItem.Count = item.Count;
				newItem.Grade = item.Grade;
				newItem.RuneInfo = item.RuneInfo;
				var.InfoList.Add(newItem);
			}
			else
			{
				var findInfo = var.FindBySN(item.SN);
				if (findInfo == null)
				{
					// The new entry is a fresh ItemInfo holding copied fields, so later edits to
					// the packet's item do not reach inventory. The copy does not carry RuneInfo.
					ItemInfo newItem = new ItemInfo();
					newItem.ID = item.ID;
					newItem.SN = item.SN;
					newItem.Count = item.Count;
					newItem.Grade = item.Grade;
					var.InfoList.Add(newItem);
				}
				else
				{
					findInfo.Count += item.Count;
				}
			}
		}

		public static void AddHero(HeroInfo item)
		{
			var var = Hero_InfoList;
			if (var == null)
			{
				return;
			}

			// Keeps the first hero with a given ID. A later one with the same ID is ignored and
			// does not update the stored hero. The passed object itself is stored.
			HeroInfo findInfo = var.Find(item.ID);
			if (findInfo == null)
			{
				var.HeroList.Add(item);
			}
		}

		public static void AddTactic(TacticInfo item)
		{
			var var = Tactic_InfoList;
			if (var == null)
			{
				return;
			}

			// Same rule as AddHero: a tactic whose ID already exists is ignored.
			TacticInfo findInfo = var.Find(item.ID);
			if (findInfo == null)
			{
				var.InfoList.Add(item);
			}
		}

		/// <summary>
		/// Sets an absolute count, unlike AddItem, which adds. Example: stored count 5 with
		/// incoming 2 becomes 2, and incoming 0 removes the entry.
		/// </summary>
		public static void UpdateItemCount(ItemInfo item)
		{
			if (item == null)
			{
				return;
			}

			var var = Item_InfoList;
			if (var == null)
			{
				return;
			}
			var findInfo = var.FindBySN(item.SN);
			if (findInfo == null)
			{
				// An unknown SN falls back to AddItem, which appends the entry even when its count
				// is zero.
				AddItem(item);
			}
			else
			{
				findInfo.Count = item.Count;
				if (findInfo.Count == 0)
				{
					var.RemoveBySN(findInfo.SN);
				}
			}
		}

		public static void RemoveItem(long sn)
		{
			// The item list is not null-checked here.
			Item_InfoList.RemoveBySN(sn);
		}

		public static void UpdateHeroHP(DeckInfo deckInfo, int[] heroHp)
		{
			// Uses a fixed four slots, so both HeroIdList and heroHp need at least four entries.
			// Slots holding IDs of zero or below are skipped, and the hero must exist because its
			// HP is written directly.
			for (int i = 0; i < 4; i++)
			{
				if (deckInfo.HeroIdList[i] <= 0)
				{
					continue;
				}

				HeroInfo heroInfo = GetHeroInfo(deckInfo.HeroIdList[i]);
				heroInfo.HP = heroHp[i];
			}
		}

		#region Net패킷 수신에 따른 로컬 데이터 수정

		/// <summary>
		/// 아레나 메시지
		/// </summary>
		public static void SetData_By_OtherPacket_Arena(PacketBase recvData)
		{
			// S2C_타입 결과
			if (recvData.packetType == PacketType.Arena_Play)
			{
				// Play counts are copied into the stored Arena_Info packet only when one exists.
				// The other arena branches write to it without that check, so they need Arena_Info
				// stored first.
				var res = recvData as S2C_Arena_Play;
				if (res.ErrorCodeEnum == ResultCode.Success)
				{
					var arenaInfo = GetData<S2C_Arena_Info>(PacketType.Arena_Info);
					if (arenaInfo != null)
					{
						GetData<S2C_Arena_Info>(PacketType.Arena_Info).TotalPlayCount = res.TotalPlayCount;
						GetData<S2C_Arena_Info>(PacketType.Arena_Info).DailyPlayCount = res.DailyPlayCount;
					}
				}
			}
			else if (recvData.packetType == PacketType.Arena_Complete)
			{
				var res = recvData as S2C_Arena_Complete;

				if (res.ErrorCodeEnum == ResultCode.Success)
				{
					UserInfo.Coin = res.Coin;
					// Coin goes to the player record and the daily arena count goes to the stored
					// arena packet.
					GetData<S2C_Arena_Info>(PacketType.Arena_Info).DailyPlayCount = res.ArenaDailyPlayCount;
				}
			}
			else if (recvData.packetType == PacketType.Arena_RemoveCool)
			{
				var res = recvData as S2C_Arena_RemoveCool;
				if (res.ErrorCodeEnum == ResultCode.Success)
				{
					UserInfo.Ruby = res.Ruby;
					// Removing the cooldown spends ruby and replaces the stored cooldown expiry.
					GetData<S2C_Arena_Info>(PacketType.Arena_Info).ExpireCooltimeSec = res.ExpireCooltimeSec;
				}
			}
			else if (recvData.packetType == PacketType.Arena_BuyPlayCount)
			{
				var res = recvData as S2C_Arena_BuyPlayCount;
				if (res.ErrorCodeEnum == ResultCode.Success)
				{
					UserInfo.Ruby = res.Ruby;
					// The remaining try count is replaced with the server's value after a
					// purchase.
					GetData<S2C_Arena_Info>(PacketType.Arena_Info).RemainTryCount = res.ArenaPlayRemainCount;
				}
			}
			else if (recvData.packetType == PacketType.Arena_SetDefenceDeck)
			{
				// On success nothing beyond storing the packet in SetData happens.
				var res = recvData as S2C_Arena_SetDefenceDeck;
				if (res.ErrorCodeEnum == ResultCode.Success)
				{
				}
			}
		}

		/// <summary>
		/// 덱 메세지
		/// </summary>
		public static void SetData_By_OtherPacket_Deck(PacketBase recvData)
		{
			// S2C_타입 결과
			if (recvData.packetType == PacketType.Deck_Unlock)
			{
				var test = recvData as S2C_Deck_Unlock;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					// The unlocked deck is appended to the same list that AddDeckInfo uses. A hero
					// is added too when the packet carries one.
					UserInfo.Ruby = test.Ruby;
					UserInfo.Deck_InfoList.Add(test.DeckInfo);
					if (test.AddHeroInfo != null)
					{
						AddHero(test.AddHeroInfo);
					}
				}
			}
			else if (recvData.packetType == PacketType.Deck_UnlockFree)
			{
				var test = recvData as S2C_Deck_UnlockFree;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					// Same as Deck_Unlock but with no ruby change.
					UserInfo.Deck_InfoList.Add(test.DeckInfo);
					if (test.AddHeroInfo != null)
					{
						AddHero(test.AddHeroInfo);
					}
				}
			}
			else if (recvData.packetType == PacketType.Deck_Indun_Change)
			{
				var test = recvData as S2C_Deck_Indun_Change;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					var deckInfo = GetDeckInfo(test.DeckID);
					if (deckInfo != null)
					{
						// Order matters here. The continue-charge flag is set against the deck's
						// previous dungeon ID before IndunID is replaced, and only then is the
						// recent stage recorded for the new dungeon.
						deckInfo.SetContinueCharge(deckInfo.IndunID, true);
						deckInfo.IndunID = test.IndunID;
						deckInfo.SetRecentStageID(test.IndunID, test.StageID);
					}
				}
			}
			else if (recvData.packetType == PacketType.Deck_Indun_Stage_Start)
			{
				S2C_Deck_Indun_Stage_Start data = recvData as S2C_Deck_Indun_Stage_Start;
				if (data.ErrorCodeEnum == ResultCode.Success)
				{
					var deckInfo = GetDeckInfo(data.DeckID);
					if (deckInfo != null)
					{
						deckInfo.IndunID = data.IndunID;
						deckInfo.SetRecentStageID(deckInfo.IndunID, data.StageID);
						// These two calls write the daily and the total play count.
						// SetStagePlayCount creates the dungeon record when it is missing, so
						// GetIndunInfo below finds one.
						SetStagePlayCount(data.IndunID, data.StageID, data.DailyStagePlayCount, data.IsHellMode, true);
						SetStagePlayCount(data.IndunID, data.StageID, data.TotalStagePlayCount, data.IsHellMode, false);

						var indunInfo = GetIndunInfo(data.IndunID);
						// The stage record is read without a null check, so it depends on
						// IndunInfo.SetStagePlayCount having created it.
						var stageInfo = indunInfo.GetStageInfo(data.StageID, data.IsHellMode);

						var rindun = DataManager.Data_StageInstanceDungeon.Find(data.IndunID);
						// The ticket count is copied only for hell mode or non-Normal dungeon
						// types. A normal-mode run of a Normal dungeon leaves RemainTicketCount
						// untouched.
						if (data.IsHellMode || rindun.DungeonType != DungeonType.Normal)
						{
							stageInfo.RemainTicketCount = data.RemainTicketCount;
						}
					}
				}
			}
			else if (recvData.packetType == PacketType.Deck_Indun_Stage_Complete)
			{
				var test = recvData as S2C_Deck_Indun_Stage_Complete;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					var deckInfo = GetDeckInfo(test.DeckID);
					// This packet carries no dungeon or stage ID. They come from the deck's
					// IndunID and RecentStageID, set by Stage_Start or Indun_Change, so the deck
					// must exist.
					var dindun = DataManager.Data_StageInstanceDungeon.Find(deckInfo.IndunID);

					// Experience is replaced with the server's total, whereas Quest_Complete adds
					// a delta.
					UserInfo.Exp = test.SummonerExp;
					if (test.RewardItemList != null)
					{
						for (int i = 0; i < test.RewardItemList.Count; i++)
						{
							AddItem(test.RewardItemList[i]);
						}
					}

					UserInfo.NormalHammer = test.NormalHammer;
					UserInfo.AdvancedHammer = test.AdvancedHammer;
					UserInfo.Coin = test.Coin;
					// Clear counts are stored for the packet's mode, daily first and then total.
					SetIndunStageClearCount(deckInfo.IndunID, deckInfo.RecentStageID, test.DailyStageClearCount, test.IsHellMode,
						true);
					SetIndunStageClearCount(deckInfo.IndunID, deckInfo.RecentStageID, test.TotalStageClearCount, test.IsHellMode,
						false);

					// Completing a Farming dungeon clears the farming record, with DeckID -1
					// meaning no deck is farming.
					if (dindun.DungeonType == DungeonType.Farming)
					{
						UserInfo.Indun_InfoList.FarmingInfo.DeckID = -1;
						UserInfo.Indun_InfoList.FarmingInfo.ExpireTimeSec = 0;
						UserInfo.Indun_InfoList.FarmingInfo.HeroInfoList = null;
					}
					else if (dindun.DungeonType == DungeonType.Normal)
					{
						var indunInfo = GetIndunInfo(deckInfo.IndunID);

						// A normal-mode clear in a Normal dungeon creates the stage's hell record
						// if missing, seeded with tickets from the table row for this dungeon and
						// stage. Example: the first normal clear of stage 3 adds hell stage 3 with
						// LimitPlayCount tickets, and later clears find it and leave it alone.
						if (!test.IsHellMode)
						{
							var stage = indunInfo.GetStageInfo(deckInfo.RecentStageID, true);
							if (stage == null)
							{
								stage = new StageInfo();
								stage.IsHell = true;
								stage.ID = deckInfo.RecentStageID;
								var stageLimit = DataManager.Data_StageInfo_NormalHell.Find(new TwoKey(deckInfo.IndunID, deckInfo.RecentStageID));
								stage.RemainTicketCount = stageLimit.LimitPlayCount;
								indunInfo.HellStageInfoList.Add(stage);
							}
						}

					}
				}
			}
			else if (recvData.packetType == PacketType.Deck_Indun_Stage_ClearBonus)
			{
				var test = recvData as S2C_Deck_Indun_Stage_ClearBonus;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					// The bonus goes through AddItem, so a non-rune item with an existing SN adds
					// to its count.
					AddItem(test.BonusItemInfo);
				}
			}
			else if (recvData.packetType == PacketType.Deck_Indun_Wave_Complete)
			{
				var test = recvData as S2C_Deck_Indun_Wave_Complete;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					// 서버에서 직접 경험치를 추가하기 때문에 서버 패킷에 경험치가 없을 수 있다.

					if (UserInfo != null)
					{
						// Only the coin write is guarded by a UserInfo check. RewardItemList is
						// enumerated without a null check, unlike in Stage_Complete.
						UserInfo.Coin = test.Coin;
					}
					for (int i = 0; i < test.RewardItemList.Count; i++)
					{
						AddItem(test.RewardItemList[i]);
					}
				}
			}
			else if (recvData.packetType == PacketType.Deck_Indun_Farming_Start)
			{
				var test = recvData as S2C_Deck_Indun_Farming_Start;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					var deckInfo = GetDeckInfo(test.DeckID);
					if (deckInfo != null)
					{
						var dindun = DataManager.Data_StageInstanceDungeon.Find(test.IndunID);

						// The deck is moved to the farming dungeon before its play counts are
						// written.
						deckInfo.IndunID = test.IndunID;
						deckInfo.SetRecentStageID(deckInfo.IndunID, test.StageID);

						// Farming counts are always written as normal mode (isHell false).
						SetStagePlayCount(test.IndunID, test.StageID, test.DailyStagePlayCount, false, true);
						SetStagePlayCount(test.IndunID, test.StageID, test.TotalStagePlayCount, false, false);


						var indunInfo = GetIndunInfo(test.IndunID);
						var stageInfo = indunInfo.GetStageInfo(test.StageID, false);

						// The stage record exists here because SetStagePlayCount ran just above.
						stageInfo.RemainTicketCount = test.RemainTicketCount;

						// The farming record keeps the deck, its expiry and the friend heroes. It
						// is reset by Farming_Complete or by a Farming-type Stage_Complete.
						UserInfo.Indun_InfoList.FarmingInfo.DeckID = test.DeckID;
						UserInfo.Indun_InfoList.FarmingInfo.ExpireTimeSec = test.FarmingExpireTimeSec;
						UserInfo.Indun_InfoList.FarmingInfo.HeroInfoList = test.Friend_HeroInfoList;
					}
				}
			}
			else if (recvData.packetType == PacketType.Deck_Indun_Farming_Complete)
			{
				var test = recvData as S2C_Deck_Indun_Farming_Complete;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					var deckInfo = GetDeckInfo(test.DeckID);
					// Reward items are merged before the currency totals are overwritten.
					if (test.RewardItemList != null)
					{
						for (int i = 0; i < test.RewardItemList.Count; i++)
						{
							AddItem(test.RewardItemList[i]);
						}
					}

					UserInfo.Exp = test.SummonerExp;
					UserInfo.Ruby = test.Ruby;
					UserInfo.Coin = test.Coin;

					// Unlike Stage_Complete, this uses the packet's own dungeon and stage IDs
					// rather than the deck's.
					SetIndunStageClearCount(test.IndunID, test.StageID, test.DailyStageClearCount, false, true);
					SetIndunStageClearCount(test.IndunID, test.StageID, test.TotalStageClearCount, false, false);

					// Same reset as a Farming-type stage completion: -1 deck, zero expiry, no
					// heroes.
					UserInfo.Indun_InfoList.FarmingInfo.DeckID = -1;
					UserInfo.Indun_InfoList.FarmingInfo.ExpireTimeSec = 0;
					UserInfo.Indun_InfoList.FarmingInfo.HeroInfoList = null;
				}
			}
			else if (recvData.packetType == PacketType.Deck_Indun_TicketBuy)
			{
				#region 티켓 구매

				var test = recvData as S2C_Deck_Indun_TicketBuy;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					// The dungeon and stage records are dereferenced directly, so both must
					// already exist. Both ticket values are overwritten with absolute server
					// numbers.
					var indun = GetIndunInfo(test.IndunID);
					var stag = indun.GetStageInfo(test.StageID, test.IsHell);

					stag.DailyBuyTicketCount = test.DailyBuyTicketCount;
					stag.RemainTicketCount = test.TicketCount;

					UserInfo.Ruby = test.Ruby;
				}

				#endregion
			}
			else if (recvData.packetType == PacketType.Recharge_HpByRuby)
			{
				#region 체력충전(루비)

				var test = recvData as S2C_Recharge_HpByRuby;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					// Both values are server totals that replace local ones.
					UserInfo.Ruby = test.Ruby;
					UserInfo.HpCount = test.HpCount;
				}

				#endregion
			}
			else if (recvData.packetType == PacketType.Recharge_HpByTime)
			{
				#region 체력충전(시간)

				var test = recvData as S2C_Recharge_HpByTime;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					// Records the new stock and the next scheduled recharge time.
					UserInfo.HpCount = test.HpCount;
					UserInfo.NextHpRechargeTimeSec = test.NextRechargeTimeSec;
				}

				#endregion
			}
		}

		/// <summary>
		/// 친구 메세지
		/// </summary>
		public static void SetData_By_OtherPacket_Friend(PacketBase recvData)
		{
			// S2C_타입 결과
			if (recvData.packetType == PacketType.Friend_List)
			{
				S2C_Friend_List test = recvData as S2C_Friend_List;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					// Replaces the whole friend info with the packet's object. The other friend
					// branches edit this object, so they require a Friend_List to have arrived
					// first.
					UserInfo.FriendInfo_List = test.Info;
				}
			}
			else if (recvData.packetType == PacketType.Friend_AddRequest)
			{
				// Every recommendation with the same UID is removed before the friend is appended
				// to the sent-request list.
				var res = recvData as S2C_Friend_AddRequest;
				if (res.ErrorCodeEnum == ResultCode.Success)
				{
					// 추천 리스트에서 지우고
					UserInfo.FriendInfo_List.FriendRecommendation.RemoveAll(info => info.FriendUID == res.FriendInfo.FriendUID);

					// 요청 보낸 리스트에 추가
					UserInfo.FriendInfo_List.FriendReqList.Add(res.FriendInfo);
				}
			}
			else if (recvData.packetType == PacketType.Friend_AddSummit)
			{
				var res = recvData as S2C_Friend_AddSummit;
				if (res.ErrorCodeEnum == ResultCode.Success)
				{
					// 친구 추가
					UserInfo.FriendInfo_List.FriendList.Add(res.FriendInfo);
				}
			}
			else if (recvData.packetType == PacketType.Friend_Remove)
			{
				var res = recvData as S2C_Friend_Remove;
				if (res.ErrorCodeEnum == ResultCode.Success)
				{
					// 친구 리스트에서 지운다.
					UserInfo.FriendInfo_List.Remove(res.FriendUID);
				}
			}
			else if (recvData.packetType == PacketType.Friend_SendGift)
			{
				var res = recvData as S2C_Friend_SendGift;
				if (res.ErrorCodeEnum == ResultCode.Success)
				{
					// The send time is updated only when the friend is found, but the two gift
					// counters are copied either way.
					FriendInfo friendInfo = UserInfo.FriendInfo_List.Find(res.FriendUID);
					if (friendInfo != null)
					{
						friendInfo.RecentSendTimeSec = res.RecentSendTimeSec;
					}
					UserInfo.Achievement_Friend_SendGift = res.Achievement_Friend_SendGift;
					UserInfo.Daily_Friend_SendGift = res.Daily_Friend_SendGift;
				}
			}
		}

		/// <summary>
		/// 영웅 메세지
		/// </summary>
		public static void SetData_By_OtherPacket_Hero(PacketBase recvData)
		{
			// S2C_타입 결과
			if (recvData.packetType == PacketType.Hero_Create)
			{
				var test = recvData as S2C_Hero_Create;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					// Adds the new hero, sets the consumed item's count absolutely (removing it at
					// zero), and replaces coin.
					AddHero(test.Hero);
					UpdateItemCount(test.Item);
					UserInfo.Coin = test.Coin;
				}
			}
			else if (recvData.packetType == PacketType.Hero_ReincarnationByTime)
			{
				var test = recvData as S2C_Hero_ReincarnationByTime;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					var heroInfo = GetHeroInfo(test.HeroID);
					if (heroInfo != null)
					{
						// Starts the reincarnation timer and records the chosen passive.
						heroInfo.ReincarnationExpireTimeSec = test.ExpiretimeSec;
						heroInfo.ReincarnationSelectedPassive = test.SelectedPassiveSkill;

						// The rebirth check must run before the next step zeroes RebirthTimeSec.
						// Only a hero that was waiting for rebirth takes its HP from the packet.
						if (heroInfo.RebirthTimeSec > 0)
						{
							heroInfo.HP = test.HeroHP;
						}
						// 이게 존재할때 부활대기중이다.
						heroInfo.RebirthTimeSec = 0;
					}
				}
			}
			else if (recvData.packetType == PacketType.Hero_ReincarnationByRuby)
			{
				var test = recvData as S2C_Hero_ReincarnationByRuby;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					var heroInfo = GetHeroInfo(test.HeroID);
					if (heroInfo != null)
					{
						// The ruby path finishes at once: the timer and selection are cleared, and
						// count, level and the new passive are applied.
						heroInfo.ReincarnationExpireTimeSec = 0;
						heroInfo.ReincarnationSelectedPassive = 0;
						heroInfo.Reincarnation = test.ReincarnationCount;
						heroInfo.LV = test.HeroLv;
						// The passive is appended, so each completed reincarnation adds one entry.
						heroInfo.ReincarnationPassiveSkill.Add(test.HeroPassiveID);
						UserInfo.Ruby = test.Ruby;

						if (heroInfo.RebirthTimeSec > 0)
						{
							heroInfo.HP = test.HeroHP;
						}
						// 이게 존재할때 부활대기중이다.
						heroInfo.RebirthTimeSec = 0;
					}
				}
			}
			else if (recvData.packetType == PacketType.Hero_ReincarnationCompleteByRuby)
			{
				var test = recvData as S2C_Hero_ReincarnationCompleteByRuby;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					var heroInfo = GetHeroInfo(test.HeroID);
					if (heroInfo != null)
					{
						// Same completion fields as the ruby reincarnation, without touching
						// rebirth state or HP.
						heroInfo.ReincarnationExpireTimeSec = 0;
						heroInfo.ReincarnationSelectedPassive = 0;
						heroInfo.Reincarnation = test.ReincarnationCount;
						heroInfo.LV = test.HeroLv;
						heroInfo.ReincarnationPassiveSkill.Add(test.HeroPassiveID);
						UserInfo.Ruby = test.Ruby;
					}
				}
			}
			else if (recvData.packetType == PacketType.Hero_ReincarnationCompleteByTime)
			{
				var test = recvData as S2C_Hero_ReincarnationCompleteByTime;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					var heroInfo = GetHeroInfo(test.HeroID);
					if (heroInfo != null)
					{
						// Time-based completion spends nothing, so no currency is updated.
						heroInfo.ReincarnationExpireTimeSec = 0;
						heroInfo.ReincarnationSelectedPassive = 0;
						heroInfo.Reincarnation = test.ReincarnationCount;
						heroInfo.LV = test.HeroLv;
						heroInfo.ReincarnationPassiveSkill.Add(test.HeroPassiveID);
					}
				}
			}
			else if (recvData.packetType == PacketType.Hero_Awake)
			{
				var test = recvData as S2C_Hero_Awake;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					var heroInfo = GetHeroInfo(test.HeroID);
					if (heroInfo != null)
					{
						// The awaken total replaces the local value, and the consumed item count
						// is set absolutely.
						heroInfo.Awake = test.AwakeCountTotal;
						UpdateItemCount(test.ItemInfo);
					}
				}
			}
			else if (recvData.packetType == PacketType.Hero_HpHeal)
			{
				var test = recvData as S2C_Hero_HpHeal;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					var heroInfo = GetHeroInfo(test.HeroID);
					if (heroInfo != null)
					{
						int maxHP = HeroStat.HeroMaxHP(heroInfo);
						// HP and both heal counters are replaced, then the player's HP stock and
						// next recharge time are copied.
						heroInfo.HP = test.HP;
						heroInfo.Daily_HpHealCount = test.Daily_HpHealCount;
						heroInfo.Total_HpHealCount = test.Total_HpHealCount;

						UserInfo.HpCount = test.RemainHpCount;

						UserInfo.NextHpRechargeTimeSec = test.NextHpRechargeTimeSec;
					}
				}
			}
			else if (recvData.packetType == PacketType.Hero_EquipmentEnchant)
			{
				var test = recvData as S2C_Hero_EquipmentEnchant;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					// Coin, material counts and the daily counter are updated only inside the
					// equip-found check, so an unknown hero or equip leaves all of them unchanged.
					EquipInfo equipInfo = GetEquipmentInfo(test.HeroID, test.EquipID);
					if (equipInfo != null)
					{
						equipInfo.EnchantGrade = test.EnchantGrade;
						UserInfo.Coin = test.Coin;
						for (int i = 0; i < test.ItemInfoList.Count; i++)
						{
							UpdateItemCount(test.ItemInfoList[i]);
						}
						UserInfo.Daily_EquipmentEnchantCount = test.Daily_EquipmentEnchantCount;
					}
				}
			}
			else if (recvData.packetType == PacketType.Hero_EquipmentPromotion)
			{
				var test = recvData as S2C_Hero_EquipmentPromotion;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					var heroInfo = GetHeroInfo(test.HeroID);
					if (heroInfo != null)
					{
						// The promotion index and coin are replaced with server values.
						heroInfo.EquipPromotionIndex = test.EquipPromotionIndex;
						UserInfo.Coin = test.Coin;
					}
				}
			}
			else if (recvData.packetType == PacketType.Hero_LevelUp)
			{
				var test = recvData as S2C_Hero_LevelUp;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					var heroInfo = GetHeroInfo(test.HeroID);
					if (heroInfo != null)
					{
						// The HP ratio is taken from the stats before the level changes. HP is an
						// int and maxHP a float, so this is float division.
						ExcelData.StatArray cur = HeroStat.GetHeroStat(heroInfo, UserInfo.Item_InfoList, true);
						float maxHP = Stat.CalcMaxHP(cur);
						float ratio = heroInfo.HP / maxHP;

						heroInfo.LV = test.Lv;
						UserInfo.Coin = test.Coin;
						UserInfo.Daily_HeroLevelUp = test.Daily_HeroLevelUp;

						ExcelData.StatArray newst = HeroStat.GetHeroStat(heroInfo, UserInfo.Item_InfoList, true);
						// The old ratio is applied to the new maximum and truncated by the int
						// cast. Example: HP 300 of 400 gives 0.75, and a new max of 481 gives
						// 360.75, stored as 360.
						heroInfo.HP = (int)(Stat.CalcMaxHP(newst) * ratio);
					}
				}
			}
			else if (recvData.packetType == PacketType.Hero_Death)
			{
				var test = recvData as S2C_Hero_Death;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					var heroInfo = GetHeroInfo(test.HeroID);
					if (heroInfo != null)
					{
						// Death sets HP to 0 and starts the rebirth wait. GetBattleHeroCount
						// excludes heroes in that wait, and the reincarnation branches check it.
						heroInfo.HP = 0;
						heroInfo.RebirthTimeSec = test.HpFullTimeSec;
					}
				}
			}
			else if (recvData.packetType == PacketType.Hero_RebirthByRuby)
			{
				var test = recvData as S2C_Hero_RebirthByRuby;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					var heroInfo = GetHeroInfo(test.HeroID);
					if (heroInfo != null)
					{
						heroInfo.HP = test.HP;
						// Ruby rebirth ends the wait at once with the server's HP.
						heroInfo.RebirthTimeSec = 0;
						UserInfo.Ruby = test.Ruby;
					}
				}
			}
			else if (recvData.packetType == PacketType.Hero_RebirthByTime)
			{
				var test = recvData as S2C_Hero_RebirthByTime;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					var heroInfo = GetHeroInfo(test.HeroID);
					if (heroInfo != null)
					{
						heroInfo.HP = test.HP;
						// Time-based rebirth is the same as the ruby path but without the currency
						// change.
						heroInfo.RebirthTimeSec = 0;
					}
				}
			}
			else if (recvData.packetType == PacketType.Hero_Change)
			{
				var test = recvData as S2C_Hero_Change;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					// 덱 슬롯에 있던 영웅과 창고에 있던 영웅을 맞교환한다.
					var deck = GetDeckInfo(test.DeckID);
					// The deck is dereferenced directly, so it must exist. The slot index comes
					// from the packet and must be inside HeroIdList.
					deck.HeroIdList[test.DeckHeroSlotID] = test.DeckHeroID;

					var deckhero = GetHeroInfo(test.DeckHeroID);
					if (deckhero != null)
					{
						deckhero.HP = test.DeckHeroHP;
					}

					var warehero = GetHeroInfo(test.WarehouseHeroID);
					if (warehero != null)
					{
						// The hero moved out of the deck gets the server's HP-full time as its
						// rebirth wait.
						warehero.RebirthTimeSec = test.WarehouseHeroHpFullTimeSec;
					}
				}
			}
		}

		/// <summary>
		/// 아이템 메세지
		/// </summary>
		public static void SetData_By_OtherPacket_Item(PacketBase recvData)
		{
			// S2C_타입 결과
			if (recvData.packetType == PacketType.Item_Sell)
			{
				var test = recvData as S2C_Item_Sell;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					UserInfo.Coin = test.Coin;
					// A sold item's count is set absolutely, and an entry that reaches zero is
					// removed.
					UpdateItemCount(test.Info);
				}
			}
			else if (recvData.packetType == PacketType.Shop_BuyGoods)
			{
				var test = recvData as S2C_Shop_BuyGoods;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					UserInfo.Coin = test.Coin;
					UserInfo.Ruby = test.Ruby;
					UserInfo.Achievement_ShopBuyCount = test.Achievement_ShopBuyCount;

					// Each reward item's count is set absolutely. When the achievement count is
					// above 1, the slot index is appended once per reward item to the normal-shop
					// list for shop 1 and to the event-shop list otherwise. Example: two reward
					// items from shop 1 add the index twice.
					for (int i = 0; i < test.RewardItemList.Count; i++)
					{
						UpdateItemCount(test.RewardItemList[i]);
						if (UserInfo.Achievement_ShopBuyCount > 1)
						{
							if (test.ShopId == 1)
							{
								UserInfo.Shop_NormalShopItemList.ShopSoldOutIndexList.Add(test.ShopSlotIndex);
							}
							else
							{
								UserInfo.Shop_EventShopItemList.ShopSoldOutIndexList.Add(test.ShopSlotIndex);
							}
						}
					}
				}
			}
			else if (recvData.packetType == PacketType.Shop_BuyMonthlyItem)
			{
				var test = recvData as S2C_Shop_BuyMonthlyItem;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					UserInfo.Coin = test.Coin;
					UserInfo.Ruby = test.Ruby;
					UserInfo.HpCount = test.HpCount;
					// A monthly purchase replaces coin, ruby, HP stock and the remaining monthly
					// count.
					UserInfo.EventInfo.ItemSaleRemainCount = test.MonthlyRemainCount;

					for (int i = 0; i < test.RewardItemList.Count; i++)
					{
						UpdateItemCount(test.RewardItemList[i]);
					}
				}
			}
			else if (recvData.packetType == PacketType.Shop_RefreshGoodsList)
			{
				var test = recvData as S2C_Shop_RefreshGoodsList;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					UserInfo.Ruby = test.Ruby;
					// Shop ID 1 is the normal shop, which also tracks a refresh count. Any other
					// ID replaces the event shop list.
					if (test.ShopItemInfo.ShopID == 1)
					{
						UserInfo.ShopRefreshCount = test.RefreshCount;
						UserInfo.Shop_NormalShopItemList = test.ShopItemInfo;
					}
					else
					{
						UserInfo.Shop_EventShopItemList = test.ShopItemInfo;
					}
				}
			}
			else if (recvData.packetType == PacketType.Shop_RefreshGoodsList_By_Time)
			{
				var test = recvData as S2C_Shop_RefreshGoodsList_By_Time;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					// Same routing by shop ID as the ruby refresh, without a ruby or refresh-count
					// change.
					if (test.ShopItemInfo.ShopID == 1)
					{
						UserInfo.Shop_NormalShopItemList = test.ShopItemInfo;
					}
					else
					{
						UserInfo.Shop_EventShopItemList = test.ShopItemInfo;
					}
				}
			}
			else if (recvData.packetType == PacketType.Recharge_CoinByRuby)
			{
				var test = recvData as S2C_Recharge_CoinByRuby;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					// All three values are server totals that replace local ones.
					UserInfo.Coin = test.Coin;
					UserInfo.Ruby = test.Ruby;
					UserInfo.Daily_CoinBuyCount = test.Daily_CoinBuyCount;
				}
			}
			else if (recvData.packetType == PacketType.Recharge_RubyByCash)
			{
				var res = recvData as S2C_Recharge_RubyByCash;
				if (res.ErrorCodeEnum == ResultCode.Success)
				{
					// Only the ruby total changes.
					UserInfo.Ruby = res.Ruby;
				}
			}
			else if (recvData.packetType == PacketType.Shop_CreateEvent)
			{
				var res = recvData as S2C_Shop_CreateEvent;
				if (res.ErrorCodeEnum == ResultCode.Success)
				{
					// A new event shop replaces the event list and its expiry.
					UserInfo.Shop_EventShopExpireTimeSec = res.ShopExpireTimeSec;
					UserInfo.Shop_EventShopItemList = res.ShopItemInfo;
				}
			}
		}

		/// <summary>
		/// 기타 메세지
		/// </summary>
		public static void SetData_By_OtherPacket_Misc(PacketBase recvData)
		{
			// S2C_타입 결과
			if (recvData.packetType == PacketType.TutorialComplete)
			{
				var test = recvData as S2C_TutorialComplete;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					// The local variable shadows the property, so the container is looked up once
					// and the null check covers the whole body.
					var UserInfo = NetDataContainer.UserInfo;
					if (UserInfo != null)
					{
						UserInfo.Coin = test.Coin;
						UserInfo.Ruby = test.Ruby;
						UserInfo.NormalHammer = test.NormalHammer;
						UserInfo.AdvancedHammer = test.AdvancedHammer;
						if (test.RewardItems != null)
						{
							for (int i = 0; i < test.RewardItems.Count; i++)
							{
								AddItem(test.RewardItems[i]);
							}
						}


						// Dungeon 80000's last stage (its StageCount) gets a total clear count of
						// 1. Then deck 0 is moved to dungeon 1, stage 1.
						var indun = DataManager.Data_StageInstanceDungeon.Find(80000);

						SetIndunStageClearCount(80000, indun.StageCount, 1, false, false);
						DeckInfo deck = GetDeckInfo(0);
						deck.IndunID = 1;
						deck.SetRecentStageID(1, 1);

						// 일단 무조건 1 번 스테이지 부터 연다.
						var stage = DataManager.Data_StageInstanceDungeon.Find(1);
						// Stage IDs here run from 1 to StageCount inclusive. Example: a StageCount
						// of 5 gives stages 1 to 5 four writes each: daily and total clear counts,
						// and daily and total play counts.
						for (int i = 1; i <= stage.StageCount; i++)
						{
							SetIndunStageClearCount(1, i, 1, false, false);
							SetIndunStageClearCount(1, i, 1, false, true);
							SetStagePlayCount(1, i, 1, false, false);
							SetStagePlayCount(1, i, 1, false, true);
						}
					}
				}
			}
			else if (recvData.packetType == PacketType.CreateNickname)
			{
				var test = recvData as S2C_CreateNickname;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					// Copies the accepted nickname.
					UserInfo.NickName = test.Nickname;
				}
			}
			else if (recvData.packetType == PacketType.Quest_Complete)
			{
				var test = recvData as S2C_Quest_Complete;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					// Experience is added as a delta here. RewardItemList is enumerated without a
					// null check.
					UserInfo.Exp += test.SummonerExp;
					foreach (var item in test.RewardItemList)
					{
						AddItem(item);
					}

					UserInfo.Coin = test.Coin;
					UserInfo.Ruby = test.Ruby;
					UserInfo.AdvancedHammer = test.AdvancedHammer;
					UserInfo.NormalHammer = test.NormalHammer;
					// The quest leaves the active list before its ID is added to the completed
					// list. Any new quest IDs are then appended.
					UserInfo.Quest_List.Remove(test.Id);
					UserInfo.Quest_List.CompleteList.Add(test.Id);

					if (test.NewQuestIDList != null)
					{
						foreach (var item in test.NewQuestIDList)
						{
							UserInfo.Quest_List.InfoList.Add(item);
						}
					}
				}
			}
			else if (recvData.packetType == PacketType.Quest_Complete_Daily)
			{
				var test = recvData as S2C_Quest_Complete_Daily;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					UserInfo.Exp += test.SummonerExp;
					foreach (var item in test.RewardItemList)
					{
						AddItem(item);
					}

					UserInfo.Coin = test.Coin;
					UserInfo.Ruby = test.Ruby;
					UserInfo.AdvancedHammer = test.AdvancedHammer;
					UserInfo.NormalHammer = test.NormalHammer;

					// The daily completion entry is a new QuestInfo holding only the ID.
					var q = new QuestInfo();
					q.ID = test.Id;

					UserInfo.Quest_DailyCompleteList.InfoList.Add(q);
				}
			}
			else if (recvData.packetType == PacketType.Treasure_FirstGamble)
			{
				var test = recvData as S2C_Treasure_FirstGamble;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					UserInfo.Coin = test.Coin;
					UserInfo.Ruby = test.Ruby;
					UserInfo.AdvancedHammer = test.AdvancedHammer;
					UserInfo.NormalHammer = test.NormalHammer;
					UserInfo.Treasure_Info.FreeNormalTreasureCount = test.FreeNormalTreasureCount;
					UserInfo.Treasure_Info.FreeAdvancedTreasureCount = test.FreeAdvancedTreasureCount;
					UserInfo.Treasure_Info.FreeNormalTreasureExpireTimeSec = test.FreeNormalTreasureExpireTimeSec;
					UserInfo.Treasure_Info.FreeAdvancedTreasureExpireTimeSec = test.FreeAdvancedTreasureExpireTimeSec;
					UserInfo.Treasure_Info.DailyTryCount = test.DailyTryCount;
					UserInfo.Treasure_Info.TotalTryCount = test.TotalTryCount;
					UserInfo.Treasure_Info.TreasureId = test.TreasureID;

					// Rewards are added only when no double chance is offered. In that case the
					// treasure ID stays set, and the Confirm and SecondGamble branches add items
					// from their own packets.
					if (!test.IsDoubleChance)
					{
						foreach (var item in test.RewardItemList)
						{
							AddItem(item);
						}
					}
				}
			}
			else if (recvData.packetType == PacketType.Treasure_FirstConfirm)
			{
				var test = recvData as S2C_Treasure_FirstConfirm;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					foreach (var item in test.RewardItemList)
					{
						AddItem(item);
					}
				}

				// This reset runs outside the success check, so the treasure ID and bonus list are
				// cleared even on a failed result.
				UserInfo.Treasure_Info.TreasureId = 0;
				UserInfo.Treasure_Info.TreasureBonusList_Item.Clear();
			}
			else if (recvData.packetType == PacketType.Treasure_SecondGamble)
			{
				var test = recvData as S2C_Treasure_SecondGamble;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					foreach (var item in test.RewardItemList)
					{
						AddItem(item);
					}
				}

				// Same unconditional reset as Treasure_FirstConfirm.
				UserInfo.Treasure_Info.TreasureId = 0;
				UserInfo.Treasure_Info.TreasureBonusList_Item.Clear();
			}
			else if (recvData.packetType == PacketType.Mail_List)
			{
				var test = recvData as S2C_Mail_List;
				// The success branch is empty. The list is kept only as the stored packet, which
				// Mail_AcceptGift later edits.
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
				}
			}
			else if (recvData.packetType == PacketType.Mail_Read)
			{
				var test = recvData as S2C_Mail_Read;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
				}
			}
			else if (recvData.packetType == PacketType.Mail_AcceptGift)
			{
				var res = recvData as S2C_Mail_AcceptGift;
				if (res.ErrorCodeEnum == ResultCode.Success)
				{
					UserInfo.Coin = res.Coin;
					UserInfo.Ruby = res.Ruby;
					UserInfo.HpCount = res.HpCount;
					UserInfo.AdvancedHammer = res.AdvancedHammer;
					UserInfo.NormalHammer = res.NormalHammer;
					foreach (var item in res.Item)
					{
						AddItem(item);
					}
					// Removes the accepted mail by SN from the stored Mail_List packet, which must
					// have been received before.
					GetData<S2C_Mail_List>(PacketType.Mail_List).InfoList.RemoveAll(i => i.SN == res.SN);
				}
			}
			else if (recvData.packetType == PacketType.Event_Review)
			{
				var res = recvData as S2C_Event_Review;
				if (res.ErrorCodeEnum == ResultCode.Success)
				{
					// Marks the review event as done.
					UserInfo.EventInfo.Review = true;
				}
			}
			else if (recvData.packetType == PacketType.Event_Login)
			{
				var res = recvData as S2C_Event_Login;
				if (res.ErrorCodeEnum == ResultCode.Success)
				{
					// Replaces the login reward list with the server's.
					UserInfo.EventInfo.DailyLoginRewardList = res.DailyLoginRewardList;
				}
			}
			else if (recvData.packetType == PacketType.Cheat)
			{
				// This branch has no result check. It replaces whole lists on the
				// InitializeLoading packet, so lists obtained earlier through GetDeckList or
				// GetHeroList no longer belong to the stored state.
				var res = recvData as S2C_Cheat;
				UserInfo.Exp = res.Exp;
				UserInfo.Coin = res.Coin;
				UserInfo.NormalHammer = res.NormalHammer;
				UserInfo.AdvancedHammer = res.AdvancedHammer;
				UserInfo.Ruby = res.Ruby;
				UserInfo.Treasure_Info = res.Treasure_Info;
				UserInfo.Deck_InfoList = res.Deck_InfoList;
				UserInfo.Hero_InfoList = res.Hero_InfoList;
				UserInfo.Tactic_InfoList = res.Tactic_InfoList;
				UserInfo.Indun_InfoList = res.Indun_InfoList;
				UserInfo.Item_InfoList = res.Item_InfoList;
				UserInfo.ShopRefreshCount = res.ShopRefreshCount;
				UserInfo.Shop_NormalShopItemList = res.Shop_NormalShopItemList;
				UserInfo.Shop_EventShopItemList = res.Shop_EventShopItemList;
				UserInfo.Shop_EventShopExpireTimeSec = res.Shop_EventShopExpireTimeSec;
				UserInfo.Daily_HeroLevelUp = res.Daily_HeroLevelUp;
				UserInfo.Daily_TacticLevelUpCount = res.Daily_TacticLevelUpCount;
				UserInfo.Daily_EquipmentEnchantCount = res.Daily_EquipmentEnchantCount;
				UserInfo.Daily_CoinBuyCount = res.Daily_CoinBuyCount;
			}
		}

		/// <summary>
		/// 룬 메세지
		/// </summary>
		public static void SetData_By_OtherPacket_Rune(PacketBase recvData)
		{
			// S2C_타입 결과
			if (recvData.packetType == PacketType.Rune_TableRemove)
			{
				var test = recvData as S2C_Rune_TableRemove;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					// 아이템 삭제 RuneSNList[Direction] = 0;
					var heroInfo = Hero_InfoList.Find(test.HeroID);
					if (heroInfo != null)
					{
						// Every slot holding this rune SN is cleared, then the rune is removed
						// from inventory.
						for (int i = 0; i < heroInfo.RuneSNList.Length; i++)
						{
							if (heroInfo.RuneSNList[i] == test.RuneSN)
							{
								heroInfo.RuneSNList[i] = 0;
							}
						}

						RemoveItem(test.RuneSN);
					}
				}
			}
			else if (recvData.packetType == PacketType.Rune_TablePush)
			{
				var test = recvData as S2C_Rune_TablePush;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					// 아이템 추가 Direction 바로 넣고 이전 룬을 삭제한다.
					var heroInfo = Hero_InfoList.Find(test.HeroID);
					if (heroInfo != null)
					{
						// The pushed rune must already be in inventory, since its Direction picks
						// the slot. The replaced rune is deleted only when RemoveRuneSN is above
						// 0.
						var newItem = GetItemInfo(test.RuneSN);
						heroInfo.RuneSNList[newItem.RuneInfo.Direction] = test.RuneSN;
						GetItemInfo(test.RuneSN).RuneInfo.HeroID = test.HeroID;

						if (test.RemoveRuneSN > 0)
						{
							RemoveItem(test.RemoveRuneSN);
						}
					}
				}
			}
			else if (recvData.packetType == PacketType.Rune_TablePop)
			{
				var test = recvData as S2C_Rune_TablePop;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					// 룬보드에서 제거
					GetItemInfo(test.SN).RuneInfo.HeroID = 0;
					var heroInfo = Hero_InfoList.Find(test.HeroID);
					if (heroInfo != null)
					{
						heroInfo.RemoveRune(test.SN);
					}

					UserInfo.Coin = test.Coin;
				}
			}
		}

		/// <summary>
		/// 전술 메세지
		/// </summary>
		public static void SetData_By_OtherPacket_Tactic(PacketBase recvData)
		{
			// S2C_타입 결과
			if (recvData.packetType == PacketType.Tactic_Create)
			{
				var test = recvData as S2C_Tactic_Create;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					// Adds the tactic unless its ID exists, and sets the consumed item's count
					// absolutely.
					AddTactic(test.Tactic);
					UpdateItemCount(test.Item);
				}
			}
			else if (recvData.packetType == PacketType.Tactic_Change)
			{
				var test = recvData as S2C_Tactic_Change;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					// The slot index from the packet is written directly, so it must be inside
					// SlotList.
					Tactic_InfoList.SlotList[test.EquipTacticSlot] = test.EquipTacticId;
				}
			}
			else if (recvData.packetType == PacketType.Tactic_LevelUpStart)
			{
				var test = recvData as S2C_Tactic_LevelUpStart;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					var info = GetTacticInfo(test.TacticID);
					if (info != null)
					{
						info.LevelUpCompleteTimeSec = test.LevelUpCompleteTimeSec;
					}
					// The tactic ID is passed to the int overload, so the item is found by item
					// ID. When it is missing, UpdateItemCount returns at once on null, so no count
					// changes.
					var item = GetItemInfo(test.TacticID);
					if (item != null)
					{
						item.Count = test.ItemRemainCount;
					}
					UpdateItemCount(item);
				}
			}
			else if (recvData.packetType == PacketType.Tactic_LevelUpCompleteByTime)
			{
				var test = recvData as S2C_Tactic_LevelUpCompleteByTime;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					var info = GetTacticInfo(test.TacticID);
					if (info != null)
					{
						// Completing the level-up by time sets the level, clears the timer and
						// updates the daily counter.
						info.LV = test.TacticLv;
						info.LevelUpCompleteTimeSec = 0;
						UserInfo.Daily_TacticLevelUpCount = test.Daily_TacticLevelUp;
					}
				}
			}
			else if (recvData.packetType == PacketType.Tactic_LevelUpCompleteByRuby)
			{
				var test = recvData as S2C_Tactic_LevelUpCompleteByRuby;
				if (test.ErrorCodeEnum == ResultCode.Success)
				{
					var info = GetTacticInfo(test.TacticID);
					if (info != null)
					{
						// The ruby path is the same as the time path, plus the ruby total.
						info.LV = test.TacticLv;
						info.LevelUpCompleteTimeSec = 0;
						UserInfo.Ruby = test.Ruby;
						UserInfo.Daily_TacticLevelUpCount = test.Daily_TacticLevelUp;
					}
				}
			}
		}
		#endregion

		#endregion
	}
}
