/*
 * Draws a three-layer HP bar: _HP shows the current rate, and a damage or heal layer animates
 * toward it over _SmoothTime seconds, read from GameConstData. OnDamaged holds the old rate on the
 * damage layer while Update lerps it down to the new rate. OnHeal puts the heal layer at the
 * target while Update lerps the main bar up to it. Initialize puts all three layers at one rate
 * and stops any animation.
 */
using UnityEngine;
using InGame;

namespace UI
{
    public class UIWidget_HpBar : UIWidgetBase
    {
        public enum Mode
        {
            None = 0,
            Heal,
            Damage,
        }

        [SerializeField] private tk2dUIProgressBar _HP;             // HP
        [SerializeField] private tk2dUIProgressBar _HP_Heal;        // HP - Heal
        [SerializeField] private tk2dUIProgressBar _HP_Damage;      // HP - Damage

        private float                   _CurHpRate;
        private float                   _HpHeal;
        private float                   _HpDamaged;

        private float                   _HpRateSmooth;              // Heal : 마지막 회복 할때 현재 HpRate게이지 양 //Damage : 받기 직전의 HP게이지

        private Mode                    _CurMode;
        private float                   _SmoothTime;
        private float                   _CurSmoothTime;

        protected override void OnStartUI()
        {
            if (!Utility.Singleton<GameConstData>.IsExist())
            {
                return;
            }
            // If GameConstData is missing, _SmoothTime stays 0, so t in Update becomes infinite.
            // Mathf.Lerp clamps t, so each animation jumps to its end on the first frame.
            _SmoothTime = Utility.Singleton<GameConstData>.Instance.InGameCommonSetting.Time_HpBarVisibleTime;
        }

        public override void UpdateUI()
        {
            _HP.Value           = _CurHpRate;
            // _HP_Heal may be left unassigned in the inspector; _HP and _HP_Damage are used
            // without a check.
            if (null != _HP_Heal)
            {
                _HP_Heal.Value = _HpHeal;
            }
            _HP_Damage.Value    = _HpDamaged;
        }

        public void Initialize(float hpRate)
        {
            _CurMode        = Mode.None;

            _CurHpRate      = hpRate;
            _HpDamaged      = hpRate;
            _HpHeal         = hpRate;

            UpdateUI();
        }

        public void OnDamaged(float hpRate)
        {
            _CurMode        = Mode.Damage;

            _HpRateSmooth   = _CurHpRate;

            // Example: at 0.8 taking damage to 0.5, _HP drops to 0.5 at once while the damage
            // layer starts at 0.8 and shrinks to 0.5.
            _HpDamaged      = _CurHpRate;
            _CurHpRate      = hpRate;
            _CurSmoothTime  = 0f;

            // The heal layer is emptied during a damage animation so that only the damage layer
            // shows behind _HP.
            _HpHeal = 0f;
            UpdateUI();
        }

        public void OnHeal(float hpRate)
        {
            _CurMode        = Mode.Heal;

            _HpRateSmooth   = _CurHpRate;

            // Example: at 0.5 healing to 0.7, the heal layer shows 0.7 at once and Update grows
            // _HP from 0.5 to 0.7. A heal that arrives mid-heal starts from the partly grown
            // _CurHpRate.
            _HpHeal         = hpRate;
            
            _HpDamaged      = 0f;
            _CurSmoothTime  = 0f;
            UpdateUI();
        }

        private void Update()
        {
            if (Mode.None == _CurMode)
            {
                return;
            }

            _CurSmoothTime += Time.deltaTime;
            // t passes 1 on the last frame. Mathf.Lerp clamps t to the range 0 to 1, so the
            // animated value stops exactly at its target.
            float t = _CurSmoothTime / _SmoothTime;

            if (_CurMode == Mode.Heal)
            {
                _CurHpRate = Mathf.Lerp(_HpRateSmooth, _HpHeal, t);

                UpdateUI();
            }
            else if (_CurMode == Mode.Damage)
            {
                _HpDamaged = Mathf.Lerp(_HpRateSmooth, _CurHpRate, t);

                UpdateUI();
            }

            // Mode resets only after a frame in which t already exceeded 1, so that frame has
            // drawn the final value.
            if (_CurSmoothTime > _SmoothTime)
            {
                _CurMode = Mode.None;
                return;
            }
        }
    }
}
