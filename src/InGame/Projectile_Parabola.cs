/*
 * Projectile that flies a parabolic arc from the skill's start position to the target position.
 * OnCreated sets up a Trajectory_Parabola with the table speed and a gravity from the common game
 * settings, and OnUpdateEx steps it each update. When the trajectory completes, its callback runs
 * OnArriveTarget, which hits or sweeps for targets. OnRemove disables the trajectory so a removed
 * projectile stops moving. Pause and Resume only toggle Enabled, so the base UpdateEx skips both
 * the trajectory step and the lifetime count while paused.
 */
using ExcelData;
using UnityEngine;

namespace InGame
{
    /// <summary>
    /// 포물선 궤적으로 발사
    /// </summary>
    public class Projectile_Parabola : Projectile
    {
        private Trajectory_Parabola _trajectory;

        public override ProjectileType Type { get { return ProjectileType.Projectile_Parabola; } }

        public Projectile_Parabola()
        {

        }

        protected override bool OnCreated()
        {
            if (_SkillUseInfo._UnitBase.EnableLog)
            {
                _SkillUseInfo._UnitBase.Log(string.Format("Skill {0} Direct Parabola Created", _SkillUseInfo._SkillData.Id));
            }

            //발사체를 생성한다.
            //스킬발사체를 유닛 자식인걸로...
            GameObject.transform.parent = _SkillUseInfo._UnitBase.RpgPlayer.transform;

            if (Entity.EntityNameCheck)
            {
                GameObject.name = string.Format("[Entity_Projectile_Parabola] {0}", _SkillUseInfo._SkillData.Id);
                if (null != ModelObject)
                    ModelObject.name = string.Format("[Model_Projectile_Parabola] {0}", _SkillUseInfo._SkillData.Id);
            }

            // One gravity value is shared by all parabola projectiles and is not read from the
            // projectile row.
            float gravity = GameConstData.Instance.InGameCommonSetting.Trajectory_ParabolaGravity;

            // The flight starts at the position the controller computed after the shot delay.
            LocalPos = _SkillUseInfo.startPosition;

            _trajectory = new Trajectory_Parabola();
            // The trajectory moves this entity and calls back on arrival.
            _trajectory.Init(this, OnTrajectoryComplete);
            _trajectory.SetData(_SkillUseInfo._ProjectileData.Projectile_Speed, gravity, _TargetPos);

            _trajectory.Enabled = true;

            LoadModel();

            return true;
        }

        private void LoadModel()
        {
            if (IsVisibleRPG())
            {
                if (!string.IsNullOrEmpty(_SkillUseInfo._ProjectileData.PrefabPath))
                {
                    if (null != ModelObject)
                        ModelObject.SetActive(true);

                    //prefab model생성!

                    SetModel(_SkillUseInfo._ProjectileData.PrefabPath, OnLoadModelComplete);
                }
                else
                {
                    if (null != ModelObject)
                        ModelObject.SetActive(false);

                    OnLoadModelComplete();
                }
            }
            else
            {
                OnLoadModelComplete();
            }

        }

        public override void OnRemove()
        {
            base.OnRemove();

            // Disabled after the base removal so OnUpdateEx stops stepping it.
            if (null != _trajectory)
                _trajectory.Enabled = false;
        }

        public override void Pause()
        {
            Enabled = false;
        }

        public override void Resume()
        {
            Enabled = true;
        }

        protected override void OnHit(AUnitBattle hitUnit)
        {
        }

        protected override void OnUpdateEx(float deltaTime)
        {
            if (null == _trajectory)
            {
                return;
            }

            // A disabled trajectory, whether finished or removed, is no longer stepped.
            if (!_trajectory.Enabled)
            {
                return;
            }

            _trajectory.UpdateEx(deltaTime);
        }

        void OnTrajectoryComplete()
        {
            OnArriveTarget();
        }


        /// <summary>
        /// 모델 생성 완료
        /// </summary>
        private void OnLoadModelComplete()
        {
            // Skips setup if the projectile was removed or released while the model was loading.
            if (!_Alive) return;

            if (IsReleased)//모델 로딩됬을 때 이 객체가 릴리즈 돼있으면 바로 그냥 놔둔다.
                return;

            #region Model Size,Position Setting
            //Projectile Offset값 대입--------
            if (null != ModelObject)
            {

                Vector3 modelPos = ModelObject.transform.localPosition;

                // The prefab offsets shift only the model within the entity.
                modelPos.x += _SkillUseInfo._ProjectileData.PrefabOffsetX;
                modelPos.y += _SkillUseInfo._ProjectileData.PrefabOffsetY;
                modelPos.z += _SkillUseInfo._ProjectileData.PrefabOffsetZ;

                ModelObject.transform.localPosition = modelPos;

            }
            //-------------------

            //유닛과 사이즈 맞추기
            if (null != _SkillUseInfo._UnitBase.GameObject)
            {
                //자동 주인과 사이즈맞추기 O
                if (_SkillUseInfo._ProjectileData.PrefabIsAutoScale)
                {
                    // Auto-scale copies the owner's absolute scale but mirrors y, not x, when
                    // facing left: owner (1, 1, 1) facing left gives (1, -1, 1).
                    GameObject.transform.localScale = new Vector3()
                    {
                        x = Mathf.Abs(_SkillUseInfo._UnitBase.GameObject.transform.localScale.x),
                        y = (_SkillUseInfo.direction == DirectionType.Left ? -Mathf.Abs(_SkillUseInfo._UnitBase.GameObject.transform.localScale.y) : Mathf.Abs(_SkillUseInfo._UnitBase.GameObject.transform.localScale.y)),
                        z = Mathf.Abs(_SkillUseInfo._UnitBase.GameObject.transform.localScale.z)
                    };
                }
                else//사용 안할 시 x만 바보 만들기
                {
                    GameObject.transform.localScale = new Vector3()
                    {
                        x = (_SkillUseInfo.direction == DirectionType.Left ? -Mathf.Abs(GameObject.transform.localScale.x) : Mathf.Abs(GameObject.transform.localScale.x)),
                        y = GameObject.transform.localScale.y,
                        z = GameObject.transform.localScale.z
                    };
                }

                //모델 크기 키워주기(UI Skill Atlas Model같은 컨트롤용--------
                GameObject.transform.localScale *= _SkillUseInfo._ProjectileData.PrefabScale;
                //---------------------------------------------------------
            }

            #endregion

            //Resume Animation;
            if (null != _animator)
            {
                // Animation resumes only after placement and scale are set.
                _animator.Resume();
            }
        }
    }
}
