using System;
using System.Collections.Generic;
using ExcelData;
using LocalDB;

namespace NetCommon
{
	//아레나: 오프라인에는 다른 유저가 없으므로 영웅 테이블로 만든 컴퓨터 팀과 겨룬다
	public static partial class LocalLogic_Game
	{
		const int ArenaIndunID = 10000;
		/// <summary>
		/// Computer teams, sn 1 to ArenaTeamCount, hold every rank but the player's: a team stands at
		/// its sn above the player and one lower below. A new player starts last.
		/// </summary>
		const int ArenaTeamCount = 100;
		const int ArenaRivalCount = 3;
		const int ArenaHistoryMax = 20;
		
		static DB_INDUN Arena { get { return LocalDBManager.DB_INDUN; } }
		
		static Data_StageInfo_Arena ArenaData()
		{
			return DataManager.Data_StageInfo_Arena.Find(new TwoKey(ArenaIndunID, 1));
		}
		
		static int ArenaRank()
		{
			if(Arena.ArenaRank <= 0)
			{
				Arena.ArenaRank = ArenaTeamCount + 1;
			}
			return Arena.ArenaRank;
		}
		
		static int TeamRank(long sn)
		{
			return sn < ArenaRank() ? (int)sn : (int)sn + 1;
		}
		
		/// <summary>
		/// The daily tries of the setting, plus the ones bought today, less today's plays.
		/// </summary>
		static int ArenaRemainTryCount()
		{
			return Math.Max(0, GameSettingInt(GameSetting.Time_ArenaPlayCount_Clear, 0) + Arena.ArenaDailyRechargeCount - Arena.ArenaDailyPlayCount);
		}
		
		/// <summary>
		/// The player's defence deck as the client reads heroes (null slots left out).
		/// </summary>
		static List<HeroInfo> DefenceTeam()
		{
			List<HeroInfo> team = new List<HeroInfo>();
			DB_DECK.DATASET deck = FindDeck(Arena.ArenaDefenceDeckID);
			for(int i = 0; deck != null && i < deck.heros.Length; i++)
			{
				HeroInfo hero = CustomFunctions.GetHero(deck.heros[i]);
				if(hero != null)
				{
					team.Add(hero);
				}
			}
			return team;
		}
		
		/// <summary>
		/// A computer team: ArenaRivalCount heroes of the hero table picked by its sn, with full HP, one
		/// level above the defence deck's average for every 5 ranks it stands higher.
		/// </summary>
		static List<HeroInfo> ArenaTeam(long sn)
		{
			List<int> ids = new List<int>();
			System.Collections.IDictionaryEnumerator enumer = DataManager.Data_UnitHero.GetEnumerator();
			while(enumer.MoveNext())
			{
				Data_UnitHero data = enumer.Value as Data_UnitHero;
				if(data != null && data.IsHidden == false)
				{
					ids.Add(data.Id);
				}
			}
			ids.Sort();
			
			int lv = 0;
			List<HeroInfo> defence = DefenceTeam();
			foreach(HeroInfo hero in defence)
			{
				lv += hero.LV;
			}
			lv = Math.Max(1, Math.Min(99, lv / Math.Max(1, defence.Count) + (ArenaRank() - TeamRank(sn)) / 5));
			
			List<HeroInfo> team = new List<HeroInfo>();
			System.Random rand = new System.Random((int)sn);
			while(ids.Count > 0 && team.Count < ArenaRivalCount)
			{
				int index = rand.Next(ids.Count);
				Data_UnitHero data = DataManager.Data_UnitHero.Find(ids[index]);
				ids.RemoveAt(index);
				HeroInfo hero = new HeroInfo() { ID = data.Id, LV = lv, Reincarnation = data.StartReincarnation, Awake = data.StartAwake };
				foreach(int equipID in data.Equip)
				{
					hero.EquipInfoList.Add(new EquipInfo() { ID = equipID });
				}
				hero.HP = Stat.CalcMaxHP(TeamHeroStat(hero));
				team.Add(hero);
			}
			return team;
		}
		
