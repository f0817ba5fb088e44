/*
 * Friend data for JSON exchange. FriendInfoBase carries the UID, nickname, battle power and
 * average hero level, and FriendInfo adds a last-send time and a list of trimmed FriendHeroInfo
 * records. Friend_List sorts FriendInfo entries into four separate lists. Find and Remove touch
 * only the main friend list, not the request, received or recommendation lists.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NetCommon
{
	//////////////////////////////////////////////////////////////////////////
	//친구 - 친구용 영웅정보(간소화)
	[Serializable]
	public class FriendHeroInfo
	{
		/// <summary>
		/// Keeps only ID, level, awake, reincarnation and equipment-promotion values per hero,
		/// fewer than HeroInfo holds.
		/// </summary>
		public int i = 0;
		public int l = 0;
		public int a = 0;
		public int ric = 0;
		public int eqp = 0;

		public FriendHeroInfo()
		{
		}

		[JsonIgnore] public int ID { get { return i; } set { i = value; } }
		[JsonIgnore] public int Lv { get { return l; } set { l = value; } }
		[JsonIgnore] public int Awake { get { return a; } set { a = value; } }
		[JsonIgnore] public int Reincarnation { get { return ric; } set { ric = value; } }
		[JsonIgnore] public int EquipmentPromotionIndex { get { return eqp; } set { eqp = value; } }
	}


	//////////////////////////////////////////////////////////////////////////
	//기본 친구정보
	[Serializable]
	public class FriendInfoBase
	{
		public long i = 0;
		/// <summary>
		/// Starts as an empty string, so NickName is not null until something assigns it.
		/// </summary>
		public string n = string.Empty;
		public int bp = 0;
		public int alv = 0;

		public FriendInfoBase()
		{ 
		}

		[JsonIgnore] public long FriendUID { get { return i; } set { i = value; } }
		[JsonIgnore] public string NickName { get { return n; } set { n = value; } }
		[JsonIgnore] public int BattlePower { get { return bp; } set { bp = value; } }
		[JsonIgnore] public int HeroAverageLevel { get { return alv; } set { alv = value; } }
	}

	//////////////////////////////////////////////////////////////////////////
	//상세 친구정보
	[Serializable]
	public class FriendInfo : FriendInfoBase
	{
		public long ff = 0;
		public List<FriendHeroInfo> hil = new List<FriendHeroInfo>();
		
		public FriendInfo()
		{
		}

		[JsonIgnore] public List<FriendHeroInfo> HeroInfoList { get { return hil; } set { hil = value; } }
		[JsonIgnore] public long RecentSendTimeSec { get { return ff; } set { ff = value; } }
	}



	//////////////////////////////////////////////////////////////////////////
	//친구리스트
	[Serializable]
	public class Friend_List
	{
		/// <summary>
		/// The four lists are independent: one UID may appear in several, and nothing here moves
		/// entries between them.
		/// </summary>
		public List<FriendInfo> g = new List<FriendInfo>();
		public List<FriendInfo> g1 = new List<FriendInfo>();
		public List<FriendInfo> g2 = new List<FriendInfo>();
		public List<FriendInfo> g3 = new List<FriendInfo>();

		public Friend_List()
		{
		}

		[JsonIgnore] public List<FriendInfo> FriendList { get { return g; } set { g = value; } }
		[JsonIgnore] public List<FriendInfo> FriendReqList { get { return g1; } set { g1 = value; } }
		[JsonIgnore] public List<FriendInfo> FriendRecvList { get { return g2; } set { g2 = value; } }
		[JsonIgnore] public List<FriendInfo> FriendRecommendation { get { return g3; } set { g3 = value; } }


		/// <summary>
		/// Searches only FriendList (g) and returns the first match or null.
		/// </summary>
		public FriendInfo Find(long uid)
		{
			for (int i = 0; i < FriendList.Count; ++i)
				if (FriendList[i].FriendUID == uid)
					return FriendList[i];

			return null;
		}

		/// <summary>
		/// Removes every FriendList entry with this UID, while the other three lists keep theirs.
		/// </summary>
		public void Remove(long uid)
		{
			FriendList.RemoveAll(info => info.FriendUID == uid);
		}
	}
}
