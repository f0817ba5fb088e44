namespace ExcelData
{
    /// <summary>
    /// Rune items add two stat columns that stay raw text.
    /// </summary>
    public class Data_ItemAwakenRune : Data_Item
    {
        /// <summary>
        /// DefaultStat
        /// </summary>
        public string DefaultStat;

        /// <summary>
        /// ExtraStat
        /// </summary>
        public string ExtraStat;
    }
}