		/// <summary>
		/// The stats of a computer team's hero as CustomFunctions.GetHeroStat counts an owned one: level,
		/// reincarnation and equipment.
		/// </summary>
		static StatArray TeamHeroStat(HeroInfo hero)
		{
			StatArray stat = new StatArray();
			stat.Add(LvStatCalculator.Data_LvStatUnit(hero.ID, hero.LV));
			Data_ReincarnationHero reincarnation = DataManager.Data_ReincarnationHero.Find(new TwoKey(hero.ID, hero.Reincarnation), false);
			if(reincarnation != null)
			{
				stat.Add(reincarnation);
			}
			foreach(EquipInfo equip in hero.EquipInfoList)
			{
				Data_EnchantEquipment data = DataManager.Data_EnchantEquipment.Find(new TwoKey(equip.ID, equip.EnchantGrade), false);
				if(data != null)
				{
					stat.Add(data);
				}
			}
			StatCalculator.Make(ref stat, hero.LV, DataManager.Data_UnitHero.Find(hero.ID).Job);
			return stat;
		}
		
		/// <summary>
		/// The player's own heroes (own) count with everything the local DB holds for them, a
		/// computer team's with the stats of its own heroes.
		/// </summary>
		static int TeamPower(List<HeroInfo> team, bool own)
		{
			int power = 0;
			foreach(HeroInfo hero in team)
			{
				power += Stat.CalcBattlePower(own ? CustomFunctions.GetHeroStat(hero.ID) : TeamHeroStat(hero));
			}
			return power;
		}
		
		/// <summary>
		/// A team's card: named after its first hero and its sn, the first hero as its icon.
		/// </summary>
		static ArenaRivalInfo ArenaRival(long sn)
		{
			List<HeroInfo> team = ArenaTeam(sn);
			ArenaRivalInfo info = new ArenaRivalInfo();
			info.SN = sn;
			info.Rank = TeamRank(sn);
			info.SummonerType = team.Count > 0 ? team[0].ID : 0;
			info.NickName = string.Format("{0} {1}", team.Count > 0 ? DataManager.GetString(DataManager.Data_UnitHero.Find(team[0].ID).Name) : "Team", sn);
			info.BattlePower = TeamPower(team, false);
			return info;
		}
		
		static bool CanRevenge(ArenaHistoryInfo row)
		{
			return row.CanRevenge && row.BattleDateTimeSec + GameSettingSec(GameSetting.Time_ArenaRevengeCool) > Now();
		}
		
		static S2C_Arena_Info Arena_Info()
		{
			S2C_Arena_Info res = new S2C_Arena_Info();
			res.Rank = ArenaRank();
			res.RemainTryCount = ArenaRemainTryCount();
			res.ExpireCooltimeSec = Arena.ArenaExpireCooltimeSec;
			res.DailyPlayCount = Arena.ArenaDailyPlayCount;
			res.TotalPlayCount = Arena.ArenaTotalPlayCount;
			res.DailyRechargeCount = Arena.ArenaDailyRechargeCount;
			res.DefenceDeckId = Arena.ArenaDefenceDeckID;
			return res;
		}
		
		static S2C_Arena_SetDefenceDeck Arena_SetDefenceDeck(C2S_Arena_SetDefenceDeck req)
		{
			S2C_Arena_SetDefenceDeck res = new S2C_Arena_SetDefenceDeck();
			if(FindDeck(req.DeckID) == null)
			{
				return Fail(res, ErrorCode.Deck_Invalid);
			}
			Arena.ArenaDefenceDeckID = req.DeckID;
			return res;
		}
		
		/// <summary>
		/// ArenaRivalCount teams drawn from the ten ranks above the player, kept so that a play can only
		/// choose among them. The first rank gets none (the client then shows the top ranking).
		/// </summary>
		static S2C_Arena_RivalList Arena_RivalList()
		{
			List<long> pool = new List<long>();
			for(int rank = Math.Max(1, ArenaRank() - 10); rank < ArenaRank(); rank++)
			{
				pool.Add(rank);
			}
			Arena.ArenaRivalList.Clear();
			System.Random rand = new System.Random();
			while(pool.Count > 0 && Arena.ArenaRivalList.Count < ArenaRivalCount)
			{
				int index = rand.Next(pool.Count);
				Arena.ArenaRivalList.Add(pool[index]);
				pool.RemoveAt(index);
			}
			Arena.ArenaRivalList.Sort();
			
			S2C_Arena_RivalList res = new S2C_Arena_RivalList();
			foreach(long sn in Arena.ArenaRivalList)
			{
				res.InfoList.Add(ArenaRival(sn));
			}
			return res;
		}
		
