/*
 * Handles quests, treasure gambles, shops, purchases, mail, login events and development cheats
 * against LocalDBManager and User. Cash purchases take two calls: a DevelopPayload request hands
 * out a payload kept in _Payloads, and the purchase call must then bring a receipt containing it.
 * A treasure roll can be held in Treasure_Info until Treasure_FirstConfirm or
 * Treasure_SecondGamble releases it. NewMail feeds MailList from Event_Login and Event_Review, and
 * Mail_AcceptGift pays the mail out and removes it. Most item grants pass through GrantItems,
 * which repeats a grant until the full count is given.
 */
using System;
using System.Collections.Generic;
using ExcelData;
using LocalDB;
using NetCommon.Cheat;

namespace NetCommon
{
	//퀘스트, 보물, 상점, 결제, 아레나, 이벤트, 치트
	public static partial class LocalLogic_Game
	{
		/// <summary>
		/// Payloads handed out for cash purchases (payload, package or monthly shop id) and the ones
		/// already paid; kept while the program runs.
		/// </summary>
		static Dictionary<string, int> _Payloads = new Dictionary<string, int>();
		/// <summary>
		/// CheckReceipt adds a payload here on success; HashSet.Add returns false for a payload
		/// already present, which gives Receipt_Already.
		/// </summary>
		static HashSet<string> _PaidPayloads = new HashSet<string>();
		
		/// <summary>
		/// A quest not yet in its complete list, valid and within the summoner level, is recorded there
		/// and its Data_QuestReward (same id as the quest) is paid into the reply's fields.
		/// </summary>
		static ErrorCode CompleteQuest(int questID, List<int> completeList, bool valid, int limitSummonerLv, List<ItemInfo> items, out int exp)
		{
			exp = 0;
			if(completeList.Contains(questID))
			{
				// The complete list is checked first, so a finished quest reports
				// Quest_Already_Complete even when it is no longer valid.
				return ErrorCode.Quest_Already_Complete;
			}
			if(valid == false)
			{
				return ErrorCode.Quest_Invalid;
			}
			// A limit of 0, used when no data row exists, always passes.
			if(limitSummonerLv > SummonerLv())
			{
				return ErrorCode.Not_Enough_SummonerLv;
			}
			// The quest is recorded before the reward lookup, so a quest without a reward row
			// still completes with no payout.
			completeList.Add(questID);
			Data_QuestReward reward = DataManager.Data_QuestReward.Find(questID, false);
			if(reward == null)
			{
				return ErrorCode.Success;
			}
			// exp is set only when a reward row exists; otherwise it stays 0 for the reply.
			exp = reward.SummonerExp;
			User.exp += reward.SummonerExp;
			User.coin += reward.Coin;
			User.ruby += reward.Ruby;
			User.normalHammer += reward.NormalHammer;
			User.advancedHammer += reward.AdvancedHammer;
			GrantAll(items, reward.ItemID, reward.Grade, reward.ItemCount, reward.Count);
			return ErrorCode.Success;
		}
		
		/// <summary>
		/// A running quest is completed once: it moves to the complete list, pays its reward and opens
		/// the quests it names.
		/// </summary>
		static S2C_Quest_Complete Quest_Complete(C2S_Quest_Complete req)
		{
			S2C_Quest_Complete res = new S2C_Quest_Complete();
			DB_QUEST quests = LocalDBManager.DB_QUEST;
			Data_QuestBase data = DataManager.DB_Quest.Find(req.Id, false);
			int exp;
			// A quest is valid only if it has a table row and is in the running list.
			ErrorCode done = CompleteQuest(req.Id, quests.completeList, data != null && quests.dataList.ContainsKey(req.Id), data == null ? 0 : data.LimitSummonerLv, res.RewardItemList, out exp);
			if(done != ErrorCode.Success)
			{
				return Fail(res, done);
			}
			
			// data is non-null here, because a missing row makes CompleteQuest fail.
			quests.dataList.Remove(req.Id);
			if(string.IsNullOrEmpty(data.OpenQuestIdList) == false)
			{
				foreach(string text in data.OpenQuestIdList.Split(','))
				{
					int openID;
					// Entries that are not numbers, not positive, already running or already
					// complete are skipped, so each quest opens at most once.
					if(int.TryParse(text, out openID) && openID > 0 && quests.dataList.ContainsKey(openID) == false && quests.completeList.Contains(openID) == false)
					{
						quests.dataList.Add(openID, new DB_QUEST.DATASET() { id = openID });
						res.NewQuestIDList.Add(new QuestInfo() { ID = openID });
					}
				}
			}
			
			res.Id = req.Id;
			res.SummonerExp = exp;
			res.Coin = User.coin;
			res.Ruby = User.ruby;
			res.NormalHammer = User.normalHammer;
			res.AdvancedHammer = User.advancedHammer;
			return res;
		}
		
