/*
 * Graphic effect that loads a prefab model, places it on the owning unit and can follow a bone. It
 * is created either by id, from a skill-effect table row copied into a pooled EventEffect, or from
 * an EventEffect the caller supplies; both paths end in OnCreated(EventEffect). With no delay the
 * model loads at once. Otherwise OnUpdate counts the delay down and then loads it. OnModelComplete
 * positions, scales and rotates the model and resumes its animators. While attached, each update
 * shifts the effect by however far the parent transform moved.
 */
using System;
using InGame;
using SmoothMoves;
using UnityEngine;
using ExcelData;
using Utility;
using Vector3 = UnityEngine.Vector3;

namespace InGame
{
    public class Effect_Graphic : Effect
    {
        #region Data
        public CharacterTool.EventEffect _effData;
        /// <summary>
        /// Set only when created by id, and returned to the EventEffect pool in OnDestroyed;
        /// caller-supplied data in _effData is not returned here.
        /// </summary>
        private CharacterTool.EventEffect _effPoolData;
        public Transform _parentPos;
        public float _delay;

        /// <summary>
        /// Parent position seen on the previous update; UpdateParentMove applies the difference.
        /// </summary>
        public Vector3 _parentPosBefore = Vector3.zero;
        #endregion

        #region Event
        public Effect_Graphic ()
        {
            
        }

        public override UnitEffectType GetUnitEffecType ()
        {
            return UnitEffectType.Graphic;
        }
        protected override bool OnCreated (int id)
        {
            Data_EffectSkill skillEffect = DataManager.Data_SkillEffect.Find ( id );
            if (skillEffect == null)
            {
                Debug.LogError ( string.Format ( "Effect_Graphic {0} Cant Find",id ) );
                return false;
            }
            _effPoolData = ObjectPoolCollection.EventEffect.New ();

            _effPoolData.PrefabPath = skillEffect.PrefabPath;
            _effPoolData.LifeTime = skillEffect.LifeTime;
            _effPoolData.Delay =  skillEffect.Delay;
            _effPoolData.Scale = skillEffect.Scale;
            _effPoolData.Offset =  new Utility.Vector3( skillEffect.PosOffsetX, skillEffect.PosOffsetY, skillEffect.PosOffsetZ);
            _effPoolData.BoneName = skillEffect.AttachBoneName;
            _effPoolData.AttachBone =  skillEffect.IsAttach;
            _effPoolData.IsAutoScale = skillEffect.IsAutoScale;
            
            bool result = OnCreated ( _effPoolData );
            return result;
        }
        public override void OnDestroyed ()
        {
            if (_effPoolData != null)
            {
                ObjectPoolCollection.EventEffect.Delete ( _effPoolData );
                _effPoolData = null;
            }
            base.OnDestroyed ();
        }
        protected override bool OnCreated (CharacterTool.EventEffect effData)
        {
            _effData = effData;
            _delay = effData.Delay;
            // The delay counts toward lifetime: LifeTime 2 with Delay 0.5 gives _lifeTime 2.5, so
            // the model still gets 2 seconds after it appears.
            _lifeTime = effData.LifeTime + effData.Delay;
            _duration = 0;
            if(_delay == 0)
            {
                SetModel(effData.PrefabPath, OnModelComplete);
            }
            return true;
        }
        private void OnModelComplete()
        {
            // The model callback can arrive after the effect was released; it then does nothing.
            if (IsReleased)
                return;

            InitializeEntity();
            ResetTransform();
            GameObject.transform.parent = _controller.RpgPlayer.transform;
            if (Entity.EntityNameCheck)
            {
                GameObject.name = "[Entity_Effect_Graphic] " + _effData.PrefabPath;
                ModelObject.name = "[Model_Effect_Graphic] " + _effData.PrefabPath;
            }
            ModelObject.transform.localRotation = Quaternion.identity;
            ModelObject.transform.localScale = Vector3.one;


            if ( null == _controller.Entity.GameObject)
                return;
                
            Pos = _controller.Entity.GameObject.transform.position;
            Vector3 TargetScale = _controller.Entity.GameObject.transform.localScale;
            // The offset is bone position plus configured offset; with IsAutoScale both the effect
            // scale and the offset take the unit's scale. Example: bone (0.2,1,0), offset
            // (0.1,0,0), unit scale (-1,1,1) gives offset (-0.3,1,0).
            Vector3 posOffset = Vector3.zero;
            posOffset += _controller.Entity.GetBonePos(_effData.BoneName);
            posOffset += _effData.Offset.ToUnityVector();
            if(_effData.IsAutoScale)
            {
                Scale = TargetScale;
                posOffset.x *= TargetScale.x;
                posOffset.y *= TargetScale.y;
                posOffset.z *= TargetScale.z;
            }
            // The configured scale multiplies whatever scale is in place, which is the unit's
            // scale when auto-scaling.
            Scale *= _effData.Scale;
            LocalPos += posOffset;
            Vector3 angle = Rot.eulerAngles;
            angle.z += _effData.Rotate;
            // Z rotation is mirrored for right-facing effects: Rotate 30 from a zero angle gives
            // -30 facing right and 30 otherwise.
            Rot = Quaternion.Euler(angle.x, angle.y, (_dir == DirectionType.Right) ? -angle.z : angle.z);
            
            if (_effData.AttachBone)
            {
                if (String.IsNullOrEmpty (_effData.BoneName))
                {
                    _parentPos = _controller.Entity.GameObject.transform;
                }
                else
                {
                    _parentPos = _controller.Entity.GetBoneTransform (_effData.BoneName);
                }
                // When the bone is missing, the method returns before Resume, leaving the model's
                // animators as loaded.
                if (null == _parentPos)
                {
                    Debug.LogError (  "EffectBone Name :" + _effData.BoneName + " Cant Find \n");
                    return;
                }
                _parentPosBefore = _parentPos.position;
            }
            else
            {
                _parentPos = null;
            }
            
            Resume ();
        }
        public override void Pause()
        {
            // Pause only disables the Unity Animator and the BoneAnimation component; before the
            // model has loaded there is nothing to pause.
            if (null == ModelObject)
                return;
            Animator eAnimator = this.ModelObject.GetComponent<Animator>();
            if (eAnimator != null)
                eAnimator.enabled = false;
            
            // SM쪽도 잠시 중단시킴
            BoneAnimation eSMAnimator = this.ModelObject.GetComponent<BoneAnimation> ();
            if (eSMAnimator != null)
                eSMAnimator.enabled = false;
        }

