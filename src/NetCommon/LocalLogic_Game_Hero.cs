/*
 * Handles the client's hero, tactic, rune and item-sale requests against the local save
 * (LocalDBManager, User) and the data tables (DataManager). Each handler builds its reply and runs
 * its checks in order. The first failed check returns Fail(res, code), and every check comes
 * before any Pay, TakeItem or field change. Timed actions keep an expiry in seconds that is
 * compared with Now(). Death is followed by RebirthByTime or RebirthByRuby. ReincarnationByTime
 * starts a timer that ReincarnationCompleteByTime or ReincarnationCompleteByRuby ends, while
 * ReincarnationByRuby completes a step at once. Tactic_LevelUpStart is followed by one of the two
 * Tactic_LevelUpComplete handlers.
 */
using System;
using System.Collections.Generic;
using ExcelData;
using LocalDB;

namespace NetCommon
{
	//영웅, 전술, 룬, 아이템
	public static partial class LocalLogic_Game
	{
		/// <summary>
		/// This cap is used for the heal limit, the HP share kept on level-up, the refill in
		/// Rebirth and the clamp in Hero_Change.
		/// </summary>
		static int HeroMaxHP(int heroID)
		{
			return CustomFunctions.CalcHeroMaxHP(heroID);
		}
		
		/// <summary>
		/// Full HP at once, no rebirth time left.
		/// </summary>
		static void Rebirth(DB_HERO.DATASET hero)
		{
			hero.hp = HeroMaxHP(hero.id);
			// Zero means no regeneration is pending; the reincarnation handlers test hpFullTimeSec
			// > 0 to decide whether a hero still needs this refill.
			hero.hpFullTimeSec = 0;
		}
		
		static S2C_Hero_Create Hero_Create(C2S_Hero_Create req)
		{
			S2C_Hero_Create res = new S2C_Hero_Create();
			// The client sends the hero's fragment item; the fragment names its hero.
			Data_ItemFragment fragment = DataManager.GetItem<Data_ItemFragment>(new TwoKey(req.ItemID, Const.DEFAULT_ITEM_GRADE));
			Data_UnitHero data = fragment == null ? null : DataManager.Data_UnitHero.Find(fragment.TargetId, false);
			// A hero that is already owned is refused, so a second set of fragments cannot create
			// a duplicate.
			if(data == null || LocalDBManager.DB_HERO.Find(data.Id) != null)
			{
				return Fail(res, ErrorCode.Hero_Invalid);
			}
			// The count is checked before TakeItem, so a short stack spends nothing.
			if(CountItem(data.ItemId) < data.ItemCount)
			{
				return Fail(res, ErrorCode.Item_Invalid);
			}
			
			// The item state returned by TakeItem goes into the reply so the client can update the
			// bag.
			res.Item = TakeItem(data.ItemId, data.ItemCount);
			CustomFunctions.AddHero(data.Id);
			res.Hero = CustomFunctions.GetHero(data.Id);
			res.Coin = User.coin;
			return res;
		}
		
		/// <summary>
		/// The price is Data_LvUpPrice[level table's PriceTable].Price[lv - 1], as the level-up dialog
		/// shows it; the equipment enchant total must reach the next level's limit. The hero keeps its
		/// share of HP.
		/// </summary>
		static S2C_Hero_LevelUp Hero_LevelUp(C2S_Hero_LevelUp req)
		{
			S2C_Hero_LevelUp res = new S2C_Hero_LevelUp();
			DB_HERO.DATASET hero = LocalDBManager.DB_HERO.Find(req.HeroID);
			if(hero == null)
			{
				return Fail(res, ErrorCode.Hero_Invalid);
			}
			Data_LvStatUnit lvData = LvStatCalculator.Data_LvStatUnit(hero.id, hero.lv);
			// The current level's row must exist and its MaxLv must be above the hero's level; a
			// hero at MaxLv is refused.
			if(lvData == null || lvData.MaxLv <= hero.lv)
			{
				return Fail(res, ErrorCode.Hero_Invalid);
			}
			Data_LvStatUnit nextData = LvStatCalculator.Data_LvStatUnit(hero.id, hero.lv + 1);
			// When the next level has no row, the enchant check is skipped and only the price
			// applies.
			if(nextData != null && hero.GetEquipEnchantTotal() < nextData.LimitEquipEnchantAll)
			{
				return Fail(res, ErrorCode.Hero_Equip_Invalid);
			}
			Data_LvUpPrice price = DataManager.Data_LvUpPrice.Find(lvData.PriceTable);
			// A Free price type is charged in coin. The price index is lv - 1, so a level 3 hero
			// pays Price[2] to reach level 4.
			ErrorCode paid = Pay(price.PriceType == PriceType.Free ? PriceType.Coin : price.PriceType, price.Price[hero.lv - 1]);
			if(paid != ErrorCode.Success)
			{
				return Fail(res, paid);
			}
			
			// The ratio is taken before lv++ because max HP changes with the level, and Math.Max
			// keeps the division away from zero. Example: 450 of 600 HP is 0.75, so with a new max
			// of 800 the hero gets (int)(800 * 0.75) = 600.
			float ratio = (float)hero.hp / Math.Max(1, HeroMaxHP(hero.id));
			hero.lv++;
			hero.hp = (int)(HeroMaxHP(hero.id) * ratio);
			hero.Daily_HeroLevelUp++;
			
			res.HeroID = hero.id;
			res.Lv = hero.lv;
			res.Coin = User.coin;
			res.Ruby = User.ruby;
			res.Daily_HeroLevelUp = CustomFunctions.GetHeroDailyLevelUpCount();
			return res;
		}
		
