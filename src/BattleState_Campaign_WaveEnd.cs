using UnityEngine;
using ExcelData;
using InGame;
using Utility;

/// <summary>
/// 캠페인모드 일반웨이브 종료
/// </summary>
public class BattleState_Campaign_WaveEnd : BattleStateInterface
{
	public BattleState_Campaign_WaveEnd(BattleStateController controller)
		: base(controller) { }

	public override BattleState Type
	{
		get { return BattleState.WaveEnd; }
	}

	public override void Start()
	{
		if (GameApplication.LogRPGMessage)
			Debug.Log(string.Format("[BattleState_Campaign_WaveEnd] {0}", _Controller.RPGPlayer.DeckID));

		Singleton<GameManagerInterface>.Instance.WaveClear(_Controller.RPGPlayer, _Controller.RPGPlayer.BattleInfo.waveCount);

		// _Controller.WaveInfo.waveCount 가  전체웨이브번호보다 크면 스테이지 클리어이다. EX, 3웨이브이면 최대 2까지만 클리어할 수 있다.
		if (_Controller.RPGPlayer.BattleInfo.waveCount + 1 >= _Controller.RPGPlayer.BattleInfo.WaveCountTotal)
		{
			_Controller.SwitchState(BattleState.StageEnd);
		}
		else
		{
			//다음 웨이브 시작
			_Controller.SwitchState(BattleState.WaveStart);
		}
	}

	public override void End()
	{
	}

	public override void Update(float deltaTime)
	{

	}
}
