/*
 * Provides the base classes for unit controllers: each one keeps a reference to its owning unit,
 * and the battle variant keeps a second, typed AUnitBattle reference to the same object.
 * InitializeController is the public entry point and forwards to the subclass's
 * OnInitializeController.
 */
namespace InGame
{
  using UnityEngine;
  using System;

  /// <summary>
  /// Unit 의 Controller
  /// </summary>
  [Serializable]
  public abstract class AUnitController : IUpdateObject
  {
    private AUnit _unitBase;

    public AUnitController(AUnit unit)
    {
      _unitBase = unit;
    }

    /// <summary>
    /// Called from AUnit.InitController in list order.
    /// </summary>
    public void InitializeController()
    {
      OnInitializeController();
    }
    protected abstract void OnInitializeController();

    public abstract void Pause();
    public abstract void Resume();
    public abstract void Destroy();

    public AUnit UnitBase
    {
      get
      {
        return _unitBase;
      }
    }
  }

  /// <summary>
  /// 전투 Unit 의 Controller
  /// </summary>
  [Serializable]
  public abstract class AUnitBattleController : AUnitController
  {
    private AUnitBattle _unit;

    public AUnitBattleController(AUnitBattle unit)
      : base(unit)
    {
      _unit = unit;
    }

    public AUnitBattle Unit
    {
      get
      {
        return _unit;
      }
    }
  }
}
