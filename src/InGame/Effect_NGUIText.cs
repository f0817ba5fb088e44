/*
 * Floating text effect. A text-effect table row supplies the string id, resource path, offsets,
 * movement and lifetime; a shared animation entry supplies the easing and alpha range. OnCreated
 * resolves both rows and spawns the text mesh prefab under this entity. It then sets the text and
 * colours, places the text at the unit's bone and starts three HOTween tweens for position, scale
 * and colour. OnUpdate is empty, and the base lifetime check removes the effect. OnDestroyed kills
 * the tweens and despawns the text mesh.
 */
using Holoville.HOTween;
using InGame;
using SmoothMoves;
using UnityEngine;
using Utility;
using ExcelData;
using Vector3 = UnityEngine.Vector3;

namespace InGame
{
    public class Effect_NGUIText : Effect
    {
        #region Data

        private ExcelData.Data_EffectText _data = null;
        private ExcelData.Data_StringTable _stringData = null;

        private tk2dTextMesh _textMesh;
        private DamagedFontAnimationData _animData;

        private Color _colorFrom;
        private Color _colorTo;
        private Vector3 _moveTo;

        private Vector2 effectDistance = Vector2.one;

        private Tweener _scaleTweener;
        private Tweener _moveTweener;
        private Tweener _colorTweener;
        #endregion
        #region Event
        public override UnitEffectType GetUnitEffecType ()
        {
            return UnitEffectType.Text;
        }

