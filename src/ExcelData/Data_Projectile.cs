namespace ExcelData
{
    /// <summary>
    /// Projectile and targeting settings for a skill shot: ShotCount shots spaced ShotInterval
    /// apart, each hitting at most MaxHit targets, with EndSkill fired at the end.
    /// </summary>
    public class Data_Projectile : DataBase
    {
        /// <summary>
        /// Id
        /// </summary>
        [PrimaryKey]
        public int Id;

        /// <summary>
        /// Type
        /// </summary>
        public ProjectileType Type;

        /// <summary>
        /// TargetingType
        /// </summary>
        public TargetingType TargetingType;

        /// <summary>
        /// Projectile_Speed
        /// </summary>
        public float Projectile_Speed;

        /// <summary>
        /// ShotBoneName
        /// </summary>
        public string ShotBoneName;

        /// <summary>
        /// ShotOffsetX
        /// </summary>
        public float ShotOffsetX;

        /// <summary>
        /// ShotOffsetY
        /// </summary>
        public float ShotOffsetY;

        /// <summary>
        /// ShotCount
        /// </summary>
        public int ShotCount;

        /// <summary>
        /// ShotInterval
        /// </summary>
        public float ShotInterval;

        /// <summary>
        /// LifeTime
        /// </summary>
        public float LifeTime;

        /// <summary>
        /// CheckDelay
        /// </summary>
        public float CheckDelay;

        /// <summary>
        /// MaxHit
        /// </summary>
        public int MaxHit;

        /// <summary>
        /// BoundAnchor
        /// </summary>
        public AnchorType BoundAnchor;

        /// <summary>
        /// BoundW
        /// </summary>
        public float BoundW;

        /// <summary>
        /// BoundH
        /// </summary>
        public float BoundH;

        /// <summary>
        /// TargetTeamType
        /// </summary>
        public TargetTeamType TargetTeamType;

        /// <summary>
        /// TargetSelectType
        /// </summary>
        public TargetSelectType TargetSelectType;

        /// <summary>
        /// TargetFocusing
        /// </summary>
        public bool TargetFocusing;

        /// <summary>
        /// Target_Param_HP
        /// </summary>
        public int Target_Param_HP;

        /// <summary>
        /// Target_Param_Dist
        /// </summary>
        public float Target_Param_Dist;

        /// <summary>
        /// Target_Param_Pos
        /// </summary>
        public float Target_Param_Pos;

        /// <summary>
        /// Target_Param_Stat
        /// </summary>
        public StatType Target_Param_Stat;

        /// <summary>
        /// Target_ExceptOffset
        /// </summary>
        public int Target_ExceptOffset;

        /// <summary>
        /// Target_ExceptCaster 시전자 본인을 제거해주는 옵션
        /// </summary>
        public bool Target_ExceptCaster;

        /// <summary>
        /// TargetBoneName
        /// </summary>
        public string TargetBoneName;

        /// <summary>
        /// TargetOffsetX
        /// </summary>
        public float TargetOffsetX;

        /// <summary>
        /// TargetOffsetY
        /// </summary>
        public float TargetOffsetY;

        /// <summary>
        /// TargetRange
        /// </summary>
        public float TargetRange;

        /// <summary>
        /// PrefabPath
        /// </summary>
        public string PrefabPath;

        /// <summary>
        /// PrefabOffsetX
        /// </summary>
        public float PrefabOffsetX;

        /// <summary>
        /// PrefabOffsetY
        /// </summary>
        public float PrefabOffsetY;

        /// <summary>
        /// PrefabOffsetZ
        /// </summary>
        public float PrefabOffsetZ;

        /// <summary>
        /// PrefabScale
        /// </summary>
        public float PrefabScale;

        /// <summary>
        /// PrefabIsAutoScale
        /// </summary>
        public bool PrefabIsAutoScale;

        /// <summary>
        /// EndSkill_Id
        /// </summary>
        public int EndSkill_Id;

        /// <summary>
        /// EndSkill_Lv
        /// </summary>
        public int EndSkill_Lv;

    }
}
