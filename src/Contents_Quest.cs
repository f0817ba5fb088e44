/*
 * Handles quest completion. UI events send complete requests for normal or daily quests, after
 * storing the current experience in Contents_BattleDeck.SummonerExpBefore. On a successful
 * response the completed quest is removed from QuestConditionDictionary, and a normal completion
 * also adds its follow-up quests. A book-type quest opens its reward popup, a sound plays and
 * Quest_Complete is raised to the UI with the quest ID. CanCompleteQuest compares tracked progress
 * against the table's objective count.
 */
using System;
using System.Collections.Generic;
using ExcelData;
using InGame;
using NetCommon;
using NetCommon.Client;
using UI;
using UnityEngine;
using Utility;

public class Contents_Quest : AContentsController
{
    #region IContentsController 구현
    public enum Event
    {
        Quest_Complete,
    }

    protected override void OnInitialize()
    {
        UIEventCallback.Add(UIEvent.Quest_Complete, OnUIEvent);
        UIEventCallback.Add(UIEvent.DailyQuest_Complete, OnUIEvent);
    }
    protected override void OnNetworkEvent(PacketBase packet)
    {
        HTTP_S2C_PacketBase res = packet as HTTP_S2C_PacketBase;
        if (res.ErrorCodeEnum != NetCommon.ErrorCode.Success)
        {
            return;
        }

        if (packet.packetType == NetCommon.PacketType.Quest_Complete)
        {
            NetCommon.S2C_Quest_Complete res2 = packet as NetCommon.S2C_Quest_Complete;

            if (res2.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                QuestConditionDictionary.Remove(res2.Id);
                // Each follow-up quest ID from the response is registered for condition tracking;
                // an empty list adds nothing.
                for (int i = 0; i < res2.NewQuestIDList.Count; ++i)
                {
                    QuestConditionDictionary.Add(res2.NewQuestIDList[i].ID);
                }

                // The completed quest's table data decides the popup; only the Book type shows the
                // reward dialog, and other types rely on the UI event alone.
                var questData = DataManager.GetQuest<Data_QuestBase>(res2.Id);
                if (questData.QuestType == ExcelData.QuestType.Book)
                {
                    UIScreen_Popup.Show<UIPopupDialog_BookQuestReward>("UIPopupDialog_BookQuestReward", false, dlg =>
                    {
                        dlg.InitItemInfo(res2.RewardItemList);

                    });
                }

                UIContentsUpdater.EventCall(Contents_Quest.Event.Quest_Complete, res2.Id);
                BattleUtil.PlaySound(Utility.Singleton<GameConstData>.Instance.InGameEffectList.Sound_Quest_Complete);
            }
        }
        else if(packet.packetType == NetCommon.PacketType.Quest_Complete_Daily)
        {
            // Daily completion adds no new quests and opens no popup; it only plays the sound,
            // drops the quest from tracking and raises the same UI event.
            NetCommon.S2C_Quest_Complete_Daily res2 = packet as NetCommon.S2C_Quest_Complete_Daily;
            if (res2.ErrorCodeEnum == NetCommon.ErrorCode.Success)
            {
                BattleUtil.PlaySound(Utility.Singleton<GameConstData>.Instance.InGameEffectList.Sound_Quest_Complete);
                QuestConditionDictionary.Remove(res2.Id);

                UIContentsUpdater.EventCall(Contents_Quest.Event.Quest_Complete, res2.Id);
            }
        }
    }
    protected override void OnScheduleEvent (ScheduleInfo packet) { }
    protected override void OnGameEvent (GameEvent eventType, RPG_Player rpg, object arg1, object arg2) { }

    #endregion 

    #region IContentBase 구현
    protected override void OnUIEvent(Enum uiEvent, params object[] args)
    {
        if (uiEvent.Equals(UIEvent.DailyQuest_Complete))
        {
            // args[0] must be a boxed int quest ID for either event.
            Send_DailyQuestComplete((int)args[0]);
        }
        else if(uiEvent.Equals(UIEvent.Quest_Complete))
        {
            Send_QuestComplete((int)args[0]);
        }
    }
    #endregion

    #region Contents_Quest

    /// <summary>
    /// Returns true when the tracked count reaches or passes ObjectiveCount. For example, 5 of 5
    /// and 6 of 5 return true, and 4 of 5 returns false.
    /// </summary>
    public bool CanCompleteQuest(int id)
    {
        var questData = DataManager.GetQuest<Data_QuestBase>(id);
        int curCount = QuestConditionDictionary.GetQuestCurrentCondition(questData);
        if (curCount >= questData.ObjectiveCount)
            return true;
        else
            return false;
    }

    public void Send_QuestComplete(int id)
    {
        // Stores the experience held before the request in a static field on Contents_BattleDeck;
        // the daily sender does the same.
        Contents_BattleDeck.SummonerExpBefore = NetDataContainer.UserInfo.Exp;
        NetCommon.C2S_Quest_Complete req = new NetCommon.C2S_Quest_Complete();
        req.Id = id;
        NetManager.Instance.SendToGame(req);
    }

    public void Send_DailyQuestComplete(int id)
    {
        Contents_BattleDeck.SummonerExpBefore = NetDataContainer.UserInfo.Exp;
        NetCommon.C2S_Quest_Complete_Daily req = new NetCommon.C2S_Quest_Complete_Daily();
        req.Id = id;
        NetManager.Instance.SendToGame(req);
    }

    #endregion
}
