/*
 * Shared in-game tuning values shown in the Unity inspector, each under a Header label whose
 * leading spaces shift the label text. They cover movement speeds, a camera offset, resource paths
 * for shadows and HP bars, character scale, an attack cooldown parameter, HP bar visibility time
 * and projectile gravity.
 */
using UnityEngine;

namespace InGame
{
    [System.Serializable]
    public class InGameCommonSetting
    {
        [Header("                                 캐릭터 넉백 이동 공통 속도")]
        public float Move_KnockbackSpeed;

        [Header("                                 캐릭터 다음 스테이지 이동 공통 속도")]
        public float Move_NextWaveSpeed;

        [Header("                                 카메라 중심점 오프셋")]   
        public float Pos_CameraOffsetX;

        [Header("                                 공통 그림자 리소스 경로( 어셋번들 )")]
        public string Res_ShadowCommon;

        /// <summary>
        /// A Header attribute labels only the next field, so the two monster HP bar paths below
        /// appear under this heading without labels of their own.
        /// </summary>
        [Header("                                 공통 HPBar 리소스 경로( 프리팹 )")]
        public string Res_HpBar_Hero;
        public string Res_HpBar_Monster;
        public string Res_HpBar_Monster_Boss;

        [Header("                                 캐릭터 기본 스케일 값")]
        public float Scale_Character_InGame = 0.7f;

        [Header("                                 캐릭터 공격쿨타임 계산에 사용되는 인자값")]
        public float Param_AttackCool = 35;

        [Header("                                 캐릭터 자리 이동 공통 속도")]
        public float Move_LineUpDownSpeed = 50;

        [Header("                                 HPBar 노출시간")]
        public float Time_HpBarVisibleTime = 1;

        [Header("                                 포물선 발사체 공통 중력값")]
        public float Trajectory_ParabolaGravity = -1000;
    }
}
