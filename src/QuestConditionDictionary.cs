/*
 * Caches, per quest ID, whether the player's current progress meets the quest's ObjectiveCount, so
 * completion checks can be answered without recomputing. Build fills the cache from the server's
 * quest list and from every daily quest in the table that is not in the daily completed list. Add
 * looks up the quest data and stores an Info with its flag already computed. The flags are
 * snapshots, so Rebuild must run after progress changes for CanComplete to reflect it.
 * GetQuestCurrentCondition turns each objective type into a progress count read from
 * NetDataContainer and the data tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NetCommon;
using ExcelData;
using UnityEngine;

public static class QuestConditionDictionary
{
	private static Dictionary<int, Info> _InfoContainer = new Dictionary<int, Info>();
	
    #region / Public Method with =====================================================================

	/// <summary>
	/// Replaces the dictionary instead of clearing it. Null entries in the server list are skipped,
	/// and Add ignores invalid or unknown IDs.
	/// </summary>
	public static void Build()
	{
		_InfoContainer = new Dictionary<int, Info>();

        for (int index = 0; index < NetDataContainer.UserInfo.Quest_List.InfoList.Count; ++index)
		{
			var info = NetDataContainer.UserInfo.Quest_List.InfoList[index];

			if (info == null)
			{
				continue;
			}

			Add(info.ID);
		}

        // 일일퀘스트 
		var completeList = NetDataContainer.UserInfo.Quest_DailyCompleteList;
        var quest_daily_itrerator = DataManager.Data_QuestDaily.GetEnumerator();
		while (quest_daily_itrerator.MoveNext())
		{
			var data = (Data_QuestDaily)quest_daily_itrerator.Value;
			if (data == null)
			{
				continue;
			}

            // A daily quest already in the completed list is not cached, so CanComplete(id)
            // reports false for it.
            int index = completeList.InfoList.FindIndex((q) =>
			{
				return q.ID == data.Id;
			});
			if (index >= 0)
            {
				continue;
            }

            Add(data.Id);
		}
	}

	/// <summary>
	/// IDs of zero or below, and IDs with no quest data, are ignored without a log. For a
	/// duplicate, an error is logged and the first entry is kept.
	/// </summary>
	public static void Add(int id)
    {
		// 체크
		if (id <= 0)
		{
			return;
		}

		var data = DataManager.GetQuest<Data_QuestBase>(id);
		if (data == null)
		{
			return;
		}

		// The flag is computed before insertion, so a cached entry is never read before its first
		// check.
		Info info = new Info(data);

		// 현재 값 재계산
		info.Recalculate();

        // 딕셔너리에 넣기전에 중복 체크
        if (_InfoContainer.ContainsKey(info.GetID()))
        {
            Debug.LogError(string.Format("퀘스트 정보 데이터 구성 에러 : 중복된 아이디 {0}", info.GetID()));
            return;
        }

        // 딕셔너리에 추가
		_InfoContainer.Add(info.GetID(), info);
    }

    /// <summary>
    /// Removing an ID that is not present does nothing.
    /// </summary>
    public static void Remove(int id)
    {
        _InfoContainer.Remove(id);
    }

    /// <summary>
    /// Only recomputes the flags of cached quests; it does not add or drop quests.
    /// </summary>
    public static void Rebuild()
    {
		// The dictionary enumerator is used through IDictionaryEnumerator, so Value is an object
		// and is cast back to Info. Changing the dictionary during this loop would make MoveNext
		// throw.
		var itr = (IDictionaryEnumerator)_InfoContainer.GetEnumerator();
		while (itr.MoveNext())
		{
            var info = itr.Value as Info;

			// 현재 값으로 업데이트
			info.Recalculate();
		}
	}

	/// <summary>
	/// True when any cached quest other than a Guide quest is completable; an empty cache gives
	/// false.
	/// </summary>
	public static bool CanComplete()
	{
        var itr = (IDictionaryEnumerator)_InfoContainer.GetEnumerator();
		while (itr.MoveNext())
		{
            var info = itr.Value as Info;

			if (info.data.QuestType == QuestType.Guide)
			{
				continue;
			}

			if (info.CanComplete())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// An unknown ID counts as not completable.
	/// </summary>
	public static bool CanComplete(int id)
    {
		// 체크
		if (!_InfoContainer.ContainsKey(id))
		{
			return false;
		}

		return _InfoContainer[id].CanComplete();
	}

	public static bool CanComplete(QuestType type)
	{
		var itr = (IDictionaryEnumerator)_InfoContainer.GetEnumerator();
		while (itr.MoveNext())
		{
            var info = itr.Value as Info;

			// 타입이 틀리면 제외
			if (info.GetType() != type)
            {
				continue;
            }

			if (info.CanComplete())
			{
				return true;
			}
        }

		return false;
    }

    /// <summary>
    /// All three checks must pass: the summoner level is at least LimitSummonerLv, the quest is not
    /// complete yet, and a running QuestInfo exists for it.
    /// </summary>
    public static bool CanStartGuideQuest(int questID)
	{
		// 소환사 레벨에 의해 충족 되었는지 체크
		int summonerLevel = DataManager.GetSummonerLv(NetDataContainer.UserInfo.Exp);

		Data_QuestGuide data = DataManager.Data_QuestGuide.Find(questID);
		if (summonerLevel < data.LimitSummonerLv)
		{
			return false;
		}

		// 이미 퀘스트가 완료되었는지 체크
		if (NetDataContainer.UserInfo.Quest_List.IsComplete(questID))
		{
			return false;
		}

		// 현재 실행중인 퀘스트 체크
		QuestInfo info = NetDataContainer.UserInfo.Quest_List.FindRunningInfo(questID);
		if (null == info)
		{
			return false;
		}

		return true;
	}

    /// <summary>
    /// Returns 0 for null data, while the summoner level is below LimitSummonerLv, and for any
    /// objective type with no branch below. Such quests therefore stay incomplete for any
    /// ObjectiveCount above 0.
    /// </summary>
    public static int GetQuestCurrentCondition(Data_QuestBase data)
    {
		if (null == data)
        {
			return 0;
        }

		// 소환사 레벨에 의해 충족 되었는지 체크
		int summonerLevel = DataManager.GetSummonerLv(NetDataContainer.UserInfo.Exp);
		if (summonerLevel < data.LimitSummonerLv)
		{
			return 0;
		}

        // 일일 퀘스트 - 노말 스테이지 클리어
        if (data.ObjectiveType == QuestObjectiveType.Daily_DungeonNormalStageClearCount)
		{
			// Sums today's normal clears over dungeons of type Normal. Entries with an ID of zero
			// or below are skipped before the table lookup.
			int result = 0;

			var indunInfoList = NetDataContainer.UserInfo.Indun_InfoList.IndunList;
			for (int index = 0; index < indunInfoList.Count; ++index)
			{
				var info = indunInfoList[index];

				if (info.ID <= 0)
				{
					continue;
				}
				Data_StageInstanceDungeon indunData = DataManager.Data_StageInstanceDungeon.Find(info.ID);
				
				// 일반 던전인지 체크
				if (indunData.DungeonType != DungeonType.Normal)
				{
					continue;
				}

				result += info.DailyNormalStageClearCount;
			}

			return result;
		}

		// 일일 퀘스트 - 헬 스테이지 클리어
		if (data.ObjectiveType == QuestObjectiveType.Daily_DungeonHellModeStageClearCount)
		{
			// Sums today's hell clears, limited like the branch above to dungeons of type Normal.
			int result = 0;

			var indunInfoList = NetDataContainer.UserInfo.Indun_InfoList.IndunList;
			for (int index = 0; index < indunInfoList.Count; ++index)
			{
				var info = indunInfoList[index];

				if (info.ID <= 0)
				{
					continue;
				}
				Data_StageInstanceDungeon indunData = DataManager.Data_StageInstanceDungeon.Find(info.ID);

                // 일반 던전인지 체크
                if (indunData.DungeonType != DungeonType.Normal)
				{
					continue;
				}

				result += info.DailyHellStageClearCount;
			}

			return result;
		}

        // 일일 퀘스트 - 스페셜 던전 - 시련 만년설(불), 시련 물결(물)
        if (data.ObjectiveType == QuestObjectiveType.Daily_SpecialDungeonStageClearCount)
        {
			// Counts every dungeon type except Normal and Tutorial, adding its
			// DailyNormalStageClearCount. Dungeon IDs missing from the table are skipped.
			int result = 0;

            var indunInfoList = NetDataContainer.UserInfo.Indun_InfoList.IndunList;
			for (int index = 0; index < indunInfoList.Count; ++index)
			{
				var info = indunInfoList[index];

                if (info.ID <= 0)
                {
                    continue;
                }

                // 인던 정보 가져오기
                var indunData = DataManager.Data_StageInstanceDungeon.Find(info.ID);
                if (indunData == null)
                {
                    continue;
                }
                if (indunData.DungeonType == DungeonType.Normal || indunData.DungeonType == DungeonType.Tutorial)
				{
					continue;
				}

				result += info.DailyNormalStageClearCount;
            }

            return result;
        }

		// 일일 퀘스트 - 영웅 레벨업
		if (data.ObjectiveType == QuestObjectiveType.Daily_HeroLevelUp)
		{
			return NetDataContainer.UserInfo.Daily_HeroLevelUp;
		}

		// 일일 퀘스트 - 전술 레벨업
		if (data.ObjectiveType == QuestObjectiveType.Daily_TacticLevelUpCount)
		{
			return NetDataContainer.UserInfo.Daily_TacticLevelUpCount;
		}

		// 일일 퀘스트 - 장비 강화
		if (data.ObjectiveType == QuestObjectiveType.Daily_EquipmentEnchantCount)
		{
			return NetDataContainer.UserInfo.Daily_EquipmentEnchantCount;
		}

		// 일일 퀘스트 - 수색
		if (data.ObjectiveType == QuestObjectiveType.Daily_TreasureCount)
		{
			Data_QuestAchievement dataDetail = DataManager.GetQuest<Data_QuestAchievement>(data.Id);

			return NetDataContainer.UserInfo.Treasure_Info.DailyTryCount;
		}

		// 일일 퀘스트 - 상점에서 물건 구매
		if (data.ObjectiveType == QuestObjectiveType.Daily_CoinBuyCount)
		{
			return NetDataContainer.UserInfo.Daily_CoinBuyCount;
		}

		// 일일 퀘스트 - 영웅 체력 회복
		if (data.ObjectiveType == QuestObjectiveType.Daily_HpHealCount)
		{
			// Adds up each hero's own daily heal counter.
			int result = 0;

			var heroList = NetDataContainer.Hero_InfoList.HeroList;
			for (int index = 0; index < heroList.Count; ++index)
			{
				result += heroList[index].Daily_HpHealCount;
			}
			return result;
		}

		// 일일 퀘스트 - 친구에게 선물 보내기
		if (data.ObjectiveType == QuestObjectiveType.Daily_Friend_SendGift)
		{
			return NetDataContainer.UserInfo.Daily_Friend_SendGift;
		}

		// 업적 - 보유 영웅 갯수
		if (data.ObjectiveType == QuestObjectiveType.Achievement_HeroCount)
		{
			return NetDataContainer.Hero_InfoList.HeroList.Count;
		}

		// 업적 - 보유 영웅 갯수
		if (data.ObjectiveType == QuestObjectiveType.Achievement_HeroCountByLv)
		{
			// Counts heroes whose LV is at least ObjectiveArg1; for example, Arg1 30 with heroes
			// at 25, 30 and 40 gives 2.
			Data_QuestAchievement dataDetail = DataManager.GetQuest<Data_QuestAchievement>(data.Id);

			var heroList = NetDataContainer.Hero_InfoList.HeroList.FindAll((i) =>
			{
				return i.LV >= dataDetail.ObjectiveArg1;
			});
			if (heroList == null)
			{
				return 0;
			}
			return heroList.Count;
		}

		// 업적 - 보유 영웅 갯수
		if (data.ObjectiveType == QuestObjectiveType.Achievement_HeroCountByReincanation)
		{
			// The same count, compared on Reincarnation instead of LV.
			Data_QuestAchievement dataDetail = DataManager.GetQuest<Data_QuestAchievement>(data.Id);

			var heroList = NetDataContainer.Hero_InfoList.HeroList.FindAll((i) =>
			{
				return i.Reincarnation >= dataDetail.ObjectiveArg1;
			});
			if (heroList == null)
			{
				return 0;
			}
			return heroList.Count;
		}

		// 업적 - 보유 영웅 환생 횟수
		if (data.ObjectiveType == QuestObjectiveType.Achievement_HeroReincanationCount)
		{
			int result = 0;

			var heroList = NetDataContainer.Hero_InfoList.HeroList;
			for (int index = 0; index < heroList.Count; ++index)
			{
				result += heroList[index].Achievement_HeroReincanationCount;
			}
			return result;
		}

		// 업적 - 보유 영웅 (6성) 승급 횟수
		if (data.ObjectiveType == QuestObjectiveType.Achievement_HeroAwakeCount)
		{
			int result = 0;

			var heroList = NetDataContainer.Hero_InfoList.HeroList;
			for (int index = 0; index < heroList.Count; ++index)
			{
				result += heroList[index].Achievement_HeroAwakeCount;
			}
			return result;
		}

		// 업적 - 장비 강화 횟수 
		if (data.ObjectiveType == QuestObjectiveType.Achievement_EquipEnchantCount)
		{
			Data_QuestAchievement dataDetail = DataManager.GetQuest<Data_QuestAchievement>(data.Id);

			// Sums GetEnchantTotal over every hero in the list.
			int enchantTotal = 0;

			NetDataContainer.Hero_InfoList.HeroList.ForEach(i => enchantTotal += i.GetEnchantTotal());

			return enchantTotal;
		}

		// 업적 - 보유 전술 갯수
		if (data.ObjectiveType == QuestObjectiveType.Achievement_TacticCount)
		{
			return NetDataContainer.Tactic_InfoList.InfoList.Count;
		}

		// 업적 - 보유 전술 갯수
		if (data.ObjectiveType == QuestObjectiveType.Achievement_TacticCountByLv)
		{
			// Counts tactics whose LV is at least ObjectiveArg1.
			Data_QuestAchievement dataDetail = DataManager.GetQuest<Data_QuestAchievement>(data.Id);

			var tacticList = NetDataContainer.Tactic_InfoList.InfoList.FindAll((i) =>
			{
				return i.LV >= dataDetail.ObjectiveArg1;
			});
			if (tacticList == null)
			{
				return 0;
			}
			return tacticList.Count;
		}

		// 업적 - 덱 추가 횟수
		if (data.ObjectiveType == QuestObjectiveType.Achievement_BattleDeckCount)
		{
			// The number of decks in the user's deck list.
			return NetDataContainer.UserInfo.Deck_InfoList.DeckInfoList.Count;
		}

		// 업적 - 노말 던전 인스턴스 해금 갯수
		if (data.ObjectiveType == QuestObjectiveType.Achievement_NormalDungeonUnlockCount)
		{
			// Walks the whole dungeon table, not the player's list. It counts Normal dungeons for
			// which StateChecker.IsInudnLock with true returns false.
			int result = 0;

			var itr = DataManager.Data_StageInstanceDungeon.GetEnumerator();
			while (itr.MoveNext())
			{
				var indunData = (Data_StageInstanceDungeon)itr.Value;
				if (indunData.DungeonType != DungeonType.Normal)
				{
					continue;
				}

				if (StateChecker.IsInudnLock(indunData.Id, true))
				{
					continue;
				}

				result++;
			}

			return result;
		}

		// 업적 - 노말 스테이지 클리어 횟수
		if (data.ObjectiveType == QuestObjectiveType.Achievement_NormalDungeonStageClearCount)
		{
			// Lifetime normal clears over Normal dungeons. IDs missing from the table are logged
			// and skipped.
			int result = 0;

			var indunInfoList = NetDataContainer.UserInfo.Indun_InfoList.IndunList;
			for (int index = 0; index < indunInfoList.Count; ++index)
			{
				Data_StageInstanceDungeon indunData = DataManager.Data_StageInstanceDungeon.Find(indunInfoList[index].ID);
				if (indunData == null)
				{
					Debug.LogError(string.Format("미션 스테이지 클리어 카운트 인던아이디{0} 에러", indunInfoList[index].ID));
					continue;
				}

				if (indunData.DungeonType != DungeonType.Normal)
				{
					continue;
				}

				result += indunInfoList[index].TotalNoramlStageClearCount;
			}

			return result;
		}

		// 업적 - 노말 스테이지 1 - 3 클리어 횟수
		if (data.ObjectiveType == QuestObjectiveType.Achievement_NormalDungeonFirstClearCount)
		{
			// Looks only at the player's entry whose ID equals ObjectiveArg1. It adds 1 when the
			// stage info fetched with that dungeon's StageCount has been cleared at least once, so
			// the result is 0 or 1 unless the ID repeats in the list.
			Data_QuestAchievement dataDetail = DataManager.GetQuest<Data_QuestAchievement>(data.Id);

			int result = 0;

			var indunInfoList = NetDataContainer.UserInfo.Indun_InfoList.IndunList;
			for (int index = 0; index < indunInfoList.Count; ++index)
			{
				Data_StageInstanceDungeon indunData = DataManager.Data_StageInstanceDungeon.Find(indunInfoList[index].ID);
				if (indunData == null)
				{
					Debug.LogError(string.Format("미션 스테이지 클리어 카운트 인던아이디{0} 에러", indunInfoList[index].ID));
					continue;
				}

				if (indunData.DungeonType != DungeonType.Normal)
				{
					continue;
				}

				if (indunInfoList[index].ID != dataDetail.ObjectiveArg1)
				{
					continue;
				}

				var stageInfo = indunInfoList[index].GetStageInfo(indunData.StageCount, false);
				if (stageInfo == null)
				{
					continue;
				}

				if (stageInfo.TotalStageClearCount > 0)
				{
					result++;
				}
			}

			return result;
		}

		// 업적 - 헬 스테이지 클리어 횟수
		if (data.ObjectiveType == QuestObjectiveType.Achievement_HellDungeonStageClearCount)
		{
			// Lifetime hell clears, again counted over Normal dungeons only.
			int result = 0;

			var indunInfoList = NetDataContainer.UserInfo.Indun_InfoList.IndunList;
			for (int index = 0; index < indunInfoList.Count; ++index)
			{
				Data_StageInstanceDungeon indunData = DataManager.Data_StageInstanceDungeon.Find(indunInfoList[index].ID);
				if (indunData == null)
				{
					Debug.LogError(string.Format("미션 스테이지 클리어 카운트 인던아이디{0} 에러", indunInfoList[index].ID));
					continue;
				}

				if (indunData.DungeonType != DungeonType.Normal)
				{
					continue;
				}

				result += indunInfoList[index].TotalHellStageClearCount;
			}

			return result;
		}

		// 업적 - 스페셜 던전 - 시련 만년설(불), 시련 물결(물)
		if (data.ObjectiveType == QuestObjectiveType.Achievement_SpecialDungeonStageClearCount)
        {
			// Lifetime clears of every type except Normal and Tutorial, taken from
			// TotalNoramlStageClearCount.
			int result = 0;

			var indunInfoList = NetDataContainer.UserInfo.Indun_InfoList.IndunList;
			for (int index = 0; index < indunInfoList.Count; ++index)
			{
                var indunData = DataManager.Data_StageInstanceDungeon.Find(indunInfoList[index].ID);
				if (indunData.DungeonType == DungeonType.Normal || indunData.DungeonType == DungeonType.Tutorial)
				{
					continue;
				}

				result += indunInfoList[index].TotalNoramlStageClearCount;
			}
			return result;
        }

		// 업적 - 뽑기 횟수
		if (data.ObjectiveType == QuestObjectiveType.Achievement_TreasureCount)
		{
            return NetDataContainer.UserInfo.Treasure_Info.TotalTryCount;
		}
		// 업적 - 상점에서 물건 구매
		if (data.ObjectiveType == QuestObjectiveType.Achievement_ShopBuyCount)
		{
			return NetDataContainer.UserInfo.Achievement_ShopBuyCount;
		}

		// 업적 - 친구에게 선물 보내기
		if (data.ObjectiveType == QuestObjectiveType.Achievement_Friend_SendGift)
		{
			return NetDataContainer.UserInfo.Achievement_Friend_SendGift;
		}

		// 업적 - 친구에게 불러오기
		if (data.ObjectiveType == QuestObjectiveType.Achievement_Friend_Recall)
		{
			return NetDataContainer.UserInfo.Achievement_Friend_Recall;
		}

		// 업적 - 도감 수집
		if (data.ObjectiveType == QuestObjectiveType.Book_Collect)
		{
			// BookId and BookType are read at the same index, so BookType must be at least as long
			// as BookId. Counting stops at the first listed hero or tactic the player lacks; for
			// example, owned, missing, owned gives 1.
			int result = 0;

			var dataDetail = DataManager.GetQuest<Data_QuestBook>(data.Id);

			for (int i = 0; i < dataDetail.BookId.Length; ++i)
			{
				if (dataDetail.BookId[i] <= 0)
				{
					continue;
				}

				if (dataDetail.BookType[i] == BookType.HeroBook)
				{
					var heroInfo = NetDataContainer.GetHeroInfo(dataDetail.BookId[i]);
					if (heroInfo == null)
					{
						return result;
					}

					++result;
				}

				if (dataDetail.BookType[i] == BookType.TacticBook)
				{
					var tacticInfo = NetDataContainer.GetTacticInfo(dataDetail.BookId[i]);
					if (tacticInfo == null)
					{
						return result;
					}

					++result;
				}
			}

			return result;
		}
		return 0;
    }

    #endregion

	#region / Info Type with ----------------------------------------------------------------------

	/// <summary>
	/// Pairs quest table data with a cached completion flag.
	/// </summary>
	public class Info
    {
		public Data_QuestBase data;

		/// <summary>
		/// This stays false from construction until Recalculate runs; Add runs it before caching.
		/// </summary>
		public bool canComplete;

		public Info(Data_QuestBase data)
        {
			this.data = data;
        }

        // 준비 되었는지 체크
		public void Recalculate()
		{
			// For example, progress 4 with ObjectiveCount 5 gives false, and reaching 5 or more
			// gives true.
			canComplete = QuestConditionDictionary.GetQuestCurrentCondition(data) >= data.ObjectiveCount;
		}

		public int GetID()
        {
			return data.Id;
		}

		/// <summary>
		/// Hides object.GetType, so code holding an Info reference, as in CanComplete(QuestType),
		/// gets the quest's QuestType instead of the runtime type.
		/// </summary>
		public QuestType GetType()
        {
			return data.QuestType;
        }

		public bool CanComplete()
        {
			return canComplete;
		}
	}

	#endregion

}
