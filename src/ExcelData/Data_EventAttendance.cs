namespace ExcelData
{
    /// <summary>
    /// Keyed by Month, so each month has one attendance row; Day holds one entry per day, index Day
    /// minus one.
    /// </summary>
    public class Data_EventAttendance : DataBase
    {
        /// <summary>
        /// Month
        /// </summary>
        [PrimaryKey]
        public int Month;

        /// <summary>
        /// DayCount
        /// </summary>
        public int DayCount;

        /// <summary>
        /// 콤마 구분, 인덱스 = Day - 1
        /// </summary>
        public int[] Day;
        /// <summary>
        /// Read in parallel with Day, one flag per attendance day.
        /// </summary>
        public bool[] UIPoint;
    }
}
