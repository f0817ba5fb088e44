/*
 * Playing state of camp mode: it stores the stage data on start and ends the stage on the first
 * UnitDeath event of any unit on either team, with no per-frame work.
 */
using UnityEngine;
using ExcelData;
using InGame;

using System;
using Object = UnityEngine.Object;


public class BattleState_Camp_Playing : BattleStateInterface
{
	ExcelData.Data_StageInfoBase _DataStage;

	public BattleState_Camp_Playing(BattleStateController controller)
		: base(controller) { }
	public override BattleState Type
	{
		get { return BattleState.Playing; }
	}

	public override void Start()
	{
		if (GameApplication.LogRPGMessage)
			Debug.Log(string.Format("[BattleState_Arcade_Playing] {0}", _Controller.RPGPlayer.DeckID));

		_DataStage = _Controller.RPGPlayer.BattleInfo.stageData;
	}

	public override void End()
	{
	}

	public override void Update(float deltaTime)
	{
		
	}

	public override void OnGameEvent(GameEvent eventType, RPG_Player rpg, params object[] args)
	{
		if (eventType == GameEvent.UnitDeath)
		{
			// In camp mode, StageEnd always reports a failure with the time-over end type.
			_Controller.SwitchState(BattleState.StageEnd);
		}
	}
}
