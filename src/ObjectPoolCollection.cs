/// <summary>
/// Static registry holding one object pool per pooled battle type. The pools are created with the
/// class and live until ClearAllPool releases every one of them. The New and Delete overloads pick
/// a pool from a ProjectileType or UnitEffectType. New returns null for a type without a case, and
/// Delete does nothing in that case.
/// </summary>
public static class ObjectPoolCollection
{
    /// <summary>
    /// Static fields, so pooled objects outlive a single battle until ClearAllPool runs.
    /// </summary>
    public static Utility.ObjectPoolContainer<InGame.Unit_Hero>         Hero           = new Utility.ObjectPoolContainer<InGame.Unit_Hero>();
    public static Utility.ObjectPoolContainer<InGame.Unit_Monster>      Monster        = new Utility.ObjectPoolContainer<InGame.Unit_Monster>();
    public static Utility.ObjectPoolContainer<InGame.Unit_Summon>       Summon         = new Utility.ObjectPoolContainer<InGame.Unit_Summon>();
    public static Utility.ObjectPoolContainer<InGame.Trigger_DropCoinGroup> DropCoinGroup  = new Utility.ObjectPoolContainer<InGame.Trigger_DropCoinGroup>();
    public static Utility.ObjectPoolContainer<InGame.Trigger_DropItemGroup> DropItemGroup  = new Utility.ObjectPoolContainer<InGame.Trigger_DropItemGroup>();
    public static Utility.ObjectPoolContainer<InGame.Trigger_Hammer>    Hammer         = new Utility.ObjectPoolContainer<InGame.Trigger_Hammer>();
    public static Utility.ObjectPoolContainer<InGame.Trigger_Campfire>  Campfire       = new Utility.ObjectPoolContainer<InGame.Trigger_Campfire>();
    public static Utility.ObjectPoolContainer<InGame.Trigger_Ship>      Ship           = new Utility.ObjectPoolContainer<InGame.Trigger_Ship>();
    public static Utility.ObjectPoolContainer<InGame.ShadowEntity>      Shadow         = new Utility.ObjectPoolContainer<InGame.ShadowEntity>();
    public static Utility.ObjectPoolContainer<InGame.DropCoinEntity>    DropCoin       = new Utility.ObjectPoolContainer<InGame.DropCoinEntity>();
    public static Utility.ObjectPoolContainer<InGame.DropItemEntity>    DropItem       = new Utility.ObjectPoolContainer<InGame.DropItemEntity>();
    public static Utility.ObjectPoolContainer<InGame.Buff>              Buff           = new Utility.ObjectPoolContainer<InGame.Buff>();
    public static Utility.ObjectPoolContainer<InGame.SkillUseInfo>      SkillUseInfo   = new Utility.ObjectPoolContainer<InGame.SkillUseInfo>();
    public static Utility.ObjectPoolContainer<InGame.SkillHitInfo>      SkillHitInfo   = new Utility.ObjectPoolContainer<InGame.SkillHitInfo>();
    public static Utility.ObjectPoolContainer<CharacterTool.EventEffect> EventEffect    = new Utility.ObjectPoolContainer<CharacterTool.EventEffect>();
    public static Utility.ObjectPoolContainer<InGame.Effect_Graphic>    Effect_Graphic  = new Utility.ObjectPoolContainer<InGame.Effect_Graphic>();
    public static Utility.ObjectPoolContainer<InGame.Effect_NGUIText>   Effect_NGUIText = new Utility.ObjectPoolContainer<InGame.Effect_NGUIText>();
    public static Utility.ObjectPoolContainer<InGame.Effect_UserSkill>  Effect_UserSkill = new Utility.ObjectPoolContainer<InGame.Effect_UserSkill>();
    public static Utility.ObjectPoolContainer<InGame.Projectile_Direct>     Projectile_Direct = new Utility.ObjectPoolContainer<InGame.Projectile_Direct>();
    public static Utility.ObjectPoolContainer<InGame.Projectile_Parabola>   Projectile_Parabola = new Utility.ObjectPoolContainer<InGame.Projectile_Parabola>();
    public static Utility.ObjectPoolContainer<InGame.Projectile_Straight>   Projectile_Straight = new Utility.ObjectPoolContainer<InGame.Projectile_Straight>();
    public static Utility.ObjectPoolContainer<InGame.StateController.StateMsg> StateController_StateMsg = new Utility.ObjectPoolContainer<InGame.StateController.StateMsg>();
    public static Utility.ObjectPoolContainer<InGame.UserStateController.StateMsg> UserStateController_StateMsg = new Utility.ObjectPoolContainer<InGame.UserStateController.StateMsg>();

