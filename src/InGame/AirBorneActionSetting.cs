using System;
using UnityEngine;

namespace InGame
{
    [Serializable]
    public class AirBorneActionSetting
    {
        /// <summary>
        /// 고유 ID
        /// </summary>
        public string ID = string.Empty;
        /// <summary>
        /// 애니메이션 지속 시간
        /// </summary>
        public float duration = 0;
        /// <summary>
        /// 목표 좌표.
        /// x : 가로 값이며
        /// y : 높이 값 셋팅하는 곳입니다.
        /// </summary>
        public Vector2 PosTarget = Vector2.zero;
        /// <summary>
        /// PosTarget 으로 셋팅된 높이값으로 변경 하면 위로 올라갈때
        /// PosCurveY 에 선분이 커지는 비율로 변경되게 코딩해주세요.
        /// PosCurveX x 축에 시작지점은 0입니다. 때문에 도달지점까지의 곡선과 
        /// 도달지점부터 다시 리턴하는 지점까지에 형태는 동일합니다.
        /// </summary>
        public AnimationCurve PosCurveX = new AnimationCurve( new Keyframe(0,0, 0, 1), new Keyframe(1, 1, 1, 0));
        /// <summary>
        /// Both curves start at 0 and end at 1, with zero slope at the ends.
        /// </summary>
        public AnimationCurve PosCurveY = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));

        /// <summary>
        /// 스케일 셋팅 값
        /// </summary>
        public Vector3 ScaleTarget = Vector3.one;
        /// <summary>
        /// Scales toward ScaleTarget over the animation; defaults ease in and out from 0 to 1.
        /// </summary>
        public AnimationCurve ScaleCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));

        /// <summary>
        /// 회전값
        /// </summary>
        public float Rotate = 0f;
        /// <summary>
        /// 회전에 관한 시간축 값
        /// </summary>
        public AnimationCurve RotateCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
        
    }
}