		/// <summary>
		/// One HP count heals the summoner level's HpHealPercent of the hero's max HP.
		/// </summary>
		static S2C_Hero_HpHeal Hero_HpHeal(C2S_Hero_HpHeal req)
		{
			S2C_Hero_HpHeal res = new S2C_Hero_HpHeal();
			DB_HERO.DATASET hero = LocalDBManager.DB_HERO.Find(req.HeroID);
			if(hero == null)
			{
				return Fail(res, ErrorCode.Hero_Invalid);
			}
			int max = HeroMaxHP(hero.id);
			// A full hero is refused before paying, so no HP count is spent on it.
			if(hero.hp >= max)
			{
				return Fail(res, ErrorCode.Hero_Already_MaxHp);
			}
			// Each heal costs one HP count from User.hp.
			ErrorCode paid = Pay(PriceType.Hp, 1);
			if(paid != ErrorCode.Success)
			{
				return Fail(res, paid);
			}
			
			Data_LvUpSummoner summoner = DataManager.Data_LvUpSummoner.Find(SummonerLv());
			// The arithmetic is integer and the result is capped at max. Example: max 1000 and
			// HpHealPercent 25 add 1000 * 25 / 100 = 250.
			hero.hp = Math.Min(max, hero.hp + max * summoner.HpHealPercent / 100);
			// Any heal also clears a pending regeneration time.
			hero.hpFullTimeSec = 0;
			hero.Daily_HpHealCount++;
			hero.Total_HpHealCount++;
			
			res.HeroID = hero.id;
			res.HP = hero.hp;
			res.Daily_HpHealCount = hero.Daily_HpHealCount;
			res.Total_HpHealCount = hero.Total_HpHealCount;
			res.RemainHpCount = User.hp;
			res.NextHpRechargeTimeSec = User.nextHpRechargeTimeSec;
			return res;
		}
		
		static S2C_Hero_Death Hero_Death(C2S_Hero_Death req)
		{
			S2C_Hero_Death res = new S2C_Hero_Death();
			DB_HERO.DATASET hero = LocalDBManager.DB_HERO.Find(req.HeroID);
			if(hero == null)
			{
				return Fail(res, ErrorCode.Hero_Invalid);
			}
			
			hero.hp = 0;
			// The time of full HP is now plus a regeneration time that depends on the hero's level
			// and reincarnation count; Hero_RebirthByTime waits for it.
			hero.hpFullTimeSec = (int)(Now() + HeroStat.HeroRegenTime(hero.id, hero.lv, hero.reincarnation));
			res.HeroID = hero.id;
			res.HpFullTimeSec = hero.hpFullTimeSec;
			return res;
		}
		
		static S2C_Hero_RebirthByTime Hero_RebirthByTime(C2S_Hero_RebirthByTime req)
		{
			S2C_Hero_RebirthByTime res = new S2C_Hero_RebirthByTime();
			DB_HERO.DATASET hero = LocalDBManager.DB_HERO.Find(req.HeroID);
			// The call is refused only while the expiry is still ahead. A hero with hpFullTimeSec
			// 0 passes and is simply refilled.
			if(hero == null || hero.hpFullTimeSec > Now())
			{
				return Fail(res, ErrorCode.Hero_Invalid);
			}
			
			Rebirth(hero);
			res.HeroID = hero.id;
			res.HP = hero.hp;
			return res;
		}
		
		/// <summary>
		/// Ruby price as PriceChecker.GetRegenPrice: Character_DirectRegen scaled by the time left.
		/// </summary>
		static S2C_Hero_RebirthByRuby Hero_RebirthByRuby(C2S_Hero_RebirthByRuby req)
		{
			S2C_Hero_RebirthByRuby res = new S2C_Hero_RebirthByRuby();
			DB_HERO.DATASET hero = LocalDBManager.DB_HERO.Find(req.HeroID);
			if(hero == null)
			{
				return Fail(res, ErrorCode.Hero_Invalid);
			}
			Data_Config_Price price = DataManager.Data_Config_Price.Find(PriceConfig.Character_DirectRegen);
			// TimePrice gets the expiry, the full regeneration time and the first entry of the
			// Character_DirectRegen price list.
			ErrorCode paid = Pay(PriceType.Ruby, TimePrice(hero.hpFullTimeSec, HeroStat.HeroRegenTime(hero.id, hero.lv, hero.reincarnation), PriceAt(price.Price, 0)));
			if(paid != ErrorCode.Success)
			{
				return Fail(res, paid);
			}
			
			Rebirth(hero);
			res.HeroID = hero.id;
			res.HP = hero.hp;
			res.Ruby = User.ruby;
			return res;
		}
		
