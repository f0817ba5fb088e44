namespace ExcelData
{
    /// <summary>
    /// LimitClearStageId is the stage that must already be cleared before this one can be played.
    /// </summary>
    public class Data_StageInfo_Normal : Data_StageInfoBase
    {
        /// <summary>
        /// StageType
        /// </summary>
        public StageType StageType;

        /// <summary>
        /// 해당 레벨 이상 클리어 했을때 플레이 가능(강제 클리어용)
        /// </summary>
        public int LimitClearStageId;
    }
}