		static S2C_Quest_Complete_Daily Quest_Complete_Daily(C2S_Quest_Complete_Daily req)
		{
			S2C_Quest_Complete_Daily res = new S2C_Quest_Complete_Daily();
			Data_QuestDaily data = DataManager.Data_QuestDaily.Find(req.Id, false);
			int exp;
			// Daily quests need only a table row; there is no running list, and completion goes to
			// dailyCompleteList.
			ErrorCode done = CompleteQuest(req.Id, LocalDBManager.DB_QUEST.dailyCompleteList, data != null, data == null ? 0 : data.LimitSummonerLv, res.RewardItemList, out exp);
			if(done != ErrorCode.Success)
			{
				return Fail(res, done);
			}
			
			res.Id = req.Id;
			res.SummonerExp = exp;
			res.Coin = User.coin;
			res.Ruby = User.ruby;
			res.NormalHammer = User.normalHammer;
			res.AdvancedHammer = User.advancedHammer;
			return res;
		}
		
		/// <summary>
		/// Rolls RewardItemCount items from the rows of the treasure's group: one row a draw (in turn),
		/// one entry of the row by its Per weight, a count between CountMin and CountMax.
		/// </summary>
		static List<ItemInfo> RollTreasure(Data_TreasureSetting setting)
		{
			List<Data_TreasureItemList> rows = new List<Data_TreasureItemList>();
			// Every row of the table is enumerated and filtered by the treasure's RewardGroupId.
			System.Collections.IDictionaryEnumerator enumer = DataManager.Data_TreasureItemList.GetEnumerator();
			while(enumer.MoveNext())
			{
				Data_TreasureItemList row = enumer.Value as Data_TreasureItemList;
				if(row != null && row.GroupId == setting.RewardGroupId)
				{
					rows.Add(row);
				}
			}
			// Sorting by OrderId fixes the order in which the draws walk the rows.
			rows.Sort((a, b) => a.OrderId.CompareTo(b.OrderId));
			
			List<ItemInfo> items = new List<ItemInfo>();
			System.Random rand = new System.Random();
			for(int draw = 0; rows.Count > 0 && draw < setting.RewardItemCount; draw++)
			{
				// The draws cycle through the rows. Example: with 3 rows and RewardItemCount 5,
				// the rows used are 0, 1, 2, 0, 1.
				Data_TreasureItemList row = rows[draw % rows.Count];
				if(row.ItemSlot > 0)
				{
					// DrawByWeight picks an index below ItemSlot by the Per weights; a row with
					// ItemSlot 0 gives no item for its draw.
					int i = DrawByWeight(rand, row.Per, row.ItemSlot);
					// The upper bound of Random.Next is exclusive, hence the + 1. A CountMax below
					// CountMin yields CountMin.
					items.Add(new ItemInfo() { ID = row.Item[i], Grade = row.Grade[i], Count = rand.Next(row.CountMin[i], Math.Max(row.CountMin[i], row.CountMax[i]) + 1) });
				}
			}
			return items;
		}
		
		/// <summary>
		/// Grants each item times over; a rune does not stack, so each is granted on its own.
		/// </summary>
		static List<ItemInfo> GrantItems(List<ItemInfo> items, int times)
		{
			List<ItemInfo> granted = new List<ItemInfo>();
			foreach(ItemInfo item in items)
			{
				// The total is Count times times. Example: Count 5 and times 2 ask for 10, and a
				// grant that returns Count 10 ends the loop in one pass.
				for(int left = item.Count * times; left > 0; )
				{
					ItemInfo info = Grant(item.ID, item.Grade, left);
					if(info == null)
					{
						// A null grant stops this item; the granted list holds only what was
						// added.
						break;
					}
					granted.Add(info);
					left -= info.Count;
				}
			}
			return granted;
		}
		
		/// <summary>
		/// A free treasure uses a daily free count and its cool time; the others are paid by their price
		/// type. With the DoubleChance roll the items are held until Confirm or SecondGamble.
		/// </summary>
		static S2C_Treasure_FirstGamble Treasure_FirstGamble(C2S_Treasure_FirstGamble req)
		{
			S2C_Treasure_FirstGamble res = new S2C_Treasure_FirstGamble();
			Treasure_Info info = LocalDBManager.DB_ITEM.Treasure_Info;
			Data_TreasureSetting setting = DataManager.Data_TreasureSetting.Find(req.TreasureId, false);
			// A non-zero TreasureId means a roll is still held, and no new gamble starts until it
			// is resolved.
			if(setting == null || info.TreasureId != 0)
			{
				return Fail(res, ErrorCode.Treasure_Invalid);
			}
			
			if(setting.PriceType == PriceType.Free)
			{
				bool normal = setting.TreasureType == DataDefine.TreasureType.Normal;
				int count = normal ? info.FreeNormalTreasureCount : info.FreeAdvancedTreasureCount;
				long expire = normal ? info.FreeNormalTreasureExpireTimeSec : info.FreeAdvancedTreasureExpireTimeSec;
				// The free count is checked before the cool time, and both are spent only after
				// they pass.
				if(count <= 0)
				{
					return Fail(res, ErrorCode.Treasure_Free_Limit_Count);
				}
				if(expire > Now())
				{
					return Fail(res, ErrorCode.Treasure_Free_Progress_CoolTime);
				}
				// The next free use of this type waits Time_Treasure_FreeCool seconds.
				long next = Now() + GameSettingSec(GameSetting.Time_Treasure_FreeCool);
				if(normal)
				{
					info.FreeNormalTreasureCount--;
					info.FreeNormalTreasureExpireTimeSec = next;
				}
				else
				{
					info.FreeAdvancedTreasureCount--;
					info.FreeAdvancedTreasureExpireTimeSec = next;
				}
			}
			else
			{
				ErrorCode paid = Pay(setting.PriceType, setting.Price);
				if(paid != ErrorCode.Success)
				{
					return Fail(res, paid);
				}
			}
			
			List<ItemInfo> items = RollTreasure(setting);
			// Random.Next(0, 100) gives 0 to 99. Example: DoubleChance 30 holds the roll in 30 of
			// 100 cases.
			res.IsDoubleChance = new System.Random().Next(0, 100) < setting.DoubleChance;
			if(res.IsDoubleChance)
			{
				// Held items are shown in the reply but not granted until the hold is resolved.
				info.TreasureId = setting.Id;
				info.TreasureBonusList_Item = items;
				res.RewardItemList = items;
			}
			else
			{
				res.RewardItemList = GrantItems(items, 1);
			}
			info.DailyTryCount++;
			info.TotalTryCount++;
			// The try counts are mirrored into DB_ITEM's own fields.
			LocalDBManager.DB_ITEM.DailyTreasureCount = info.DailyTryCount;
			LocalDBManager.DB_ITEM.TotalTreasureCount = info.TotalTryCount;
			
			res.TreasureID = setting.Id;
			res.Coin = User.coin;
			res.Ruby = User.ruby;
			res.NormalHammer = User.normalHammer;
			res.AdvancedHammer = User.advancedHammer;
			res.FreeNormalTreasureCount = info.FreeNormalTreasureCount;
			res.FreeAdvancedTreasureCount = info.FreeAdvancedTreasureCount;
			res.FreeNormalTreasureExpireTimeSec = info.FreeNormalTreasureExpireTimeSec;
			res.FreeAdvancedTreasureExpireTimeSec = info.FreeAdvancedTreasureExpireTimeSec;
			res.DailyTryCount = info.DailyTryCount;
			res.TotalTryCount = info.TotalTryCount;
			return res;
		}
		
