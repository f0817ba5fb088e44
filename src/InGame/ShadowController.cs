/*
 * Gives each battle unit a ground shadow. ShadowController takes a pooled ShadowEntity when
 * LoadShadow finds a model renderer. Each enabled frame it ticks the shadow and feeds it the move
 * controller's lane height; it fades the shadow on death and returns it to the pool on Destroy.
 * ShadowEntity follows the unit's x and z, keeps its local y at the lane height, and shrinks and
 * fades as the unit rises above it.
 */
using InGame;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

namespace InGame
{
    public class ShadowController : AUnitBattleController
    {
        protected ShadowEntity _shadow;

        public ShadowController(AUnitBattle unit)
            : base(unit)
        {
        }

        protected override void OnInitializeController()
        {
            Enabled = true;
        }

        public override void Pause()
        {
            Enabled = false;
        }

        public override void Resume()
        {
            Enabled = true;
        }

        public override void Destroy()
        {
            if (null != _shadow)
            {
                _shadow.Release();
                _shadow = null;
            }
        }

        /// <summary>
        /// Needs a model with a renderer. The shadow is taken from the pool once and reused by
        /// later calls. The prefabPath argument only gates loading; the entity is built from the
        /// common shadow resource in the game settings.
        /// </summary>
        public void LoadShadow(string prefabPath)
        {
            if (null == Unit.ModelObject) return;
            if (string.IsNullOrEmpty(prefabPath)) return;

            if (null != Unit.ModelObject.renderer)
            {
                if (_shadow == null)
                {
                    _shadow = ObjectPoolCollection.Shadow.New();
                }
                // The smaller of the model's half width and half height sets the shadow's size.
                var unitTypeExtents = Mathf.Min(Unit.ModelObject.renderer.bounds.extents.x,
                    Unit.ModelObject.renderer.bounds.extents.y);

                _shadow.Init(Unit.RpgPlayer.transform,
                    Unit.GameObject.transform,
                    Unit.Move.BasePosY,
                    unitTypeExtents,
                    Utility.Singleton<GameConstData>.Instance.InGameCommonSetting.Res_ShadowCommon);
            }
        }

        public override void UpdateEx(float timeDelta)
        {
            if (!Enabled)
            {
                return;
            }

            if (null != _shadow)
            {
                _shadow.UpdateEx(timeDelta);
                _shadow.UpdateBasePosY(Unit.Move.BasePosY);
            }
        }

        public void SetDeathFadeOut()
        {
            if (_shadow == null)
            {
                return;
            }
            // The fade lasts as long as the death color effect.
            var duration = Utility.Singleton<GameConstData>.Instance.ColorEffect_Death.Duration;
            _shadow.SetFadeOut(duration);
        }
    }

    public class ShadowEntity : Entity
    {
        private Transform _unit;
		private Vector3 _posBackup;
        private float _unitWidth;
        private Color _color = Color.white;
        /// <summary>
        /// Transparent white, shared by all shadows as the fade-out target.
        /// </summary>
        private static Color _alpha = new Color(1, 1, 1, 0);

		protected SpriteRenderer _shadowSprite;
        private float _maxDistanceShadow;

        private float _baseLocalPosY;

        private float _initScale = 1.0f;

        public ShadowEntity()
            : base("ShadowEntity", false)
        {
            _maxDistanceShadow = GameConstData.Max_ShadowDistance;
        }

        /// <summary>
        /// A pooled entity that already has its model is set up at once. Otherwise the prefab is
        /// loaded and the same setup runs in the load callback.
        /// </summary>
        public void Init(Transform parent, Transform unit, float baseLocalPosY, float unitWidth, string prefabPath)
        {
            _unit = unit;
            _unitWidth = unitWidth;

            _baseLocalPosY = baseLocalPosY;
            
            InitializeEntity();
            if (null != ModelObject)
            {
                SetDefaultState(parent);
            }
            else
            {
                SetModel(prefabPath, () =>
                {
                    if (EntityNameCheck)
                    {
                        ModelObject.name = "[Model_Shadow] " + prefabPath;
                    }
                    SetDefaultState(parent);

                });
            }
        }

        public void UpdateBasePosY(float posY)
        {
            _baseLocalPosY = posY;
        }

        /// <summary>
        /// The unit's height above the shadow drives scale and alpha through rate = 1 - height /
        /// _maxDistanceShadow, recomputed only when the height changes. With a max of 10 and a
        /// height of 4, the rate is 0.6, so the shadow is at 60% of its initial scale and 60%
        /// opacity.
        /// </summary>
        public override void UpdateEx(float deltaTime)
        {
            if (null == ModelObject)
                return;
            var newValue = Mathf.Abs(_unit.position.y - PosY);
            if (newValue != _posBackup.y)
            {
                _posBackup.y = newValue;

                var rate = 1.0f - (Mathf.Abs(_posBackup.y) / _maxDistanceShadow);
                UpdateScale(rate);
                UpdateAlpha(rate);
            }

            if (_unit.position.x != PosX || _unit.position.z != PosY)
                UpdatePos();
        }

        private void SetDefaultState(Transform parent)
        {
            ResetTransform();
            SetTransformParent(parent);
            _shadowSprite = ModelObject.GetComponentInChildren<SpriteRenderer>();

            UpdatePos();
            SetDefaultColor();

            var currentWidth = _unitWidth*Mathf.Abs(_unit.localScale.x);
            var baseShadowExtents = _shadowSprite.renderer.bounds.extents.x;

            // The initial scale grows with model width relative to the sprite. A width of 0.5 on a
            // model scaled 2, against a sprite half width of 1.0, gives 0.4 + 1.0 * 0.3 = 0.7.
            _initScale = 0.4f + (currentWidth/baseShadowExtents)*0.3f;

            ScaleX = _initScale;
            ScaleY = _initScale;
            ScaleZ = _initScale;
        }

        public override void Release()
        {
            // The entity returns to the pool before the base cleanup runs.
            ObjectPoolCollection.Shadow.Delete(this);
            ReleaseBase();
        }

        private void UpdatePos()
        {
            if (null == _unit)
            {
                return;
            }
            PosX = _unit.position.x;
            // The shadow sits at the unit's x, one unit further along z, at the lane height in
            // local y.
            PosZ = _unit.position.z+1;
            LocalPosY = _baseLocalPosY;
        }

        /// <summary>
        /// rate는 0~1의 값입니다.
        /// </summary>
        private void UpdateScale(float rate)
        {
            // Only X and Y shrink; Z stays at _initScale.
            ScaleY = ScaleX = rate * _initScale;
        }

        private void UpdateAlpha(float rate)
        {
            _color.a = rate;
            if (null != _shadowSprite)
            {
                _shadowSprite.color = _color;
            }
        }

        public void SetDefaultColor()
        {
            if (null == ModelObject)
                return;

            _color = Color.white;
            if (null != _shadowSprite)
            {
                _shadowSprite.color = _color;
            }
        }

        public void SetVisible(bool visible)
        {
            GameObject.SetActive(visible);
        }

        public void SetFadeOut(float duration)
        {
            if (null == ModelObject)
                return;

            var p = new TweenParms();
            // Tweens the sprite color to transparent white as an absolute target.
            p.Prop("color", _alpha, false);
            p.Loops(1);

            HOTween.To(_shadowSprite, duration, p);
        }
    }
}
