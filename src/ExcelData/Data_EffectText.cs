namespace ExcelData
{
    /// <summary>
    /// 텍스트 이펙트
    /// </summary>
    public class Data_EffectText : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// AnimationId
        /// </summary>
        public string AnimationId;

        /// <summary>
        /// LifeTime
        /// </summary>
        public float LifeTime;

        /// <summary>
        /// PosMoveToX
        /// </summary>
        public float PosMoveToX;

        /// <summary>
        /// PosMoveToY
        /// </summary>
        public float PosMoveToY;

        /// <summary>
        /// PosMoveToZ
        /// </summary>
        public float PosMoveToZ;

        /// <summary>
        /// MoveDelay
        /// </summary>
        public float MoveDelay;

        /// <summary>
        /// BoneName
        /// </summary>
        public string BoneName;

        /// <summary>
        /// AttachBone
        /// </summary>
        public bool AttachBone;

        /// <summary>
        /// PosOffsetX
        /// </summary>
        public float PosOffsetX;

        /// <summary>
        /// PosOffsetY
        /// </summary>
        public float PosOffsetY;

        /// <summary>
        /// PosOffsetZ
        /// </summary>
        public float PosOffsetZ;

        /// <summary>
        /// TextResPath
        /// </summary>
        public string TextResPath;

        /// <summary>
        /// StringId
        /// </summary>
        public string StringId;
    }
}
