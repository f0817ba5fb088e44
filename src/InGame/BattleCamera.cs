/*
 * Drives the battle camera in one of three modes. In FollowTarget it chases the front-most living
 * left-team unit with a smoothing step. MoveSpeed scrolls it at a fixed speed. ZoomIn hands
 * control to a coroutine. _pos is the logical position. Shake never changes _pos: a coroutine
 * writes shakeDelta, and the next UpdateEx adds it on top for one frame. Zoom and shake coroutines
 * run on the tk2dCamera component, which StopEffect uses to halt them. Init fetches or creates the
 * camera and resets mode, zoom and position.
 */
using UnityEngine;
using System.Collections;
using InGame;
using ExcelData;

namespace InGame
{
    public class BattleCamera : RPGController, IInitialize, IRelease
    {
        public enum Mode
        {
            FollowTarget,
            ZoomIn,
            MoveSpeed,
        }

        /// <summary>
        /// The unshaken camera position that the modes move. The transform is _pos plus any shake
        /// offset.
        /// </summary>
        private Vector3 _pos = GameConstData.CAMERA_INIT_POS;
        /// <summary>
        /// The strongest offset seen since the last UpdateShake. UpdateShake applies it once and
        /// then zeroes it.
        /// </summary>
        private Vector2 shakeDelta = Vector2.zero;
        private Vector3 shakePos = Vector3.zero;
        private Vector3 _zoomPos = Vector3.zero;

        private Camera _camera;
        private AUnitBattle _target;
        private tk2dCamera _tkCam;

        private Vector3 _posTarget = Vector3.zero;
        /// <summary>
        /// The follow target of the previous frame, which SuperSmoothLerp needs alongside the new
        /// one.
        /// </summary>
        private Vector3 _posTargetBefore = Vector3.zero;
        private float _offsetX;

        private Mode _camMode = Mode.FollowTarget;

        /// <summary>
        /// Set only in CreateCamera. Init and SetCampModeCamera restore the orthographic size from
        /// it.
        /// </summary>
        private float initOrthographicSize;

        public BattleCamera(RPG_Player player): base(player)
        {
        }

        public Vector3 TargetPos { get { return _posTarget; } }
        public Camera UnityCamera { get { return _camera; } }

        public void Init()
        {
            Enabled = true;

            _camera = RPGPlayer.GetComponentInChildren<Camera>();
            if (null == _camera)
            {
                CreateCamera();
            }

            _tkCam.StopAllCoroutines();
            _tkCam.ZoomFactor = 1f;

            _camera.transform.localPosition = GameConstData.CAMERA_INIT_POS;
            _pos = _camera.transform.localPosition;
            _posTarget = _camera.transform.localPosition;
            _target = null;
            _offsetX = InGame.GameConstData.Instance.InGameCommonSetting.Pos_CameraOffsetX;

            _camMode = Mode.FollowTarget;
            _camera.orthographicSize = initOrthographicSize;
        }

        private void CreateCamera()
        {
            if(null == _camera)
            {
                GameObject goCamera = new GameObject("Battle Camera");
                goCamera.transform.parent = RPGPlayer.transform;
                goCamera.transform.localPosition = GameConstData.CAMERA_INIT_POS;

                _camera = goCamera.AddComponent<Camera>();
                _camera.orthographic = true;
                initOrthographicSize = GameConstData.CAMERA_SIZE;
                _camera.orthographicSize = initOrthographicSize;

                _tkCam = _camera.gameObject.AddComponent<tk2dCamera>();
                // With 1 pixel per meter and a centred origin, world units map one to one to
                // pixels around the screen centre, on a 480x800 native layout.
                _tkCam.CameraSettings.orthographicType = tk2dCameraSettings.OrthographicType.PixelsPerMeter;
                _tkCam.CameraSettings.orthographicPixelsPerMeter = 1f;
                _tkCam.CameraSettings.orthographicOrigin = tk2dCameraSettings.OrthographicOrigin.Center;
                _tkCam.nativeResolutionWidth = 480;
                _tkCam.nativeResolutionHeight = 800;

                // Clearing only depth lets this camera draw over whatever rendered before it, and
                // the mask limits it to the Default layer.
                _camera.clearFlags = CameraClearFlags.Depth;
                _camera.farClipPlane = (float)GameConstData.CAMERA_FAR;
                _camera.cullingMask = (1 << LayerMask.NameToLayer("Default"));
            }
        }

        /// <summary>
        /// Both coroutines run on _tkCam, so they must be stopped there. Only the latest started
        /// shake is tracked.
        /// </summary>
        private void StopEffect()
        {
            if (zoomInEnum != null)
            {
                _tkCam.StopCoroutine(zoomInEnum);
                zoomInEnum = null;
            }
            if (shakeEnum != null)
            {
                _tkCam.StopCoroutine(shakeEnum);
                shakeEnum = null;
            }
        }

