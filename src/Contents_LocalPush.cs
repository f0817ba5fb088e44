/*
 * Keeps device-local push alarms in step with server responses. OnNetworkEvent drops any response
 * whose error code is not Success. For the others it picks an action by packet type: it schedules
 * an alarm through LocalPushAlarmManager at a time the server sent, removes an alarm by a numeric
 * key built from an ID plus a fixed offset, or recomputes the full-HP alarm. The manager is
 * initialized when the InitializeLoading response arrives. HpFullRechargeAlarm combines the
 * cooldown from the game setting table, max HP from the summoner level table and current HP from
 * NetDataContainer.
 */
using System;
using UnityEngine;
using ExcelData;
using UI;
using NetCommon;
using NetCommon.Client;
using InGame;
using Utility;
using System.Security.Cryptography;

public class Contents_LocalPush : AContentsController
{
    #region AContentsController 구현       

    protected override void OnInitialize()
    {
    }

    protected override void OnScheduleEvent(ScheduleInfo info)
    {
    }

    protected override void OnGameEvent(GameEvent eventType, RPG_Player rpg, object arg1, object arg2)
    {
    }

    /// <summary>
    /// Because of the early return, every branch below runs only for a successful response.
    /// </summary>
    protected override void OnNetworkEvent(PacketBase packet)
    {
        HTTP_S2C_PacketBase res = packet as HTTP_S2C_PacketBase;
        if (res.ErrorCodeEnum != NetCommon.ErrorCode.Success)
        {
            return;
        }

        if (packet.packetType == NetCommon.PacketType.InitializeLoading)
        {
            LocalPushAlarmManager.Initialize();
        }

        // Healing, time recharge and ruby recharge all change the HP count, so each one rebuilds
        // the full-HP alarm from the current stored count rather than from fields of the packet.
        if (packet.packetType == NetCommon.PacketType.Hero_HpHeal)
        {
            NetCommon.S2C_Hero_HpHeal res2 = packet as NetCommon.S2C_Hero_HpHeal;

            if (res2.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                HpFullRechargeAlarm();
            }
        }

        else if (packet.packetType == NetCommon.PacketType.Recharge_HpByTime)
        {
            NetCommon.S2C_Recharge_HpByTime res2 = packet as NetCommon.S2C_Recharge_HpByTime;

            if (res2.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                HpFullRechargeAlarm();
            }
        }

        else if (packet.packetType == NetCommon.PacketType.Recharge_HpByRuby)
        {
            NetCommon.S2C_Recharge_HpByRuby res2 = packet as NetCommon.S2C_Recharge_HpByRuby;

            if (res2.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                HpFullRechargeAlarm();
            }
        }



        else if (packet.packetType == NetCommon.PacketType.Tactic_LevelUpStart)
        {
            NetCommon.S2C_Tactic_LevelUpStart res2 = packet as NetCommon.S2C_Tactic_LevelUpStart;

            if (res2.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                // The completion time comes straight from the server response; unlike the HP
                // alarm, no local current time is added here.
                LocalPushAlarmManager.AddTacticReserch(res2.LevelUpCompleteTimeSec, res2.TacticID);
            }
        }

        else if (packet.packetType == NetCommon.PacketType.Tactic_LevelUpCompleteByRuby)
        {
            NetCommon.S2C_Tactic_LevelUpCompleteByRuby res2 = packet as NetCommon.S2C_Tactic_LevelUpCompleteByRuby;

            if (res2.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                // Finishing research early, by ruby or by time, removes the alarm keyed by
                // TacticID plus 2000000, e.g. TacticID 15 gives key 2000015.
                LocalPushAlarmManager.RemoveAlarm(res2.TacticID + 2000000);
            }
        }

        else if (packet.packetType == NetCommon.PacketType.Tactic_LevelUpCompleteByTime)
        {
            NetCommon.S2C_Tactic_LevelUpCompleteByTime res2 = packet as NetCommon.S2C_Tactic_LevelUpCompleteByTime;

            if (res2.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                LocalPushAlarmManager.RemoveAlarm(res2.TacticID + 2000000);
            }
        }


        
        else if (packet.packetType == NetCommon.PacketType.Hero_Death)
        {
            NetCommon.S2C_Hero_Death res2 = packet as NetCommon.S2C_Hero_Death;

            if (res2.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                // The rebirth alarm uses HpFullTimeSec from the death response together with the
                // hero's ID.
                LocalPushAlarmManager.AddHeroRebirth(res2.HpFullTimeSec, res2.HeroID);
            }
        }

        else if (packet.packetType == NetCommon.PacketType.Hero_RebirthByRuby)
        {
            NetCommon.S2C_Hero_RebirthByRuby res2 = packet as NetCommon.S2C_Hero_RebirthByRuby;

            if (res2.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                // Hero keys use an offset of 3000000, e.g. HeroID 7 gives key 3000007, for both
                // the ruby and the time rebirth paths.
                LocalPushAlarmManager.RemoveAlarm(res2.HeroID + 3000000);
            }
        }

        else if (packet.packetType == NetCommon.PacketType.Hero_RebirthByTime)
        {
            NetCommon.S2C_Hero_RebirthByTime res2 = packet as NetCommon.S2C_Hero_RebirthByTime;

            if (res2.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                LocalPushAlarmManager.RemoveAlarm(res2.HeroID + 3000000);
            }
        }



        else if (packet.packetType == NetCommon.PacketType.Deck_Indun_Farming_Start)
        {
            NetCommon.S2C_Deck_Indun_Farming_Start res2 = packet as NetCommon.S2C_Deck_Indun_Farming_Start;

            if (res2.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                // The farming alarm takes only an expiry time and no ID, and completion removes
                // the fixed key 4000000.
                LocalPushAlarmManager.AddFarming(res2.FarmingExpireTimeSec);
            }
        }

        else if (packet.packetType == NetCommon.PacketType.Deck_Indun_Farming_Complete)
        {
            NetCommon.S2C_Deck_Indun_Farming_Complete res2 = packet as NetCommon.S2C_Deck_Indun_Farming_Complete;

            if (res2.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                LocalPushAlarmManager.RemoveAlarm(4000000);
            }
        }
    }