		/// <summary>
		/// The first ten ranks, the player among them at its own rank.
		/// </summary>
		static S2C_Arena_RankingList Arena_RankingList()
		{
			S2C_Arena_RankingList res = new S2C_Arena_RankingList();
			for(int rank = 1; rank <= Math.Min(10, ArenaTeamCount + 1); rank++)
			{
				ArenaRankInfo info = new ArenaRankInfo() { Rank = rank };
				if(rank == ArenaRank())
				{
					List<HeroInfo> team = DefenceTeam();
					info.NickName = User.name;
					info.SummonerType = team.Count > 0 ? team[0].ID : 0;
					info.BattlePower = TeamPower(team, true);
				}
				else
				{
					ArenaRivalInfo team = ArenaRival(rank < ArenaRank() ? rank : rank - 1);
					info.NickName = team.NickName;
					info.SummonerType = team.SummonerType;
					info.BattlePower = team.BattlePower;
				}
				res.InfoList.Add(info);
			}
			return res;
		}
		
		static S2C_Arena_History Arena_History()
		{
			S2C_Arena_History res = new S2C_Arena_History();
			foreach(ArenaHistoryInfo row in Arena.ArenaHistoryList)
			{
				row.CanRevenge = CanRevenge(row);
			}
			res.InfoList.AddRange(Arena.ArenaHistoryList);
			return res;
		}
		
		/// <summary>
		/// Plays a rival of the last list (or the revenge target) while tries are left and no cool time
		/// runs; the reply holds the rival's heroes.
		/// </summary>
		static S2C_Arena_Play Arena_Play(C2S_Arena_Play req)
		{
			S2C_Arena_Play res = new S2C_Arena_Play();
			if(FindDeck(req.DeckID) == null)
			{
				return Fail(res, ErrorCode.Deck_Invalid);
			}
			if(Arena.ArenaRivalList.Contains(req.SN) == false && req.SN != Arena.ArenaPlaySN)
			{
				return Fail(res, ErrorCode.Arena_History_Invalid);
			}
			if(ArenaRemainTryCount() <= 0 || Arena.ArenaExpireCooltimeSec > Now())
			{
				return Fail(res, ErrorCode.Arean_Enter_Restrict);
			}
			
			Arena.ArenaDailyPlayCount++;
			Arena.ArenaTotalPlayCount++;
			Arena.ArenaPlaySN = req.SN;
			res.DeckID = req.DeckID;
			res.OpponentSN = req.SN;
			res.InfoList = ArenaTeam(req.SN);
			res.TotalPlayCount = Arena.ArenaTotalPlayCount;
			res.DailyPlayCount = Arena.ArenaDailyPlayCount;
			return res;
		}
		