        /// <summary>
        /// Reads and writes go to the spawned text mesh; before it exists, reads give an empty
        /// string and writes are dropped.
        /// </summary>
        public string Text {
            get{
                if (null != _textMesh)
                {
                    return _textMesh.text;
                }
                return string.Empty;
            }
            set
            {
                if (null != _textMesh)
                {
                    _textMesh.text = value;
                }

            }
        }
        protected override bool OnCreated (int id)
        {
            if (Entity.EntityNameCheck)
                GameObject.name = "Effect : [NGUI Label] " + id;
            
            GameObject.transform.parent = _controller.RpgPlayer.transform;

            _data = DataManager.Data_TextEffect.Find ( id );
            if (_data == null)
            {
                Debug.LogError ( string.Format ( "Effect_Text {0} Cant Find",id ) );
                return false;
            }
            _stringData = DataManager.Data_StringTable.Find ( _data.StringId );
            if (_stringData == null)
            {
                Debug.LogError ( string.Format ( "Data_StringTable {0} Cant Find",_data.StringId ) );
                return false;
            }

            // Lifetime comes straight from the table with no delay added, while the tweens start
            // only after MoveDelay.
            _lifeTime = _data.LifeTime;
            _duration = 0;
            // Order matters: SetColors reads the colour of the text mesh that SetFont creates, and
            // Play uses _animData and the position SetTransform sets.
            FindAnimationData ();
            SetFont ();
            SetColors ();
            SetTransform ();
            // Kills any tweens still referenced from an earlier use of this pooled object before
            // new ones are created.
            ClearTweener ();
            Play ();

            return true;
        }
        public override void OnDestroyed ()
        {
            // Tweens are killed before the entity goes back to the pool; the text mesh is
            // despawned separately because it was spawned apart from this object.
            ClearTweener ();
            base.OnDestroyed ();
            if (null != _textMesh)
            {
                Entity.Despawn (_textMesh.transform);
                _textMesh = null;
            }
        }
        private void FindAnimationData ()
        {
            _animData = GameConstData.Instance.DamageFontAnimationData.Find ( data => data.Id == _data.AnimationId );
            if (_animData == null)
            {
                Debug.LogError ( string.Format ( "[Effect_NGUIText] animation data id ={0} cant find",_data.AnimationId ) );
                return ;
            }
        }
        private void ClearTweener ()
        {
            if (null != _moveTweener)
            {
                _moveTweener.Kill ();
            }
            if (null != _scaleTweener)
            {
                _scaleTweener.Kill ();
            }
            if (null != _colorTweener)
            {
                _colorTweener.Kill ();
            }
        }
        private void Play ()
        {
            // Each tween lasts LifeTime seconds after MoveDelay. Example: LocalPos y 2 with
            // PosMoveToY 1 tweens y to 3, while scale grows from zero to one and alpha goes from
            // AlphaFrom to AlphaTo.
            _moveTo = LocalPos;
            _moveTo.x += _data.PosMoveToX;
            _moveTo.y += _data.PosMoveToY;
            _moveTo.z += _data.PosMoveToZ;
            var moveParam = new TweenParms ();
            // HOTween finds its target members by these names, so renaming LocalPos, Scale or the
            // text mesh's color breaks the tweens.
            moveParam.Prop ( "LocalPos", _moveTo );
            moveParam.Delay ( _data.MoveDelay );
            moveParam.Ease ( _animData.MoveAnimation );
            _moveTweener = HOTween.To ( this, _data.LifeTime, moveParam );

            Scale = Vector3.zero;
            var scaleParam = new TweenParms ();
            scaleParam.Prop ( "Scale", Vector3.one );
            scaleParam.Delay ( _data.MoveDelay );
            scaleParam.Ease ( _animData.ScaleAnimation );
            _scaleTweener = HOTween.To ( this, _data.LifeTime, scaleParam );

            
            _textMesh.color = _colorFrom;
            var colorParam = new TweenParms ();
            colorParam.Prop ( "color", _colorTo );
            colorParam.Delay ( _data.MoveDelay );
            colorParam.Ease ( _animData.ColorAnimation );
            _colorTweener = HOTween.To ( _textMesh, _data.LifeTime, colorParam );

            Resume ();
        }
        private void SetTransform ()
        {
            ResetTransform ();
            GameObject.transform.parent = _controller.RpgPlayer.transform;
            Pos = _controller.Entity.Pos;
            Vector3 TargetScale = _controller.Entity.GameObject.transform.localScale;
            Vector3 offSet = _controller.Entity.GetBonePos ( _data.BoneName );
            // The X offset is mirrored by facing, then the whole offset is scaled by the unit's
            // scale. Example: bone (0,1,0), PosOffsetX 0.5, facing left, scale (2,2,1) gives
            // (-1,2,0).
            if (_dir == DirectionType.Right)
            {
                offSet.x += _data.PosOffsetX;
            }
            else
            {
                offSet.x -= _data.PosOffsetX;
            }
            offSet.y += _data.PosOffsetY;
            offSet.z += _data.PosOffsetZ;
            offSet.x *= TargetScale.x;
            offSet.y *= TargetScale.y;
            offSet.z *= TargetScale.z;
            LocalPos += offSet;
            if (_data.AttachBone)
            {
                // Reparenting after positioning keeps the world position, as Unity's parent setter
                // does, so the text then moves with the unit.
                GameObject.transform.parent = _controller.Entity.GameObject.transform;
            }
        }
        private void SetColors ()
        {
            // Both colours start from the prefab's text colour and differ only in alpha.
            _colorTo = _colorFrom = _textMesh.color;
            _colorTo.a = _animData.AlphaTo;
            _colorFrom.a = _animData.AlphaFrom;
        }
        private void SetFont ()
        {
            CreateTextMesh ();
            if (null != _textMesh)
            {
                // The text is always taken from the Language.kr entry of the string row.
                _textMesh.text = _stringData.Text (Language.kr);
            }
            
        }
        private void CreateTextMesh ()
        {
            // If the resource is missing, _textMesh stays null and the text is not set.
            GameObject go = Resources.Load ( _data.TextResPath ) as GameObject;
            if (null == go)
            {
                Debug.LogError ( string.Format ( "[Effect_NGUItext] CreateTextMesh Failed {0}",_data.TextResPath ) );
                return ;
            }
            var t = Entity.Spawn (go.transform);
            t.parent = GameObject.transform;
            t.localScale = Vector3.one;
            t.localPosition = Vector3.zero;
            _textMesh = t.GetComponent<tk2dTextMesh> ();
        }
        public override void Pause ()
        {
            // Pause and Resume only flip Enabled; OnUpdate has nothing to gate.
            Enabled = false;
        }

        public override void Resume ()
        {
            Enabled = true;
        }
        protected override void OnUpdate (float deltaTime)
        {
            
        }
        #endregion
    }
}
