/*
 * Projectile with no flight: it is placed at the target position on creation and hits as soon as
 * CheckDelay has passed. After that point, OnUpdateEx calls OnArriveTarget on every update until
 * the projectile is removed. With a LifeTime of zero or less, the first arrival removes it.
 * Otherwise _HitList keeps units from being hit twice while the arrival repeats. The model is
 * loaded only when the RPG player is visible, and the completion step still runs without a model
 * so that the scale and animator are set up.
 */
using ExcelData;
using UnityEngine;

namespace InGame
{
    /// <summary>
    /// 타겟에게 즉시 발사(타겟 혹은 지정위치 즉시)
    /// </summary>
    public class Projectile_Direct : Projectile
    {
        public override ProjectileType Type { get { return ProjectileType.Direct; } }

        public Projectile_Direct()
        {

        }

        protected override bool OnCreated()
        {
            if (_SkillUseInfo._UnitBase.EnableLog)
            {
                _SkillUseInfo._UnitBase.Log(string.Format("Skill {0} Direct Projectile Created", _SkillUseInfo._SkillData.Id));
            }

            //발사체를 생성한다.
            //스킬발사체를 유닛 자식인걸로...
            GameObject.transform.parent = _SkillUseInfo._UnitBase.RpgPlayer.transform;

            if (Entity.EntityNameCheck)
            {
                GameObject.name = string.Format("[Entity_Projectile_Direct] {0}", _SkillUseInfo._SkillData.Id);
                if (null != ModelObject)
                    ModelObject.name = string.Format("[Model_Projectile_Direct] {0}", _SkillUseInfo._SkillData.Id);
            }

            // Placed straight at the target position; the start position is not used.
            LocalPos = _TargetPos;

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
                    // With no prefab path, an existing model from earlier use is hidden rather
                    // than removed.
                    if (null != ModelObject)
                        ModelObject.SetActive(false);

                    OnLoadModelComplete();
                }
            }
            else
            {
                // The owner is not visible, so no model is loaded, but the completion step still
                // runs.
                OnLoadModelComplete();
            }
           
        }

        public override void OnRemove()
        {
            base.OnRemove();
        }
        

        protected override void OnHit(AUnitBattle hitUnit)
        {

        }

        public override void Pause()
        {
            Enabled = false;
        }

        public override void Resume()
        {
            Enabled = true;
        }
        protected override void OnUpdateEx(float deltaTime)
        {
            // Repeats the base CheckDelay check because OnUpdateEx runs before it.
            if (_duration < _SkillUseInfo._ProjectileData.CheckDelay)
            {
                return;
            }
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

                // The prefab offsets are added to the model's local position, not to the entity.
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
                    // Copies the owner's absolute scale, so auto-scale never mirrors: owner (-1.2,
                    // 1.2, 1) gives (1.2, 1.2, 1).
                    GameObject.transform.localScale = new Vector3()
                    {
                        x = Mathf.Abs(_SkillUseInfo._UnitBase.GameObject.transform.localScale.x),
                        y = Mathf.Abs(_SkillUseInfo._UnitBase.GameObject.transform.localScale.y),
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
                _animator.Resume();
            }
        }

    }
}