		/// <summary>
		/// As StateChecker.CanReincarnationHero: level 99, no reincarnation running and fewer
		/// reincarnations than awakenings. Returns the next reincarnation's data, or null.
		/// </summary>
		static Data_ReincarnationHero NextReincarnation(DB_HERO.DATASET hero)
		{
			// The level must be exactly 99, and reincarnationTimeSec > 0 marks a reincarnation
			// already running.
			if(hero == null || hero.lv != 99 || hero.reincarnationTimeSec > 0)
			{
				return null;
			}
			Data_ReincarnationHero data = DataManager.Data_ReincarnationHero.Find(new TwoKey(hero.id, hero.reincarnation), false);
			// The current step's row must exist, and its Reincarnation_Count must be below the
			// hero's awake count.
			if(data == null || data.Reincarnation_Count >= hero.awake)
			{
				return null;
			}
			// Example: with reincarnation 1 and awake 2, row (id, 1) has Reincarnation_Count 1,
			// which is below 2, so row (id, 2) is returned. The result is null when no further row
			// exists.
			return DataManager.Data_ReincarnationHero.Find(new TwoKey(hero.id, hero.reincarnation + 1), false);
		}
		
		/// <summary>
		/// The hero keeps its HP, as the client does.
		/// </summary>
		static void CompleteReincarnation(DB_HERO.DATASET hero, Data_ReincarnationHero next, int passive)
		{
			hero.reincarnation++;
			// The level drops to the next step's LevelMin, and never below 1.
			hero.lv = Math.Max(1, next.LevelMin);
			// The passive is appended, so the list holds one passive for each reincarnation done.
			hero.reincarnationPassive.Add(passive);
			// Clearing the timer and the selected passive lets NextReincarnation accept the hero
			// again.
			hero.reincarnationTimeSec = 0;
			hero.reincarnationSelectedPassive = 0;
		}
		
		/// <summary>
		/// The hero whose reincarnation runs, with the data of the step it reaches; null when none runs.
		/// </summary>
		static DB_HERO.DATASET ReincarnatingHero(int heroID, out Data_ReincarnationHero next)
		{
			DB_HERO.DATASET hero = LocalDBManager.DB_HERO.Find(heroID);
			// The row looked up is always that of reincarnation + 1, the step a running
			// reincarnation reaches.
			next = hero == null ? null : DataManager.Data_ReincarnationHero.Find(new TwoKey(hero.id, hero.reincarnation + 1), false);
			// Expiry is not checked here; Hero_ReincarnationCompleteByTime compares the timer with
			// Now() itself.
			return next == null || hero.reincarnationTimeSec <= 0 ? null : hero;
		}
		
		static S2C_Hero_ReincarnationByTime Hero_ReincarnationByTime(C2S_Hero_ReincarnationByTime req)
		{
			S2C_Hero_ReincarnationByTime res = new S2C_Hero_ReincarnationByTime();
			DB_HERO.DATASET hero = LocalDBManager.DB_HERO.Find(req.HeroID);
			Data_ReincarnationHero next = NextReincarnation(hero);
			if(next == null)
			{
				return Fail(res, ErrorCode.Hero_Reincarnation_Invalid);
			}
			
			// Only the timer and the chosen passive are stored now; level, count and passive list
			// change at completion.
			hero.reincarnationTimeSec = (int)(Now() + next.DurationSec);
			hero.reincarnationSelectedPassive = req.HeroPassiveID;
			// A hero still waiting on regeneration is refilled when the reincarnation starts.
			if(hero.hpFullTimeSec > 0)
			{
				Rebirth(hero);
			}
			res.HeroID = hero.id;
			res.HeroHP = hero.hp;
			res.ExpiretimeSec = hero.reincarnationTimeSec;
			res.SelectedPassiveSkill = req.HeroPassiveID;
			return res;
		}
		
