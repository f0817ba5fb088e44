/*
 * Runs the active part of an arcade wave. Start chooses a monster pattern for the coming wave, and
 * each Update spawns the next monster from it on a timer while the live monster count is under the
 * stage cap. It also advances the battle timer when the stage has a limit. Reaching the pattern's
 * end, or a 0 entry, hands control back to WaveStart. Unit deaths end the stage when no left-team
 * unit is alive. _EndWaveIndexList makes sure each wave gets at most one WaveClear, whether it is
 * raised here or from the death handler.
 */
using System.Collections.Generic;
using UnityEngine;
using ExcelData;
using InGame;

public class BattleState_Arcade_Playing : BattleStateInterface
{
    private ExcelData.Data_StageInfo_Arcade _DataStage;
    private ExcelData.Data_StageWavePattern _CurWavePattenData;
    private float _CurTick;
    private int _CurIndex;
    /// <summary>
    /// A serial passed to each created monster. Start does not reset it, so it keeps counting
    /// across waves.
    /// </summary>
    private int _MonsterSN;
    /// <summary>
    /// Holds the wave IDs already reported to WaveClear. HashSet.Add returns false for a repeat,
    /// which blocks a second report.
    /// </summary>
    private HashSet<int> _EndWaveIndexList = new HashSet<int>();

    public BattleState_Arcade_Playing(BattleStateController controller)
        : base(controller)
    {
    }

    public override BattleState Type { get { return BattleState.Playing; } }

    public override void Start()
    {
        if (GameApplication.LogRPGMessage)
        {
            Debug.Log(string.Format("[BattleState_Arcade_Playing] {0}", _Controller.RPGPlayer.DeckID));
        }

        _EndWaveIndexList.Clear();

        _DataStage = _Controller.RPGPlayer.BattleInfo.stageData as Data_StageInfo_Arcade;
        // Starting at RegenTick means the first frame with a positive deltaTime already passes the
        // test at 258, so the first monster appears at once.
        _CurTick = _DataStage.RegenTick;
        _CurIndex = 0;

        SelectMonsterQueue(_Controller.RPGPlayer.BattleInfo.waveCount);
    }

    public override void End()
    {
    }

    public override void Update(float deltaTime)
    {
        UpdateMonsterGenerator(deltaTime);
        UpdateGameTimer(deltaTime);
    }

    private void UpdateMonsterGenerator(float deltaTime)
    {
        // Counts the Right team, the monsters. At or above MaxMonster, the spawn timer does not
        // advance at all.
        var aliveLeftCount = _Controller.RPGPlayer.UnitManager.GetAliveCount(TeamType.Right);
        if (aliveLeftCount >= _DataStage.MaxMonster) { return; }

        _CurTick += deltaTime;
        if (_CurTick > _DataStage.RegenTick)
        {
            // A 0 ID ends the pattern early. When at least one monster has spawned and none of
            // this wave is still alive, the wave is reported cleared before WaveStart. Otherwise
            // monsters still alive are left to the death handler.
            if (_CurWavePattenData.Monster_Id[_CurIndex] == 0)
            {
                var waveID = _Controller.RPGPlayer.BattleInfo.waveCount;
                if (_CurIndex > 0
                    && _Controller.RPGPlayer.UnitManager.GetAliveList(TeamType.Right, waveID).Count == 0
                    && _EndWaveIndexList.Add(waveID))
                {
                    GameManagerInterface.Instance.WaveClear(_Controller.RPGPlayer, waveID);
                }
                _Controller.SwitchState(BattleState.WaveStart);
                return;
            }

            int monsterLv = UnitFactory.GetMonsterLv(_Controller.RPGPlayer);
            var monster = UnitFactory.CreateMonster(
                _Controller.RPGPlayer,
                _DataStage,
                _Controller.RPGPlayer.BattleInfo.waveCount,
                _CurWavePattenData.Monster_Id[_CurIndex],
                monsterLv,
                _MonsterSN++);
            monster.Move.MoveToStartPos(BattleUtil.GetStartPos(monster));

            _Controller.RPGPlayer.UnitManager.RecalculateDistID(TeamType.Right);
            // The timer restarts only after a spawn, so monsters of one pattern come out RegenTick
            // seconds apart.
            _CurTick = 0f;
            _CurIndex++;
            // After the final entry the state goes to WaveStart at once, even while those monsters
            // are still alive.
            if(_CurIndex >= _CurWavePattenData.Monster_Id.Length)
            {
                _Controller.SwitchState(BattleState.WaveStart);
                return;
            }           
        }
    }

