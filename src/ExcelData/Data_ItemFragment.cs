/*
 * Adds one TargetId column to the inherited Data_Item fields.
 */
namespace ExcelData
{
    public class Data_ItemFragment : Data_Item
    {
        /// <summary>
        /// TargetId
        /// </summary>
        public int TargetId;
    }
}