		/// <summary>
		/// Pays the held items times over and lets the treasure go.
		/// </summary>
		static List<ItemInfo> GrantHeldTreasure(Treasure_Info info, int times)
		{
			List<ItemInfo> items = GrantItems(info.TreasureBonusList_Item, times);
			// Clearing TreasureId lets Treasure_FirstGamble start again.
			info.TreasureId = 0;
			info.TreasureBonusList_Item = new List<ItemInfo>();
			return items;
		}
		
		/// <summary>
		/// Takes the held items as they are.
		/// </summary>
		static S2C_Treasure_FirstConfirm Treasure_FirstConfirm(C2S_Treasure_FirstConfirm req)
		{
			S2C_Treasure_FirstConfirm res = new S2C_Treasure_FirstConfirm();
			Treasure_Info info = LocalDBManager.DB_ITEM.Treasure_Info;
			// A TreasureId of 0 means nothing is held, and the request must name the held
			// treasure.
			if(info.TreasureId == 0 || info.TreasureId != req.TreasureID)
			{
				return Fail(res, ErrorCode.Treasure_Temp_Item_Invalid);
			}
			
			res.TreasureID = info.TreasureId;
			res.RewardItemList = GrantHeldTreasure(info, 1);
			return res;
		}
		
		/// <summary>
		/// Gambles the held items: DoubleChanceSuccess percent doubles them, otherwise they are lost (the
		/// client shows a failure for an empty list).
		/// </summary>
		static S2C_Treasure_SecondGamble Treasure_SecondGamble(C2S_Treasure_SecondGamble req)
		{
			S2C_Treasure_SecondGamble res = new S2C_Treasure_SecondGamble();
			Treasure_Info info = LocalDBManager.DB_ITEM.Treasure_Info;
			Data_TreasureSetting setting = DataManager.Data_TreasureSetting.Find(info.TreasureId, false);
			if(setting == null || info.TreasureId != req.TreasureID)
			{
				return Fail(res, ErrorCode.Treasure_Temp_Item_Invalid);
			}
			
			// DoubleChanceSuccess is a percent, in the same way as DoubleChance.
			bool success = new System.Random().Next(0, 100) < setting.DoubleChanceSuccess;
			res.TreasureID = info.TreasureId;
			// On success each held count is doubled through GrantItems(..., 2); on failure nothing
			// is granted.
			res.RewardItemList = success ? GrantHeldTreasure(info, 2) : new List<ItemInfo>();
			// The hold is also cleared here, so a failed gamble releases the treasure as a success
			// does.
			info.TreasureId = 0;
			info.TreasureBonusList_Item = new List<ItemInfo>();
			return res;
		}
		
		/// <summary>
		/// Shop 1 is the normal shop, any other id the camp event shop.
		/// </summary>
		static ShopItemInfo NewShopItemInfo(ShopType type)
		{
			// The first row of the requested type in enumeration order is used.
			System.Collections.IDictionaryEnumerator enumer = DataManager.Data_ShopInfo.GetEnumerator();
			while(enumer.MoveNext())
			{
				Data_ShopInfo shop = enumer.Value as Data_ShopInfo;
				if(shop == null || shop.ShopType != type)
				{
					continue;
				}
				// A null list becomes one empty entry, and one entry of the comma list is then
				// picked at random.
				string[] lists = (shop.ShopItemList ?? string.Empty).Split(',');
				ShopItemInfo info = new ShopItemInfo();
				info.ShopID = shop.Id;
				int.TryParse(lists[new System.Random().Next(0, lists.Length)], out info.s2);
				return info;
			}
			return null;
		}
		