		static S2C_Hero_ReincarnationByRuby Hero_ReincarnationByRuby(C2S_Hero_ReincarnationByRuby req)
		{
			S2C_Hero_ReincarnationByRuby res = new S2C_Hero_ReincarnationByRuby();
			DB_HERO.DATASET hero = LocalDBManager.DB_HERO.Find(req.HeroID);
			Data_ReincarnationHero next = NextReincarnation(hero);
			if(next == null)
			{
				return Fail(res, ErrorCode.Hero_Reincarnation_Invalid);
			}
			// The immediate path pays Complete_PriceRuby in full; finishing a running
			// reincarnation uses Direct_PriceRuby scaled by the time left.
			ErrorCode paid = Pay(PriceType.Ruby, next.Complete_PriceRuby);
			if(paid != ErrorCode.Success)
			{
				return Fail(res, paid);
			}
			
			CompleteReincarnation(hero, next, req.HeroPassiveID);
			// The HP refill runs after CompleteReincarnation, which does not touch HP.
			if(hero.hpFullTimeSec > 0)
			{
				Rebirth(hero);
			}
			res.HeroID = hero.id;
			res.HeroHP = hero.hp;
			res.ReincarnationCount = hero.reincarnation;
			res.HeroLv = hero.lv;
			res.HeroPassiveID = req.HeroPassiveID;
			res.Ruby = User.ruby;
			return res;
		}
		
		static S2C_Hero_ReincarnationCompleteByTime Hero_ReincarnationCompleteByTime(C2S_Hero_ReincarnationCompleteByTime req)
		{
			S2C_Hero_ReincarnationCompleteByTime res = new S2C_Hero_ReincarnationCompleteByTime();
			Data_ReincarnationHero next;
			DB_HERO.DATASET hero = ReincarnatingHero(req.HeroID, out next);
			// The completion is refused while the expiry is still ahead.
			if(hero == null || hero.reincarnationTimeSec > Now())
			{
				return Fail(res, ErrorCode.Hero_Reincarnation_Invalid);
			}
			
			// The passive is read before CompleteReincarnation clears
			// reincarnationSelectedPassive, so the reply can report it.
			int passive = hero.reincarnationSelectedPassive;
			CompleteReincarnation(hero, next, passive);
			res.HeroID = hero.id;
			res.ReincarnationCount = hero.reincarnation;
			res.HeroLv = hero.lv;
			res.HeroPassiveID = passive;
			return res;
		}
		
		/// <summary>
		/// Ruby price as PriceChecker.GetReincarnationPrice: Direct_PriceRuby scaled by the time left.
		/// </summary>
		static S2C_Hero_ReincarnationCompleteByRuby Hero_ReincarnationCompleteByRuby(C2S_Hero_ReincarnationCompleteByRuby req)
		{
			S2C_Hero_ReincarnationCompleteByRuby res = new S2C_Hero_ReincarnationCompleteByRuby();
			Data_ReincarnationHero next;
			DB_HERO.DATASET hero = ReincarnatingHero(req.HeroID, out next);
			if(hero == null)
			{
				return Fail(res, ErrorCode.Hero_Reincarnation_Invalid);
			}
			// TimePrice gets the expiry, the step's full DurationSec and its Direct_PriceRuby.
			ErrorCode paid = Pay(PriceType.Ruby, TimePrice(hero.reincarnationTimeSec, next.DurationSec, next.Direct_PriceRuby));
			if(paid != ErrorCode.Success)
			{
				return Fail(res, paid);
			}
			
			int passive = hero.reincarnationSelectedPassive;
			CompleteReincarnation(hero, next, passive);
			res.HeroID = hero.id;
			res.ReincarnationCount = hero.reincarnation;
			res.HeroLv = hero.lv;
			res.HeroPassiveID = passive;
			res.Ruby = User.ruby;
			return res;
		}
		
		/// <summary>
		/// As StateChecker.CanAwakeHero: stops at Awake_Count 5, the next step's items are spent.
		/// </summary>
		static S2C_Hero_Awake Hero_Awake(C2S_Hero_Awake req)
		{
			S2C_Hero_Awake res = new S2C_Hero_Awake();
			DB_HERO.DATASET hero = LocalDBManager.DB_HERO.Find(req.HeroID);
			Data_ReincarnationHeroAwake data = hero == null ? null : DataManager.Data_ReincarnationHeroAwake.Find(new TwoKey(hero.id, hero.awake), false);
			Data_ReincarnationHeroAwake next = hero == null ? null : DataManager.Data_ReincarnationHeroAwake.Find(new TwoKey(hero.id, hero.awake + 1), false);
			// Both the current and the next awake row must exist, and the chain stops once the
			// current row's Awake_Count is 5.
			if(data == null || next == null || data.Awake_Count == 5)
			{
				return Fail(res, ErrorCode.Hero_Invalid);
			}
			// The items checked and spent are those of the next step's row.
			if(CountItem(next.ItemId) < next.ItemCount)
			{
				return Fail(res, ErrorCode.Item_Invalid);
			}
			
			res.ItemInfo = TakeItem(next.ItemId, next.ItemCount);
			hero.awake++;
			res.HeroID = hero.id;
			res.AwakeCountTotal = hero.awake;
			return res;
		}
		
