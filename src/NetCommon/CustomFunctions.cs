/*
 * Static helpers that read and change the local save held by LocalDBManager, combining it with
 * table rows from DataManager: creating a new user, granting heroes, tactics and items, removing
 * items, rolling wave and stage rewards, tracking dungeon stage counts, unlocking decks and
 * computing hero stats and HP. Most writers end by calling LocalDBManager.Save, while GetHero,
 * GetWaveCompleteCoin, GetStageCompleteRescue, GetIndunInfo and the rune branch of AddItem change
 * records in memory only. GetHeroStat is the base that CalcHeroMaxHP, CalcHpFullTimeSec and
 * GetTeamIDR build on, and the reward rolls feed AddItem so rewards land in the inventory as they
 * are rolled. Methods that index DB_DECK or DB_HERO directly expect the deck or hero to exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExcelData;
using LocalDB;
using System.Diagnostics;

namespace NetCommon
{
	public static class CustomFunctions {

		/// <summary>
		/// Sums the per-hero daily level-up counter across every stored hero; 0 when none are
		/// stored. The two methods below follow the same pattern for equipment enchants and tactic
		/// level-ups.
		/// </summary>
		public static int GetHeroDailyLevelUpCount()
		{
			int count = 0;
			foreach (var HeroData in LocalDBManager.DB_HERO.dataList.Values)
			{
				count += HeroData.Daily_HeroLevelUp;
			}
			return count;
		}

		public static int GetHeroDailyEnchantEquipCount()
		{
			int count = 0;
			foreach (var HeroData in LocalDBManager.DB_HERO.dataList.Values)
			{
				count += HeroData.Daily_EquipmentEnchantCount;
			}
			return count;
		}

		public static int GetTacticDailyLevelUpCount()
		{
			int count = 0;
			foreach (var TacticData in LocalDBManager.DB_TACTIC.dataList.Values)
			{
				count += TacticData.Daily_TacticLevelUp;
			}
			return count;
		}

		/// <summary>
		/// Builds a fresh save for a new player from start-setting row 1 and summoner level row 1,
		/// replacing DB_USER.data and then granting heroes, tactics, items, open quests, deck 0 and
		/// free treasure counts before one final Save. Quest and deck inserts use Dictionary.Add,
		/// so running it against a save that already holds those quest IDs or deck 0 throws
		/// ArgumentException.
		/// </summary>
		public static void CreateGameUser(long instanceID)
		{
			DB_USER.DATASET newUser = new DB_USER.DATASET();
            Data_Config_UserStartSetting UserStartData = DataManager.Data_Config_UserStartSetting.Find(1);
            Data_LvUpSummoner data_LvUpSummoner = DataManager.Data_LvUpSummoner.Find(1);

			newUser.InstanceID = instanceID;
            newUser.coin = UserStartData.Coin;
            newUser.normalHammer = UserStartData.NormalHammer;
            newUser.advancedHammer = UserStartData.AdvancedHammer;
            newUser.ruby = UserStartData.Ruby;
            newUser.hp = data_LvUpSummoner.HpMaxCount;
			newUser.TutorialStep = 0;

			LocalDBManager.DB_USER.data = newUser;

            //유저 영웅 지급
            if (string.IsNullOrEmpty(UserStartData.HeroList) == false)
            {
                // Comma-separated hero IDs; each must parse as an integer, and AddHero returns
                // null for an ID already owned, so a repeated ID yields one hero.
                string[] HeroIdList = UserStartData.HeroList.Split(',');
                foreach (var heroID in HeroIdList)
                {
                    AddHero(int.Parse(heroID));
                }
            }

            //유저 전술 지급
			if (string.IsNullOrEmpty(UserStartData.TacticList) == false)
			{
				string[] tacticIDList = UserStartData.TacticList.Split(',');
				foreach (var tacticID in tacticIDList)
				{
					// AddTactic returns null for IDs of 0 or less and for tactics already owned,
					// so such entries are dropped rather than failing.
					AddTactic(int.Parse(tacticID));
				}
			}

            //유저 아이템 지급
            for (int i = 0; i < UserStartData.ItemCount; i++)
            {
                // Item, Grade and Count are parallel arrays read at the same index, so each must
                // hold at least ItemCount entries.
                AddItem(UserStartData.Item[i], UserStartData.Grade[i], UserStartData.Count[i]);
            }

            //퀘스트 자동오픈
            string[] questIDList = UserStartData.OpenQuestIdList.Split(',');
            for (int questIDIndex = 0; questIDIndex < questIDList.Length; questIDIndex++)
            {
                int questID = int.Parse(questIDList[questIDIndex]);
                LocalDB.DB_QUEST.DATASET questData = new DB_QUEST.DATASET();
                questData.id = questID;
                // Each quest starts as a bare record with only its ID set; a repeated ID makes
                // Dictionary.Add throw.
                LocalDB.LocalDBManager.DB_QUEST.dataList.Add(questData.id, questData);
            }
            //덱 생성
            DB_DECK.DATASET deckData = new DB_DECK.DATASET();
            if (string.IsNullOrEmpty(UserStartData.Deck1Heros) == false)
            {
                string[] deckHeroIDList = UserStartData.Deck1Heros.Split(',');
                for (int heroIDIndex = 0; heroIDIndex < deckHeroIDList.Length; heroIDIndex++)
                {
                    // At most four entries fit, since heros has length 4; a fifth raises
                    // IndexOutOfRangeException.
                    deckData.heros[heroIDIndex] = int.Parse(deckHeroIDList[heroIDIndex]);
                }
            }
            deckData.id = 0;//1번덱 고정
            deckData.indunID = UserStartData.Deck1IndunID;//시작스테이지
            deckData.stageID = 1;//시작스테이지

            if (string.IsNullOrEmpty(UserStartData.Deck1Tactics) == false)
            {
                string[] tacticsIDList = UserStartData.Deck1Tactics.Split(',');
                for (int tacticIDIndex = 0; tacticIDIndex < tacticsIDList.Length; tacticIDIndex++)
                {
                    // Tactic equips are written by position into the shared
                    // DB_TACTIC.equipTactics, not into the deck record.
                    LocalDBManager.DB_TACTIC.equipTactics[tacticIDIndex] = int.Parse(tacticsIDList[tacticIDIndex]);
                }
            }

            LocalDBManager.DB_DECK.dataList.Add(deckData.id, deckData);
            
            //트레져 지급            
            LocalDBManager.DB_ITEM.Treasure_Info.FreeNormalTreasureCount = int.Parse(ExcelData.DataManager.Data_Config_GameSetting.Find(ExcelData.GameSetting.DailyGive_FreeNormalTreasure).Value);
            LocalDBManager.DB_ITEM.Treasure_Info.FreeAdvancedTreasureCount = int.Parse(ExcelData.DataManager.Data_Config_GameSetting.Find(ExcelData.GameSetting.DailyGive_FreeAdvancedTreasure).Value);
			LocalDBManager.Save();
		}
		
        /// <summary>
        /// Grants a hero at level 1 with the table's starting awake and reincarnation, no rebirth
        /// timer and the four starting equipment pieces at enchant 0, returning null with nothing
        /// changed when the hero is already owned. Equipment is keyed by equipment ID, so two equal
        /// IDs in UnitHead.Equip would make Add throw.
        /// </summary>
        public static DB_HERO.DATASET AddHero(int heroID)
        {
            if (LocalDB.LocalDBManager.DB_HERO.dataList.ContainsKey(heroID))
            {
                return null;
            }
            Data_UnitHero UnitHead = ExcelData.DataManager.Data_UnitHero.Find(heroID);
            DB_HERO.DATASET HeroData = new DB_HERO.DATASET();
            HeroData.id = heroID;
            HeroData.lv = 1;
            HeroData.awake = UnitHead.StartAwake;
            HeroData.hpFullTimeSec = 0;
            HeroData.reincarnation = UnitHead.StartReincarnation;
            for (int i = 0; i < 4; i++)
            {
                DB_HERO.DATASET.EQUIPINFO equip = new DB_HERO.DATASET.EQUIPINFO();
                equip.id = UnitHead.Equip[i];
                equip.enchant = 0;
                HeroData.equipList.Add(equip.id, equip);
            }

            // The hero must be in dataList before its HP is computed, because CalcHeroMaxHP
            // returns 0 for an unknown hero and GetHeroStat reads the stored record.
            LocalDB.LocalDBManager.DB_HERO.dataList.Add(HeroData.id, HeroData);
            HeroData.hp = CalcHeroMaxHP(heroID);

            LocalDBManager.Save();
            return HeroData;
        }

        /// <summary>
        /// Copies the stored hero into a HeroInfo, or returns null for a hero not owned. It also
        /// updates the stored record: when a rebirth deadline is set and now lies past it, HP is
        /// refilled to max and the deadline cleared, though nothing is saved here.
        /// </summary>
        public static HeroInfo GetHero(int heroID)
        {
            if (!LocalDB.LocalDBManager.DB_HERO.dataList.ContainsKey(heroID))
            {
                return null;
            }
            DB_HERO.DATASET DbHero = LocalDB.LocalDBManager.DB_HERO.dataList[heroID];
            HeroInfo Hero = new HeroInfo();
            Hero.ID = DbHero.id;
            Hero.LV = DbHero.lv;
            Hero.Awake = DbHero.awake;
            Hero.EquipPromotionIndex = DbHero.equipPromotion;
            Hero.Reincarnation = DbHero.reincarnation;

            Hero.ReincarnationExpireTimeSec = DbHero.reincarnationTimeSec;
            Hero.ReincarnationPassiveSkill = DbHero.reincarnationPassive;
            Hero.ReincarnationSelectedPassive = DbHero.reincarnationSelectedPassive;
            Hero.RebirthTimeSec = DbHero.hpFullTimeSec;
            Hero.RuneSNList = DbHero.runes;

            //시간이 경과되었다면 HP를 풀HP로 설정한다.
            if (DbHero.hpFullTimeSec > 0 ) //부활 대기 시간이 있는지 확인
            {
                long CurrTimeSec = UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);
                // Strictly greater: with a deadline of 1000, a current time of 1000 keeps the
                // stored HP and 1001 refills it.
                bool ExpireTime = CurrTimeSec > DbHero.hpFullTimeSec;
                if (ExpireTime) //부활 대기 시간이 경과됬는지 여부
                {
                    //경과됬으면 강제로 풀HP로 지정.
                    DbHero.hp = CalcHeroMaxHP(Hero.ID);
                    DbHero.hpFullTimeSec = 0;
                }
            }
            Hero.HP = DbHero.hp;
            // Set again because the deadline may have just been cleared to 0 above, replacing the
            // value copied earlier.
            Hero.RebirthTimeSec = DbHero.hpFullTimeSec;

            int index = 0;
            // Equipment entries are listed in the dictionary's enumeration order.
            foreach (var EquipData in DbHero.equipList.Values)
            {
                EquipInfo Equip = new EquipInfo();
                Equip.ID = EquipData.id;
                Equip.EnchantGrade = EquipData.enchant;
                Hero.EquipInfoList.Add(Equip);
                index++;
            }
            return Hero;
        }

        /// <summary>
        /// Returns a snapshot of ID, level and level-up completion time, or null when the tactic is
        /// not owned.
        /// </summary>
        public static TacticInfo GetTactic(int tacticID)
        {
            if (!LocalDB.LocalDBManager.DB_TACTIC.dataList.ContainsKey(tacticID))
            {
                return null;
            }

            DB_TACTIC.DATASET DbTactic = LocalDB.LocalDBManager.DB_TACTIC.dataList[tacticID];

            return new TacticInfo
            {
                ID = DbTactic.id,
                LV = DbTactic.lv,
                LevelUpCompleteTimeSec = DbTactic.lvUpCompleteTimeSec,
            };
        }

        /// <summary>
        /// Adds a level-1 tactic and saves; IDs of 0 or less and tactics already owned return null
        /// with nothing changed.
        /// </summary>
        public static DB_TACTIC.DATASET AddTactic(int tacticID)
        {
			if (tacticID <= 0)
			{
				return null;
			}

            if (LocalDB.LocalDBManager.DB_TACTIC.dataList.ContainsKey(tacticID))
            {
                return null;
            }
            DB_TACTIC.DATASET newTactic = new DB_TACTIC.DATASET();
            newTactic.id = tacticID;
            newTactic.lv = 1;
            LocalDB.LocalDBManager.DB_TACTIC.dataList.Add(newTactic.id, newTactic);

            LocalDBManager.Save();

            return newTactic;
        }

        /// <summary>
        /// Adds count of an item to the inventory and returns the stored record, or null for IDs of
        /// 0 or less or when no table row matches the ID and grade pair, the latter also logging an
        /// error. Ordinary items stack on one record per ID and grade, while each awaken rune
        /// becomes its own record.
        /// </summary>
        public static DB_ITEM.DATASET AddItem(int itemID, int grade, int count)
        {
			if (itemID <= 0)
			{
				return null;
			}
            DB_ITEM.DATASET Target = null;

            Data_Item data_Item = DataManager.GetItem<Data_Item>(new TwoKey(itemID, grade));
            if (data_Item == null)
            {
                UnityEngine.Debug.LogError(string.Format("아이디{0},등급{1} 아이템을 찾을수 없습니다.", itemID, grade));
                return null;
            }

            //룬류
            if (data_Item.Type == ItemType.AwakenRune)
            {
                Target = new DB_ITEM.DATASET();
                Target.id = itemID;
                Target.grade = grade;
                // The shared serial counter is incremented first and the new value used, so with
                // SN at 41 this record gets 42.
                Target.sn = LocalDBManager.DB_ITEM.SN += 1;
                // Runes ignore the count argument; one call yields one rune of count 1.
                Target.count = 1;
                AwakeRune(Target);
                LocalDBManager.DB_ITEM.dataList.Add(Target.sn, Target);
				// This branch returns before the Save at the end, so the caller must save;
				// GetRewardItems does so after its loop.
				return Target;
            }

            Target = LocalDBManager.DB_ITEM.FindById(itemID, grade);
            if (Target == null)
            {
                Target = new DB_ITEM.DATASET();
                Target.id = itemID;
                Target.grade = grade;
                Target.sn = LocalDBManager.DB_ITEM.SN += 1;
                LocalDBManager.DB_ITEM.dataList.Add(Target.sn, Target);
            }

            // An existing stack of 3 given count 5 becomes 8.
            Target.count += count;
			LocalDBManager.Save();
            return Target;
        }

        /// <summary>
        /// Rolls a rune's random facing and its stats from the awaken-rune row for its ID and
        /// grade, and clears HeroID to 0. UnityEngine.Random.Range with integer bounds excludes the
        /// upper bound, so Direction is 0 to 8.
        /// </summary>
        public static void AwakeRune(DB_ITEM.DATASET item)
        {
            Data_ItemAwakenRune data = DataManager.Data_ItemAwakenRune.Find(new TwoKey(item.id, item.grade));
            item.Direction = UnityEngine.Random.Range(0, 9);
            item.HeroID = 0;
            item.StatInfoList = AwakenRuneStat.GetEnchantStat(data.Id, data.Grade);
            item.ExtraStat = AwakenRuneStat.GetExtraStat(data.Id, data.Grade);
        }

        /// <summary>
        /// Unknown serials are ignored. The record is deleted once its count drops to 0 or below,
        /// so removing more than is held removes the record rather than leaving a negative count.
        /// </summary>
        public static void RemoveItemBySn(long sn, int count)
        {
            if (!LocalDBManager.DB_ITEM.dataList.ContainsKey(sn))
            {
                return;
            }

            LocalDBManager.DB_ITEM.dataList[sn].count -= count;
            if (LocalDBManager.DB_ITEM.dataList[sn].count <= 0)
            {
                LocalDBManager.DB_ITEM.dataList.Remove(sn);
            }

			LocalDBManager.Save();
        }

        /// <summary>
        /// Resolves the stack for the ID and grade pair and removes by its serial; nothing happens
        /// when no stack exists.
        /// </summary>
        public static void RemoveItemById(int id, int grade, int count)
        {
            DB_ITEM.DATASET Item = LocalDBManager.DB_ITEM.FindById(id, grade);
            if (Item == null)
            {
                return;
            }

            RemoveItemBySn(Item.sn, count);
        }

        /// <summary>
        /// Removes counts pairwise from parallel arrays, all at one grade. Each entry is checked
        /// alone: a missing item or one with too few is skipped while the others are still taken,
        /// so IsItemsExist is the check for all-or-nothing. Stacks reduced to 0 here stay in
        /// dataList, unlike in RemoveItemBySn.
        /// </summary>
        public static void RemoveItems(int[] itemID, int grade, int[] count)
        {
            for (int index = 0; index < itemID.Length; index++)
            {
                DB_ITEM.DATASET Item = LocalDBManager.DB_ITEM.FindById(itemID[index], grade);
                if (Item == null)
                {
                    continue;
                }
                if (Item.count < count[index])
                {
                    continue;
                }

                Item.count -= count[index];
            }
            
            LocalDBManager.Save();
        }

        /// <summary>
        /// Returns 0 both for a missing stack and for one whose count is 0.
        /// </summary>
        public static int GetItemCountByID(int itemID, int grade)
        {
            ItemInfo Item = GetItemByID(itemID, grade);
            if (Item != null)
            {
                return Item.Count;
            }
            return 0;
        }
        public static int GetItemCountBySN(long SN)
        {
            ItemInfo Item = GetItemBySn(SN);
            if (Item != null)
            {
                return Item.Count;
            }
            return 0;
        }

        /// <summary>
        /// Builds an ItemInfo from the stored record; RuneInfo is filled only when the record
        /// carries stats, as runes set up by AwakeRune do.
        /// </summary>
        public static ItemInfo GetItemBySn(long sn)
        {
            if (!LocalDBManager.DB_ITEM.dataList.ContainsKey(sn))
            {
                return null;
            }
            DB_ITEM.DATASET DbItem = LocalDBManager.DB_ITEM.dataList[sn];
            ItemInfo Item = new ItemInfo();
            Item.ID = DbItem.id;
            Item.SN = DbItem.sn;
            Item.Grade = DbItem.grade;
            Item.Count = DbItem.count;
            if (DbItem.StatInfoList.Count > 0)
            {
                Item.RuneInfo = new RuneInfo();
                Item.RuneInfo.StatInfoList = DbItem.StatInfoList;
                Item.RuneInfo.ExtraStat = DbItem.ExtraStat;
                Item.RuneInfo.Direction = DbItem.Direction;
            }

            return Item;
        }

        /// <summary>
        /// Unlike GetItemBySn, no rune data is attached, and only the stack FindById returns for
        /// the pair is read.
        /// </summary>
        public static ItemInfo GetItemByID(int id, int grade)
        {
            DB_ITEM.DATASET DbItem = LocalDBManager.DB_ITEM.FindById(id, grade);
            if (DbItem == null)
            {
                return null;
            }
            ItemInfo Item = new ItemInfo();
            Item.ID = DbItem.id;
            Item.SN = DbItem.sn;
            Item.Grade = DbItem.grade;
            Item.Count = DbItem.count;

            return Item;
        }

        /// <summary>
        /// 해당 ID에 드는 수량이 개수랑 모두 동일하면 true를 리턴
        /// </summary>
        public static bool IsItemsExist(int[] itemID, int grade, int[] itemCount)
        {
            // Every positive ID needs a stack at the given grade holding at least its paired
            // count; IDs of 0 or less are skipped, so an array of only zeros yields true. Example:
            // IDs {3,0}, counts {5,9} with 6 of item 3 held gives true.
            for (int index = 0; index < itemID.Length; index++)
            {
                if (itemID[index] <= 0)
                {
                    continue;
                }

                DB_ITEM.DATASET Item = LocalDBManager.DB_ITEM.FindById(itemID[index], grade);
                if (Item == null)
                {
                    return false;
                }
                if (Item.count < itemCount[index])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Rolls a wave coin reward for the deck's current dungeon, stage and wave, adds it to the
        /// user's coin and returns the new coin total rather than the reward; 0 comes back when the
        /// stage has no wave coin list or the roll fails. Nothing is saved here.
        /// </summary>
        public static int GetWaveCompleteCoin(int deckID, int clientWave)
        {
            int coin = LocalDBManager.DB_USER.data.coin;
            int wave = LocalDBManager.DB_DECK.dataList[deckID].wave;

            Data_StageInfoBase data = DataManager.GetStageInfo<Data_StageInfoBase>(new TwoKey(LocalDBManager.DB_DECK.dataList[deckID].indunID, LocalDBManager.DB_DECK.dataList[deckID].stageID));
        
            if (string.IsNullOrEmpty(data.WaveCoin) == true)
            {
                return 0;
            }

            int per = data.GetWaveRewardPer(LocalDBManager.DB_DECK.dataList[deckID].wave);
            // The reward is given when the 0 to 99 roll is at most per, so per 30 succeeds on 31
            // of 100 rolls and per 99 or more always does.
            if (per < UnityEngine.Random.Range(0,100))
            {
                return 0;
            }

            string[] waveCoinStr = data.WaveCoin.Split(',');
            // Waves past the end of the list reuse the last entry: with "10,20,30", wave 0 picks
            // 10 and wave 5 picks index 2, giving 30.
            int index = UnityEngine.Mathf.Min(waveCoinStr.Length - 1, wave);
            int rewardCoin = int.Parse(waveCoinStr[index]);
            coin += rewardCoin;
            LocalDBManager.DB_USER.data.coin = coin;
            return coin;
        }

        /// <summary>
        /// Same chance and clamped indexing as GetWaveCompleteCoin, but the chosen entry is a
        /// reward table ID passed to GetRewardItems with a bonus of 1, which grants and saves the
        /// items; a fresh empty list means no reward.
        /// </summary>
        public static List<ItemInfo> GetWaveCompleteItems(int deckID)
        {
            int indun = LocalDBManager.DB_DECK.dataList[deckID].indunID;
            int stage = LocalDBManager.DB_DECK.dataList[deckID].stageID;

            Data_StageInfoBase data = DataManager.GetStageInfo<Data_StageInfoBase>(new TwoKey(indun, stage));

            if (string.IsNullOrEmpty(data.WaveItem) == true)
            {
                return new List<ItemInfo>();
            }

            int per = data.GetWaveRewardPer(LocalDBManager.DB_DECK.dataList[deckID].wave);
            if (per < UnityEngine.Random.Range(0, 100))
            {
                return new List<ItemInfo>();
            }

            string[] waveItemStr = data.WaveItem.Split(',');
            int index = UnityEngine.Mathf.Min(waveItemStr.Length - 1, LocalDBManager.DB_DECK.dataList[deckID].wave);
            int rewardItem = int.Parse(waveItemStr[index]);
            return GetRewardItems(rewardItem, 1f);
        }

        /// <summary>
        /// Adds the stage's summoner EXP, then rolls the stage's completion reward table with the
        /// deck's summed IDR as bonus. The EXP is saved only when GetRewardItems reaches its Save,
        /// which it skips for reward ID 0 or a missing row.
        /// </summary>
        public static List<ItemInfo> GetStageCompleteItems(int deckID)
        {
            int indun = LocalDBManager.DB_DECK.dataList[deckID].indunID;
            int stage = LocalDBManager.DB_DECK.dataList[deckID].stageID;

            Data_StageInfoBase data = DataManager.GetStageInfo<Data_StageInfoBase>(new TwoKey(indun, stage));

            LocalDBManager.DB_USER.data.exp += data.Summoner_ExpReward;
            return GetRewardItems(data.Complete_ItemReward, GetTeamIDR(deckID));
        }

        /// <summary>
        /// One 0 to 99 roll is compared against both percentages in turn, so they act as cumulative
        /// thresholds: with advanced 10 and normal 40, rolls 0 to 9 give an advanced hammer, 10 to
        /// 39 a normal hammer, and 40 to 99 return NormalMan with no hammer. Nothing is saved here.
        /// </summary>
        public static S2C_Deck_Indun_Stage_Complete.RescueType GetStageCompleteRescue(int deckID)
        {
            int indun = LocalDBManager.DB_DECK.dataList[deckID].indunID;
            int stage = LocalDBManager.DB_DECK.dataList[deckID].stageID;

            Data_StageInfoBase data = DataManager.GetStageInfo<Data_StageInfoBase>(new TwoKey(indun, stage));

            int rescuePer = UnityEngine.Random.Range(0, 100);
            if (rescuePer < data.AdvancedHammer_Percentage)
            {
                LocalDBManager.DB_USER.data.advancedHammer += 1;
                return S2C_Deck_Indun_Stage_Complete.RescueType.AdvancedWoman;
            }
            else if (rescuePer < data.NormalHammer_Percentage)
            {
                LocalDBManager.DB_USER.data.normalHammer += 1;
                return S2C_Deck_Indun_Stage_Complete.RescueType.NormalMan;
            }
            return S2C_Deck_Indun_Stage_Complete.RescueType.NormalMan;
        }

        /// <summary>
        /// Creates the dungeon record on first use and only ever raises maxStage, so saving stage 5
        /// over a stored 7 leaves 7.
        /// </summary>
        public static void SaveMaxStage(int indunID, int stageID)
        {
            DB_INDUN.DATASET indun = null;
            if (!LocalDBManager.DB_INDUN.dataList.ContainsKey(indunID))
            {
                indun = new DB_INDUN.DATASET();
                indun.id = indunID;
                LocalDBManager.DB_INDUN.dataList.Add(indunID, indun);
            }
            else
            {
                indun = LocalDBManager.DB_INDUN.dataList[indunID];
            }

            indun.maxStage = System.Math.Max(indun.maxStage, stageID);

            LocalDBManager.Save();
        }

        /// <summary>
        /// Counts one play of a stage, with normal and hell stages kept in separate dictionaries. A
        /// stage seen for the first time is created with RemainTicketCount set from the table's
        /// LimitPlayCount; later calls leave tickets as they are.
        /// </summary>
        public static void AddStagePlayCount(int indunID, int stageID, bool isHell)
        {
            // The row is used only when a stage record has to be created below.
            Data_StageInfoBase data = DataManager.GetStageInfo<Data_StageInfoBase>(new TwoKey(indunID, stageID));

            DB_INDUN.DATASET indun = null;
            if (!LocalDBManager.DB_INDUN.dataList.ContainsKey(indunID))
            {
                indun = new DB_INDUN.DATASET();
                indun.id = indunID;
                LocalDBManager.DB_INDUN.dataList.Add(indunID, indun);
            }
            else
            {
                indun = LocalDBManager.DB_INDUN.dataList[indunID];
            }

            StageInfo stage = null;
            if (isHell)
            {
                if (indun.stageHellInfoList.ContainsKey(stageID))
                {
                    stage = indun.stageHellInfoList[stageID];
                }
                else//입장한적이 없는 바로 처리.
                {
                    stage = new StageInfo();
                    stage.ID = stageID;
                    stage.RemainTicketCount = data.LimitPlayCount;
                    indun.stageHellInfoList.Add(stageID, stage);
                }
            }
            else
            {
                if (indun.stageInfoList.ContainsKey(stageID))
                {
                    stage = indun.stageInfoList[stageID];
                }
                else//입장한적이 없는 바로 처리.
                {
                    stage = new StageInfo();
                    stage.ID = stageID;
                    stage.RemainTicketCount = data.LimitPlayCount;
                    indun.stageInfoList.Add(stageID, stage);
                }
            }

            stage.DailyStagePlayCount++;
            stage.TotalStagePlayCount++;
            LocalDBManager.Save();
        }
        
        /// <summary>
        /// Same lookup-or-create as AddStagePlayCount, but for clear counts, and a newly created
        /// stage record gets no RemainTicketCount from the table.
        /// </summary>
        public static void AddStageClarCount(int indunID, int stageID, bool isHell)
        {
            DB_INDUN.DATASET indun = null;
            if (!LocalDBManager.DB_INDUN.dataList.ContainsKey(indunID))
            {
                indun = new DB_INDUN.DATASET();
                indun.id = indunID;
                LocalDBManager.DB_INDUN.dataList.Add(indunID, indun);
            }
            else
            {
                indun = LocalDBManager.DB_INDUN.dataList[indunID];
            }

            StageInfo stage = null;
            Dictionary<int, StageInfo> stageList = isHell ? indun.stageHellInfoList : indun.stageInfoList;
            if (stageList.ContainsKey(stageID))
            {
                stage = stageList[stageID];
            }
            else//입장한적이 없는 바로 처리.
            {
                stage = new StageInfo();
                stage.ID = stageID;
                stageList.Add(stageID, stage);
            }
           
            stage.DailyStageClearCount++;
            stage.TotalStageClearCount++;
            LocalDBManager.Save();
        }

        /// <summary>
        /// Returns the stored record, or creates and registers an empty one; the new record's id is
        /// not set and nothing is saved here.
        /// </summary>
        public static DB_INDUN.DATASET GetIndunInfo(int indunID)
        {
            DB_INDUN.DATASET indun = null;
            if (!LocalDBManager.DB_INDUN.dataList.ContainsKey(indunID))
            {
                indun = new DB_INDUN.DATASET();
                LocalDBManager.DB_INDUN.dataList.Add(indunID, indun);
            }
            else
            {
                indun = LocalDBManager.DB_INDUN.dataList[indunID];
            }
            return indun;
        }

        /// <summary>
        /// Rolls each entry of a stage reward table in order and grants hits through AddItem,
        /// stopping once MaxAmount items are in the list. An entry hits when a 0 to 99 roll is
        /// below its Per plus teamIDR, so Per 30 with bonus 5 hits on 35 of 100 rolls. Returns an
        /// empty list for reward ID 0 or a missing row.
        /// </summary>
        public static List<ItemInfo> GetRewardItems(int rewardID, float teamIDR)
        {
            List<ItemInfo> Items = new List<ItemInfo>();

            if (rewardID == 0)
            {
                return Items;
            }

            Data_StageItemReward data_StageItemReward = DataManager.Data_StageItemReward.Find(rewardID);
            if (data_StageItemReward == null)
            {
                return Items;
            }

            // System.Random.Next(0, 100) returns 0 to 99.
            Random rand = new System.Random();
            for (int index = 0; index < data_StageItemReward.ItemCount; index++)
            {
                // Rolls that AddItem rejects do not count toward MaxAmount.
                if (Items.Count >= data_StageItemReward.MaxAmount)
                {
                    break;
                }

                float teamPower = (data_StageItemReward.Per[index] + teamIDR);
                float perpercent = 20f + teamIDR;

                if (rand.Next(0, 100) < teamPower)
                {
                    ItemInfo itemInfo = new ItemInfo();

                    itemInfo.ID = data_StageItemReward.Item[index];
                    itemInfo.Grade = data_StageItemReward.Grade[index];
                    itemInfo.Count = data_StageItemReward.Count_Min[index];
                    // The count walks down from Count_Max to Count_Min, stopping at the first
                    // value that passes a (20 + teamIDR) percent roll and falling back to
                    // Count_Min; with Min 1, Max 3 and bonus 0, 3 comes 20% of the time, 2 16% and
                    // 1 64%.
                    for (int i = data_StageItemReward.Count_Max[index]; i >= data_StageItemReward.Count_Min[index]; i--)
                    {
                        if (rand.Next(0, 100) < perpercent)
                        {
                            itemInfo.Count = i;
                            break;
                        }
                    }

                    // Items are added to the inventory as they are rolled, so the returned list
                    // only holds what AddItem accepted, each with its stored serial number; a rune
                    // goes out as its own record, with its stats and a count of 1.
                    var addResult = AddItem(itemInfo.ID, itemInfo.Grade, itemInfo.Count);
                    if (addResult != null)
                    {
                        itemInfo.SN = addResult.sn;
                        Items.Add(addResult.StatInfoList.Count > 0 ? GetItemBySn(addResult.sn) : itemInfo);
                    }
                }
                
            }

            LocalDBManager.Save();

            return Items;
        }

        /// <summary>
        /// 다음 스테이지를 넘겨준다. 마지막 스테이지일때는 지금 스테이지를 넘겨준다.
        /// </summary>
        public static int GetNextStageID(int indun, int stage)
        {
            //다음 스테이지 정보.
            Data_StageInfoBase data = DataManager.GetStageInfo<Data_StageInfoBase>(new TwoKey(indun, stage + 1));
            // The value returned is the row's own StageId field, not stage + 1 itself.
            if (data != null)
            {
                return data.StageId;
            }

            return stage;
        }

        /// <summary>
        /// Deducts price rubies, clamping the balance at 0, then saves and returns the remaining
        /// balance.
        /// </summary>
        public static int GetRubyByRestartStage(int deckID)
        {
            int ruby = LocalDBManager.DB_USER.data.ruby;
            int price = 0;

            ruby -= price;
            if (ruby < 0)
            {
                ruby = 0;
            }

            LocalDBManager.DB_USER.data.ruby = ruby;
            LocalDBManager.Save();
            return ruby;
        }

        public static DB_DECK.DATASET UnlockHeroDeck(int deckID, bool isRuby)
        {
            // The chain maps deck IDs 0, 1 and 2 to the same unlock row ID and any other deck ID
            // to row 0.
            int bringVirkeDeckID = 0;
            if (deckID == 0)
            {
                bringVirkeDeckID = 0;
            }
            else if (deckID == 1)
            {
                bringVirkeDeckID = 1;
            }
            else if (deckID == 2)
            {
                bringVirkeDeckID = 2;
            }

            bool isUnlock = true;
            Data_DeckUnlock data_DeckUnlock = DataManager.Data_DeckUnlock.Find(bringVirkeDeckID);

            // Without isRuby the deck unlocks once the summoner level derived from EXP reaches
            // LimitSummonerLv, at no cost; with isRuby the direct price is charged in coin or ruby
            // only if the balance covers it, and a price type that is neither leaves the unlock
            // uncharged.
            if (isRuby == false)
            {
                isUnlock = data_DeckUnlock.LimitSummonerLv <= DataManager.GetSummonerLv(LocalDBManager.DB_USER.data.exp);
            }
            else
            {
                if (data_DeckUnlock.DirectUnlockPriceType == PriceType.Coin)
                {
                    if (LocalDBManager.DB_USER.data.coin >= data_DeckUnlock.DirectUnlockPrice)
                    {
                        LocalDBManager.DB_USER.data.coin -= data_DeckUnlock.DirectUnlockPrice;
                    }
                    else
                    {
                        isUnlock = false;
                    }
                }
                if (data_DeckUnlock.DirectUnlockPriceType == PriceType.Ruby)
                {
                    if (LocalDBManager.DB_USER.data.ruby >= data_DeckUnlock.DirectUnlockPrice)
                    {
                        LocalDBManager.DB_USER.data.ruby -= data_DeckUnlock.DirectUnlockPrice;
                    }
                    else
                    {
                        isUnlock = false;
                    }
                }
            }

            if (isUnlock)
            {
                // The new deck has dungeon and stage 0 and four empty hero slots; Dictionary.Add
                // throws if a deck with this ID already exists.
                DB_DECK.DATASET deck = new DB_DECK.DATASET();
                deck.id = deckID;
                deck.indunID = 0;
                deck.stageID = 0;
                LocalDBManager.DB_DECK.dataList.Add(deckID, deck);
                LocalDBManager.Save();
                return deck;
            }

            return null;
        }

        public static bool CheckIndunPlayPossible(int DeckID, int IndunId, int StageId)
        {
            return true;
        }
        
        /// <summary>
        /// Sums the IDR stat of each hero in the deck, skipping slots of 0 or less; an empty deck
        /// gives 0. The deck must exist, as the indexer throws KeyNotFoundException otherwise.
        /// </summary>
        public static float GetTeamIDR(int deckID)
        {
            float result = 0f;

            DB_DECK.DATASET deck = LocalDBManager.DB_DECK.dataList[deckID];
            for (int index = 0; index < deck.heros.Length; index++)
            {
                if (deck.heros[index] <= 0)
                {
                    continue;
                }
                StatArray stat = GetHeroStat(deck.heros[index]);

                result += stat[StatType.IDR];
            }
            return result;
        }

        /// <summary>
        /// Returns 0 for a hero not owned; otherwise max HP from the hero's full computed stats.
        /// </summary>
        public static int CalcHeroMaxHP(int HeroID)
        {
            if (LocalDB.LocalDBManager.DB_HERO.dataList.ContainsKey(HeroID) == false)
			{
				return 0;
			}

            StatArray HeroStat = GetHeroStat(HeroID);
            return Stat.CalcMaxHP(HeroStat);
        }

        /// <summary>
        /// Returns the seconds still needed to reach full HP, 0 for a hero not owned; a hero
        /// already at max gives 0.
        /// </summary>
        public static float CalcHpFullTimeSec(int HeroID)
        {
            if (LocalDB.LocalDBManager.DB_HERO.dataList.ContainsKey(HeroID) == false)
            {
                return 0f;
            }

            DB_HERO.DATASET DbHero = LocalDB.LocalDBManager.DB_HERO.dataList[HeroID];

            int MaxHp = CalcHeroMaxHP(HeroID);
            StatArray HeroStat = GetHeroStat(HeroID);
            float RGT = HeroStat[StatType.RGT];
            // This uses missing HP over max, so a hero at 500 of 1000 with RGT 600 gives 300
            // seconds; a max HP of zero divides by zero.
            float HpRatio = ((float)(MaxHp - DbHero.hp) / MaxHp);//채워야할hp 수치를 비율로
            float RequredTimeSec = RGT * HpRatio;//풀HP로 도달하는데 걸리는 시간
            return RequredTimeSec;
        }

        /// <summary>
        /// Layers the hero's stat sources into one array in this order: level stats, the
        /// reincarnation row for its current reincarnation if present, each reincarnation passive
        /// skill that has a row, and each equipped piece's enchant row, then StatCalculator.Make
        /// finalises it with level and job. The hero must be owned, since the dataList indexer
        /// throws otherwise.
        /// </summary>
        public static StatArray GetHeroStat(int HeroID)
        {
            StatArray statArray = new StatArray();
            Data_UnitHero HeroHead = DataManager.Data_UnitHero.Find(HeroID);
            DB_HERO.DATASET HeroData = LocalDBManager.DB_HERO.dataList[HeroID];

            Data_LvStatUnit lvData = LvStatCalculator.Data_LvStatUnit(HeroData.id, HeroData.lv);
            statArray.Add(lvData);

            Data_ReincarnationHero data_ReincarnationHero = DataManager.Data_ReincarnationHero.Find(new TwoKey(HeroData.id, HeroData.reincarnation));
            if (data_ReincarnationHero != null)
            {
                statArray.Add(data_ReincarnationHero);
            }

            //환생스킬 l레벨 추가
            for (int i = 0; i < HeroData.reincarnationPassive.Count; i++)
            {
                Data_ReincarnationHeroPassiveSkill data_ReincarnationHeroPassiveSkill = ExcelData.DataManager.Data_ReincarnationHeroPassiveSkill.Find(HeroData.reincarnationPassive[i]);
                if (data_ReincarnationHeroPassiveSkill != null)
                {
                    statArray.Add(data_ReincarnationHeroPassiveSkill);
                }
            }

            foreach (var EquipData in HeroData.equipList.Values)
            {
                Data_EnchantEquipment data_Equip = DataManager.Data_EnchantEquipment.Find(new TwoKey(EquipData.id, EquipData.enchant));
                statArray.Add(data_Equip);
            }


            StatCalculator.Make(ref statArray, HeroData.lv, HeroHead.Job);

            return statArray;
        }

        /// <summary>
        /// Syncs HP both ways for the deck's four slots: a positive value in heroHP is stored on
        /// the hero, while 0 or less counts as no report and is replaced with the stored HP.
        /// Example: heroes {5,7,0,0}, input {0,350,0,0}, hero 5 stored at 800, returns
        /// {800,350,0,0} and hero 7 now stores 350. The input array is changed in place and
        /// returned, and needs at least four entries.
        /// </summary>
        public static int[] UpdateHeroHp(int deckID, int[] heroHP)
        {
            DB_DECK.DATASET deck = LocalDBManager.DB_DECK.dataList[deckID];
            
            for (int index = 0; index < 4; index++)
            {
                if (deck.heros[index] <= 0)
                {
                    continue;
                }
                DB_HERO.DATASET hero = LocalDBManager.DB_HERO.dataList[deck.heros[index]];
                if (heroHP[index] <= 0)
                {
                    heroHP[index] = hero.hp;
                }
                else
                {
                    hero.hp = heroHP[index];
                }
            }
            LocalDBManager.Save();

            return heroHP;
        }
        /// <summary>
        /// Refills each hero in the deck to max HP and returns the new values by slot; heroes at
        /// exactly 0 HP stay at 0, as do empty slots, so heroes {5,7} with hero 7 at 0 HP give {max
        /// of 5, 0, 0, 0}.
        /// </summary>
        public static int[] MakeHeroHpMax(int deckID)
        {
            int[] newHeroHP = new int[4];
            DB_DECK.DATASET deck = LocalDBManager.DB_DECK.dataList[deckID];
            for (int index = 0; index < 4; index++)
            {
                if (deck.heros[index] <= 0)
                {
                    continue;
                }

                DB_HERO.DATASET hero = LocalDBManager.DB_HERO.dataList[deck.heros[index]];
                if (hero.hp == 0)
                {
                    continue;
                }

                int newHp = CalcHeroMaxHP(deck.heros[index]);
                hero.hp = newHp;
                newHeroHP[index] = newHp;
            }
            LocalDBManager.Save();
            return newHeroHP;
        }

        /// <summary>
        /// Enchant rows for each piece of the hero's equipment, in equipList order; the hero must
        /// be owned.
        /// </summary>
        public static Data_EnchantEquipment[] GetHeroEquipmentDatas(int heroID)
        {
            List<Data_EnchantEquipment> result = new List<Data_EnchantEquipment>();
            DB_HERO.DATASET hero = LocalDBManager.DB_HERO.dataList[heroID];
            foreach (var item in hero.equipList.Values)
            {
                result.Add(DataManager.Data_EnchantEquipment.Find(new TwoKey(item.id, item.enchant)));
            }
            return result.ToArray();
        }

        /// <summary>
        /// Writes the stored HP of each deck hero into the caller's array at its slot; slots with
        /// no hero keep whatever value the array already held.
        /// </summary>
        public static void GetHeroHpList(int deckid, ref int[] heroHp)
        {
            DB_DECK.DATASET deck = LocalDBManager.DB_DECK.dataList[deckid];
            for (int index = 0; index < 4; index++)
            {
                int heroID = deck.heros[index];
                if (heroID <= 0)
                {
                    continue;
                }

                DB_HERO.DATASET hero = LocalDBManager.DB_HERO.Find(heroID);
                heroHp[index] = hero.hp;
            }
        }

    }
}