		static S2C_Shop_RefreshGoodsList_By_Time Shop_RefreshGoodsList_By_Time()
		{
			S2C_Shop_RefreshGoodsList_By_Time res = new S2C_Shop_RefreshGoodsList_By_Time();
			// This refresh is free and leaves ShopNormalRefreshCount as it is.
			ShopItemInfo info = NewShopItemInfo(ShopType.Normal);
			if(info == null)
			{
				return Fail(res, ErrorCode.Store_Invalid);
			}
			LocalDBManager.DB_ITEM.ShopItemInfoNormal = info;
			res.ShopItemInfo = info;
			return res;
		}
		
		/// <summary>
		/// A paid refresh of the normal shop; the price list is indexed by today's refresh count.
		/// </summary>
		static S2C_Shop_RefreshGoodsList Shop_RefreshGoodsList()
		{
			S2C_Shop_RefreshGoodsList res = new S2C_Shop_RefreshGoodsList();
			ShopItemInfo info = NewShopItemInfo(ShopType.Normal);
			if(info == null)
			{
				return Fail(res, ErrorCode.Store_Invalid);
			}
			Data_ShopInfo shop = DataManager.Data_ShopInfo.Find(info.ShopID);
			// The price list is indexed by today's refresh count. Example: the first paid refresh
			// of the day pays entry 0.
			ErrorCode paid = Pay(shop.RefreshPriceType, PriceAt(shop.RefreshPrice, LocalDBManager.DB_ITEM.ShopNormalRefreshCount));
			if(paid != ErrorCode.Success)
			{
				return Fail(res, paid);
			}
			
			// The count rises only after a successful payment.
			LocalDBManager.DB_ITEM.ShopNormalRefreshCount++;
			LocalDBManager.DB_ITEM.ShopItemInfoNormal = info;
			res.ShopItemInfo = info;
			res.Ruby = User.ruby;
			res.RefreshCount = LocalDBManager.DB_ITEM.ShopNormalRefreshCount;
			return res;
		}
		
		static S2C_Shop_BuyGoods Shop_BuyGoods(C2S_Shop_BuyGoods req)
		{
			S2C_Shop_BuyGoods res = new S2C_Shop_BuyGoods();
			// A ShopId that matches the normal shop picks it; any other id picks the camp shop,
			// and the id is checked against that shop below.
			ShopItemInfo info = req.ShopId == LocalDBManager.DB_ITEM.ShopItemInfoNormal.ShopID ? LocalDBManager.DB_ITEM.ShopItemInfoNormal : LocalDBManager.DB_ITEM.ShopItemInfoCamp;
			// Until the first buy the normal shop sells the tutorial's list 1000, as the client shows it.
			bool first = info == LocalDBManager.DB_ITEM.ShopItemInfoNormal && LocalDBManager.DB_ITEM.ShopBuyCount == 0;
			Data_ShopItemList list = DataManager.Data_ShopItemList.Find(first ? 1000 : info.ShopItemListID, false);
			// The slot index must fall within the chosen list's ItemCount.
			if(info.ShopID != req.ShopId || list == null || req.ShopSlotIndex < 0 || req.ShopSlotIndex >= list.ItemCount)
			{
				return Fail(res, ErrorCode.Store_Invalid);
			}
			if(info.ShopSoldOutIndexList.Contains(req.ShopSlotIndex))
			{
				return Fail(res, ErrorCode.Store_Already_Sell);
			}
			// The camp shop sells nothing after its expiry time.
			if(info == LocalDBManager.DB_ITEM.ShopItemInfoCamp && LocalDBManager.DB_ITEM.EventShopExpireTimeSec < Now())
			{
				return Fail(res, ErrorCode.Store_Event_Not_Create);
			}
			int slot = req.ShopSlotIndex;
			// Each slot has its own price type and price.
			ErrorCode paid = Pay(list.PriceType[slot], list.Price[slot]);
			if(paid != ErrorCode.Success)
			{
				return Fail(res, paid);
			}
			
			DB_ITEM.DATASET item = CustomFunctions.AddItem(list.Item[slot], list.Grade[slot], list.Count[slot]);
			if(item != null)
			{
				res.RewardItemList.Add(ToItemInfo(item));
			}
			// The tutorial purchase is not marked sold out, since its slot index belongs to list
			// 1000 and not to the shop's own list.
			if(first == false)
			{
				info.ShopSoldOutIndexList.Add(slot);
			}
			// The buy count rises on every purchase, so only the very first one uses list 1000.
			LocalDBManager.DB_ITEM.ShopBuyCount++;
			res.Achievement_ShopBuyCount = LocalDBManager.DB_ITEM.ShopBuyCount;
			res.ShopId = req.ShopId;
			res.ShopSlotIndex = slot;
			res.Coin = User.coin;
			res.Ruby = User.ruby;
			return res;
		}
		
