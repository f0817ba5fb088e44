/*
 * Keeps a saved table of local push alarms keyed by integer ID and passes it to
 * NotificationController. Each add builds an ID from a Type block, replaces any earlier alarm with
 * that ID, gets the localized title and text from DataManager, and stores the entry; every add or
 * removal rewrites the whole dictionary as JSON into PlayerPrefs. Initialize loads that JSON,
 * drops entries whose time has passed, and cancels the device notifications for the rest.
 * SendAllNotification schedules each future entry whose option switch in LocalSave is on.
 * Initialize must run first, since it creates the dictionary the other methods use.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using NetCommon;
using UnityEngine;
using ExcelData;

public static class LocalPushAlarmManager
{
	
    #region / Public Method with ========================================================================

	/// <summary>
	/// Order matters: the table is loaded before expired entries are pruned, and pruning comes
	/// before cancelling, so only IDs still stored reach CancelNotification.
	/// </summary>
	public static void Initialize()
	{
		// Init
		NotificationController.Initialize();

		// Load
		LoadFromFile();

		// Remove
		RemoveCompletedMessage();

        // Cancel
        CancelAllNotification();
    }

	/// <summary>
	/// Calling this again replaces the stored alarm. The old entry is removed first because
	/// AddAlarm logs an error and keeps the existing entry when the ID is already present. This
	/// type always uses the bare block value 1000000, so at most one such alarm is stored.
	/// </summary>
	public static void AddHpFullCharged(long time)
	{
		// 아이디 생성
		int id = (int)Type.HpFullCharged;

		// 기존 알림 제거
		if (_InfoContainer.ContainsKey(id))
		{
			RemoveAlarm(id);
		}

		// 메세지 생성
		string title = DataManager.GetString("IDS_PUSHMESSAGE_title_1");
		string msg = DataManager.GetString("IDS_PUSHMESSAGE_text_1");

		// 추가
		AddAlarm(id, Type.HpFullCharged, time, title, msg);
	}

	public static void AddTacticReserch(long time, int tacticID)
    {
        // 아이디 생성
        int id = (int)Type.TacticResearchByTime;
		// Each tactic gets its own ID inside the research block; for example, tacticID 15 gives
		// 2000000 + 15 = 2000015. Heroes follow the same scheme below, so heroID 7 gives 3000007.
		id += tacticID;

		// 기존 알림 제거
		if (_InfoContainer.ContainsKey(id))
		{
			RemoveAlarm(id);
		}

        // 메세지 생성
		string title = DataManager.GetString("IDS_PUSHMESSAGE_title_3");
        string msg = DataManager.GetString("IDS_PUSHMESSAGE_text_3");

        // 추가
        AddAlarm(id, Type.TacticResearchByTime, time, title, msg);
    }

	public static void AddHeroRebirth(long time, int heroID)
    {
        // 아이디 생성
        int id = (int)Type.HeroRebirthByTime;
		id += heroID;

		// 기존 알림 제거
		if (_InfoContainer.ContainsKey(id))
		{
			RemoveAlarm(id);
		}

        // 메세지 생성
		string title = DataManager.GetString("IDS_PUSHMESSAGE_title_4");
        string msg   = DataManager.GetString("IDS_PUSHMESSAGE_text_4");

        // 추가
        AddAlarm(id, Type.HeroRebirthByTime, time, title, msg);
    }

	public static void AddFarming(long time)
    {
        // 아이디 생성
        int id = (int)Type.FarmingCompleteByTime;

		// 기존 알림 제거
		if (_InfoContainer.ContainsKey(id))
		{
			RemoveAlarm(id);
		}

        // 메세지 생성
		string title = DataManager.GetString("IDS_PUSHMESSAGE_title_5");
        string msg   = DataManager.GetString("IDS_PUSHMESSAGE_text_5");

        // 추가
        AddAlarm(id, Type.FarmingCompleteByTime, time, title, msg);
    }

	/// <summary>
	/// An unknown ID returns without touching the device or PlayerPrefs. Otherwise the entry, its
	/// scheduled notification and the saved copy are all updated together.
	/// </summary>
	public static void RemoveAlarm(int id)
	{
		// 체크
		if (!_InfoContainer.ContainsKey(id))
		{
			return;
		}

		// 제거
		_InfoContainer.Remove(id);
        NotificationController.CancelNotification(id);

		// 저장
		SavaToFile();
	}

    #endregion
	
	#region / Public Type with -----------------------------------------------------------

	/// <summary>
	/// This entry is what gets serialized to PlayerPrefs. Time uses the same Unix-second scale that
	/// UnixDateTimeHelper produces with DataManager.GMT.
	/// </summary>
	[Serializable]
	public class Info // 알림 정보
	{
		public int ID;				// 유니크 아이디
		public Type MsgType;		// 메세지 타입
		public long Time;			// 보여줄 시간
		public string Title;		// 제목
		public string Msg;          // 보여줄 문자열
	}

	/// <summary>
	/// Each value is the base of an ID block one million wide. SendAllNotification also reads
	/// MsgType to choose the option switch that gates the alarm.
	/// </summary>
	[Serializable]
	public enum Type
	{
		HpFullCharged = 1000000,	// 스테미나 충전	- IDS_PUSHMESSAGE_text_1	- IDS_PUSHMESSAGE_title_1
		TacticResearchByTime = 2000000,	// 전술 연구하기	- IDS_PUSHMESSAGE_text_3	- IDS_PUSHMESSAGE_title_3
		HeroRebirthByTime = 3000000,	// 영웅 환생하기	- IDS_PUSHMESSAGE_text_4	- IDS_PUSHMESSAGE_title_4
		FarmingCompleteByTime = 4000000,	// 자동전투 완료	- IDS_PUSHMESSAGE_text_5	- IDS_PUSHMESSAGE_title_5
	}

	#endregion

	#region / Private Method with =====================================================================

	/// <summary>
	/// Entries with a Time earlier than now are dropped from memory only. PlayerPrefs is rewritten
	/// on the next SavaToFile, which RemoveAlarm below triggers if it finds the stamina alarm. IDs
	/// are collected first because a Dictionary cannot be changed while its Values are being
	/// enumerated.
	/// </summary>
	private static void RemoveCompletedMessage() // 알림 저장 파일에 저장 되어있는 메세지 중 보낼시간이 지난 메세지 제거
	{
		long current = UnixDateTimeHelper.ToUnixTimeTotalSecond(System.DateTime.UtcNow, DataManager.GMT);

		List<int> removeList = new List<int>();

        foreach(Info data in _InfoContainer.Values)
		{
			if (data.Time < current)
			{
				removeList.Add(data.ID);
			}
		}

		
        removeList.ForEach(id =>
        {
			_InfoContainer.Remove(id);
        });
		
        // When the stamina count already meets the maximum for the summoner level, the
        // HpFullCharged alarm (1000000) is removed, cancelled and saved.
        int level = DataManager.GetSummonerLv(NetDataContainer.UserInfo.Exp);
        var levelData = DataManager.Data_LvUpSummoner.Find(level);

		// 스태미너가 최대치에 도달 하였다면 알림 메시지 제거
        if (levelData.HpMaxCount <= NetDataContainer.UserInfo.HpCount)
		{
            RemoveAlarm(1000000);
		}
	}

	/// <summary>
	/// Appends a new entry and saves. An ID that already exists is only logged, and the stored
	/// entry stays as it is.
	/// </summary>
	private static void AddAlarm(int id, Type MsgType, long time, string title, string message)
    {
        // 등록 되어있는 알림인지 확인
        if (_InfoContainer.ContainsKey(id))
		{
			Debug.LogError(string.Format("이미 존재하는 알람 ID={0}", id));
			return;
		}

        // 생성
        Info info = new Info();
		info.ID = id;
		info.MsgType = MsgType;
		info.Time = time;
		info.Title = title;
        info.Msg = message;

		// 알림 정보에 저장
        _InfoContainer.Add(id, info);

        // 알림 저장 파일로 저장
        SavaToFile();
	}

	#endregion

	#region / Send & Cancel Method with ========================================================

	public static void CancelAllNotification()
    {
        // 알림 제거
        var itr = _InfoContainer.Values.GetEnumerator();
        while (itr.MoveNext())
		{
			var data = itr.Current;
			NotificationController.CancelNotification(data.ID);
		}
	}
		
    /// <summary>
    /// Schedules each stored alarm with a delay relative to now, not an absolute time.
    /// </summary>
    public static void SendAllNotification()
    {
        // 현재 시간을 가져옴
		long current = UnixDateTimeHelper.ToUnixTimeTotalSecond(DateTime.UtcNow, DataManager.GMT);

        // 알림 정보 리스트
        if (_InfoContainer == null)
		{
			return;
		}

		{
			var itr = _InfoContainer.Values.GetEnumerator();

			while (itr.MoveNext())
			{
				// Past alarms are skipped, and one due exactly now gives a delay of 0. For
				// example, Time 5000 with current 4400 gives a delay of 600 seconds.
				var info = itr.Current;

				// 보여줄 시간이 아니면 메세지를 보내지 않음
				if (info.Time < current)
				{
					continue;
				}

                    // 타입에 따른 설정값 체크
                if (info.MsgType == LocalPushAlarmManager.Type.FarmingCompleteByTime)
				{
					// Each Type has its own option switch: farming, hero rebirth, Push_HpPotion
					// for stamina, and tactic research. A type that is switched off is not
					// scheduled but stays stored.
					if (LocalSave.OptionData.Push_Farming == false)
					{
						continue;
					}
				}
				else if (info.MsgType == LocalPushAlarmManager.Type.HeroRebirthByTime)
				{
					if (LocalSave.OptionData.Push_Hero_Rebirth == false)
					{
						continue;
					}
				}
				else if (info.MsgType == LocalPushAlarmManager.Type.HpFullCharged)
				{
					if (LocalSave.OptionData.Push_HpPotion == false)
					{
						continue;
					}
				}
				else if (info.MsgType == LocalPushAlarmManager.Type.TacticResearchByTime)
				{
					if (LocalSave.OptionData.Push_Tactic_Research == false)
					{
						continue;
					}
				}

				// 남은 시간
				long remain = info.Time - current;

				// 알림 생성
				NotificationController.SendNotification(info.ID, remain, info.Title, info.Msg, new Color32(255, 255, 255, 255), true, true, true, string.Empty);
			}
		}
	}

    #endregion

	#region / File IO with =========================================================================

	/// <summary>
	/// This is null until LoadFromFile runs. For entries added through AddAlarm, the key equals
	/// Info.ID, which is also the ID given to NotificationController.
	/// </summary>
	private static Dictionary<int, Info> _InfoContainer;

	/// <summary>
	/// An absent or empty PlayerPrefs value starts an empty dictionary; otherwise the JSON written
	/// by SavaToFile is deserialized back.
	/// </summary>
	private static void LoadFromFile()
    {
		var data = PlayerPrefs.GetString("LocalPushAlarmManager._InfoContainer", string.Empty);
		if (string.IsNullOrEmpty(data))
		{
			_InfoContainer = new Dictionary<int, Info>();
		}
		else
		{
			_InfoContainer = JsonConvert.DeserializeObject<Dictionary<int, Info>>(data);
		}
    }

    private static void SavaToFile()
    {
        var data = JsonConvert.SerializeObject(_InfoContainer);
		PlayerPrefs.SetString("LocalPushAlarmManager._InfoContainer", data);
    }

	#endregion
}