		/// <summary>
		/// The stake is RewardCoin_Base plus RewardCoin_Arg1 for each level of the rival. A win pays the
		/// RewardCoin_Devision[0] percent of it and takes the rival's rank when it is higher; a loss
		/// takes Devision[1] percent when no hero survived, Devision[2] percent otherwise. The play is
		/// recorded in the history (a loss can be revenged) and the cool time starts.
		/// </summary>
		static S2C_Arena_Complete Arena_Complete(C2S_Arena_Complete req)
		{
			S2C_Arena_Complete res = new S2C_Arena_Complete();
			if(req.SN == 0 || req.SN != Arena.ArenaPlaySN)
			{
				return Fail(res, ErrorCode.Arena_History_Invalid);
			}
			if(FindDeck(req.DeckID) == null)
			{
				return Fail(res, ErrorCode.Deck_Invalid);
			}
			
			KeepHeroHp(req.DeckID, req.HeroHp);
			Data_StageInfo_Arena data = ArenaData();
			ArenaRivalInfo rival = ArenaRival(req.SN);
			List<HeroInfo> team = ArenaTeam(req.SN);
			int stake = data.RewardCoin_Base + data.RewardCoin_Arg1 * (team.Count > 0 ? team[0].LV : 1);
			int share = req.IsWin ? 0 : req.AliveCountAlly > 0 ? 2 : 1;
			int coin = stake * data.RewardCoin_Devision[Math.Min(share, data.RewardCoin_Devision.Length - 1)] / 100;
			int oldRank = ArenaRank();
			if(req.IsWin)
			{
				res.CoinGetWinner = coin;
				User.coin += coin;
				Arena.ArenaRank = Math.Min(oldRank, rival.Rank);
			}
			else
			{
				res.CoinGetLoser = Math.Min(User.coin, coin);
				User.coin -= res.CoinGetLoser;
			}
			
			ArenaHistoryInfo row = new ArenaHistoryInfo();
			row.SN = req.SN;
			row.SummonerType = rival.SummonerType;
			row.NickName = rival.NickName;
			row.IsWin = req.IsWin;
			row.BattleDateTimeSec = Now();
			row.RankDelta = oldRank - Arena.ArenaRank;
			row.CanRevenge = req.IsWin == false;
			Arena.ArenaHistoryList.Insert(0, row);
			if(Arena.ArenaHistoryList.Count > ArenaHistoryMax)
			{
				Arena.ArenaHistoryList.RemoveAt(ArenaHistoryMax);
			}
			Arena.ArenaPlaySN = 0;
			Arena.ArenaExpireCooltimeSec = (int)(Now() + GameSettingSec(GameSetting.Time_ArenaPlayCooltime));
			
			res.DeckID = req.DeckID;
			res.IsWin = req.IsWin;
			res.Coin = User.coin;
			res.ArenaDailyPlayCount = Arena.ArenaDailyPlayCount;
			return res;
		}
		
		/// <summary>
		/// A lost play can be revenged once within the revenge cool time, when a play would be let in;
		/// the client then plays it.
		/// </summary>
		static S2C_Arena_Revenge Arena_Revenge(C2S_Arena_Revenge req)
		{
			S2C_Arena_Revenge res = new S2C_Arena_Revenge();
			ArenaHistoryInfo row = Arena.ArenaHistoryList.Find(h => h.SN == req.SN && CanRevenge(h));
			if(FindDeck(req.DeckID) == null)
			{
				return Fail(res, ErrorCode.Deck_Invalid);
			}
			if(row == null)
			{
				return Fail(res, ErrorCode.Arena_History_Invalid);
			}
			if(ArenaRemainTryCount() <= 0 || Arena.ArenaExpireCooltimeSec > Now())
			{
				return Fail(res, ErrorCode.Arean_Enter_Restrict);
			}
			
			row.CanRevenge = false;
			Arena.ArenaPlaySN = req.SN;
			res.DeckID = req.DeckID;
			res.SN = req.SN;
			return res;
		}
		
		/// <summary>
		/// Ends the cool time for PlayCoolReset_Price.
		/// </summary>
		static S2C_Arena_RemoveCool Arena_RemoveCool()
		{
			S2C_Arena_RemoveCool res = new S2C_Arena_RemoveCool();
			Data_StageInfo_Arena data = ArenaData();
			if(Arena.ArenaExpireCooltimeSec <= Now())
			{
				return Fail(res, ErrorCode.Arena_Invalid);
			}
			ErrorCode paid = Pay(data.PlayCoolReset_PriceType, data.PlayCoolReset_Price);
			if(paid != ErrorCode.Success)
			{
				return Fail(res, paid);
			}
			
			Arena.ArenaExpireCooltimeSec = 0;
			res.Ruby = User.ruby;
			res.ExpireCooltimeSec = 0;
			return res;
		}
		
		/// <summary>
		/// One more try for the PlayCountPrice entry of today's purchase count, as the dialog shows it.
		/// </summary>
		static S2C_Arena_BuyPlayCount Arena_BuyPlayCount()
		{
			S2C_Arena_BuyPlayCount res = new S2C_Arena_BuyPlayCount();
			Data_StageInfo_Arena data = ArenaData();
			ErrorCode paid = Pay(data.PlayCountPriceType, PriceAt(data.PlayCountPrice, Arena.ArenaDailyRechargeCount));
			if(paid != ErrorCode.Success)
			{
				return Fail(res, paid);
			}
			
			Arena.ArenaDailyRechargeCount++;
			res.ArenaPlayRemainCount = ArenaRemainTryCount();
			res.Ruby = User.ruby;
			return res;
		}
	}
}
