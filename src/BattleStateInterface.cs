/*
 * Base for every battle state: it keeps the owning controller, exposes its player's BattleInfo and
 * declares the Start, End and Update hooks; OnGameEvent ignores events unless a state overrides
 * it.
 */
using UnityEngine;

public abstract class BattleStateInterface
{
    protected BattleStateController _Controller;

    public BattleStateInterface(BattleStateController controller)
    {
        _Controller = controller;
    }

    public BattleInfo BattleInfo
    {
        get { return _Controller.RPGPlayer.BattleInfo; }
    }

    public abstract BattleState Type { get; }

    public abstract void Start();
    public abstract void End();
    public abstract void Update(float deltaTime);

    public virtual void OnGameEvent(InGame.GameEvent eventType, InGame.RPG_Player rpg, params object[] args) { }
}
