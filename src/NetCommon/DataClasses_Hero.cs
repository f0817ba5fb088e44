/*
 * Hero state for JSON exchange. HeroInfo holds level, HP, awake and reincarnation counters,
 * cooldown timestamps, EquipInfo entries, passive skill IDs and nine rune slots. Its helpers scan
 * those collections: rune checks and removal work on the slot array, and equipment lookup and
 * enchant totals work on the EquipInfo list. IsDeathState combines HP with the reincarnation
 * timer. Newtonsoft writes the short fields, and the [JsonIgnore] properties only rename them.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NetCommon
{
	//////////////////////////////////////////////////////////////////////////
	//장비정보
	[Serializable]
	public class EquipInfo
	{
		public int i = 0;
		public int e = 0;

		public EquipInfo()
		{
		}

		[JsonIgnore] public int ID { get { return i; } set { i = value; } }
		[JsonIgnore] public int EnchantGrade { get { return e; } set { e = value; } }
	}

	//////////////////////////////////////////////////////////////////////////
	//영웅정보
	[Serializable]
	public class HeroInfo
	{
		public int i = 0;						//영웅아이디
		public int v = 1;						//레벨
		public int h = 0;						//보유 HP
		public int e = 1;
		public int ea = 1;						//각성
		public int epi = 0;						//강화도우미 처리된 횟수
		public long d3 = 0;						//이전 영웅 재환생까지 남은 시간
		public int dh = 0;						//이전 영웅 선택된 재환생 패시브
		public long d = 0;						//이전 영웅 재도전까지 남은 시간
		public int m5 = 0;						//일일 체력회복권 사용 횟수
		public int m6 = 0;						//누적 체력회복권 사용 횟수
		public int d6 = 0;						//재환생 횟수
		public int d7 = 0;						//각성 횟수

		public List<EquipInfo> ei = new List<EquipInfo>();
		public List<int> rps = new List<int>();	//전생패시브
		/// <summary>
		/// Nine rune slots holding serial numbers. RemoveRune writes 0 into a slot to clear it.
		/// </summary>
		public long[] rl = new long[9]; //룬슬롯

		public HeroInfo()
		{
		}

		[JsonIgnore] public int ID { get { return i; } set { i = value; } }
		[JsonIgnore] public int LV { get { return v; } set { v = value; } }
		[JsonIgnore] public int Reincarnation { get { return e; } set { e = value; } }
		[JsonIgnore] public int Awake { get { return ea; } set { ea = value; } }						//각성횟수
		[JsonIgnore] public int HP { get { return h; } set { h = value; } }
		[JsonIgnore] public List<EquipInfo> EquipInfoList { get { return ei; } set { ei = value; } }	//장비
		[JsonIgnore] public int EquipPromotionIndex { get { return epi; } set { epi = value; } }		//강화도우미 처리 인덱스
		[JsonIgnore] public List<int> ReincarnationPassiveSkill { get { return rps; } set { rps = value; } }//전생패시브
		[JsonIgnore] public long ReincarnationExpireTimeSec { get { return d3; } set { d3 = value; } }	//전생재사용 쿨타임 만료일시
		[JsonIgnore] public int ReincarnationSelectedPassive { get { return dh; } set { dh = value; } }	//전생패시브 중 선택된 것.
		[JsonIgnore] public long RebirthTimeSec { get { return d; } set { d = value; } }					//환생재사용 쿨타임 만료일시
		[JsonIgnore] public long[] RuneSNList { get { return rl; } set { rl = value; } }

		[JsonIgnore] public int Daily_HpHealCount { get { return m5; } set { m5 = value; } }
		[JsonIgnore] public int Total_HpHealCount { get { return m6; } set { m6 = value; } }

		[JsonIgnore] public int Achievement_HeroReincanationCount { get { return d6; } set { d6 = value; } }
		[JsonIgnore] public int Achievement_HeroAwakeCount { get { return d7; } set { d7 = value; } }

		/// <summary>
		/// Compares an int id against long slots. The id &gt; 0 test keeps 0 from matching cleared
		/// slots.
		/// </summary>
		public bool IsRuneExist(int id)
		{
			for (int i = 0; i < RuneSNList.Length; ++i)
				if (id > 0 && id == RuneSNList[i])
					return true;

			return false;
		}

		/// <summary>
		/// Clears every slot holding sn, not just the first, so a serial stored twice is removed
		/// fully.
		/// </summary>
		public void RemoveRune(long sn)
		{
			for (int i = 0; i < RuneSNList.Length; ++i)
				if (sn == RuneSNList[i])
					RuneSNList[i] = 0;
		}

		/// <summary>
		/// True when HP is 0 or less, or when the reincarnation timer is above zero. HP 10 with d3
		/// 0 is alive; HP 10 with d3 500 is dead.
		/// </summary>
		public bool IsDeathState { get { return HP <= 0 || ReincarnationExpireTimeSec > 0; } }

		/// <summary>
		/// Returns the first equipment entry with this ID, or null.
		/// </summary>
		public EquipInfo FindEquip(int id)
		{
			for (int i = 0; i < EquipInfoList.Count; ++i)
				if (EquipInfoList[i].ID == id)
					return EquipInfoList[i];

			return null;
		}

		/// <summary>
		/// Adds EnchantGrade over every equipment entry: grades 3, 0 and 5 give 8, and an empty
		/// list gives 0.
		/// </summary>
		public int GetEnchantTotal()
		{
			int sum = 0;
			for (int i = 0; i < EquipInfoList.Count; i++)
				sum += EquipInfoList[i].EnchantGrade;

			return sum;
		}
	}
}