		static S2C_Shop_CreateEvent Shop_CreateEvent()
		{
			S2C_Shop_CreateEvent res = new S2C_Shop_CreateEvent();
			// A camp shop that has not expired blocks a new one.
			if(LocalDBManager.DB_ITEM.EventShopExpireTimeSec > Now())
			{
				return Fail(res, ErrorCode.Store_Event_Exist);
			}
			ShopItemInfo info = NewShopItemInfo(ShopType.CampEvent);
			if(info == null)
			{
				return Fail(res, ErrorCode.Store_Event_Create_Fail);
			}
			
			LocalDBManager.DB_ITEM.ShopItemInfoCamp = info;
			LocalDBManager.DB_ITEM.EventShopExpireTimeSec = Now() + GameSettingSec(GameSetting.Time_CampEventShop_Duration);
			res.ShopItemInfo = info;
			res.ShopExpireTimeSec = LocalDBManager.DB_ITEM.EventShopExpireTimeSec;
			return res;
		}
		
		static S2C_Recharge_CoinByRuby Recharge_CoinByRuby(C2S_Recharge_CoinByRuby req)
		{
			S2C_Recharge_CoinByRuby res = new S2C_Recharge_CoinByRuby();
			Data_ShopPackageItem package = DataManager.Data_ShopPackageItem.Find(req.PackageId, false);
			// Cash packages are refused here; they go through Recharge_RubyByCash with a receipt.
			if(package == null || package.PriceType == PriceType.Cash)
			{
				return Fail(res, ErrorCode.Store_Invalid);
			}
			ErrorCode paid = Pay(package.PriceType, package.Price);
			if(paid != ErrorCode.Success)
			{
				return Fail(res, paid);
			}
			
			User.coin += package.Coin_Recharge;
			LocalDBManager.DB_ITEM.Daily_CoinBuyCount++;
			res.Coin = User.coin;
			res.Ruby = User.ruby;
			res.Daily_CoinBuyCount = LocalDBManager.DB_ITEM.Daily_CoinBuyCount;
			return res;
		}
		
		static string NewPayload(int id)
		{
			// The "N" format gives 32 hex digits without hyphens.
			string payload = Guid.NewGuid().ToString("N");
			// The payload stays mapped to its id for as long as the program runs.
			_Payloads[payload] = id;
			return payload;
		}
		
		/// <summary>
		/// A cash purchase is paid only by a receipt that carries a payload handed out for that id and
		/// not used before; the receipt comes from the billing plug-in on the client.
		/// </summary>
		static ErrorCode CheckReceipt(string receipt, int id)
		{
			if(string.IsNullOrEmpty(receipt))
			{
				return ErrorCode.Receipt_Invalid;
			}
			foreach(KeyValuePair<string, int> payload in _Payloads)
			{
				// The first payload for this id that appears anywhere in the receipt decides the
				// result.
				if(payload.Value == id && receipt.Contains(payload.Key))
				{
					if(_PaidPayloads.Add(payload.Key) == false)
					{
						return ErrorCode.Receipt_Already;
					}
					return ErrorCode.Success;
				}
			}
			return ErrorCode.Receipt_Invalid;
		}
		
		static S2C_Recharge_RubyByCash_DevelopPayload Recharge_RubyByCash_DevelopPayload(C2S_Recharge_RubyByCash_DevelopPayload req)
		{
			S2C_Recharge_RubyByCash_DevelopPayload res = new S2C_Recharge_RubyByCash_DevelopPayload();
			if(DataManager.Data_ShopPackageItem.Find(req.PackageId, false) == null)
			{
				return Fail(res, ErrorCode.Store_Invalid);
			}
			res.PackageId = req.PackageId;
			// Package ids are stored positive, and monthly shop ids negative (see
			// Shop_BuyMonthlyItem_DevelopPayload). Example: package 3 maps to 3 and monthly shop 3
			// maps to -3, so neither payload pays for the other.
			res.DevelopPayload = NewPayload(req.PackageId);
			return res;
		}
		
		static S2C_Recharge_RubyByCash Recharge_RubyByCash(C2S_Recharge_RubyByCash req)
		{
			S2C_Recharge_RubyByCash res = new S2C_Recharge_RubyByCash();
			Data_ShopPackageItem package = DataManager.Data_ShopPackageItem.Find(req.PackageId, false);
			if(package == null)
			{
				return Fail(res, ErrorCode.Store_Invalid);
			}
			ErrorCode receipt = CheckReceipt(req.Receipt, req.PackageId);
			if(receipt != ErrorCode.Success)
			{
				return Fail(res, receipt);
			}
			
			User.ruby += package.Ruby_Recharge;
			res.Ruby = User.ruby;
			return res;
		}
		
		static S2C_Shop_BuyMonthlyItem_DevelopPayload Shop_BuyMonthlyItem_DevelopPayload(C2S_Shop_BuyMonthlyItem_DevelopPayload req)
		{
			S2C_Shop_BuyMonthlyItem_DevelopPayload res = new S2C_Shop_BuyMonthlyItem_DevelopPayload();
			if(DataManager.Data_EventItemMonthyShop.Find(req.ItemMonthlyShopID, false) == null)
			{
				return Fail(res, ErrorCode.Store_Monthly_Not_Open);
			}
			res.ItemMonthlyShopID = req.ItemMonthlyShopID;
			res.DevelopPayload = NewPayload(-req.ItemMonthlyShopID);
			return res;
		}
		
