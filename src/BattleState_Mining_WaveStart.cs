/*
 * Wave-start state. On entry it advances the wave counter, notifies the game manager, fetches the
 * wave's pattern data and starts a coroutine on the game manager. After the pattern delay, the
 * coroutine spawns and places the right-team monsters, loads their models and switches to Playing.
 * The coroutine checks again that the battle is still in WaveStart, because the state can change
 * during the wait.
 */
using System;
using UnityEngine;
using System.Collections;
using InGame;
using Data_StageWavePattern = ExcelData.Data_StageWavePattern;
using GameManager = Utility.Singleton<InGame.GameManagerInterface>;


/// <summary>
/// 기본 상태(RPG 모드)
/// </summary>
public class BattleState_Mining_WaveStart : BattleStateInterface
{
    public BattleState_Mining_WaveStart(BattleStateController controller)
    : base(controller)
    {
    }

    public override BattleState Type
    {
        get { return BattleState.WaveStart; }
    }

    public override void Start()
    {
        if (GameApplication.LogRPGMessage)
            Debug.Log(string.Format("[BattleState_Mining_WaveStart] {0}", _Controller.RPGPlayer.DeckID));

        // The counter is incremented first so the game manager, the pattern lookup and the spawn
        // all see the new wave number.
        _Controller.RPGPlayer.BattleInfo.waveCount += 1;

        GameManager.Instance.StartWave(_Controller.RPGPlayer, _Controller.RPGPlayer.BattleInfo.waveCount);

        Data_StageWavePattern patternData = UnitFactory.GetStagePatternData(_Controller.RPGPlayer, BattleInfo.createInfo.indunID, BattleInfo.createInfo.stageID, BattleInfo.waveCount);
        GameManager.Instance.StartCoroutine(OnMonsterGenerated(patternData));
    }

    private IEnumerator OnMonsterGenerated(Data_StageWavePattern patternData)
    {
        UnitBroardCastEvent.OnGotoNextWave(_Controller.RPGPlayer.UnitManager);

        yield return new WaitForSeconds(patternData.Delay);

        // If the state changed while waiting, no monsters are created.
        if (_Controller.CurState != BattleState.WaveStart)
            yield break;

        UnitFactory.Create_StageMonsters(BattleInfo.createInfo.indunID,
            BattleInfo.createInfo.stageID,
            BattleInfo.waveCount,
            _Controller.RPGPlayer,
            patternData);

        _Controller.RPGPlayer.UnitManager.RecalculateDistID(InGame.TeamType.Right);
        // Here the wave number is also passed to MoveToStartPos, so start positions can differ per
        // wave. The Hero and Training versions do not pass it.
        _Controller.RPGPlayer.UnitManager.MoveToStartPos(InGame.TeamType.Right, _Controller.RPGPlayer.BattleInfo.waveCount);

        _Controller.RPGPlayer.UnitManager.LoadUnitModel(InGame.TeamType.Right, true);
        _Controller.SwitchState(BattleState.Playing);

        // 카메라
        _Controller.RPGPlayer.Camera.RecalculateTargetUnit();
    }

    public override void End()
    {
    }

    public override void Update(float deltaTime)
    {
    }
}
