/*
 * Orders hero and tactic data rows by how many of a linked item the player holds, or by the
 * player's level for them, always highest first. It also builds hero lists from the
 * DataManager.Data_UnitHero table. One path leaves out hidden heroes the player has not unlocked.
 * The other splits a given list into heroes that can be summoned and heroes already owned, and can
 * optionally move the chosen entries out of the source list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ExcelData;
using NetCommon;

namespace UI
{
	public class Sort_Hero_FragmentCount : IComparer<Data_UnitHero>
	{
		public int Compare(Data_UnitHero x, Data_UnitHero y)
		{
			// Both heroes need a Data_ReincarnationHeroAwake row under key (Id, 1), since ItemId
			// is read from the found row directly.
			Data_ReincarnationHeroAwake data_ReincarnationHeroAwake = DataManager.Data_ReincarnationHeroAwake.Find(new TwoKey(x.Id, 1));
			Data_ReincarnationHeroAwake data_ReincarnationHeroAwake2 = DataManager.Data_ReincarnationHeroAwake.Find(new TwoKey(y.Id, 1));
			int itemCount = NetDataContainer.GetItemCount(data_ReincarnationHeroAwake.ItemId);
			int itemCount2 = NetDataContainer.GetItemCount(data_ReincarnationHeroAwake2.ItemId);
			// Larger held count sorts first, e.g. counts 30 and 12 give -1, so x comes before y.
			if (itemCount > itemCount2)
			{
				return -1;
			}
			if (itemCount < itemCount2)
			{
				return 1;
			}
			return 0;
		}
	}

	public class Sort_Hero_Lv : IComparer<Data_UnitHero>
	{
		/// <summary>
		/// Both heroes must be owned, because LV is read straight from the GetHeroInfo result;
		/// equal levels return 0 and keep no defined order under an unstable sort such as
		/// List.Sort.
		/// </summary>
		public int Compare(Data_UnitHero x, Data_UnitHero y)
		{
			HeroInfo heroInfo = NetDataContainer.GetHeroInfo(x.Id);
			HeroInfo heroInfo2 = NetDataContainer.GetHeroInfo(y.Id);
			if (heroInfo.LV > heroInfo2.LV)
			{
				return -1;
			}
			if (heroInfo.LV < heroInfo2.LV)
			{
				return 1;
			}
			return 0;
		}
	}

	public static class HeroListGenerator
	{
		/// <summary>
		/// Returns rows in the table's enumeration order; with includeHidden true every row is
		/// returned.
		/// </summary>
		public static List<Data_UnitHero> All(bool includeHidden)
		{
			List<Data_UnitHero> list = new List<Data_UnitHero>();
			foreach (object entry in DataManager.Data_UnitHero)
			{
				// Table entries are DictionaryEntry pairs; the row is the entry's Value.
				Data_UnitHero data_UnitHero = ((DictionaryEntry)entry).Value as Data_UnitHero;
				// An IsHidden hero stays hidden only if the player does not own it and either no
				// quest-book row targets it or that quest is not complete.
				bool hidden = data_UnitHero.IsHidden;
				if (hidden)
				{
					hidden = (NetDataContainer.GetHeroInfo(data_UnitHero.Id) == null);
					if (hidden)
					{
						Data_QuestBook data_QuestBook = DataManager.Data_QuestBookTargetID.Find(data_UnitHero.Id);
						if (data_QuestBook != null)
						{
							bool questComplete = NetDataContainer.UserInfo.Quest_List.IsComplete(data_QuestBook.Id);
							hidden = !questComplete;
						}
					}
				}
				if (!hidden || includeHidden)
				{
					list.Add(data_UnitHero);
				}
			}
			return list;
		}

		/// <summary>
		/// Collects heroes that are not owned and whose held item count is at least their
		/// ItemCount, e.g. 50 held against 40 needed qualifies. Owned heroes are always skipped and
		/// left in place.
		/// </summary>
		public static List<Data_UnitHero> CanSummonHero(List<Data_UnitHero> list, bool removeList)
		{
			List<Data_UnitHero> list2 = new List<Data_UnitHero>();
			int i = 0;
			while (i < list.Count)
			{
				Data_UnitHero data_UnitHero = list[i];
				HeroInfo heroInfo = NetDataContainer.GetHeroInfo(data_UnitHero.Id);
				if (heroInfo != null)
				{
					i++;
				}
				else
				{
					int itemCount = NetDataContainer.GetItemCount(data_UnitHero.ItemId);
					bool enoughItems = itemCount >= data_UnitHero.ItemCount;
					if (enoughItems)
					{
						list2.Add(data_UnitHero);
						if (removeList)
						{
							// After removal the next element shifts into slot i, so the index is
							// not advanced; with [A, B, C] and B chosen, C is checked next at
							// index 1.
							list.Remove(data_UnitHero);
							continue;
						}
					}
					i++;
				}
			}
			return list2;
		}

		/// <summary>
		/// Collects heroes that have a HeroInfo; with removeList the same shift-aware removal as
		/// CanSummonHero applies.
		/// </summary>
		public static List<Data_UnitHero> OwnedHero(List<Data_UnitHero> list, bool removeList)
		{
			List<Data_UnitHero> list2 = new List<Data_UnitHero>();
			int i = 0;
			while (i < list.Count)
			{
				Data_UnitHero data_UnitHero = list[i];
				HeroInfo heroInfo = NetDataContainer.GetHeroInfo(data_UnitHero.Id);
				if (heroInfo != null)
				{
					list2.Add(data_UnitHero);
					if (removeList)
					{
						list.Remove(data_UnitHero);
						continue;
					}
				}
				i++;
			}
			return list2;
		}
	}

	public class Sort_Tactic_FragmentCount : IComparer<Data_SkillTactic>
	{
		public int Compare(Data_SkillTactic x, Data_SkillTactic y)
		{
			// Each tactic is looked up again by Id, and the found row's ItemID decides the order,
			// highest held count first.
			Data_SkillTactic data_SkillTactic = DataManager.Data_SkillTactic.Find(x.Id);
			Data_SkillTactic data_SkillTactic2 = DataManager.Data_SkillTactic.Find(y.Id);
			int itemCount = NetDataContainer.GetItemCount(data_SkillTactic.ItemID);
			int itemCount2 = NetDataContainer.GetItemCount(data_SkillTactic2.ItemID);
			if (itemCount > itemCount2)
			{
				return -1;
			}
			if (itemCount < itemCount2)
			{
				return 1;
			}
			return 0;
		}
	}

	public class Sort_Tactic_Lv : IComparer<Data_SkillTactic>
	{
		/// <summary>
		/// Both tactics need a TacticInfo, since LV is read directly; higher level sorts first.
		/// </summary>
		public int Compare(Data_SkillTactic x, Data_SkillTactic y)
		{
			TacticInfo tacticInfo = NetDataContainer.GetTacticInfo(x.Id);
			TacticInfo tacticInfo2 = NetDataContainer.GetTacticInfo(y.Id);
			if (tacticInfo.LV > tacticInfo2.LV)
			{
				return -1;
			}
			if (tacticInfo.LV < tacticInfo2.LV)
			{
				return 1;
			}
			return 0;
		}
	}
}