    /// <summary>
    /// Releases all 23 pools declared above; a newly added pool field has to be listed here as well
    /// to be cleared.
    /// </summary>
    public static void ClearAllPool()
    {
        Hero.Release();
        Monster.Release();
        Summon.Release();
        DropCoinGroup.Release();
        DropItemGroup.Release();
        Hammer.Release();
        Campfire.Release();
        Ship.Release();
        Shadow.Release();
        DropCoin.Release();
        DropItem.Release();
        Buff.Release();
        SkillUseInfo.Release();
        SkillHitInfo.Release();
        EventEffect.Release();
        Effect_Graphic.Release();
        Effect_NGUIText.Release();
        Effect_UserSkill.Release();
        Projectile_Direct.Release();
        Projectile_Parabola.Release();
        Projectile_Straight.Release();
        StateController_StateMsg.Release();
        UserStateController_StateMsg.Release();
    }


    /// <summary>
    /// Only Direct, Projectile_Parabola and Projectile_Straight have cases; any other type returns
    /// null, which callers have to check.
    /// </summary>
    static public InGame.Projectile New(ExcelData.ProjectileType t)
    {
        switch (t)
        {
            case ExcelData.ProjectileType.Direct                : return Projectile_Direct.New();
            case ExcelData.ProjectileType.Projectile_Parabola   : return Projectile_Parabola.New();
            case ExcelData.ProjectileType.Projectile_Straight   : return Projectile_Straight.New();
            default:
                return null;
        }
    }

    /// <summary>
    /// Graphic, Text and UserSkill map to their pools; any other effect type returns null.
    /// </summary>
    static public InGame.Effect New(InGame.UnitEffectType t)
    {
        switch (t)
        {
            case InGame.UnitEffectType.Graphic              : return Effect_Graphic.New();
            case InGame.UnitEffectType.Text                 : return Effect_NGUIText.New();
            case InGame.UnitEffectType.UserSkill            : return Effect_UserSkill.New();
            default:
                return null;
        }
    }

    /// <summary>
    /// The object's reported effect type picks the pool. If that tag does not match the object's
    /// class, the as-cast passes null to that pool, and an unmapped type leaves the object out of
    /// every pool.
    /// </summary>
    static public void Delete(InGame.Effect p)
    {
        switch (p.GetUnitEffecType())
        {
            case InGame.UnitEffectType.Graphic              : Effect_Graphic .Delete(p as InGame.Effect_Graphic );  break;
            case InGame.UnitEffectType.Text                 : Effect_NGUIText.Delete(p as InGame.Effect_NGUIText);  break;
            case InGame.UnitEffectType.UserSkill            : Effect_UserSkill.Delete(p as InGame.Effect_UserSkill);  break;
        }
    }

    /// <summary>
    /// p must not be null because p.Type is read first; unmapped projectile types are not returned
    /// to any pool.
    /// </summary>
    static public void Delete(InGame.Projectile p)
    {
        switch (p.Type)
        {
            case ExcelData.ProjectileType.Direct                : Projectile_Direct.Delete         (p as InGame.Projectile_Direct    );  break;
            case ExcelData.ProjectileType.Projectile_Parabola   : Projectile_Parabola.Delete       (p as InGame.Projectile_Parabola  );  break;
            case ExcelData.ProjectileType.Projectile_Straight   : Projectile_Straight.Delete       (p as InGame.Projectile_Straight  );  break;
        }
    }
}
