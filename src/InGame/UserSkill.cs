/*
 * Tracks the cooldown of one user tactic skill, counted down in seconds. OnInit copies the full
 * and starting cooldowns from the skill stats without touching the running timer, so
 * re-initialising keeps the current countdown. Only ResetCoolTime or ResetStartCoolTime load a new
 * countdown; both also set the maximum that CooltimeRatio divides by. The skill is ready once the
 * timer reaches zero, and a disabled skill stops counting down.
 */
using UnityEngine;
using NetCommon;
using ExcelData;

namespace InGame
{
    public class UserSkill : SkillCooltime
    {
        public Data_SkillTactic _UserSkillData;
        private float _startCoolTime = 0f;
        private float _totalCoolTime = 0f;
        private float _cooltimeMax = 0f;

        public UserSkill()
        {
        }

        #region Properties
        public override bool IsReadyToUse
        {
            get
            {
                return (_coolTime <= 0);
            }
        }

        public override float CooltimeRatio
        {
            get
            {
                // Fraction elapsed: max 10 with 4 left gives 0.6. A max of 0 counts as fully
                // elapsed.
                if (_cooltimeMax <= 0)
                    return 1f;
                return 1 - (_coolTime / _cooltimeMax);
            }
        }

        public override float Cooltime
        {
            get
            {
                return _coolTime;
            }
        }
        #endregion

        #region Public Methods
        protected override void OnInit()
        {
            this.Enabled = true;
            _UserSkillData = _SkillData as Data_SkillTactic;
            _totalCoolTime = _SkillStat.CoolTime;
            _startCoolTime = _SkillStat.StartCoolTime;
        }

        public override void UpdateEx(float timeDelta)
        {
            if (false == Enabled)
                return;
            UpdateCooltime(timeDelta);
        }

        protected override void UpdateCooltime(float timeDelta)
        {
            if (_coolTime <= 0)
                return;
            // The timer is clamped at zero: 0.3 left with a 0.5 step would give -0.2, which is
            // stored as 0.
            _coolTime -= timeDelta;

            if (_coolTime < 0)
                _coolTime = 0;
        }

        public override void ResetCoolTime()
        {
            _cooltimeMax = _totalCoolTime;
            _coolTime = _totalCoolTime;
        }

      
        /// <summary>
        /// Loads the opening cooldown, which is applied when a skill is first added.
        /// </summary>
        public override void ResetStartCoolTime()
        {
            _cooltimeMax = _startCoolTime;
            _coolTime = _startCoolTime;
        }

       
        #endregion
    }
}