        public override void Resume()
        {
            if (null == ModelObject)
                return;
            Animator eAnimator = this.ModelObject.GetComponent<Animator>();
            if (eAnimator != null)
                eAnimator.enabled = true;
            
            // SM쪽도 재개
            BoneAnimation eSMAnimator = this.ModelObject.GetComponent<BoneAnimation> ();
            if (eSMAnimator != null)
                eSMAnimator.enabled = true;
        }
        void DelayedPlay ()
        {
            if (IsReleased)
                return;
            SetModel (_effData.PrefabPath, OnModelComplete);
        }

        protected override void OnUpdate (float deltaTime)
        {
            if (!Enabled)
                return;
            
            // Once the delay reaches zero or below, the model loads exactly once; _delay then
            // stays non-positive, so this branch does not run again.
            if (_delay > 0)
            {
                _delay -= deltaTime;
                if (_delay <= 0)
                {
                    DelayedPlay ();
                }
            }
            UpdateParentMove ();
        }
        void UpdateParentMove ()
        {
            if ((null == _parentPos) || (null == GameObject))
                return ;
                
            // Example: a bone moving from (1,0,0) to (1.5,0,0) shifts LocalPos by (0.5,0,0).
            Vector3 v = _parentPos.position - _parentPosBefore;
            LocalPos += v;
            _parentPosBefore = _parentPos.position;
        }
        #endregion
    }

}
