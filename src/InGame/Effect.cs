/*
 * Base class for pooled effects owned by an EffectController. Create stores the owner, id and
 * facing, initializes the entity, then runs a subclass OnCreated hook; a false result makes the
 * controller return the object to the pool. Each frame UpdateEx advances _duration. Once that
 * passes a positive _lifeTime, the effect asks its controller to remove it instead of running
 * OnUpdate. Removal runs controller.Remove, then OnDestroyed, then Release, which disables the
 * entity and hands it back to ObjectPoolCollection.
 */
using System.Collections.Generic;
using InGame;
using SmoothMoves;
using UnityEngine;
using Utility;

namespace InGame
{
    //모든 이펙트 베이스
    public abstract class Effect : Entity
    {
        public int _id;
        public float _duration;
        /// <summary>
        /// Seconds after which the effect removes itself; zero or negative means it stays until
        /// removed explicitly.
        /// </summary>
        public float _lifeTime;
        
        protected DirectionType _dir;
        public EffectController _controller;
        public abstract UnitEffectType GetUnitEffecType ();
        protected abstract bool OnCreated (int id);
        protected abstract void OnUpdate (float deltaTime);
        public abstract void Pause ();
        public abstract void Resume ();

        public Effect () : base ("Effect", false)
        {

        }
        public bool Create (EffectController controller, int id, DirectionType dir)
        {
            Enabled = true;
            _id = id;
            _controller = controller;
            _dir = dir;
            InitializeEntity ();

            if (!OnCreated (id))
            {
                return false;
            }
            return true;
        }
        public bool Create (EffectController controller, CharacterTool.EventEffect effData,DirectionType dir)
        {
            Enabled = true;
            // The id is the hash of the prefab path, the same value
            // EffectController.StopEffectGroup computes to find and stop these effects.
            _id = effData.PrefabPath.GetHashCode ();
            _dir = dir;
            _controller = controller;
            InitializeEntity ();
            if (!OnCreated (effData))
            {
                return false;
            }
            return true;
        }
        protected virtual bool OnCreated (CharacterTool.EventEffect effData)
        {
            return false;
        }
        public override void UpdateEx (float deltaTime)
        {
            // Time is added before the lifetime check, so OnUpdate does not run on the frame the
            // effect is removed.
            _duration += deltaTime;
            if (CheckRemove_By_LifeTime ())
            {
                return ;
            }
            OnUpdate (deltaTime);
        }
        private void Destroy ()
        {
            _controller.Remove ( this );
        }
        public virtual void OnDestroyed ()
        {
            Release (); 
        }
        public override void Release ()
        {
            Enabled = false;
            ReleaseBase ();
            ObjectPoolCollection.Delete ( this );
        }
        //진행시간을 체크해서 이펙트를 강제로 지워줌.
        private bool CheckRemove_By_LifeTime ()
        {
            // Strict comparison: with _lifeTime 1.5 the effect survives while _duration is exactly
            // 1.5 and is removed on the first frame it exceeds it.
            if (_lifeTime > 0 && _lifeTime < this._duration)
            {
                Destroy ();
                return true;
            }
            return false;
        }
    }

}
