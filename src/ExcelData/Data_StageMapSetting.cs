namespace ExcelData
{
    /// <summary>
    /// Lane layout for the stage map; the starting positions are set for each side.
    /// </summary>
    public class Data_StageMapSetting : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// LeftLineCenterY
        /// </summary>
        public float LeftLineCenterY;

        /// <summary>
        /// RightLineCenterY
        /// </summary>
        public float RightLineCenterY;

        /// <summary>
        /// LineInterval
        /// </summary>
        public int LineInterval;

        /// <summary>
        /// LeftStartPosX
        /// </summary>
        public float LeftStartPosX;

        /// <summary>
        /// RightStartPosX
        /// </summary>
        public float RightStartPosX;

        /// <summary>
        /// Fixed defaults rather than sheet columns.
        /// </summary>
        public int LineCount = 5;
        public float StartPosIntervalX = 10f;
    }
}