    /// <summary>
    /// Schedules the alarm for when HP is full: missing points times the recharge cooldown, added
    /// to the current Unix seconds. Example: a cooldown of 00:10:00 (600 s), max 20 and current 17
    /// give 3 × 600 = 1800 s from now. If HP is already at or above max, the alarm keyed 1000000 is
    /// removed instead.
    /// </summary>
    private void HpFullRechargeAlarm()
    {       
        // The setting value must be a TimeSpan-formatted string; TimeSpan.Parse throws on anything
        // else.
        TimeSpan time = TimeSpan.Parse(DataManager.Data_Config_GameSetting.Find(GameSetting.Time_HpRechargeCool).Value);
        int hpMax = GetHpMaxCount();
        int hpCount = hpMax - NetDataContainer.UserInfo.HpCount;
        if (hpCount <= 0)
        {
            LocalPushAlarmManager.RemoveAlarm(1000000);
            return;
        }
        // The cast to long truncates any fractional seconds of the product.
        long fullTime = (long)(time.TotalSeconds * hpCount);
        fullTime += UnixDateTimeHelper.ToUnixTimeTotalSecond(System.DateTime.UtcNow, DataManager.GMT);
        
        LocalPushAlarmManager.AddHpFullCharged(fullTime);
    }

    /// <summary>
    /// Max HP is taken from the level table row for the summoner level derived from current
    /// experience.
    /// </summary>
    private int GetHpMaxCount()
    {
        int sLv = DataManager.GetSummonerLv(NetDataContainer.UserInfo.Exp);
        Data_LvUpSummoner data1 = DataManager.Data_LvUpSummoner.Find(sLv);
        return data1.HpMaxCount;
    }

    protected override void OnUIEvent(Enum uiEvent, params object[] args)
    {
    }
    #endregion
}
