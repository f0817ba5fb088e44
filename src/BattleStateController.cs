/*
 * Runs one battle as a state machine. Init builds a map from BattleState to one state object per
 * phase, picked by camp mode or by the dungeon type in the player's BattleInfo. SwitchState ends
 * the current object and starts the next. UpdateEx and OnGameEvent pass frame time and game events
 * to the current state, and do nothing when there is none. States drive the flow themselves by
 * calling SwitchState from their own Start, Update or event handlers, so one switch can chain
 * through several states before it returns. Init must run before any switch, and Release drops
 * every state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BattleStateController : InGame.RPGController, IInitialize, IRelease
{
    /// <summary>
    /// Null before the first switch, after SwitchState(None) and after Release; CurStateInferface
    /// returns it as is, so its callers can get null.
    /// </summary>
    private BattleStateInterface _CurState;
    /// <summary>
    /// Holds at most one object per BattleState key, and the same instance is reused each time its
    /// key is switched to, so a state's fields survive across visits.
    /// </summary>
    private Dictionary<BattleState, BattleStateInterface> _CurStateList = new Dictionary<BattleState, BattleStateInterface>();

    public BattleState CurState
    {
        // Reports None while no state is active, so callers need no null check here.
        get { return _CurState == null ? BattleState.None : _CurState.Type; }        
    }

    public BattleStateInterface CurStateInferface
    {
        get { return _CurState; }
    }

    public BattleStateController(InGame.RPG_Player player) : base(player)
    {
    }

    public void Init()
    {
        // CreateStateList reads RPGPlayer.BattleInfo, so that data must be filled in before Init.
        CreateStateList();
    }

    public override void Release()
    {
        base.Release();

        // The current state's End is not called here; the reference and the map are simply
        // dropped.
        _CurState = null;
        _CurStateList.Clear();
    }

    private void CreateStateList()
    {
        // Clearing first lets Init run again; without it, the Dictionary.Add calls below would
        // throw on keys that are already present.
        _CurState = null;
        _CurStateList.Clear();

		// Camp mode is checked before dungeon type and registers only Loading, Playing and
		// StageEnd, so a switch to StageStart, WaveStart or WaveEnd in camp logs an error.
		if (RPGPlayer.BattleInfo.createInfo.isCampMode)
		{
			_CurStateList.Add(BattleState.Loading, new BattleState_Camp_Loading(this));
			_CurStateList.Add(BattleState.Playing, new BattleState_Camp_Playing(this));
			_CurStateList.Add(BattleState.StageEnd, new BattleState_Camp_StageEnd(this));
		}
		else
		{
			// A DungeonType that none of these branches matches leaves the map empty, and every
			// later SwitchState other than None then logs an error.
			if(RPGPlayer.BattleInfo.indunData.DungeonType == ExcelData.DungeonType.Normal)
			{
				_CurStateList.Add(BattleState.StageStart, new BattleState_Campaign_StageStart(this));
				_CurStateList.Add(BattleState.StageEnd, new BattleState_Campaign_StageEnd(this));
				_CurStateList.Add(BattleState.WaveStart, new BattleState_Campaign_WaveStart(this));
				_CurStateList.Add(BattleState.WaveEnd, new BattleState_Campaign_WaveEnd(this));
				_CurStateList.Add(BattleState.Loading, new BattleState_Campaign_Loading(this));
				_CurStateList.Add(BattleState.Playing, new BattleState_Campaign_Playing(this));
			}
			else if(RPGPlayer.BattleInfo.indunData.DungeonType == ExcelData.DungeonType.Mining)
			{
				_CurStateList.Add(BattleState.StageStart, new BattleState_Mining_StageStart(this));
				_CurStateList.Add(BattleState.StageEnd, new BattleState_Mining_StageEnd(this));
				_CurStateList.Add(BattleState.WaveStart, new BattleState_Mining_WaveStart(this));
				_CurStateList.Add(BattleState.WaveEnd, new BattleState_Mining_WaveEnd(this));
				_CurStateList.Add(BattleState.Loading, new BattleState_Mining_Loading(this));
				_CurStateList.Add(BattleState.Playing, new BattleState_Mining_Playing(this));
			}
			else if(RPGPlayer.BattleInfo.indunData.DungeonType == ExcelData.DungeonType.Arcade)
			{
				_CurStateList.Add(BattleState.StageStart, new BattleState_Arcade_StageStart(this));
				_CurStateList.Add(BattleState.StageEnd, new BattleState_Arcade_StageEnd(this));
				_CurStateList.Add(BattleState.WaveStart, new BattleState_Arcade_WaveStart(this));
				_CurStateList.Add(BattleState.WaveEnd, new BattleState_Arcade_WaveEnd(this));
				_CurStateList.Add(BattleState.Loading, new BattleState_Arcade_Loading(this));
				_CurStateList.Add(BattleState.Playing, new BattleState_Arcade_Playing(this));
			}
			else if(RPGPlayer.BattleInfo.indunData.DungeonType == ExcelData.DungeonType.Boss)
			{
				_CurStateList.Add(BattleState.StageStart, new BattleState_Boss_StageStart(this));
				_CurStateList.Add(BattleState.StageEnd, new BattleState_Boss_StageEnd(this));
				_CurStateList.Add(BattleState.WaveStart, new BattleState_Boss_WaveStart(this));
				_CurStateList.Add(BattleState.WaveEnd, new BattleState_Boss_WaveEnd(this));
				_CurStateList.Add(BattleState.Loading, new BattleState_Boss_Loading(this));
				_CurStateList.Add(BattleState.Playing, new BattleState_Boss_Playing(this));
			}
			else if(RPGPlayer.BattleInfo.indunData.DungeonType == ExcelData.DungeonType.Farming)
			{
				// Farming uses the Explore classes and, like camp, has no StageStart, WaveStart or
				// WaveEnd entries.
				_CurStateList.Add(BattleState.StageEnd, new BattleState_Explore_StageEnd(this));
				_CurStateList.Add(BattleState.Loading, new BattleState_Explore_Loading(this));
				_CurStateList.Add(BattleState.Playing, new BattleState_Explore_Playing(this));
			}
			else if(RPGPlayer.BattleInfo.indunData.DungeonType == ExcelData.DungeonType.Hero)
			{
				_CurStateList.Add(BattleState.StageStart, new BattleState_Hero_StageStart(this));
				_CurStateList.Add(BattleState.StageEnd, new BattleState_Hero_StageEnd(this));
				_CurStateList.Add(BattleState.WaveStart, new BattleState_Hero_WaveStart(this));
				_CurStateList.Add(BattleState.WaveEnd, new BattleState_Hero_WaveEnd(this));
				_CurStateList.Add(BattleState.Loading, new BattleState_Hero_Loading(this));
				_CurStateList.Add(BattleState.Playing, new BattleState_Hero_Playing(this));
			}
			else if(RPGPlayer.BattleInfo.indunData.DungeonType == ExcelData.DungeonType.Training)
			{
				_CurStateList.Add(BattleState.StageStart, new BattleState_Training_StageStart(this));
				_CurStateList.Add(BattleState.StageEnd, new BattleState_Training_StageEnd(this));
				_CurStateList.Add(BattleState.WaveStart, new BattleState_Training_WaveStart(this));
				_CurStateList.Add(BattleState.WaveEnd, new BattleState_Training_WaveEnd(this));
				_CurStateList.Add(BattleState.Loading, new BattleState_Training_Loading(this));
				_CurStateList.Add(BattleState.Playing, new BattleState_Training_Playing(this));
			}
			else if(RPGPlayer.BattleInfo.indunData.DungeonType == ExcelData.DungeonType.Arena)
			{
				_CurStateList.Add(BattleState.StageStart, new BattleState_Arena_StageStart(this));
				_CurStateList.Add(BattleState.StageEnd, new BattleState_Arena_StageEnd(this));
				_CurStateList.Add(BattleState.WaveStart, new BattleState_Arena_WaveStart(this));
				_CurStateList.Add(BattleState.WaveEnd, new BattleState_Arena_WaveEnd(this));
				_CurStateList.Add(BattleState.Loading, new BattleState_Arena_Loading(this));
				_CurStateList.Add(BattleState.Playing, new BattleState_Arena_Playing(this));
			}
			else if(RPGPlayer.BattleInfo.indunData.DungeonType == ExcelData.DungeonType.Tutorial)
			{
				_CurStateList.Add(BattleState.StageStart, new BattleState_Tutorial_StageStart(this));
				_CurStateList.Add(BattleState.StageEnd, new BattleState_Tutorial_StageEnd(this));
				_CurStateList.Add(BattleState.WaveStart, new BattleState_Tutorial_WaveStart(this));
				_CurStateList.Add(BattleState.WaveEnd, new BattleState_Tutorial_WaveEnd(this));
				_CurStateList.Add(BattleState.Loading, new BattleState_Tutorial_Loading(this));
				_CurStateList.Add(BattleState.Playing, new BattleState_Tutorial_Playing(this));
			}
		}

	}

    public override void UpdateEx(float deltaTime)
    {
        // Frames that arrive while no state is active are dropped.
        if(_CurState != null)
        {
            _CurState.Update(deltaTime);
        }
    }

    public void SwitchState(BattleState type)
    {
        // None clears the current state without calling its End.
        if (type == BattleState.None)
        {
            _CurState = null;
            return;
        }

        // An unregistered type only logs; the current state keeps running and its End is not
        // called.
        if(!_CurStateList.ContainsKey(type))
        {
            UnityEngine.Debug.LogError(string.Format("[BattleStateController] Cant find state {0}", type));
            return;
        }

        if(_CurState != null)
        {
            // End runs on the old state before the new one is chosen. If type names the current
            // state, that same object gets End and then Start.
            _CurState.End();
        }

        _CurState = _CurStateList[type];
        // Start may call SwitchState itself. For example, StageStart's Start switches to Loading,
        // so when this call returns _CurState can already point at a later state.
        _CurState.Start();
    }

    public void OnGameEvent(InGame.GameEvent eventType, InGame.RPG_Player rpg, params object[] args)
    {
		// Events that arrive while no state is active are dropped.
		if(_CurState == null)
			return;

		_CurState.OnGameEvent(eventType, rpg, args);
    }
}
