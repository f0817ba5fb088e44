namespace ExcelData
{
    /// <summary>
    /// Common unit columns: model, size, range, and knockback.
    /// </summary>
    public class Data_UnitBase : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// Job
        /// </summary>
        public JobType Job;

        /// <summary>
        /// PrefabPath
        /// </summary>
        public string PrefabPath;

        /// <summary>
        /// Icon
        /// </summary>
        public string Icon;

        /// <summary>
        /// Name
        /// </summary>
        public string Name;

        /// <summary>
        /// Desc
        /// </summary>
        public string Desc;

        /// <summary>
        /// Range
        /// </summary>
        public float Range;

        /// <summary>
        /// Knockback
        /// </summary>
        public float Knockback;

        /// <summary>
        /// BoundW
        /// </summary>
        public float BoundW;

        /// <summary>
        /// BoundH
        /// </summary>
        public float BoundH;

        /// <summary>
        /// ModelScale
        /// </summary>
        public float ModelScale;

        /// <summary>
        /// 모델에 따라서 머리 위치를 지정해주지 않으면 hp바랑 마나바가 겹칠 수 있음
        /// </summary>
        public float HpbarOffset;
    }
}
