/*
 * Two serializable data holders. _Event_Info carries event counters, a review flag and a list of
 * daily login rewards, and FarmingInfo ties a deck number and an end time to a hero list.
 * Newtonsoft writes the short fields, and the [JsonIgnore] properties only rename them.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NetCommon
{
	//////////////////////////////////////////////////////////////////////////
	//Event Last info
	[Serializable]
	public class _Event_Info
	{
		public int at;
		[JsonIgnore] public int AttendanceCount { get { return at; } set { at = value; } }
		public int ae;
		[JsonIgnore] public int ItemSaleRemainCount { get { return ae; } set { ae = value; } }
		public bool e2;
		[JsonIgnore] public bool Review { get { return e2; } set { e2 = value; } }
		public List<int> e3 = new List<int>();
		[JsonIgnore] public List<int> DailyLoginRewardList { get { return e3; } set { e3 = value; } }


		public _Event_Info()
		{
		}
	}

	//////////////////////////////////////////////////////////////////////////
	//파밍
	[Serializable]
	public class FarmingInfo
	{
		/// <summary>
		/// Starts at -1 rather than 0 until a deck is assigned.
		/// </summary>
		public int i = -1; //덱번호
		public long e = 0; //종료시각
		public Hero_InfoList t = new Hero_InfoList();

		public FarmingInfo()
		{
		}
		
		[JsonIgnore] public int DeckID { get { return i; } set { i = value; } }
		[JsonIgnore] public long ExpireTimeSec { get { return e; } set { e = value; } }
		[JsonIgnore] public Hero_InfoList HeroInfoList { get { return t; } set { t = value; } }
	}
}