    private void SelectMonsterQueue(int waveTotal)
    {
        // The wave number is one past waveCount and capped at MaxWave. Example: waveCount 4 with
        // MaxWave 3 gives 3, so waves beyond the cap reuse the last wave's patterns.
        var wavenum = Mathf.Min(waveTotal + 1, _DataStage.MaxWave);

        //wave index
        int index = -1;
        // Each Wave_Index entry is a comma list of wave numbers, such as "2,3". The first entry
        // that lists wavenum gives the row whose Wave_Patten is used.
        for (int i = 0; i < _DataStage.Wave_Index.Length; i++)
        {
            var wlist = _DataStage.Wave_Index[i].Split(',');
            for (int n = 0; n < wlist.Length; n++)
            {
                int wcnt = int.Parse(wlist[n]);
                if (wcnt == wavenum)
                {
                    index = i;
                    break;
                }
            }

            if (index != -1) { break; }
        }

        if (index == -1)
        {
            Debug.LogError(string.Format("[UnitFactoryMonster] GetStagePatternData id:{0}-{1}, wave:{2} cant find ",
                _DataStage.IndunId, _DataStage.StageId, wavenum));
            return;
        }

        //wave monster index
        string[] patternlist = _DataStage.Wave_Patten[index].Split(',');
        // Picks one of the comma-separated pattern IDs at random. It uses UnityEngine.Random, the
        // same global generator that BattleRandom seeds.
        int patternid = int.Parse(patternlist[UnityEngine.Random.Range(0, patternlist.Length)]);
        _CurWavePattenData = DataManager.Data_StageWavePattern.Find(patternid);
    }

    private void UpdateGameTimer(float deltaTime)
    {
        // A LimitTime of 0 or less means the stage has no time limit.
        if (_Controller.RPGPlayer.BattleInfo.stageData.LimitTime <= 0) { return; }

        _Controller.RPGPlayer.BattleInfo.battleTimer += deltaTime;
        if (_Controller.RPGPlayer.BattleInfo.battleTimer > _Controller.RPGPlayer.BattleInfo.stageData.LimitTime)
        {
            _Controller.SwitchState(BattleState.StageEnd);
        }
    }

    public override void OnGameEvent(GameEvent eventType, RPG_Player rpg, params object[] args)
    {
        if (eventType == GameEvent.UnitDeath)
        {
            var unit = args[0] as AUnitBattle;
            var alivelist =  _Controller.RPGPlayer.UnitManager.GetAliveList(TeamType.Left);
            var teamcount =  _Controller.RPGPlayer.UnitManager.GetAliveList(TeamType.Right, unit.Data.WaveID).Count;
            if (alivelist.Count == 0)
            {
                _Controller.SwitchState(BattleState.StageEnd);
            }
            else if (teamcount == 0 && unit.Data.WaveID != _Controller.RPGPlayer.BattleInfo.waveCount)
            {
                if (_EndWaveIndexList.Contains(unit.Data.WaveID))
                {
                    return;
                }

                _EndWaveIndexList.Add(unit.Data.WaveID);
                GameManagerInterface.Instance.WaveClear(_Controller.RPGPlayer, unit.Data.WaveID);
            }
        }
    }
}