		static S2C_Shop_BuyMonthlyItem Shop_BuyMonthlyItem(C2S_Shop_BuyMonthlyItem req)
		{
			S2C_Shop_BuyMonthlyItem res = new S2C_Shop_BuyMonthlyItem();
			Data_EventItemMonthyShop monthly = DataManager.Data_EventItemMonthyShop.Find(req.ItemMonthlyShopID, false);
			Data_ShopPackageItem package = monthly == null ? null : DataManager.Data_ShopPackageItem.Find(monthly.PackageItemID, false);
			// The monthly sale needs its package row and a remaining count above 0.
			if(package == null || User.EventInfo.ItemSaleRemainCount <= 0)
			{
				return Fail(res, ErrorCode.Store_Monthly_Not_Open);
			}
			// The id is negated to match the payload made by Shop_BuyMonthlyItem_DevelopPayload.
			ErrorCode receipt = CheckReceipt(req.Receipt, -req.ItemMonthlyShopID);
			if(receipt != ErrorCode.Success)
			{
				return Fail(res, receipt);
			}
			
			User.coin += package.Coin_Recharge;
			User.ruby += package.Ruby_Recharge;
			User.hp += package.Hp_Recharge;
			User.normalHammer += package.NormalHammer_Recharge;
			User.advancedHammer += package.AdvancedHammer_Recharge;
			foreach(ItemInfo item in GrantItems(PackageItems(package), 1))
			{
				// Each granted item is read back by SN, so the reply shows the stack's current
				// state.
				res.RewardItemList.Add(CustomFunctions.GetItemBySn(item.SN));
			}
			res.Coin = User.coin;
			res.Ruby = User.ruby;
			res.HpCount = User.hp;
			// The pre-decrement puts the count left after this purchase in the reply.
			res.MonthlyRemainCount = --User.EventInfo.ItemSaleRemainCount;
			return res;
		}
		
		static List<ItemInfo> PackageItems(Data_ShopPackageItem package)
		{
			List<ItemInfo> items = new List<ItemInfo>();
			// The loop is bounded by both ItemCount and Item.Length, and a null Item array yields
			// an empty list.
			for(int i = 0; package.Item != null && i < package.ItemCount && i < package.Item.Length; i++)
			{
				items.Add(new ItemInfo() { ID = package.Item[i], Grade = package.Grade[i], Count = package.Count[i] });
			}
			return items;
		}
		
		/// <summary>
		/// A mail of the local mailbox, kept until Time_Mail_UnreadRemove; its title is a string id.
		/// </summary>
		static MailInfo NewMail(string title)
		{
			MailInfo mail = new MailInfo();
			// The post-increment gives this mail the counter's current value and advances it,
			// sharing the counter with DB_ITEM.
			mail.SN = LocalDBManager.DB_ITEM.SN++;
			mail.ReceiveDateTimeSec = Now();
			mail.RemoveDateTimeSec = Now() + GameSettingSec(GameSetting.Time_Mail_UnreadRemove);
			mail.Title = title;
			// IsStringTable tells the client that Title is a string id.
			mail.IsStringTable = true;
			LocalDBManager.DB_ITEM.MailList.Add(mail);
			return mail;
		}
		
		static MailInfo FindMail(long sn)
		{
			// An expired mail is not found even while it is still in the list.
			return LocalDBManager.DB_ITEM.MailList.Find(m => m.SN == sn && m.RemoveDateTimeSec > Now());
		}
		
		static S2C_Mail_List Mail_List()
		{
			// Expired mail is purged before listing, so the reply holds only live mail.
			LocalDBManager.DB_ITEM.MailList.RemoveAll(m => m.RemoveDateTimeSec <= Now());
			S2C_Mail_List res = new S2C_Mail_List();
			res.InfoList.AddRange(LocalDBManager.DB_ITEM.MailList);
			return res;
		}
		
		/// <summary>
		/// The text is the title's string id; a read mail is kept Time_Mail_ReadRemove at the most.
		/// </summary>
		static S2C_Mail_Read Mail_Read(C2S_Mail_Read req)
		{
			S2C_Mail_Read res = new S2C_Mail_Read();
			MailInfo mail = FindMail(req.SN);
			if(mail == null)
			{
				return Fail(res, ErrorCode.Mail_Invalid);
			}
			// Math.Min can only shorten the lifetime. Example: with unread removal at 30 days and
			// read removal at 7 days, a read gives 7 days, and reading again cannot extend it.
			mail.RemoveDateTimeSec = Math.Min(mail.RemoveDateTimeSec, Now() + GameSettingSec(GameSetting.Time_Mail_ReadRemove));
			res.SN = mail.SN;
			res.IsStringTable = mail.IsStringTable;
			res.Text = mail.Title;
			return res;
		}
		
		/// <summary>
		/// Pays what the mail holds and removes it; the reply holds the new balances and the items added.
		/// </summary>
		static S2C_Mail_AcceptGift Mail_AcceptGift(C2S_Mail_AcceptGift req)
		{
			S2C_Mail_AcceptGift res = new S2C_Mail_AcceptGift();
			MailInfo mail = FindMail(req.SN);
			if(mail == null)
			{
				return Fail(res, ErrorCode.Mail_Invalid);
			}
			
			User.coin += mail.Coin;
			User.ruby += mail.Ruby;
			User.normalHammer += mail.NormalHammer;
			User.advancedHammer += mail.AdvancedHammer;
			User.hp += mail.HpCount;
			// The mail's items go through GrantItems, and the reply lists what was actually added.
			res.Item = GrantItems(mail.RewardItemList, 1);
			LocalDBManager.DB_ITEM.MailList.Remove(mail);
			res.SN = mail.SN;
			res.Coin = User.coin;
			res.Ruby = User.ruby;
			res.NormalHammer = User.normalHammer;
			res.AdvancedHammer = User.advancedHammer;
			res.HpCount = User.hp;
			return res;
		}
		
