using System;
using UnityEngine;

namespace InGame
{
    [Serializable]
    public class CameraShakeSetting
    {
        /// <summary>
        /// Skill_Start : 스킬 시전 모션 시작시점에 카메라가 흔들림
        /// FirstSkillHit : 해당 스킬의 첫 타해격 모션이 일어남 
        /// </summary>
        [Serializable]
        public enum StartType
        {
            SkillStart,
            FirstSkillHit,
        }

        /// <summary>
        /// SkillStart shakes when the skill motion begins; FirstSkillHit shakes on its first hit.
        /// </summary>
        public StartType Type;
        public string ID = string.Empty;
        /// <summary>
        /// 카메라 흔들림 지속 시간
        /// </summary>
        public float Duration = 1;

        /// <summary>
        /// 흔들림 진폭
        /// </summary>
        public float Magnitude = 20;

        [Serializable]
        public enum AxisType
        {
            X,
            Y,
            XY,
        }
        /// <summary>
        ///  X : 가로 (우<->좌)
        ///  Y : 세로 (상<->하)
        ///  XY : 합성
        /// </summary>
        public AxisType MagnitudeAxis = AxisType.XY;
        /// <summary>
        /// 딜레이 
        /// </summary>
        public float Delay = 0;
    }
}
