/*
 * Holds a player's decks for JSON exchange. Deck_InfoList keeps DeckInfo entries keyed by ID, and
 * each DeckInfo holds four hero slots plus a list of Deck_IndunInfo records, one per IndunID.
 * Newtonsoft writes the short public fields, and the [JsonIgnore] properties only give them
 * readable names in code. Hero slot checks treat IDs above zero as filled. Stage lookups fall back
 * to stage 1 when an IndunID has no record yet.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NetCommon
{
	//////////////////////////////////////////////////////////////////////////
	//게임 진행 정보
	[Serializable]
	public class Deck_IndunInfo
	{
		public int d = 0;
		/// <summary>
		/// Defaults to 1, the same value GetRecentStageID returns when no record exists, so a fresh
		/// record and a missing one read alike.
		/// </summary>
		public int s = 1;

		public Deck_IndunInfo()
		{
		}

		[JsonIgnore] public int IndunID { get { return d; } set { d = value; } }
		[JsonIgnore] public int RecentStageID { get { return s; } set { s = value; } }
	}

	//////////////////////////////////////////////////////////////////////////
	//덱 정보
	[Serializable]
	public class DeckInfo
	{
		public int i = 0;
		/// <summary>
		/// Four hero slots. A value above zero is a hero ID, and IsHeroExist, IsHeroEmpty and
		/// HeroCount treat zero or less as empty.
		/// </summary>
		public int[] hl = new int[4];
		public int aa = 0;
		public List<Deck_IndunInfo> dl = new List<Deck_IndunInfo>();

		public DeckInfo()
		{
		}

		[JsonIgnore] public int ID { get { return i; } set { i = value; } }
		[JsonIgnore] public int[] HeroIdList { get { return hl; } set { hl = value; } }
		[JsonIgnore] public int IndunID { get { return aa; } set { aa = value; } }
		[JsonIgnore] public List<Deck_IndunInfo> Deck_IndunInfoList { get { return dl; } set { dl = value; } }


		/// <summary>
		/// Returns the first slot holding id, or -1. There is no id &gt; 0 test here, so id 0 finds
		/// the first empty slot: with {5,0,7,0} it returns 1.
		/// </summary>
		public int GetHeroSlotIndex_By_HeroID(int id)
		{
			for (int i = 0; i < HeroIdList.Length; ++i)
				if (id == HeroIdList[i])
					return i;

			return -1;
		}

		/// <summary>
		/// The id &gt; 0 test keeps 0 from matching an empty slot, so IsHeroExist(0) is always
		/// false.
		/// </summary>
		public bool IsHeroExist(int id)
		{
			for (int i = 0; i < HeroIdList.Length; ++i)
				if( id > 0 && id == HeroIdList[i])
					return true;

			return false;
		}

		public bool IsHeroEmpty()
		{
			for (int i = 0; i < HeroIdList.Length; ++i)
				if (HeroIdList[i] > 0)
					return false;

			return true;
		}

		/// <summary>
		/// Counts the slots above zero, so {5,0,7,-1} gives 2.
		/// </summary>
		public int HeroCount()
		{
			int count = 0;
			for (int i = 0; i < HeroIdList.Length; ++i)
				if (HeroIdList[i] > 0)
					count++;

			return count;
		}

		/// <summary>
		/// Scans for the first record with this IndunID and returns its stage, or 1 when there is
		/// none.
		/// </summary>
		public int GetRecentStageID(int indunID)
		{
			for (int i = 0; i < Deck_IndunInfoList.Count; ++i)
			{
				if (Deck_IndunInfoList[i].IndunID == indunID)
				{
					return Deck_IndunInfoList[i].RecentStageID;
				}
			}

			return 1;
		}

		/// <summary>
		/// Updates the first matching record in place, otherwise appends a new one. While records
		/// are added only here and in SetContinueCharge, each IndunID has at most one record.
		/// </summary>
		public void SetRecentStageID(int indunID, int stageID)
		{
			for (int i = 0; i < Deck_IndunInfoList.Count; ++i)
			{
				if (Deck_IndunInfoList[i].IndunID == indunID)
				{
					Deck_IndunInfoList[i].RecentStageID = stageID;
					return;
				}
			}

			Deck_IndunInfo deck_IndunInfo = new Deck_IndunInfo();
			deck_IndunInfo.IndunID = indunID;
			deck_IndunInfo.RecentStageID = stageID;

			Deck_IndunInfoList.Add(deck_IndunInfo);
			return;
		}


		/// <summary>
		/// Only makes sure a record exists for indunID. A new record keeps its default
		/// RecentStageID of 1, and an existing record is left unchanged.
		/// </summary>
		public void SetContinueCharge(int indunID, bool b)
		{
			for (int i = 0; i < Deck_IndunInfoList.Count; ++i)
			{
				if (Deck_IndunInfoList[i].IndunID == indunID)
				{
					return;
				}
			}
			
			Deck_IndunInfo deck_IndunInfo = new Deck_IndunInfo();
			deck_IndunInfo.IndunID = indunID;
			Deck_IndunInfoList.Add(deck_IndunInfo);
			return;
		}

		/// <summary>
		/// Returns the stored record itself, so changes made through it show in the list; returns
		/// null when there is no match.
		/// </summary>
		public Deck_IndunInfo FindRecentStageID(int indunID)
		{
			for (int i = 0; i < Deck_IndunInfoList.Count; ++i)
				if (Deck_IndunInfoList[i].IndunID == indunID)
					return Deck_IndunInfoList[i];

			return null;
		}

		/// <summary>
		/// Looks up the stage for this deck's own aa value through GetRecentStageID.
		/// </summary>
		public int RecentStageID { get { return GetRecentStageID (IndunID); } }
	}

	//////////////////////////////////////////////////////////////////////////
	//덱 리스트
	[Serializable]
	public class Deck_InfoList
	{
		public List<DeckInfo> i = new List<DeckInfo>();

		public Deck_InfoList()
		{
		}

		[JsonIgnore] public List<DeckInfo> DeckInfoList { get { return i; } set { i = value; } }

		public DeckInfo Find(int id)
		{
			for (int i = 0; i < DeckInfoList.Count; i++)
				if (DeckInfoList[i].ID == id)
					return DeckInfoList[i];

			return null;
		}

		public void Remove(int id)
		{
			// RemoveAll drops every deck with this ID, including duplicates placed straight into
			// the list.
			DeckInfoList.RemoveAll(info => info.ID == id);
		}

		/// <summary>
		/// Returns false for null or when a deck with the same ID is already present, and leaves
		/// the list unchanged in both cases.
		/// </summary>
		public bool Add(DeckInfo item)
		{
			if (item == null)
				return false;

			DeckInfo findItem = Find(item.ID);
			if (findItem != null)
				return false;

			DeckInfoList.Add(item);
			return true;
		}
	}
}
