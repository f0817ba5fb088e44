using System.Collections.Generic;

namespace ExcelData
{
    /// <summary>
    /// Parsed copies of the comma-separated id columns from the start settings; each list follows
    /// the same order as its source column, and OpneQuestList keeps its spelling.
    /// </summary>
    public class Data_Config_UserStartSettingEx : Data_Config_UserStartSetting
    {
        /// <summary>
        /// HeroList의 파싱된 데이터
        /// </summary>
        public List<int> HeroIDList;

        /// <summary>
        /// TacticList의 파싱된 데이터
        /// </summary>
        public List<int> TacticIDList;

        /// <summary>
        /// Deck1Heros의 파싱된 데이터
        /// </summary>
        public List<int> Deck1HeroList;

        /// <summary>
        /// Deck1Tactics의 파싱된 데이터
        /// </summary>
        public List<int> Deck1TacticList;

        /// <summary>
        /// OpenQuestIdList의 파싱된 데이터
        /// </summary>
        public List<int> OpneQuestList;
    }
}
