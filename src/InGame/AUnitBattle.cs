/*
 * Turns the abstract unit into a battle unit built from thirteen controllers, with its
 * configuration carried in a CreateData instance. The constructor registers the controllers once;
 * Initialize later binds the player, copies the creation data and starting HP, and builds an
 * effect controller named after the unit prefab. UpdateStat rebuilds the live stats from buffs,
 * base stats, level and job. HP changes only through OnDamaged, OnHeal, OnHpRegen and Kill, and
 * state events are forwarded to the StateController.
 */
namespace InGame
{
  using System.Collections.Generic;
  using ExcelData;
  using UnityEngine;


  /// <summary>
  /// Unit Controller Base
  /// </summary>
  public abstract class AUnitBattle : AUnit
  {

    // 설정 정보들
    public class CreateData
    {
      public int SlotID;
      public int DistID;
      public int WaveID;
      public int ID;
      public int LV;
      /// <summary>
      /// Starting HP; Initialize copies it into the unit's HP.
      /// </summary>
      public int HP;
      public int BattlePower;
      public int EquipPromotion;

      public TeamType TeamType;
      public ExcelData.Data_UnitBase UnitData;
      public ExcelData.StatArray CustomStat; // 유저 유닛에서만 사용
      public ExcelData.Data_SkillUnit DefaultSkillData;

      // 계산된 Stat
      public ExcelData.StatArray Stat = new ExcelData.StatArray();
      /// <summary>
      /// Added on top of the buff stats each time UpdateStat rebuilds Stat.
      /// </summary>
      public ExcelData.StatArray BaseStat = new ExcelData.StatArray();

      // Bound
      public Bounds Bound = new Bounds();

      // 보유한 스킬
      public List<ExcelData.Data_SkillUnit> SkillData = new List<ExcelData.Data_SkillUnit>();
      public List<ExcelData.Data_LvStatUnitSkill> SkillStatData = new List<ExcelData.Data_LvStatUnitSkill>();

      public float Scale = 1f;
      public Vector3 StartPos = Vector3.zero;

      public bool IsGhost = false; // 몬스터 웨이브에서 유저 유닛 여부
      public bool IsReincarnation = false; // 유저 유닛 부활 여부
      public bool IsSupportTeam = false; // 국기창 응원 유닛
      public bool IsEventUnit = false;
    }
    /// <summary>
    /// Initialize replaces this default instance with the caller's CreateData object.
    /// </summary>
    public CreateData Data = new CreateData();

    public AUnitBattle(AUnit.Type t)
      : base(t)
    {
      // StateController goes first in the list, so it is initialized, updated and paused before
      // every other controller; TalkController comes last.
      _controllers.Add(State = new StateController(this));

      _controllers.Add(Model = new ModelController(this));
      _controllers.Add(Animation = new AnimatorController(this));
      _controllers.Add(Move = new MoveController(this));
      _controllers.Add(Direction = new DirectionController(this));
      _controllers.Add(Skill = new SkillController(this));
      _controllers.Add(Buff = new BuffController(this));
      _controllers.Add(Target = new TargetController(this));
      _controllers.Add(Projectile = new ProjectileController(this));
      _controllers.Add(Shadow = new ShadowController(this));
      _controllers.Add(Color = new ColorController(this));
      _controllers.Add(HpBar = new HpBarController(this));

      _controllers.Add(Talk = new TalkController(this));
    }

    #region Information
    /// <summary>
    /// 유닛의 Id.
    /// </summary>
    public override string ID
    {
      get
      {
        // Data.ID 7 produces "(id:7)", which is what Log and Error print after the unit type.
        return string.Format("(id:{0})", Data.ID);
      }
    }

    public override float HP { get; protected set; }

    public override float HPMax
    {
      get
      {
        // Rounds the HP stat to the nearest integer with System.Math.Round's default to-even rule,
        // so 150.5 gives 150 and 151.5 gives 152, then returns it as a float.
        return (int)System.Math.Round((double)Data.Stat[StatType.HP]);
      }
    }

    public override float HPRate
    {
      get
      {
        // HP 50 with HPMax 200 gives 0.25; the ratio is not clamped, so HP pushed below zero by
        // OnDamaged yields a negative rate.
        return this.HP / this.HPMax;
      }
    }

    /// <summary>
    /// 현재 HP 가 0 이하이면 죽은 것으로 처리함
    /// </summary>
    public override bool IsAlive
    {
      get
      {
        return this.HP > 0;
      }
    }

    public override StatArray Stat
    {
      get { return this.Data.Stat; }
    }

    // 전투 상태
    public bool IsBattleState { get; set; }

    // 소속 팀 정보
    public override TeamType AllyTeam
    {
      get
      {
        return this.Data.TeamType;
      }
    }

    public override TeamType EnemyTeam
    {
      get
      {
        // Any team other than Left maps to Left.
        return (this.Data.TeamType == TeamType.Left) ? TeamType.Right : TeamType.Left;
      }
    }

