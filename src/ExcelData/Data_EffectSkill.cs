namespace ExcelData
{
    /// <summary>
    /// Placement data for one skill effect: Delay and LifeTime are times, offsets shift the prefab,
    /// and IsAttach decides whether it follows AttachBoneName.
    /// </summary>
    public class Data_EffectSkill : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// Delay
        /// </summary>
        public float Delay;

        /// <summary>
        /// LifeTime
        /// </summary>
        public float LifeTime;

        /// <summary>
        /// AttachBoneName
        /// </summary>
        public string AttachBoneName;

        /// <summary>
        /// IsAttach
        /// </summary>
        public bool IsAttach;

        /// <summary>
        /// IsAutoScale
        /// </summary>
        public bool IsAutoScale;

        /// <summary>
        /// Scale
        /// </summary>
        public float Scale;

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
        /// PrefabPath
        /// </summary>
        public string PrefabPath;
    }
}