		/// <summary>
		/// As StateChecker.CanEnchantEquipment, plus the next grade's coin price.
		/// </summary>
		static S2C_Hero_EquipmentEnchant Hero_EquipmentEnchant(C2S_Hero_EquipmentEnchant req)
		{
			S2C_Hero_EquipmentEnchant res = new S2C_Hero_EquipmentEnchant();
			DB_HERO.DATASET hero = LocalDBManager.DB_HERO.Find(req.HeroID);
			// EquipID must be a key of the hero's equipList.
			if(hero == null || hero.equipList.ContainsKey(req.EquipID) == false)
			{
				return Fail(res, ErrorCode.Hero_Equip_Invalid);
			}
			DB_HERO.DATASET.EQUIPINFO equip = hero.equipList[req.EquipID];
			Data_EnchantEquipment data = DataManager.Data_EnchantEquipment.Find(new TwoKey(equip.id, equip.enchant), false);
			Data_EnchantEquipment next = DataManager.Data_EnchantEquipment.Find(new TwoKey(equip.id, equip.enchant + 1), false);
			// The setting is a comma list of enchant limits, one for each promotion step, indexed
			// by hero.equipPromotion.
			string[] promotionList = GameSettingValue(GameSetting.EquipmentPromotion_Count).Split(',');
			int limitGrade;
			// Example: with "10,20,30" and equipPromotion 1, the limit is 20, so an enchant to 21
			// is refused until the next promotion. The equipment's MaxGrade is a further stop.
			if(data == null || next == null || data.Grade == data.MaxGrade || promotionList.Length <= hero.equipPromotion
				|| int.TryParse(promotionList[hero.equipPromotion], out limitGrade) == false || limitGrade < equip.enchant + 1)
			{
				return Fail(res, ErrorCode.Hero_Equip_Invalid);
			}
			// All material counts are checked before the coin is paid and before any item is
			// taken.
			for(int i = 0; i < next.Count; i++)
			{
				if(CountItem(next.ItemId[i]) < next.ItemCount[i])
				{
					return Fail(res, ErrorCode.Item_Invalid);
				}
			}
			ErrorCode paid = Pay(PriceType.Coin, next.PriceCoin);
			if(paid != ErrorCode.Success)
			{
				return Fail(res, paid);
			}
			
			for(int i = 0; i < next.Count; i++)
			{
				// Only non-null TakeItem results are added to the reply.
				ItemInfo used = TakeItem(next.ItemId[i], next.ItemCount[i]);
				if(used != null)
				{
					res.ItemInfoList.Add(used);
				}
			}
			equip.enchant++;
			hero.Daily_EquipmentEnchantCount++;
			res.HeroID = hero.id;
			res.EquipID = equip.id;
			res.EnchantGrade = equip.enchant;
			res.Coin = User.coin;
			res.Daily_EquipmentEnchantCount = CustomFunctions.GetHeroDailyEnchantEquipCount();
			return res;
		}
		
		/// <summary>
		/// As StateChecker.CanEquipPromotion: every equipment at the step's limit, up to step 5, for the
		/// step's coin price.
		/// </summary>
		static S2C_Hero_EquipmentPromotion Hero_EquipmentPromotion(C2S_Hero_EquipmentPromotion req)
		{
			S2C_Hero_EquipmentPromotion res = new S2C_Hero_EquipmentPromotion();
			DB_HERO.DATASET hero = LocalDBManager.DB_HERO.Find(req.HeroID);
			string[] promotionList = GameSettingValue(GameSetting.EquipmentPromotion_Count).Split(',');
			// The length check comes before the list is indexed, and step 5 is the last promotion.
			if(hero == null || promotionList.Length <= hero.equipPromotion || hero.equipPromotion == 5)
			{
				return Fail(res, ErrorCode.Hero_Equip_Invalid);
			}
			int limitGrade = int.Parse(promotionList[hero.equipPromotion]);
			// Every equipment of the hero must have reached the current step's limit. Example:
			// with "10,20" at step 0, each enchant must be at least 10.
			foreach(DB_HERO.DATASET.EQUIPINFO equip in hero.equipList.Values)
			{
				if(equip.enchant < limitGrade)
				{
					return Fail(res, ErrorCode.Hero_Equip_Invalid);
				}
			}
			Data_Config_Price price = DataManager.Data_Config_Price.Find(PriceConfig.Equipment_Promotion);
			// The coin price is picked by the current promotion step, before it is raised.
			ErrorCode paid = Pay(PriceType.Coin, PriceAt(price.Price, hero.equipPromotion));
			if(paid != ErrorCode.Success)
			{
				return Fail(res, paid);
			}
			
			hero.equipPromotion++;
			res.HeroID = hero.id;
			res.EquipPromotionIndex = hero.equipPromotion;
			res.Coin = User.coin;
			return res;
		}
		
