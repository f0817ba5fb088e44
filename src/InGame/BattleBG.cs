/*
 * Owns the stage background object and its colour effect. LoadStageBG creates one RPG_BgPlayer
 * under the player and reports completion through a callback, and DeleteStageBG destroys it so a
 * later load can build a new one. ChangeBgColor starts a fade-in, hold and fade-out tint as a
 * hand-driven iterator. UpdateEx steps it once per call while the controller is enabled, and it
 * ends by restoring white.
 */
using UnityEngine;
using System.Collections;
using System;
using ExcelData;

namespace InGame
{
    public class BattleBG : RPGController, IInitialize, IRelease
    {
        private Color _curColor = Color.white;
        private RPG_BgPlayer _BattleBG;
        /// <summary>
        /// Set while InitializePattern is pending. It is cleared by the load callback or by
        /// DeleteStageBG.
        /// </summary>
        private bool isLoading = false;

        public BattleBG(RPG_Player player): base(player)
        {
        }

        public void Init()
        {
            _curColor = Color.white;
        }

        public override void Release()
        {
            base.Release();
            DeleteStageBG();
        }

        public override void UpdateEx(float deltaTime)
        {
            if (!Enabled) { return; }

            UpdateBgColorChange();
        }

        public void SetEnable(bool enable)
        { 
            if(null != _BattleBG)
            {
                _BattleBG.SetEnable(enable);
            }
        }

        /// <summary>
        /// Every path calls onComplete exactly once, either at once or after the pattern loads.
        /// While a load is in progress, onComplete fires early and the method returns.
        /// </summary>
        public void LoadStageBG(string resPath, Action onComplete)
        {
            if(isLoading) 
            {
                if (onComplete != null) { onComplete(); }
                return;
            }
            
            // A background that is already present is kept. DeleteStageBG must run first for a
            // different resPath to take effect.
            if (_BattleBG != null) 
            { 
                if (onComplete != null) { onComplete(); }
                return;
            }

            if (string.IsNullOrEmpty(resPath))
            {
                if (onComplete != null) { onComplete(); }
                return;
            }

            isLoading = true;
            GameObject go = new GameObject("BGPlayer");
            go.transform.parent = RPGPlayer.transform;
            _BattleBG = go.AddComponent<RPG_BgPlayer>();
            // The callback runs before visibility is applied and before isLoading is cleared, so
            // it must not start another load and expect it to proceed.
            _BattleBG.InitializePattern(resPath, RPGPlayer.Camera.UnityCamera.transform, this.RPGPlayer.transform, () =>
            {
                if (onComplete != null) { onComplete(); }
                SetEnable(this.RPGPlayer.IsVisible);
                isLoading = false;
            });
        }

        public void DeleteStageBG()
        {
            // Clearing the flag lets a new load start even if an earlier InitializePattern has not
            // finished.
            isLoading = false;

            if(null != _BattleBG)
            {
                _BattleBG.RemoveAll();
                GameObject.DestroyImmediate(_BattleBG.gameObject);
                _BattleBG = null;
            }
        }

        /// <summary>
        /// The iterator is advanced by UpdateBgColorChange rather than by Unity's coroutine
        /// scheduler, so each yield waits one UpdateEx call. While Enabled is false, the effect
        /// pauses.
        /// </summary>
        private IEnumerator changeCoroutine;
        public void UpdateBgColorChange()
        {
            if (changeCoroutine == null) { return; }
            changeCoroutine.MoveNext();
        }

        public void ChangeBgColor(ScreenOverayEffect effect)
        {
            // A request that arrives while an effect runs is dropped, not queued.
            if (changeCoroutine != null) { return; }
            changeCoroutine = changeBGColor(effect);
        }

        private IEnumerator changeBGColor(ScreenOverayEffect effect)
        {
            var from = Color.white;
            {
                var endRealTime = Time.realtimeSinceStartup + effect.fadeIn;
                float curDuration = 0.0f;

                for (int i = 0; i < GameConstData.MAX_ITERATION; ++i)
                {
                    if (endRealTime < Time.realtimeSinceStartup)
                    {
                        break;
                    }

                    // The end test uses real time, but curDuration grows by the scaled
                    // Time.deltaTime. Under a slowed timeScale the lerp can stop short of
                    // effect.color, and the hold then keeps that colour. Each phase is also capped
                    // at MAX_ITERATION steps.
                    _curColor = Color.Lerp(from, effect.color, curDuration / effect.fadeIn);
                    curDuration += Time.deltaTime;
                    ChangeBgColor(_curColor);
                    yield return 0;
                }
                
            }

            // The hold is what remains of duration after both fades. Example: duration 2, fadeIn
            // 0.5, fadeOut 0.5 gives a 1 second hold.
            var stopDuration = effect.duration - effect.fadeIn - effect.fadeOut;
            {
                var endRealTime = Time.realtimeSinceStartup + stopDuration;
                for (int i = 0; i < GameConstData.MAX_ITERATION; ++i)
                {
                    if (endRealTime < Time.realtimeSinceStartup)
                    {
                        break;
                    }
                    yield return 0;
                }

            }
            from = effect.color;
            {
                var endRealTime = Time.realtimeSinceStartup + effect.fadeOut;
                float curDuration = 0.0f;

                for (int i = 0; i < GameConstData.MAX_ITERATION; ++i)
                {
                    if (endRealTime < Time.realtimeSinceStartup)
                    {
                        break;
                    }

                    _curColor = Color.Lerp(from, Color.white, curDuration / effect.fadeOut);
                    curDuration += Time.deltaTime;
                    ChangeBgColor(_curColor);
                    yield return 0;
                }
            }
            // Forces the final colour, because the fade-out loop can end before the lerp reaches
            // white.
            ChangeBgColor(Color.white);
            changeCoroutine = null;
        }

        public void ChangeBgColor(Color cr)
        {
            if (null == _BattleBG) { return; }
            _BattleBG.ChangeColor(cr);
        }

        public void SetVisible(bool visible)
        {
            if (null == _BattleBG) { return; }
            _BattleBG.SetVisible(visible);
        }
	}
}
