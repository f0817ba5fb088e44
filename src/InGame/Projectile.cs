/*
 * Base for pooled skill projectiles. Create copies the skill info into its own pooled
 * SkillUseInfo, resolves the target position, gathers candidate units for non-targeting shots, and
 * then lets the subclass build its model and motion. Each UpdateEx advances _duration, removes the
 * projectile once its lifetime passes, steps subclass movement, and after CheckDelay sweeps the
 * candidates for collisions. Arrival hits the chosen unit or sweeps again. Every hit goes through
 * HitTargeting, which records the unit and sends Event_Skill_Hit. Removal always passes through
 * the controller, and _Alive stops further work once OnRemove has run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace InGame
{
    public abstract class Projectile : Entity
    {
        public SkillUseInfo _SkillUseInfo;
        protected Vector3 _TargetPos;
        /// <summary>
        /// Units already hit by this projectile; blocks repeat hits and is counted against MaxHit.
        /// </summary>
        protected List<AUnitBattle> _HitList = new List<AUnitBattle>();
        private AUnitBattle _TargetUnit;
        private ProjectileController _Controller;
        /// <summary>
        /// Candidates for non-targeting shots. Kept across pooled reuse and cleared in Init; it
        /// stays null when the lookup fails.
        /// </summary>
        protected List<AUnitBattle> _NoneTargetList;
        protected float _duration = 0f;
        protected bool _Alive = false;
        public abstract ExcelData.ProjectileType Type { get; }
        protected abstract void OnUpdateEx(float deltaTime);
        protected abstract bool OnCreated();
        protected abstract void OnHit(AUnitBattle unit);
        public abstract void Pause();
        public abstract void Resume();

        public Projectile()
            : base("Projectile", false)
        {

        }
        //Skilll Target
        public bool Create(ProjectileController controller, SkillUseInfo skillUseInfo)
        {
            Init(controller, skillUseInfo);
            _TargetUnit = null;
            _TargetPos = BattleUtil.GetTargetPosition(skillUseInfo);
            CreatePiercingTargetList();
            return OnCreated();
        }

        //Unit Target
        public bool Create(ProjectileController controller, SkillUseInfo skillUseInfo, AUnitBattle target)
        {
            // Target fields are set after Init because Init resets them.
            Init(controller, skillUseInfo);
            _TargetUnit = target;
            _TargetPos = BattleUtil.GetTargetPosition(skillUseInfo, target);
            CreatePiercingTargetList();
            return OnCreated();
        }

        private void Init(ProjectileController controller, SkillUseInfo skillInfo)
        {
            InitializeEntity();
            ResetTransform();
            _Alive = true;
            _Controller = controller;
            // A separate pooled copy, so the projectile keeps its own data after the caller's
            // SkillUseInfo is returned to the pool.
            _SkillUseInfo = ObjectPoolCollection.SkillUseInfo.New();
            _SkillUseInfo.Set(skillInfo);
            _TargetUnit = null;
            _TargetPos = Vector3.zero;
            _duration = 0f;
            _HitList.Clear();
            if (null != _NoneTargetList)
            {
                _NoneTargetList.Clear();
            }

            if (Entity.EntityNameCheck)
            {
                GameObject.name = string.Format("Projectile : Skill[{0}]", skillInfo._SkillData.Id);
            }
        }

        private void CreatePiercingTargetList()
        {
            if (_SkillUseInfo._ProjectileData.TargetingType == ExcelData.TargetingType.NoneTargeting)
            {
                // Only non-targeting shots get a list. A null result is logged, and
                // CheckNoneTargetBound then skips every sweep.
                _NoneTargetList = BattleUtil.GetNoneTargetList(_SkillUseInfo._UnitBase, _SkillUseInfo._ProjectileData);
                if (null == _NoneTargetList)
                {
                    _SkillUseInfo._UnitBase.Error(string.Format("[Projectil] CreatePiercingTargetList is empty id = {0}", _SkillUseInfo._SkillData.Id));
                }
            }
        }

        protected bool IsVisibleRPG()
        {
            return _SkillUseInfo._UnitBase.RpgPlayer.IsVisible;
        }

        public override void UpdateEx(float deltaTime)
        {
            // While paused, _duration does not grow, so lifetime and CheckDelay are measured in
            // unpaused time.
            if (!Enabled) return;

            _duration += deltaTime;

            // Also returns true once the projectile is dead, which stops the rest of the update.
            if (CheckRemove_By_LifeTime())
            {
                return;
            }

            OnUpdateEx(deltaTime);

            if (null == _SkillUseInfo)
            {
                return;
            }

            //스킬,Collision Check-----------------------------------------------
            if (_duration < _SkillUseInfo._ProjectileData.CheckDelay)
            {
                return;
            }

            if (_SkillUseInfo._ProjectileData.TargetingType == ExcelData.TargetingType.NoneTargeting)
            {
                CheckNoneTargetBound();
            }
        }

        protected void OnArriveTarget()
        {
            if (!_Alive) return;

            // Targeted shots hit the stored unit. Other shots test every candidate against the
            // arrival position.
            if (ExcelData.TargetingType.Targeting == _SkillUseInfo._ProjectileData.TargetingType)
            {
                HitTargeting(_TargetUnit);
            }
            else
            {
                CheckNoneTargetBound();
            }

            // A LifeTime of zero or less ends the projectile on arrival. Otherwise it lives on
            // until its lifetime runs out.
            CheckRemove_By_ArriveTarget();

        }

        private bool HitTargeting(AUnitBattle unit)
        {
            if (!_Alive) return false;

            if (null == unit)
            {
                Debug.LogError("[Projectile]HitTarget Unit is NULL Check Table Data -> TargetSelectType \n");
                return false;
            }

            // A MaxHit of zero or less means unlimited hits.
            if (_SkillUseInfo._ProjectileData.MaxHit > 0 &&
                _SkillUseInfo._ProjectileData.MaxHit <= _HitList.Count)
            {
                return false;
            }

            if (_HitList.Contains(unit)) return false;

            _HitList.Add(unit);

            //Hit 정보를 
            var hitInfo = ObjectPoolCollection.SkillHitInfo.New();
            hitInfo.Set(_SkillUseInfo, this.LocalPos);
            // The hit carries this projectile's current position.
            unit.SendStateEvent(CharacterEventType.Event_Skill_Hit, hitInfo);

            OnHit(unit);
            // With MaxHit 3, the third hit brings the count to 3 and removes the projectile here.
            CheckRemove_By_HitCount();

            return true;
        }

        public virtual void OnRemove()
        {
            // The owner is notified before the flags are cleared and the entity is released.
            _Controller.UnitBase.SendStateEvent(CharacterEventType.Event_ProjectileRemoved, this);
            _Alive = false;
            Enabled = false;
            Release();
        }

        public override void Release()
        {
            ReleaseBase();
        }

        public void Remove()
        {
            // Goes through the controller so the projectile leaves its list and the pool as well;
            // the controller calls OnRemove.
            _Controller.RemoveProjectile(this);
        }

        private bool CheckRemove_By_ArriveTarget()
        {
            if (!_Alive) return false;

            if (_SkillUseInfo._ProjectileData.LifeTime <= 0)
            {
                Remove();
                return true;
            }

            return false;
        }

        private bool CheckRemove_By_LifeTime()
        {
            if (!_Alive) return true;

            // Requires a positive LifeTime and strict excess: with 1.0, removal happens on the
            // first update where _duration passes 1.0.
            if (_SkillUseInfo._ProjectileData.LifeTime > 0 &&
                _SkillUseInfo._ProjectileData.LifeTime < _duration)
            {
                Remove();
                return true;
            }

            return false;
        }

        private bool CheckRemove_By_HitCount()
        {
            if (!_Alive) return false;

            if (_SkillUseInfo._ProjectileData.MaxHit > 0 &&
                _SkillUseInfo._ProjectileData.MaxHit <= _HitList.Count)
            {
                Remove();
                return true;
            }

            //Hit 한다면 지워진다 무조건!
            if (_SkillUseInfo._ProjectileData.LifeTime == 0 &&
                _SkillUseInfo._ProjectileData.MaxHit > 0 &&
                _SkillUseInfo._ProjectileData.MaxHit <= _HitList.Count)
            {
                Remove();
                return true;
            }


            return false;
        }

        private void CheckNoneTargetBound()
        {
            if (!_Alive) return;
            if (null == _NoneTargetList || 0 == _NoneTargetList.Count)
            {
                return;
            }

            if (_SkillUseInfo._ProjectileData.MaxHit > 0 &&
                _SkillUseInfo._ProjectileData.MaxHit <= _HitList.Count)
            {
                if (_SkillUseInfo._UnitBase.EnableLog)
                {
                    _SkillUseInfo._UnitBase.Log(string.Format("Projectile CheckNoneTargetBound Hit List is full"));
                }

                return;
            }

            for (int i = 0; i < _NoneTargetList.Count; ++i)
            {
                AUnitBattle unit = _NoneTargetList[i];

                if (_HitList.Contains(unit))
                {
                    continue;
                }
                //자기 자신 제외
                if (_SkillUseInfo._ProjectileData.Target_ExceptCaster
                    && unit == _SkillUseInfo._UnitBase)
                {
                    continue;
                }


                //충돌체크
                if (false == BattleUtil.UnitCollisonCheck(unit, _SkillUseInfo._ProjectileData, LocalPos))
                {
                    continue;
                }

                HitTargeting(unit);

                // A hit can remove the projectile through the hit count, so the sweep stops at
                // once.
                if (!_Alive)
                {
                    return;
                }
            }

        }
    }
}
