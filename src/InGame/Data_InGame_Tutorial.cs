using System;

namespace InGame
{
    [Serializable]
    public class Data_InGame_Tutorial
    {
        /// <summary>
        /// 도망가는 이동시간.
        /// </summary>
        public float Duration_MovieHeroChaseTime = 5.0f;

        /// <summary>
        /// 도망가는 스피드
        /// (이데이터가 터치되면 Duration_MovieHeroChaseTime 값을 비례하여 계산합니다.)
        /// </summary>
        public float Speed_MovieHeroChaseSpeed = 2000; 
        /// <summary>
        /// 몬스터가 멈출때 시간.
        /// </summary>
        public float Duration_EventMonsterHitTime = 2.0f;
	}
}