		/// <summary>
		/// Swaps a deck slot's hero with a warehouse hero; the hero leaving keeps the HP sent and refills
		/// by time.
		/// </summary>
		static S2C_Hero_Change Hero_Change(C2S_Hero_Change req)
		{
			S2C_Hero_Change res = new S2C_Hero_Change();
			DB_DECK.DATASET deck = FindDeck(req.DeckID);
			// DeckHeroSlot must index the deck's heros array.
			if(deck == null || req.DeckHeroSlot < 0 || req.DeckHeroSlot >= deck.heros.Length)
			{
				return Fail(res, ErrorCode.Deck_Invalid);
			}
			DB_HERO.DATASET incoming = LocalDBManager.DB_HERO.Find(req.WarehouseHeroID);
			// A WarehouseHeroID of 0 or less empties the slot; a positive id must be an owned
			// hero.
			if(req.WarehouseHeroID > 0 && incoming == null)
			{
				return Fail(res, ErrorCode.Hero_Invalid);
			}
			// The incoming hero is refused if it sits in any deck, including this one.
			foreach(DB_DECK.DATASET other in LocalDBManager.DB_DECK.dataList.Values)
			{
				if(req.WarehouseHeroID > 0 && other.HeroSlotID(req.WarehouseHeroID) >= 0)
				{
					return Fail(res, ErrorCode.Hero_Invalid);
				}
			}
			
			DB_HERO.DATASET outgoing = LocalDBManager.DB_HERO.Find(deck.heros[req.DeckHeroSlot]);
			if(outgoing != null)
			{
				// The HP sent by the client is clamped to between 0 and the hero's max HP.
				outgoing.hp = Math.Max(0, Math.Min(req.DeckHeroHP, HeroMaxHP(outgoing.id)));
				// A hero leaving below max HP gets a regeneration expiry from CalcHpFullTimeSec; a
				// full hero gets 0.
				outgoing.hpFullTimeSec = outgoing.hp < HeroMaxHP(outgoing.id) ? (int)(Now() + CustomFunctions.CalcHpFullTimeSec(outgoing.id)) : 0;
				res.WarehouseHeroID = outgoing.id;
				res.WarehouseHeroHpFullTimeSec = outgoing.hpFullTimeSec;
			}
			deck.heros[req.DeckHeroSlot] = req.WarehouseHeroID;
			if(incoming != null)
			{
				// The incoming hero's HP is read through CustomFunctions.GetHero, not from the DB
				// row.
				res.DeckHeroHP = CustomFunctions.GetHero(incoming.id).HP;
			}
			
			res.DeckID = req.DeckID;
			res.DeckHeroSlotID = req.DeckHeroSlot;
			res.DeckHeroID = req.WarehouseHeroID;
			return res;
		}
		
		static S2C_Tactic_Create Tactic_Create(C2S_Tactic_Create req)
		{
			S2C_Tactic_Create res = new S2C_Tactic_Create();
			Data_SkillTactic data = DataManager.Data_SkillTactic.Find(req.ItemId, false);
			// The tactic id is also the key of its data row, and an owned tactic is refused.
			if(data == null || LocalDBManager.DB_TACTIC.dataList.ContainsKey(req.ItemId))
			{
				return Fail(res, ErrorCode.Tactic_Invalid);
			}
			if(CountItem(data.ItemID) < data.ItemCount)
			{
				return Fail(res, ErrorCode.Item_Invalid);
			}
			
			res.Item = TakeItem(data.ItemID, data.ItemCount);
			CustomFunctions.AddTactic(req.ItemId);
			res.Tactic = CustomFunctions.GetTactic(req.ItemId);
			return res;
		}
		
		static S2C_Tactic_Change Tactic_Change(C2S_Tactic_Change req)
		{
			S2C_Tactic_Change res = new S2C_Tactic_Change();
			int[] slots = LocalDBManager.DB_TACTIC.equipTactics;
			// A slot outside the equipTactics array is refused. An InvenTacticID of 0 or less
			// clears the slot; a positive id must be an owned tactic.
			if(req.EquipTacticSlot < 0 || req.EquipTacticSlot >= slots.Length
				|| (req.InvenTacticID > 0 && LocalDBManager.DB_TACTIC.dataList.ContainsKey(req.InvenTacticID) == false))
			{
				return Fail(res, ErrorCode.Tactic_Invalid);
			}
			
			// slots refers to DB_TACTIC's own array, so this write changes the stored equipment.
			slots[req.EquipTacticSlot] = req.InvenTacticID;
			res.EquipTacticSlot = req.EquipTacticSlot;
			res.InvenTacticID = req.InvenTacticID;
			res.EquipTacticId = req.InvenTacticID;
			return res;
		}
		