        public override void Release()
        {
            StopEffect();
            base.Release();
            _target = null;
            _pos = GameConstData.CAMERA_INIT_POS;
            _posTarget = GameConstData.CAMERA_INIT_POS;
            _offsetX = 0f;
        }

        public void SetVisible(bool visible)
        {
            if (null != _camera)
            {
                _camera.enabled = visible;
            }
        }

        public bool IsVisible()
        {
            if (null == _camera) { return false; }
            return _camera.enabled;
        }

        /// <summary>
        /// In ZoomIn mode the coroutine owns the position, and this method only layers shake on
        /// top. MoveSpeed mode advances the position at the set speed.
        /// </summary>
        public override void UpdateEx(float timeDelta)
        {
            if (!Enabled) { return; }
			if (_camera == null){return;}
            // At StageEnd the camera stays where it was, shake included.
            if (RPGPlayer.BattleState == BattleState.StageEnd) { return; }

            if (_camMode == Mode.FollowTarget)
            {
                OnFollowMode(timeDelta);
                UpdateShake(timeDelta);
            }
            else if (_camMode == Mode.MoveSpeed)
            {
                OnMoveSpeedMode(timeDelta);
                UpdateShake(timeDelta);
            }
            else if (_camMode == Mode.ZoomIn)
            {
                UpdateShake(timeDelta);
            }
        }

        float _CamSpeed = 0f;
        public void SetMoveModeCamera( float speed)
        {
            _camMode = Mode.MoveSpeed;
            _CamSpeed = speed;
            Enabled = true;
        }

        /// <summary>
        /// Enabled false makes UpdateEx return at once. The camera stays fixed until
        /// SetMoveModeCamera or Init sets Enabled again.
        /// </summary>
        public void SetCampModeCamera(Vector3 pos)
        {
            _pos = pos;
            _camera.orthographicSize = initOrthographicSize;
            _camera.transform.localPosition = pos;
            Enabled = false;
        }



        private void UpdateShake(float timeDelta)
        {
            // Applies the offset for one frame only. The shake coroutine must write a new offset
            // each frame for the shake to continue.
            if (shakeDelta == Vector2.zero) { return; }

            shakePos.x = _pos.x + shakeDelta.x;
            shakePos.y = _pos.y + shakeDelta.y;
            shakePos.z = _pos.z;
            _camera.transform.localPosition = shakePos;
            shakeDelta = Vector2.zero;
        }

        private void OnMoveSpeedMode(float timeDelta)
        {
            float moveDist = _CamSpeed * timeDelta;
            _pos.x += moveDist;

            UpdateTransform();
        }

        private void OnFollowMode(float timeDelta)
        {
            // The skip guards SuperSmoothLerp, which divides by the elapsed time, against a zero
            // or near-zero delta such as a frame with timeScale 0.
            if (timeDelta <= float.Epsilon) { return; }

            FindTargetUnit();
            if (_target == null) { return; }

            _posTargetBefore = _posTarget;
            _posTarget = GameConstData.CAMERA_INIT_POS;
            // Only x follows the target. y and z stay at the initial camera height and depth.
            _posTarget.x = _target.LocalPosX + _offsetX;
            
            // Example with speed 1 and time 1: from 0, with the previous target 0 and the new
            // target 10, f = 10, and the result is 10 - 10 + 10·e^-1 ≈ 3.68.
            _pos = SuperSmoothLerp(_pos, _posTargetBefore, _posTarget, timeDelta, 1f);
            UpdateTransform();
        }

        public void ZoomIn(Transform target, CameraZoomSetting setting)
        {
            // A second zoom is ignored until the first finishes and returns the mode to
            // FollowTarget.
            if (_camMode == Mode.ZoomIn)
            {
                return;
            }

            _zoomPos = _pos;
            _camMode = BattleCamera.Mode.ZoomIn;
            zoomInEnum = zoomIn(target, setting);
            _tkCam.StartCoroutine(zoomInEnum);
        }

        private IEnumerator zoomInEnum;

        private IEnumerator zoomIn(Transform target, CameraZoomSetting setting)
        {
            float time = 0.0f;
            float zoomCurrent = 1.0f;
            float endDuration = setting.duration;

            for (int i = 0; i < GameConstData.MAX_ITERATION; ++i)
            {
                // The total duration counts unscaled time, but the smoothing below uses scaled
                // Time.deltaTime. Under slow time the zoom can end before the smoothing completes.
                endDuration -= Time.unscaledDeltaTime;
                if (endDuration < 0)
                {
                    break;
                }

                if (null == target) { break; }
                if (null == _camera) { break; }

                Vector3 targetPos = target.localPosition;
                targetPos.y = _pos.y;
                targetPos.z = _pos.z;
                targetPos += setting.offset;

                time += Time.deltaTime;
                if (time < setting.smoothTime)
                {
                    // _zoomPos moves toward the target by a fraction that grows each frame. After
                    // smoothTime the camera sits exactly on the target plus offset.
                    _zoomPos = Vector3.Lerp(_zoomPos, targetPos, time / setting.smoothTime);
                    _tkCam.ZoomFactor = Mathf.Lerp(zoomCurrent, setting.zoom, time / setting.smoothTime);
                    _camera.transform.localPosition = _zoomPos;
                }
                else
                {
                    _camera.transform.localPosition = targetPos;
                }
                   
				yield return 0;
            }

            _tkCam.ZoomFactor = 1f;
            _camMode = BattleCamera.Mode.FollowTarget;

            // Passing 1 gets past the zero-delta guard, so the camera follows again at once from
            // its pre-zoom _pos.
            OnFollowMode(1f);
        }

