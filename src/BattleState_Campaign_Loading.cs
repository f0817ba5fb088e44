/*
 * Loads a campaign stage. It removes every trigger and unit, plays the stage BGM and replaces the
 * background. Once the background callback fires, it creates the deck and support heroes, hidden
 * and with the camera off, and then enters WaveStart. Heroes are created only when waveCount is
 * -1, the value before the first wave. Otherwise the coroutine ends without switching state.
 */
using UnityEngine;
using System.Collections;
using ExcelData;
using InGame;
using NetCommon;
using Utility;

public class BattleState_Campaign_Loading : BattleStateInterface
{
	public BattleState_Campaign_Loading(BattleStateController controller)
		: base(controller) { }
	public override BattleState Type
	{
		get { return BattleState.Loading; }
	}

	public override void Start()
	{
		if (GameApplication.LogRPGMessage)
			Debug.Log(string.Format("[BattleState_Campaign_Loading] {0}", _Controller.RPGPlayer.DeckID));

		_Controller.RPGPlayer.TriggerManager.RemoveAll();
		_Controller.RPGPlayer.UnitManager.RemoveAll();
		_Controller.RPGPlayer.PlayBGM(this.BattleInfo.stageData.BGM_SoundID);
		_Controller.RPGPlayer.BG.DeleteStageBG();

		Singleton<GameManagerInterface>.Instance.StartCoroutine(CreateBG(OnCompleteLoadBG));
	}

	void OnCompleteLoadBG()
	{
		Singleton<GameManagerInterface>.Instance.StartCoroutine(CreateHeroUnit());
	}

	public override void End()
	{
	}

	public override void Update(float deltaTime)
	{
	}

	IEnumerator CreateBG(System.Action onComplete)
	{
		_Controller.RPGPlayer.BG.LoadStageBG(_Controller.RPGPlayer.BattleInfo.stageData.BGData, () =>
		{
			onComplete();
		});

		yield return 0;
	}

	IEnumerator CreateHeroUnit()
	{
		if (this.BattleInfo.waveCount == -1)
		{
			UnitFactory.Create_DeckHeroList(_Controller.RPGPlayer);
			UnitFactory.Create_SupportHeroList(_Controller.RPGPlayer);

			// Heroes stay disabled and hidden until the campaign WaveStart finishes loading models
			// for the first wave and turns them back on.
			_Controller.RPGPlayer.UnitManager.EnableUnit(TeamType.Left, false);
			_Controller.RPGPlayer.UnitManager.EnableGameObject(TeamType.Left, false);
			_Controller.RPGPlayer.Camera.Enabled = false;

			_Controller.SwitchState(BattleState.WaveStart);

			yield return 0;
		}
	}
}
