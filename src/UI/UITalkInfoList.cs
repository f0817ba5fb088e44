/*
 * Groups the talk bubble settings for UI prompts and hero lines. Each TalkInfo names a prefab, a
 * list of string table ids, timing, an offset and whether to reset scale. The first five fields
 * have no initializer, so they start as null when built in code, while the rest start as new
 * instances.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
	[System.Serializable]
	public class UITalkInfoList
	{
		public	TalkInfo				UI_Need_SummonerLv;
		public	TalkInfo				UI_Warehouse_Tutorial;
		public	TalkInfo				UI_GoCamp_Lock;
		public	TalkInfo				UI_Hero_Change;
		public	TalkInfo				Hero_InGame;
		public	TalkInfo				Hero_Rescue_Man				= new TalkInfo();
		public	TalkInfo				Hero_Rescue_RareWoman		= new TalkInfo();
		public	TalkInfo				Hero_IndunClear_Arcade		= new TalkInfo();
		public	TalkInfo				Hero_IndunClear_Arena		= new TalkInfo();
		public	TalkInfo				Hero_IndunClear_Boss		= new TalkInfo();
		public	TalkInfo				Hero_IndunClear_Explore		= new TalkInfo();
		public	TalkInfo				Hero_IndunClear_Hero		= new TalkInfo();
		public	TalkInfo				Hero_IndunClear_Mining		= new TalkInfo();
		public	TalkInfo				Hero_IndunClear_Training	= new TalkInfo();
		public	TalkInfo				UI_Need_Coin				= new TalkInfo();
		public	TalkInfo				UI_Need_Ruby				= new TalkInfo();
		public	TalkInfo				UI_Need_HpCount				= new TalkInfo();
		public	TalkInfo				UI_Need_Hammer				= new TalkInfo();

		[System.Serializable]
		public class TalkInfo
		{
			public	string					prefabPath;
			/// <summary>
			/// Each TalkInfo starts with its own empty list.
			/// </summary>
			public	List<string>			stringTableID = new List<string>();
			public	float					delay;
			public	float					duration;
			/// <summary>
			/// Defaults to true unless set otherwise.
			/// </summary>
			public	bool					resetScale = true;
			public	Vector3					posOffset;
		}
	}
}
