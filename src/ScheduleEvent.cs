/// <summary>
/// Names twelve schedule event kinds; their implicit values run from 0 for the first to 11 for the
/// last.
/// </summary>
public enum ScheduleEvent
{
    Hero_RegenByTime,
    Hero_ReincarnationByTime,
    Tactic_LevelUpComplete,
    Quest_Dailly_Reset,
    Treasure_Normal_FreeCool,
    Treasure_Advanced_FreeCool,
    Shop_Reset,
    Shop_CampEventClose,
    Mail_Delete,
    Farming_Complete,
    Event_Login,
    HP_Recharge,
}
