using System.Collections.Generic;

namespace ExcelData
{
    /// <summary>
    /// One parsed row, one CsvValue per header column.
    /// </summary>
    public class CsvLineValue
    {
        public List<CsvValue> valueList = new List<CsvValue>();
    }
}
