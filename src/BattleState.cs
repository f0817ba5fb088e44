/// <summary>
/// 스테이지 진행 상태
/// </summary>
public enum BattleState
{
    /// <summary>
    /// Stage phases in order. Waves repeat between WaveStart and WaveEnd until StageEnd.
    /// </summary>
    None,
    StageStart,     //스테이지 시작
    Loading,
    WaveStart,      //웨이브 시작
    Playing,        //게임 진행
    WaveEnd,        //웨이브 끝
    StageEnd,       //스테이지 끝
}
