using Holoville.HOTween;
using System;
using UnityEngine;

namespace InGame
{
    [Serializable]
    public class CoinDropAnimationData
    {
        /// <summary>
        /// 코인/보물상자 리소스 경로
        /// </summary>
        public string Res_Coin;

        /// <summary>
        /// 딜레이.
        /// </summary>
        public float CreateDelay;

        /// <summary>
        /// 코인/보물상자 생성 크기.
        /// </summary>
        public float CoinScale = 1.0f;

        /// <summary>
        /// 코인 그림자 생성 크기.
        /// </summary>
        public float ShadowScale = 0.5f;

        /// <summary>
        /// 총 생성 코인 수량.
        /// </summary>
        public int CoinCount = 4;

        /// <summary>
        /// 코인이 생성되는 주기. 하나가 생성되고 해당 주기 후에 다시 생성됨. (연출효과)
        /// </summary>
        public float CoinCreateInterval = 0.1f;

        /// <summary>
        /// 생성 시 위치 랜덤값. 
        /// X/Y로 구분
        /// </summary>
        public Vector2 StartRangeX = new Vector2(-150, 100);
        /// <summary>
        /// Each Vector2 is a min and max range, so x runs from -150 to 100 and y from -50 to 50.
        /// </summary>
        public Vector2 StartRangeY = new Vector2(-50, 50);
        /// <summary>
        /// 생성 시 X/Y 좌표로 이동하게되는 커브.
        /// </summary>
        public AnimationCurve StartCurveX = new AnimationCurve();
        /// <summary>
        /// Applied over MoveStartPosDuration; empty curves have no keys.
        /// </summary>
        public AnimationCurve StartCurveY = new AnimationCurve();
        /// <summary>
        /// 해당 위치로 이동하는 연출 동안 걸리는 시간.
        /// 여기서 StartX, StartY, StartScale의 애니메이션 커브가 적용됨.
        /// </summary>
        public float MoveStartPosDuration = 0.3f;

        /// <summary>
        /// 목표 좌표로 이동 시작하는 시간 결정.
        /// </summary>
        public float DelayMoveTowardIcon = 1.0f;
        /// <summary>
        /// 타입.
        /// </summary>
        public EaseType MoveTowardEaseType = EaseType.EaseInCubic;

        /// <summary>
        /// 해당 좌표로 이동한 이후 목표 좌표로 이동하는데 걸리는 시간.
        /// 시작위치와 동일하게 TargetUiPosX, TargetUiPosY, TargetIconScale의 애니메이션 커브가 적용됨.
        /// </summary>
        public float MoveTowardIconDuration = 1.0f;

        /// <summary>
        /// 코인이 다중일 경우 목표 좌표 사이의 간격.
        /// </summary>
        public float MoveTowardIconInterval = 1.0f;

        /// <summary>
        /// 목표 좌표. 아이콘 좌표가 변한 경우 코드에서 아이콘 좌표 확인하여 업데이트.
        /// z는 depth용이므로 생성을 어떻게하냐에 따라 달라짐. 코드로 z좌표 설정하면 이 데이터 수치는 무시함.
        /// </summary>
        public Vector3 TargetUIPos = new Vector3(0.33f, 0.62f, 0);
    }
}
