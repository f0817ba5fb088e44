/*
 * Wave-start state that keeps the stage timer running. Update advances the shared battle timer and
 * switches to StageEnd once LimitTime is passed, even while the next wave is still pending. On
 * entry it advances the wave counter, notifies the game manager, fetches the wave pattern and
 * starts a coroutine. During the pattern delay, the coroutine turns the living heroes and walks
 * them straight. After the delay it spawns, places and loads the right-team monsters and switches
 * to Playing.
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
public class BattleState_Training_WaveStart : BattleStateInterface
{
    public BattleState_Training_WaveStart(BattleStateController controller)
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
            Debug.Log(string.Format("[BattleState_Training_WaveStart] {0}", _Controller.RPGPlayer.DeckID));

        // The counter is incremented first so the game manager, the pattern lookup and the spawn
        // all use the new wave number.
        _Controller.RPGPlayer.BattleInfo.waveCount += 1;

        GameManager.Instance.StartWave(_Controller.RPGPlayer, _Controller.RPGPlayer.BattleInfo.waveCount);

        Data_StageWavePattern patternData = UnitFactory.GetStagePatternData(_Controller.RPGPlayer, BattleInfo.createInfo.indunID, BattleInfo.createInfo.stageID, BattleInfo.waveCount);
        GameManager.Instance.StartCoroutine(OnMonsterGenerated(patternData));
    }

    public override void Update(float deltaTime)
    {
        UpdateGameTimer(deltaTime);
    }

    private void UpdateGameTimer(float deltaTime)
    {
        // A LimitTime of zero or less means there is no limit, so the timer is not advanced here.
        if (_Controller.RPGPlayer.BattleInfo.stageData.LimitTime <= 0)
            return;

        _Controller.RPGPlayer.BattleInfo.battleTimer += deltaTime;
        // The timer is shared with Playing, so time spent between waves also counts against the
        // stage limit.
        if (_Controller.RPGPlayer.BattleInfo.battleTimer > _Controller.RPGPlayer.BattleInfo.stageData.LimitTime)
            _Controller.SwitchState(BattleState.StageEnd);
    }

    private IEnumerator OnMonsterGenerated(Data_StageWavePattern patternData)
    {
        UnitBroardCastEvent.OnGotoNextWave(_Controller.RPGPlayer.UnitManager);

        // 모든 영웅들이 정지 후에 다시 움직이도록 (idle->move가 하나의 프레임 내에서 발생하지 x)
        var listHero = _Controller.RPGPlayer.UnitManager.GetAliveList(TeamType.Left);
        // Each living hero's scale is updated for direction 1 before the whole left team is sent
        // moving.
        for (int i = 0; i < listHero.Count; ++i)
            listHero[i].Direction.UpdateScale_OnMoveDirection(1f);
        _Controller.RPGPlayer.UnitManager.MoveStraight(TeamType.Left);

        // 다음 웨이브로 이동 중인 모습을 일부러 보여주기
        yield return new WaitForSeconds(patternData.Delay);

        // A timeout during the delay switches to StageEnd, and this check then stops the spawn.
        if (_Controller.CurState != BattleState.WaveStart)
            yield break;

        UnitFactory.Create_StageMonsters(BattleInfo.createInfo.indunID,
            BattleInfo.createInfo.stageID,
            BattleInfo.waveCount,
            _Controller.RPGPlayer,
            patternData);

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
}