		/// <summary>
		/// As StateChecker.CanLevelUpTactic: no research running, below max level, the fragments (item id
		/// = tactic id) are spent.
		/// </summary>
		static S2C_Tactic_LevelUpStart Tactic_LevelUpStart(C2S_Tactic_LevelUpStart req)
		{
			S2C_Tactic_LevelUpStart res = new S2C_Tactic_LevelUpStart();
			DB_TACTIC.DATASET tactic = LocalDBManager.DB_TACTIC.dataList.ContainsKey(req.TacticID) ? LocalDBManager.DB_TACTIC.dataList[req.TacticID] : null;
			Data_LvStatTacticSkill next = tactic == null ? null : LvStatCalculator.Data_LvStatTacticSkill(tactic.id, tactic.lv + 1);
			// lvUpCompleteTimeSec > 0 marks research already running.
			if(next == null || tactic.lvUpCompleteTimeSec > 0 || next.MaxLv <= tactic.lv)
			{
				return Fail(res, ErrorCode.Tactic_Invalid);
			}
			// The fragments are the item whose id equals the tactic id.
			if(CountItem(tactic.id) < next.Research_ByFragment)
			{
				return Fail(res, ErrorCode.Item_Invalid);
			}
			
			TakeItem(tactic.id, next.Research_ByFragment);
			// The level rises only at completion; until then this expiry marks the research as
			// running.
			tactic.lvUpCompleteTimeSec = (int)(Now() + next.ResearchTime);
			res.TacticID = tactic.id;
			res.LevelUpCompleteTimeSec = tactic.lvUpCompleteTimeSec;
			res.ItemRemainCount = CountItem(tactic.id);
			return res;
		}
		
		static DB_TACTIC.DATASET ResearchingTactic(int tacticID)
		{
			DB_TACTIC.DATASET tactic = LocalDBManager.DB_TACTIC.dataList.ContainsKey(tacticID) ? LocalDBManager.DB_TACTIC.dataList[tacticID] : null;
			// Only a tactic with research running is returned, so the completion handlers refuse
			// idle tactics.
			return tactic != null && tactic.lvUpCompleteTimeSec > 0 ? tactic : null;
		}
		
		static void CompleteTactic(DB_TACTIC.DATASET tactic)
		{
			tactic.lv++;
			tactic.lvUpCompleteTimeSec = 0;
			tactic.Daily_TacticLevelUp++;
		}
		
		static S2C_Tactic_LevelUpCompleteByTime Tactic_LevelUpCompleteByTime(C2S_Tactic_LevelUpCompleteByTime req)
		{
			S2C_Tactic_LevelUpCompleteByTime res = new S2C_Tactic_LevelUpCompleteByTime();
			DB_TACTIC.DATASET tactic = ResearchingTactic(req.TacticID);
			if(tactic == null || tactic.lvUpCompleteTimeSec > Now())
			{
				return Fail(res, ErrorCode.Tactic_Invalid);
			}
			
			CompleteTactic(tactic);
			res.TacticID = tactic.id;
			res.TacticLv = tactic.lv;
			res.Daily_TacticLevelUp = CustomFunctions.GetTacticDailyLevelUpCount();
			return res;
		}
		
		/// <summary>
		/// Ruby price as PriceChecker.GetTacticReserachPrice: Research_CompleteRuby scaled by the time left.
		/// </summary>
		static S2C_Tactic_LevelUpCompleteByRuby Tactic_LevelUpCompleteByRuby(C2S_Tactic_LevelUpCompleteByRuby req)
		{
			S2C_Tactic_LevelUpCompleteByRuby res = new S2C_Tactic_LevelUpCompleteByRuby();
			DB_TACTIC.DATASET tactic = ResearchingTactic(req.TacticID);
			if(tactic == null)
			{
				return Fail(res, ErrorCode.Tactic_Invalid);
			}
			// The row is that of lv + 1, since the level is raised only in CompleteTactic.
			Data_LvStatTacticSkill next = LvStatCalculator.Data_LvStatTacticSkill(tactic.id, tactic.lv + 1);
			ErrorCode paid = Pay(PriceType.Ruby, TimePrice(tactic.lvUpCompleteTimeSec, next.ResearchTime, next.Research_CompleteRuby));
			if(paid != ErrorCode.Success)
			{
				return Fail(res, paid);
			}
			
			CompleteTactic(tactic);
			res.TacticID = tactic.id;
			res.TacticLv = tactic.lv;
			res.Ruby = User.ruby;
			res.Daily_TacticLevelUp = CustomFunctions.GetTacticDailyLevelUpCount();
			return res;
		}
		
