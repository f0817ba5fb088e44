/*
 * Plays a user skill effect described by one row of the skill effect table. The row is copied into
 * a pooled EventEffect, and the shared creation path then sets the lifetime and either loads the
 * prefab at once or waits out the row's delay in OnUpdate. Once loaded, the model is parented to
 * the RPG player's camera, placed at the depth captured at creation plus the row's offsets, and
 * mirrored by facing direction. The pooled EventEffect belongs to this effect and is returned to
 * the pool in OnDestroyed.
 */
using UnityEngine;
using ExcelData;

namespace InGame
{
    /// <summary>
    /// User 사용 스킬 이펙트
    /// </summary>
    public class Effect_UserSkill : Effect
    {

        public CharacterTool.EventEffect _effData;
        /// <summary>
        /// Pooled copy built from the table row. It is owned here and handed back in OnDestroyed,
        /// while _effData only holds whatever the second overload received.
        /// </summary>
        private CharacterTool.EventEffect _effPoolData;
        public float _delay;
        public Vector3 _startPosition;

        public override UnitEffectType GetUnitEffecType() { return UnitEffectType.UserSkill; }

        protected override bool OnCreated(int id)
        {
            ResetTransform();

            // Captured before any model loads, because OnModelComplete reuses only its z value.
            _startPosition = _controller.Entity.LocalPos;

            var tableData = ExcelData.DataManager.Data_SkillEffect.Find(id);
            // An unknown id logs an error and fails creation before any pooled EventEffect is
            // taken.
            if (tableData == null)
            {

                Debug.LogError(string.Format("Effect_UserSkill {0} Cant Find", id));
                 return false; }
            _effPoolData = ObjectPoolCollection.EventEffect.New();
            _effPoolData.PrefabPath = tableData.PrefabPath;
            _effPoolData.LifeTime = tableData.LifeTime;
            _effPoolData.Delay = tableData.Delay;
            _effPoolData.Scale = tableData.Scale;
            _effPoolData.Offset = new Utility.Vector3(tableData.PosOffsetX, tableData.PosOffsetY, tableData.PosOffsetZ);
            _effPoolData.BoneName = tableData.AttachBoneName;
            _effPoolData.AttachBone = tableData.IsAttach;

            //gameplay재사용
            var preResult = OnCreated(_effPoolData);
            return preResult;
        }

        public override void OnDestroyed()
        {
            if (_effPoolData != null)
            {
                ObjectPoolCollection.EventEffect.Delete(_effPoolData);
                _effPoolData = null;
            }
            base.OnDestroyed();
        }

        protected override bool OnCreated(CharacterTool.EventEffect effData)
        {
            _effData = effData;

            _delay = effData.Delay;

            // The delay is added so the wait does not shorten the effect: Delay 0.5 with LifeTime
            // 2 gives 2.5.
            _lifeTime = effData.LifeTime + effData.Delay;
            _duration = 0f;

            if (_delay == 0f)
            {
                SetModel(effData.PrefabPath, OnModelComplete);
            }

            // Does nothing while no model exists yet.
            Resume();

            return true;
        }

        private void OnModelComplete()
        {
            if (IsReleased) { return; }

            if (Entity.EntityNameCheck)
            {
                GameObject.name = string.Format("Effect : [UserSkill] {0}", _effData.PrefabPath);
            }

            // Parented to the camera so the effect follows the view, then rebuilt from zero in
            // camera space.
            GameObject.transform.parent = _controller.RpgPlayer.Camera.UnityCamera.transform;
            LocalPos = Vector3.zero;

            PosZ = _startPosition.z;

            // Facing mirrors both the X offset and the X scale. A direction other than Right or
            // Left leaves both unchanged.
            if (_dir == DirectionType.Right)
            {
                LocalPosX += _effData.Offset.X;

                Scale = new Vector3(_effData.Scale, _effData.Scale, _effData.Scale);
            }
            else if (_dir == DirectionType.Left)
            {
                LocalPosX -= _effData.Offset.X;

                Scale = new Vector3(-_effData.Scale, _effData.Scale, _effData.Scale);
            }

            LocalPosY += _effData.Offset.Y;
            LocalPosZ += _effData.Offset.Z;

            Vector3 rot = Rot.eulerAngles;
            // Only the z angle is adjusted, by the row's Rotate.
            rot.z += _effData.Rotate;
            Rot = Quaternion.Euler(rot.x, rot.y, rot.z);

        }

        public override void Pause()
        {
            if (null == ModelObject)
            {
                return;
            }

            Animator anim = ModelObject.GetComponent<Animator>();

            if (null != anim)
            {
                anim.enabled = false;
            }

            SmoothMoves.BoneAnimation bone = ModelObject.GetComponent<SmoothMoves.BoneAnimation>();

            if (null != bone)
            {
                bone.enabled = false;
            }
        }

        public override void Resume()
        {
            if (null == ModelObject)
            {
                return;
            }

            Animator anim = ModelObject.GetComponent<Animator>();

            if (null != anim)
            {
                anim.enabled = true;
            }
           
            SmoothMoves.BoneAnimation bone = ModelObject.GetComponent<SmoothMoves.BoneAnimation>();

            if (null != bone)
            {
                bone.enabled = true;
            }
        }

        void DelayedPlay()
        {
            SetModel(_effData.PrefabPath, OnModelComplete);
        }

        protected override void OnUpdate(float deltaTime)
        {
            if (_delay > 0f)
            {
                _delay -= deltaTime;
                // Fires on the frame the countdown drops below zero. After that _delay stays
                // negative, so the load runs once; with 0.1 and 0.016 per frame it fires on the
                // seventh frame.
                if (_delay < 0f)
                {
                    DelayedPlay();
                }
            }
        }

    }
}
