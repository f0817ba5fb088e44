/*
 * Manages a unit's projectiles: StartProjectile queues a shot coroutine on the generator, and
 * UpdateEx ticks the generator before updating every live projectile. Each coroutine waits the
 * skill's ShotDelay, announces the shot, then creates pooled projectiles at ShotInterval, either
 * aimed at units or at a position. The SkillUseInfo of a running coroutine is tracked in
 * _tempSkillUseInfo, so RemoveAll can return it to the pool if the coroutine is dropped; a
 * coroutine that finishes returns it itself. Pause and Resume freeze and restart the generator and
 * every projectile.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace InGame
{
    /// <summary>
    /// 캐릭터에 Projectile을 붙일때 컨트롤러로 관리하는게 좀낫겠지?
    /// </summary>
    public class ProjectileController : AUnitController
    {
        private List<Projectile> _projectileList = new List<Projectile>();
        private ProjectileGenerator _generator = new ProjectileGenerator();
        //Enabled 루틴에 대한 invoke대체 

        List<SkillUseInfo> _tempSkillUseInfo = new List<SkillUseInfo>();

        public ProjectileController(AUnit unit) : base(unit) { }

        protected override void OnInitializeController()
        {
            Enabled = true;
        }

        public void StartProjectile(SkillUseInfo skill)
        {
            if (skill._ProjectileData.TargetSelectType == ExcelData.TargetSelectType.PosFromUnit)
            {
                _generator.Add(GeneratorPosTarget(skill));
            }
            else
            {
                // Unit-targeted shots need at least one target. An empty list logs an error and
                // queues nothing, so the skill is never tracked.
                if (skill.targetUnitList.Count == 0)
                {
                    UnitBase.Error(string.Format("[ProjectileController] projectile id={0} is targetList Emtpty\n", skill._SkillData.ProjectileID));
                    return;
                }
                _generator.Add(GeneratorUnitTarget(skill, skill.targetUnitList));
            }
        }

        public override void UpdateEx(float deltaTime)
        {
            if (!Enabled) return;

            // The generator runs first, so projectiles made this tick are updated in the same
            // tick.
            _generator.UpdateEx(deltaTime);
            for (int i = 0; i < _projectileList.Count; ++i)
            {
                _projectileList[i].UpdateEx(deltaTime);
            }
        }

        public override void Pause()
        {
            Enabled = false;
            _generator.Enabled = false;

            for (int i = 0; i < _projectileList.Count; ++i)
            {
                _projectileList[i].Pause();
            }
        }

        public override void Resume()
        {
            Enabled = true;
            _generator.Enabled = true;

            for (int i = 0; i < _projectileList.Count; ++i)
            {
                _projectileList[i].Resume();
            }
        }

        public override void Destroy()
        {
            Enabled = false;
            RemoveAll(true);
        }

        public void RemoveProjectile(Projectile p)
        {
            // OnRemove releases the projectile before it leaves the list and goes back to the
            // pool.
            p.OnRemove();
            _projectileList.Remove(p);
            ObjectPoolCollection.Delete(p);
        }

        public void RemoveAll(bool destroy)
        {
            for (int i = 0; i < _projectileList.Count; ++i)
            {
                Projectile p = _projectileList[i];
                p.OnRemove();
                 if (destroy)
                 p.Release();
                ObjectPoolCollection.Delete(p);
            }

            _projectileList.Clear();

            // Pending skill infos are returned here because clearing the generator drops their
            // coroutines before they can return them.
            for (int i = 0; i < _tempSkillUseInfo.Count; ++i)
            {
                ObjectPoolCollection.SkillUseInfo.Delete(_tempSkillUseInfo[i]);
            }

            _tempSkillUseInfo.Clear();
            _generator.Release();
        }

        protected IEnumerator GeneratorUnitTarget(SkillUseInfo skill, List<AUnitBattle> targetList)
        {
            _tempSkillUseInfo.Add(skill);

            //shot delay
            yield return new XWaitForSeconds(skill._SkillData.ShotDelay);

            SendEventSkillStart(skill);

            // Without focusing, the shots are capped at one per target: ShotCount 5 with 3 targets
            // gives 3. With focusing, all 5 fire at targets 0,1,2,0,1.
            int shotCount = skill._ProjectileData.ShotCount;
            if (false == skill._ProjectileData.TargetFocusing)
            {
                shotCount = Mathf.Min(skill._ProjectileData.ShotCount, targetList.Count);
            }

            // The start position is computed once, after the delay, for all shots of this skill.
            if (false == skill.ignoreResetStartPosition)
            {
                skill.startPosition = BattleUtil.GetShotPosition(skill);
            }


            for (int i = 0; i < shotCount; ++i)
            {
                if (!Enabled)
                {
                    // Cancels the loop's increment so the same shot is retried on the next tick
                    // while paused.
                    --i;
                    yield return 0;
                    continue;
                }

                int targetIndex = i % targetList.Count;


                //사망,무적타겟 공격불가능 체크
                if (!StateLimitations.CanTargeting(targetList[targetIndex]))
                {
                    // A target that cannot be targeted is skipped without waiting ShotInterval.
                    continue;
                }

                //발사체를 생성하고, 타겟을 지정한다
                Projectile p = ObjectPoolCollection.New(skill._ProjectileData.Type);
                if (p.Create(this, skill, targetList[targetIndex]))
                {
                    p.Enabled = true;
                    _projectileList.Add(p);
                }
                else
                {
                    // A projectile that fails Create goes straight back to the pool.
                    ObjectPoolCollection.Delete(p);
                }

                yield return new XWaitForSeconds(skill._ProjectileData.ShotInterval);
            }

            _tempSkillUseInfo.Remove(skill);
            ObjectPoolCollection.SkillUseInfo.Delete(skill);
        }

        protected IEnumerator GeneratorPosTarget(SkillUseInfo skill)
        {
            _tempSkillUseInfo.Add(skill);

            //shot delay
            yield return new XWaitForSeconds(skill._SkillData.ShotDelay);

            SendEventSkillStart(skill);

            if (false == skill.ignoreResetStartPosition)
            {
                skill.startPosition = BattleUtil.GetShotPosition(skill);
            }

            int i = 0;
            // i grows only after a shot, so a pause never uses up a shot.
            while (i < skill._ProjectileData.ShotCount)
            {
                if (!Enabled)
                {
                    yield return 0;
                    continue;
                }

                //발사체를 생성하고, 타겟을 지정한다
                Projectile p = ObjectPoolCollection.New(skill._ProjectileData.Type);
                if (p.Create(this, skill))
                {
                    p.Enabled = true;
                    _projectileList.Add(p);
                }
                else
                {
                    ObjectPoolCollection.Delete(p);
                }

                ++i;
                yield return new XWaitForSeconds(skill._ProjectileData.ShotInterval);
            }

            _tempSkillUseInfo.Remove(skill);
            ObjectPoolCollection.SkillUseInfo.Delete(skill);
        }

        private void SendEventSkillStart(SkillBase skill)
        {
            // Notifies the owning unit that shooting starts, after the shot delay.
            if (UnitBase.UnitType == AUnit.Type.UserPlayer)
            {
                UnitBase.SendStateEvent(CharacterEventType.Event_Skill_ShotStart, skill);
            }
            else
            {
                UnitBase.SendStateEvent(CharacterEventType.Event_Skill_ShotStart, skill);
            }
        }
    }
}