		/// <summary>
		/// The reward of each login event running now (service time) and not yet taken today is sent by
		/// mail: the reply carries only the list of events taken, as the client reads it.
		/// </summary>
		static S2C_Event_Login Event_Login()
		{
			List<int> taken = User.EventInfo.DailyLoginRewardList;
			// Service time is UTC plus the Time_GMT setting parsed as a TimeSpan. Example: "09:00"
			// gives UTC + 9 hours.
			DateTime now = DateTime.UtcNow + TimeSpan.Parse(GameSettingValue(GameSetting.Time_GMT));
			System.Collections.IDictionaryEnumerator enumer = DataManager.Data_EventLogin.GetEnumerator();
			while(enumer.MoveNext())
			{
				Data_EventLogin data = enumer.Value as Data_EventLogin;
				Data_ShopPackageItem package = data == null ? null : DataManager.Data_ShopPackageItem.Find(data.PackageItemID, false);
				// An event is skipped without a package row, outside its range, or when already in
				// the taken list.
				if(package == null || data.IsRange(now) == false || taken.Contains(data.Id))
				{
					continue;
				}
				// The event is recorded before its mail is built, so a second call on the same day
				// sends nothing.
				taken.Add(data.Id);
				MailInfo mail = NewMail(data.Title);
				mail.Coin = package.Coin_Recharge;
				mail.Ruby = package.Ruby_Recharge;
				mail.HpCount = package.Hp_Recharge;
				mail.NormalHammer = package.NormalHammer_Recharge;
				mail.AdvancedHammer = package.AdvancedHammer_Recharge;
				mail.RewardItemList = PackageItems(package);
			}
			
			S2C_Event_Login res = new S2C_Event_Login();
			// The reply gets a copy, not the saved list itself.
			res.DailyLoginRewardList = new List<int>(taken);
			return res;
		}
		
		/// <summary>
		/// The first login of a service day counts an attendance and pays the package of that day in
		/// the month's EventAttendance row, as the attendance popup shows it (days before the count
		/// taken); the count starts again in a new month. lastLogoutTime keeps the time of the last
		/// login counted.
		/// </summary>
		static void Attend()
		{
			DateTime now = Now().FromUnixTime();
			DateTime last = User.lastLogoutTime.FromUnixTime();
			// A login on the same date as the last counted one does nothing.
			if(last.Date == now.Date)
			{
				return;
			}
			if(last.Year != now.Year || last.Month != now.Month)
			{
				// A change of month or year restarts the count.
				User.EventInfo.AttendanceCount = 0;
			}
			User.lastLogoutTime = Now();
			// The post-increment gives the index of today's reward. Example: the first attendance
			// of a month uses Day[0] and leaves the count at 1.
			int day = User.EventInfo.AttendanceCount++;
			Data_EventAttendance data = DataManager.Data_EventAttendance.Find(now.Month, false);
			// Past DayCount there is no reward, but the count still rises.
			Data_ShopPackageItem package = data == null || day >= data.DayCount ? null : DataManager.Data_ShopPackageItem.Find(data.Day[day], false);
			if(package == null)
			{
				return;
			}
			User.coin += package.Coin_Recharge;
			User.ruby += package.Ruby_Recharge;
			User.hp += package.Hp_Recharge;
			User.normalHammer += package.NormalHammer_Recharge;
			User.advancedHammer += package.AdvancedHammer_Recharge;
			GrantItems(PackageItems(package), 1);
		}
		
		/// <summary>
		/// The review reward (PriceType and amount of ReviewEvent_Reward), once, from the summoner level
		/// the setting names; it is sent by mail, since the reply carries no balance.
		/// </summary>
		static S2C_Event_Review Event_Review()
		{
			S2C_Event_Review res = new S2C_Event_Review();
			// The setting defaults to 0 when missing, which every level passes.
			if(SummonerLv() < GameSettingInt(GameSetting.Event_ReviewSummonerLevel, 0))
			{
				return Fail(res, ErrorCode.Not_Enough_SummonerLv);
			}
			if(User.EventInfo.Review)
			{
				return Fail(res, ErrorCode.FAILED);
			}
			Data_Config_Price reward = DataManager.Data_Config_Price.Find(PriceConfig.ReviewEvent_Reward);
			// Only the first price entry is used, and only a Ruby or Coin price type puts anything
			// in the mail.
			int amount = PriceAt(reward.Price, 0);
			MailInfo mail = NewMail("IDS_MAIL_REVIEW");
			mail.Ruby = reward.PriceType == PriceType.Ruby ? amount : 0;
			mail.Coin = reward.PriceType == PriceType.Coin ? amount : 0;
			// The flag is set once the mail is made, so a second call fails with FAILED.
			User.EventInfo.Review = true;
			return res;
		}
		