    public override TeamType TargetEnemyTeam
    {
      get
      {
        // A Confuse buff makes a Left unit target Left and any other unit target Right, so it aims
        // at its own side; without Confuse this matches EnemyTeam.
        return this.Buff.IsBuffState(BuffStateType.Confuse) ?
                (this.Data.TeamType == TeamType.Left) ? TeamType.Left : TeamType.Right :
                (this.Data.TeamType == TeamType.Left) ? TeamType.Right : TeamType.Left;
      }
    }
    #endregion

    #region Controller
    public ModelController Model { get; private set; }
    public MoveController Move { get; private set; }
    public BuffController Buff { get; private set; }
    public SkillController Skill { get; private set; }
    public TargetController Target { get; private set; }
    public StateController State { get; private set; }
    public DirectionController Direction { get; private set; }
    public ColorController Color { get; private set; }
    public ShadowController Shadow { get; private set; }
    public AnimatorController Animation { get; private set; }
    public ProjectileController Projectile { get; private set; }
    public HpBarController HpBar { get; private set; }
    public TalkController Talk { get; private set; }

    #endregion

    /// <summary>
    /// Data must be assigned before the effect is built, because the effect name comes from
    /// Data.UnitData.PrefabPath; a path ending in "Unit01.prefab" yields "Unit01". Controllers are
    /// not initialized here.
    /// </summary>
    public virtual void Initialize(AUnitBattle.CreateData createData, RPG_Player rpgPlayer)
    {
      _rpgPlayer = rpgPlayer;

      // 디버그중 활성/비활성을 숨쉬기 쉽도록 먼저 활성화
      _Enabled = true;

      InitializeEntity();

      ResetTransform();

      Data = createData;
      HP = (float)createData.HP;

      // 유닛 이펙트 생성
      this.Effect = new EffectController(RpgPlayer, this);
      var effectName = System.IO.Path.GetFileNameWithoutExtension(Data.UnitData.PrefabPath);
      this.Effect.Initialize(effectName);
    }

    /// <summary>
    /// Empty hook for subclasses.
    /// </summary>
    public virtual void LoadModel (bool autoStart = true)
    {
    }

    /// <summary>
    /// Empty hook for subclasses.
    /// </summary>
    public virtual void StartUnit()
    {
    }

    /// <summary>
    /// The setter pushes the value to every controller, but Initialize writes _Enabled directly, so
    /// that path leaves the controllers' flags untouched.
    /// </summary>
    public override bool Enabled
    {
      get
      {
        return _Enabled;
      }

      set
      {
        _Enabled = value;

        for (int i = 0; i < _controllers.Count; ++i)
          _controllers[i].Enabled = _Enabled;
      }
    }

    /// <summary>
    /// 현재 상태에 이벤트 시그널을 보낸다.
    /// </summary>
    /// <param name="e"></param>
    public override void SendStateEvent(CharacterEventType e, object arg, float delay)
    {
      // The delay is handed to the StateController, which receives every event sent to this unit.
      State.Input(e, arg, delay);
    }

    /// <summary>
    /// 합산 스탯업데이트
    /// 
    /// Reset => 기본 스탯 = 레벨효과 * 기본스탯  + 버프스탯 
    /// </summary>
    public virtual void UpdateStat()
    {
      // Reset 기본 스탯 = 레벨효과 * 기본스탯
      // Make 버프 스탯 = 기본스탯 + 버프스탯

      this.Data.Stat.Reset(this.Buff.GetBuffStat());

      // 기본 스탯을 더한 뒤 Lv 에 따른 스탯을 계산한다.
      this.Data.Stat.Add(this.Data.BaseStat);
     
      // Runs after the buff and base values are combined and updates Stat in place by ref using
      // level and job; each call starts again from Reset, so earlier results are not carried over.
      ExcelData.StatCalculator.Make(ref this.Data.Stat, this.Data.LV, this.Data.UnitData.Job);

      if(this.EnableLog == true)
        this.Log(string.Format("Update Stat = [{0}]", this.Data.Stat.ToString()));
    }

    /// <summary>
    /// Ignored once HP is zero or less, but a hit can push HP below zero: HP 10 with damage 30
    /// leaves -20. No death event is sent here.
    /// </summary>
    public virtual void OnDamaged(int damage)
    {
      if (HP > 0)
      {
        this.HP -= (damage);
      }
    }

    /// <summary>
    /// Unlike OnDamaged, this zeroes HP and immediately sends the death event with the unit itself
    /// as the argument.
    /// </summary>
    public void Kill()
    {
      this.HP = 0;
      SendStateEvent(CharacterEventType.Event_Unit_Death, this);
    }

    /// <summary>
    /// Dead units are not healed, and the result is capped at HPMax: HP 180, HPMax 200, heal 50
    /// gives 200.
    /// </summary>
    public virtual void OnHeal(float hp)
    {
      if (this.IsAlive == false)
        return;

      this.HP += hp;

      if (this.HP > this.HPMax)
        this.HP = this.HPMax;
    }

    /// <summary>
    /// The amount comes from BattleFormula.CalcHPRegen; the HP bar is notified after the heal has
    /// been applied.
    /// </summary>
    public virtual void OnHpRegen()
    {
      if (this.IsAlive == false)
        return;

      float hp = BattleFormula.CalcHPRegen(this);
      OnHeal(hp);
      HpBar.OnHeal();
    }



  }
}
