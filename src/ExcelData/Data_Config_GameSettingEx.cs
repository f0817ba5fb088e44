using System.Collections.Generic;
namespace ExcelData
{
    /// <summary>
    /// GameVaueList holds the Value column parsed into longs, so callers read numbers without
    /// parsing the string again.
    /// </summary>
    public class Data_Config_GameSettingEx : Data_Config_GameSetting
    {
        /// <summary>
        /// Value 컬럼 값을 GameValue 배열로 가지고 있습니다.
        /// Value 내부의 GameValue가 long 리스트로 파싱됩니다.
        /// </summary>
        public List<long> GameVaueList;
    }
}
