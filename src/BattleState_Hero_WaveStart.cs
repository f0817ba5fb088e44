/*
 * Wave-start state. On entry it advances the shared wave counter, tells the game manager the wave
 * has started, looks up that wave's pattern data and starts a coroutine on the game manager. After
 * the pattern's delay, the coroutine spawns the right-team monsters, places them, loads their
 * models and switches to Playing. The coroutine runs outside this state's lifetime, so it checks
 * the controller's current state again after the wait before doing anything.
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
public class BattleState_Hero_WaveStart : BattleStateInterface
{
    public BattleState_Hero_WaveStart(BattleStateController controller)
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
            Debug.Log(string.Format("[BattleState_Hero_WaveStart] {0}", _Controller.RPGPlayer.DeckID));

        // The counter is incremented first so that StartWave, the pattern lookup and the spawn all
        // use the new wave number.
        _Controller.RPGPlayer.BattleInfo.waveCount += 1;

        GameManager.Instance.StartWave(_Controller.RPGPlayer, _Controller.RPGPlayer.BattleInfo.waveCount);

        Data_StageWavePattern patternData = UnitFactory.GetStagePatternData(_Controller.RPGPlayer, BattleInfo.createInfo.indunID, BattleInfo.createInfo.stageID, BattleInfo.waveCount);
        GameManager.Instance.StartCoroutine(OnMonsterGenerated(patternData));
    }

    private IEnumerator OnMonsterGenerated(Data_StageWavePattern patternData)
    {
        UnitBroardCastEvent.OnGotoNextWave(_Controller.RPGPlayer.UnitManager);

        yield return new WaitForSeconds(patternData.Delay);

        // If the battle left WaveStart during the delay, the coroutine stops without spawning
        // anything.
        if (_Controller.CurState != BattleState.WaveStart)
            yield break;

        UnitFactory.Create_StageMonsters(BattleInfo.createInfo.indunID,
            BattleInfo.createInfo.stageID,
            BattleInfo.waveCount,
            _Controller.RPGPlayer,
            patternData);

        // The new monsters are set up in this order before Playing begins: distance IDs, then
        // start positions, then models.
        _Controller.RPGPlayer.UnitManager.RecalculateDistID(InGame.TeamType.Right);
        _Controller.RPGPlayer.UnitManager.MoveToStartPos(InGame.TeamType.Right);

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
