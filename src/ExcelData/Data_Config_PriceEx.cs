using System.Collections.Generic;
namespace ExcelData
{
    /// <summary>
    /// PriceList is the Price column parsed into ints, one entry per listed price.
    /// </summary>
    public class Data_Config_PriceEx : Data_Config_Price
    {
        /// <summary>
        /// string Price 컬럼 값을 int 리스트로 가지고 있습니다.
        /// </summary>
        public List<int> PriceList;
    }
}