		/// <summary>
		/// Development cheats; the reply carries the whole state, as InitializeLoading.
		/// </summary>
		static S2C_Cheat Cheat(C2S_Cheat req)
		{
			switch(req.CheatSubType)
			{
			case Cheat_SubType.Cheat_SubType_SetUserExp:		User.exp = req.Exp; break;
			case Cheat_SubType.Cheat_SubType_AddUserExp:		User.exp += req.Exp == 0 ? 1000 : req.Exp; break;	// 0: the client leaves the amount to the server
			case Cheat_SubType.Cheat_SubType_AddMoney:			User.coin += 100000; User.ruby += 1000; break;
			case Cheat_SubType.Cheat_SubType_SetMoney:			User.coin = 9999999; User.ruby = 99999; break;
			case Cheat_SubType.Cheat_SubType_SubtractMoney:		User.coin = 0; User.ruby = 0; break;
			case Cheat_SubType.Cheat_SubType_AddAllItems:
				System.Collections.IDictionaryEnumerator enumer = DataManager.Data_Item.GetEnumerator();
				while(enumer.MoveNext())
				{
					Data_Item item = enumer.Value as Data_Item;
					// Each table item is added in a count of 100 at its table grade.
					CustomFunctions.AddItem(item.Id, item.Grade, 100);
				}
				break;
			case Cheat_SubType.Cheat_SubType_AllDecksOpen:
				// Decks 0 to 2 that do not exist yet are unlocked.
				for(int deckID = 0; deckID < 3; deckID++)
				{
					if(FindDeck(deckID) == null)
					{
						CustomFunctions.UnlockHeroDeck(deckID, false);
					}
				}
				break;
			case Cheat_SubType.Cheat_SubType_TacticLevelUpComplete:
				foreach(DB_TACTIC.DATASET tactic in LocalDBManager.DB_TACTIC.dataList.Values)
				{
					if(tactic.lvUpCompleteTimeSec > 0)
					{
						// The value 1 lies in the past but stays above 0, so ResearchingTactic
						// still finds the tactic and Tactic_LevelUpCompleteByTime passes its
						// expiry check.
						tactic.lvUpCompleteTimeSec = 1;
					}
				}
				break;
			case Cheat_SubType.Cheat_SubType_AllClearStoreSoldOutList:
				LocalDBManager.DB_ITEM.ShopItemInfoNormal.ShopSoldOutIndexList.Clear();
				LocalDBManager.DB_ITEM.ShopItemInfoCamp.ShopSoldOutIndexList.Clear();
				break;
			case Cheat_SubType.Cheat_SubType_InitLotteryFreeCount:
				LocalDBManager.DB_ITEM.Treasure_Info.FreeNormalTreasureCount = GameSettingInt(GameSetting.DailyGive_FreeNormalTreasure, 0);
				LocalDBManager.DB_ITEM.Treasure_Info.FreeAdvancedTreasureCount = GameSettingInt(GameSetting.DailyGive_FreeAdvancedTreasure, 0);
				LocalDBManager.DB_ITEM.Treasure_Info.FreeNormalTreasureExpireTimeSec = 0;
				LocalDBManager.DB_ITEM.Treasure_Info.FreeAdvancedTreasureExpireTimeSec = 0;
				break;
			case Cheat_SubType.Cheat_SubType_InitStoreRefreshCount:	LocalDBManager.DB_ITEM.ShopNormalRefreshCount = 0; break;
			case Cheat_SubType.Cheat_SubType_InitDailyContents:		DailyReloading(); break;
			}
			
			// The reply fields are copied from a fresh InitializeLoading, so the client receives
			// the whole state after any cheat.
			S2C_InitializeLoading state = InitializeLoading();
			S2C_Cheat res = new S2C_Cheat();
			res.Exp = state.Exp;
			res.Coin = state.Coin;
			res.NormalHammer = state.NormalHammer;
			res.AdvancedHammer = state.AdvancedHammer;
			res.Ruby = state.Ruby;
			res.HpCount = state.HpCount;
			res.NextHpRechargeTimeSec = state.NextHpRechargeTimeSec;
			res.TutorialStep = state.TutorialStep;
			res.Treasure_Info = state.Treasure_Info;
			res.Deck_InfoList = state.Deck_InfoList;
			res.Hero_InfoList = state.Hero_InfoList;
			res.Tactic_InfoList = state.Tactic_InfoList;
			res.Indun_InfoList = state.Indun_InfoList;
			res.Item_InfoList = state.Item_InfoList;
			res.Quest_List = state.Quest_List;
			res.Quest_DailyCompleteList = state.Quest_DailyCompleteList;
			res.ShopRefreshCount = state.ShopRefreshCount;
			res.Shop_NormalShopItemList = state.Shop_NormalShopItemList;
			res.Shop_EventShopItemList = state.Shop_EventShopItemList;
			res.Shop_EventShopExpireTimeSec = state.Shop_EventShopExpireTimeSec;
			res.Daily_HeroLevelUp = state.Daily_HeroLevelUp;
			res.Daily_TacticLevelUpCount = state.Daily_TacticLevelUpCount;
			res.Daily_EquipmentEnchantCount = state.Daily_EquipmentEnchantCount;
			res.Daily_CoinBuyCount = state.Daily_CoinBuyCount;
			return res;
		}
	}
}
