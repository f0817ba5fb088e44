/*
 * Defines the abstract unit that owns a list of controllers and fans each lifecycle call out to
 * them, then to an optional effect controller. InitController, UpdateEx, Pause, Resume and
 * DestroyController each walk the controllers in list order, so insertion order in a subclass
 * decides who runs first. Identity, HP, stats and team sides are left abstract for subclasses.
 * Logging is gated by a global flag, a per-unit flag and a shared static substring filter.
 */
namespace InGame
{
  using System.Collections.Generic;
  using UnityEngine;

  public abstract class AUnit : Entity 
  {
    // Unit Info
    public enum Type
    {
      None = 0,
      Hero,
      Monster,
      Summon,
      UserPlayer,
      UserPVP,
      Max
    }

    /// <summary>
    /// Set by subclasses during their own initialization; exposed read-only through RpgPlayer and
    /// used when they build effects.
    /// </summary>
    protected RPG_Player _rpgPlayer;

    /// <summary>
    /// Fixed once by the constructor and printed at the front of every Log and Error line.
    /// </summary>
    public AUnit.Type UnitType { get; private set; }
    /// <summary>
    /// Stays false from construction until InitController has run every controller's
    /// InitializeController.
    /// </summary>
    public bool IsInitialized { get; private set; }

    public abstract string ID { get; }
    public abstract float HP { get; protected set; }
    public abstract float HPMax { get; }
    public abstract float HPRate { get; }
    public abstract bool IsAlive { get; }
    public abstract ExcelData.StatArray Stat { get; }
    public abstract TeamType AllyTeam { get; }
    public abstract TeamType EnemyTeam { get; }
    public abstract TeamType TargetEnemyTeam { get; }

    // 보유한 컨트롤러
    protected List<AUnitController> _controllers = new List<AUnitController>();

    // 디버그 여부
    public bool EnableLog = GameApplication.LogRPGMessage;

    // 로그 필터
    public static string LogFilter = string.Empty;

    /// <summary>
    /// The Entity base receives a name built from the type, e.g. "Unit Type : Monster".
    /// </summary>
    public AUnit(AUnit.Type t)
      : base("Unit Type : " + t.ToString(), true)
    {
      IsInitialized = false;
      UnitType = t;

      // 화면 밖에서 그리기
      Pos = new Vector3(-1000, 0, 0);
    }

    /// <summary>
    /// Convenience overload that sends the event with zero delay.
    /// </summary>
    public void SendStateEvent(CharacterEventType e, object arg)
    {
      SendStateEvent(e, arg, 0.0f);
    }
    public abstract void SendStateEvent(CharacterEventType e, object arg, float delay);

    public RPG_Player RpgPlayer
    {
      get
      {
        return _rpgPlayer;
      }
    }
    public EffectController Effect { get; protected set; }

    /// <summary>
    /// Runs each controller's initialization in insertion order before marking the unit
    /// initialized; the effect controller is not initialized here.
    /// </summary>
    public void InitController()
    {
      for (int i = 0; i < _controllers.Count; ++i)
        _controllers[i].InitializeController();

      IsInitialized = true;
    }

    /// <summary>
    /// Controllers tick before the effect; Effect stays null until a subclass assigns it, so every
    /// fan-out method checks it.
    /// </summary>
    public override void UpdateEx(float timeDelta)
    {
      for (int i = 0; i < _controllers.Count; ++i)
        _controllers[i].UpdateEx(timeDelta);

      if (this.Effect != null)
        this.Effect.UpdateEx(timeDelta);
    }
    public void Pause()
    {
      for (int i = 0; i < _controllers.Count; ++i)
        _controllers[i].Pause();

      if (this.Effect != null)
        this.Effect.Pause();
    }
    public void Resume()
    {
      for (int i = 0; i < _controllers.Count; ++i)
        _controllers[i].Resume();

      if (this.Effect != null)
        this.Effect.Resume();
    }
    /// <summary>
    /// Tears down controllers and effect but leaves the list and the Effect reference in place.
    /// </summary>
    public void DestroyController()
    {
      for (int i = 0; i < _controllers.Count; ++i)
        _controllers[i].Destroy();

      if (this.Effect != null)
        this.Effect.Destroy();
    }

    /// <summary>
    /// Needs both the global flag and EnableLog; LogFilter is matched against the whole formatted
    /// line, so it can select by unit type, ID or message text, and an empty filter lets everything
    /// through.
    /// </summary>
    public void Log(string msg)
    {
      if (GameApplication.LogRPGMessage == false) return;

      if (EnableLog == false) return;

      var log = string.Format("[UnitMsg] {0}{1} , \t\t Message = [{2}], \t\t\t\t\t\t Time = [{3}]\n", this.UnitType, this.ID, msg, Time.realtimeSinceStartup);

      if (string.IsNullOrEmpty(LogFilter) == false && log.Contains(LogFilter) == false)
        return;

      Debug.Log(log);
    }

    /// <summary>
    /// Unlike Log, this ignores both flags and the filter and always writes to the error log.
    /// </summary>
    public void Error(string msg)
    {
      Debug.LogError(string.Format("[UnitMsg] {0}{1} , \t\t " + "Message = [{2}], \t\t\t\t\t\t" + " Time = [{3}] \n", this.UnitType, this.ID, msg, Time.realtimeSinceStartup));
    }
  }
} //namespace
