/*
 * Controls a global slow-motion effect by setting Unity's Time.timeScale and recording a real-time
 * deadline. UpdateEx checks that deadline every frame and, once it passes, restores normal speed
 * and tells the unit manager that the pause has ended.
 */
using UnityEngine;
using InGame;
using ExcelData;

namespace InGame
{
	public class BattleTime : RPGController, IInitialize, IRelease
    {
        private TimeSlowEffect _TimeScaleEffect;
        /// <summary>
        /// A realtimeSinceStartup deadline. 0 means no slow effect is active.
        /// </summary>
        private float _resumeTime;

	    public BattleTime(RPG_Player player): base(player)
        {
        }

        public void Init()
        {
            _TimeScaleEffect = GameConstData.Instance.TimeScaleEffect;
            Time.timeScale = 1f;
            _resumeTime = 0f;
            Enabled = true;
        }

        public override void Release()
        {
            base.Release();
            Enabled = false;
        }

        public override void UpdateEx(float deltaTime)
        {
            if (!Enabled) { return; }
            if (_resumeTime <= 0f) { return; }

            if(_resumeTime <= Time.realtimeSinceStartup)
            {
                Resume();
            }
        }

        public void Resume()
        {
            Time.timeScale = 1.0f;
            _resumeTime = 0f;
            UnitBroardCastEvent.OnPauseEnd(this.RPGPlayer.UnitManager);
        }

        public bool IsSlowTime()
        {
            return _resumeTime > 0f;
        }

        public bool IsPaused()
        {
            return false;
        }

        public void StartSlowTime()
        {
            Time.timeScale = _TimeScaleEffect.timeScale;
            // The deadline uses real time, so the slowed timeScale does not stretch it. Example:
            // timeScale 0.3 with duration 1 lasts one real second.
            _resumeTime = Time.realtimeSinceStartup + _TimeScaleEffect.duration;
        }
    }
}