        private IEnumerator shakeEnum;

        /// <summary>
        /// A new shake does not stop an earlier one. Both feed shakeDelta, but only the newest can
        /// be halted through StopEffect.
        /// </summary>
        public void Shake(CameraShakeSetting shakeSetting)
        {
            shakeEnum = shake(shakeSetting);
            _tkCam.StartCoroutine(shakeEnum);
        }

        private IEnumerator shake(CameraShakeSetting shakeSetting)
        {
            yield return new WaitForSeconds(shakeSetting.Delay);

            float endRealTime = Time.realtimeSinceStartup + shakeSetting.Duration;
            for (int i = 0; i < GameConstData.MAX_ITERATION; ++i)
            {
                if (endRealTime < Time.realtimeSinceStartup)
                {
                    break;
                }

                // This uses one frame's delta, not the time elapsed. Example: Duration 1 and delta
                // 0.016 give 4·0.016 - 3 < 0, so the damper stays at 1. It drops only when a
                // single frame exceeds three quarters of the duration.
                float percentComplete = Time.deltaTime / shakeSetting.Duration;
                float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);

                float x = Random.value * 2.0f - 1.0f;
                float y = Random.value * 2.0f - 1.0f;
                if (shakeSetting.MagnitudeAxis == CameraShakeSetting.AxisType.X || shakeSetting.MagnitudeAxis == CameraShakeSetting.AxisType.XY)
                {
                    x *= (shakeSetting.Magnitude * damper);
                }
                if (shakeSetting.MagnitudeAxis == CameraShakeSetting.AxisType.Y || shakeSetting.MagnitudeAxis == CameraShakeSetting.AxisType.XY)
                {
                    y *= (shakeSetting.Magnitude * damper);
                }
                // Each axis keeps whichever value has the larger magnitude, so overlapping shakes
                // merge at their strongest until UpdateShake consumes the offset.
                shakeDelta.x = Mathf.Abs(x) > Mathf.Abs(shakeDelta.x) ? x : shakeDelta.x;
                shakeDelta.y = Mathf.Abs(y) > Mathf.Abs(shakeDelta.y) ? y : shakeDelta.y;

                yield return null;
            }

            shakeDelta = Vector2.zero;
            _camera.transform.localPosition = _pos;
        }

        /// <summary>
        /// The current target is kept while it is alive and its GameObject is active. Otherwise the
        /// alive left-team unit with the largest LocalPosX is chosen. float.MinValue lets any
        /// position win, and an empty list leaves _target null.
        /// </summary>
        public void FindTargetUnit()
        {
            if (RPGPlayer.UnitManager == null) { return; }
            if (_target == null || !_target.IsAlive || null == _target.GameObject || !_target.GameObject.activeSelf)
            {
                var unitList = RPGPlayer.UnitManager.GetAliveList(TeamType.Left);
                _target = null;
                var max = float.MinValue;
                for (int i = 0; i < unitList.Count; ++i)
                {
                    if (unitList[i].LocalPosX > max)
                    {
                        _target = unitList[i];
                        max = _target.LocalPosX;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike FindTargetUnit, this always re-picks, considers heroes only and starts from 0, so
        /// units at x ≤ 0 are never chosen.
        /// </summary>
        public void RecalculateTargetUnit()
        {
            var unitList = RPGPlayer.UnitManager.GetAliveList(TeamType.Left);
            _target = null;
            var max = 0f;
            for (int i = 0; i < unitList.Count; ++i)
            {
                if (unitList[i].UnitType != AUnit.Type.Hero) { continue; }

                if (unitList[i].LocalPosX > max)
                {
                    _target = unitList[i];
                    max = _target.LocalPosX;
                }
            }
        }

        // current position의 이전 위치, current position의 target 이전 위치, target position
        private Vector3 SuperSmoothLerp(Vector3 pastPosition, Vector3 pastTargetPosition, Vector3 targetPosition, float time, float speed)
        {
            Vector3 f = pastPosition - pastTargetPosition + (targetPosition - pastTargetPosition) / (speed * time);
            return targetPosition - (targetPosition - pastTargetPosition) / (speed * time) + f * Mathf.Exp(-speed * time);
        }

        private void UpdateTransform()
        {
            if(null != _camera)
            {
                _camera.transform.localPosition = _pos;
            }
        }
    }
}