		/// <summary>
		/// A rune goes into the slot of its direction; a rune already there is destroyed.
		/// </summary>
		static S2C_Rune_TablePush Rune_TablePush(C2S_Rune_TablePush req)
		{
			S2C_Rune_TablePush res = new S2C_Rune_TablePush();
			DB_HERO.DATASET hero = LocalDBManager.DB_HERO.Find(req.HeroID);
			DB_ITEM.DATASET rune = LocalDBManager.DB_ITEM.Find(req.RuneSN);
			if(hero == null)
			{
				return Fail(res, ErrorCode.Hero_Invalid);
			}
			// The rune must have stats and not be on a hero (HeroID 0), and its Direction must
			// index the hero's runes array.
			if(rune == null || rune.StatInfoList.Count == 0 || rune.HeroID != 0 || rune.Direction < 0 || rune.Direction >= hero.runes.Length)
			{
				return Fail(res, ErrorCode.Rune_Invalid);
			}
			
			long replaced = hero.runes[rune.Direction];
			// A rune already in that slot is removed from DB_ITEM entirely, not returned to the
			// bag.
			if(replaced != 0)
			{
				LocalDBManager.DB_ITEM.Remove(replaced);
			}
			hero.runes[rune.Direction] = rune.sn;
			// The slot and the rune's HeroID are both set, so Rune_TablePush later refuses the
			// rune and Item_Sell refuses to sell it.
			rune.HeroID = hero.id;
			res.HeroID = hero.id;
			res.RuneSN = rune.sn;
			res.RemoveRuneSN = replaced;
			return res;
		}
		
		/// <summary>
		/// Takes a rune out of a hero and destroys it.
		/// </summary>
		static S2C_Rune_TableRemove Rune_TableRemove(C2S_Rune_TableRemove req)
		{
			S2C_Rune_TableRemove res = new S2C_Rune_TableRemove();
			DB_HERO.DATASET hero = LocalDBManager.DB_HERO.Find(req.HeroID);
			// An sn of 0 stands for an empty slot and is refused; the sn must be in the hero's
			// runes.
			if(hero == null || req.RuneSN == 0 || Array.IndexOf(hero.runes, req.RuneSN) < 0)
			{
				return Fail(res, ErrorCode.Rune_Invalid);
			}
			
			hero.RemoveRune(req.RuneSN);
			LocalDBManager.DB_ITEM.Remove(req.RuneSN);
			res.HeroID = hero.id;
			// SlotId is echoed from the request and is not checked against the slot the rune was
			// found in.
			res.SlotId = req.SlotId;
			res.RuneSN = req.RuneSN;
			return res;
		}
		
		/// <summary>
		/// Takes a rune out of a hero back into the bag for the RuneTable_Pop price.
		/// </summary>
		static S2C_Rune_TablePop Rune_TablePop(C2S_Rune_TablePop req)
		{
			S2C_Rune_TablePop res = new S2C_Rune_TablePop();
			DB_HERO.DATASET hero = LocalDBManager.DB_HERO.Find(req.HeroID);
			// The slot must be in range and hold a rune (non-zero sn).
			if(hero == null || req.SlotId < 0 || req.SlotId >= hero.runes.Length || hero.runes[req.SlotId] == 0)
			{
				return Fail(res, ErrorCode.Rune_Invalid);
			}
			Data_Config_Price price = DataManager.Data_Config_Price.Find(PriceConfig.RuneTable_Pop);
			ErrorCode paid = Pay(price.PriceType, PriceAt(price.Price, 0));
			if(paid != ErrorCode.Success)
			{
				return Fail(res, paid);
			}
			
			long sn = hero.runes[req.SlotId];
			hero.runes[req.SlotId] = 0;
			DB_ITEM.DATASET rune = LocalDBManager.DB_ITEM.Find(sn);
			if(rune != null)
			{
				// Resetting HeroID returns the rune to the bag, so it can be pushed or sold again.
				rune.HeroID = 0;
			}
			res.HeroID = hero.id;
			res.SlotId = req.SlotId;
			res.SN = sn;
			res.Coin = User.coin;
			return res;
		}
		
		/// <summary>
		/// Sells count of a stack for the table's Resell price each; the reply holds the stack's new
		/// count.
		/// </summary>
		static S2C_Item_Sell Item_Sell(C2S_Item_Sell req)
		{
			S2C_Item_Sell res = new S2C_Item_Sell();
			DB_ITEM.DATASET item = LocalDBManager.DB_ITEM.Find(req.SN);
			// The item must match its id and sit on no hero, and the count must lie between 1 and
			// the stack's count.
			if(item == null || item.id != req.ItemID || item.HeroID != 0 || req.ItemCount <= 0 || req.ItemCount > item.count)
			{
				return Fail(res, ErrorCode.Item_Invalid);
			}
			Data_Item data = DataManager.GetItem<Data_Item>(new TwoKey(item.id, item.grade));
			if(data == null)
			{
				return Fail(res, ErrorCode.Item_Invalid);
			}
			
			// Example: Resell 50 and ItemCount 3 add 150 coin.
			User.coin += data.Resell * req.ItemCount;
			CustomFunctions.RemoveItemBySn(item.sn, req.ItemCount);
			// Math.Max keeps the reported count from going below zero.
			res.Info = new ItemInfo() { ID = item.id, Grade = item.grade, SN = item.sn, Count = Math.Max(0, item.count) };
			res.Coin = User.coin;
			return res;
		}
	}
}
