/*
 * Loads a hero-mode stage. It clears triggers and dead units and swaps the background and BGM.
 * Once the background loads, on the first load it creates the deck heroes, places them, loads
 * their models and aims the camera, then switches to WaveStart. Support heroes are not created in
 * this mode. The switch to WaveStart happens whether or not heroes were created.
 */
using UnityEngine;
using ExcelData;
using InGame;
using NetCommon;
using System;

public class BattleState_Hero_Loading : BattleStateInterface
{
	public BattleState_Hero_Loading(BattleStateController controller)
		: base(controller) { }
	public override BattleState Type
	{
		get { return BattleState.Loading; }
	}

	public override void Start()
	{
		if (GameApplication.LogRPGMessage)
			Debug.Log(string.Format("[BattleState_Hero_Loading] {0}", _Controller.RPGPlayer.DeckID));

		_Controller.RPGPlayer.TriggerManager.RemoveAll();
		_Controller.RPGPlayer.UnitManager.RemoveDeadUnit();
		_Controller.RPGPlayer.BG.DeleteStageBG();
		_Controller.RPGPlayer.PlayBGM(this.BattleInfo.stageData.BGM_SoundID);

		CreateBG(()=>
		{
			CreateHeroUnit();
			_Controller.SwitchState(BattleState.WaveStart);
		});
	}

	public override void End()
	{
	}

	public override void Update(float deltaTime)
	{
	}

	void CreateBG(Action onComplete)
	{
		_Controller.RPGPlayer.BG.LoadStageBG(_Controller.RPGPlayer.BattleInfo.stageData.BGData, () =>
		{
			onComplete();
		});
	}

	void CreateHeroUnit()
	{
		if (this.BattleInfo.waveCount == -1)
		{
			UnitFactory.Create_DeckHeroList(_Controller.RPGPlayer);

			_Controller.RPGPlayer.UnitManager.RecalculateDistID(TeamType.Left);
			_Controller.RPGPlayer.UnitManager.MoveToStartPos(TeamType.Left);
			_Controller.RPGPlayer.UnitManager.LoadUnitModel(TeamType.Left);

			// Camera targeting runs after placement and model loading, so it sees the heroes at
			// their start positions.
			_Controller.RPGPlayer.Camera.FindTargetUnit();
			
		}
	}
}
