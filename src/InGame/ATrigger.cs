/*
 * Provides the shared base for in-battle trigger entities and their controllers. A new trigger is
 * named after its Type and parked at x = -1000. Initialize binds it to an RPG_Player, enables it,
 * initializes and resets the entity, and parents it under the player's transform.
 * ATriggerController holds one trigger and forwards InitializeController to its subclass's
 * OnInitializeController.
 */
using UnityEngine;
using System;

namespace InGame
{
    public abstract class ATrigger : Entity
    {
        public enum Type
        {
            None = 0,
            DropCoinGroup,
            DropItemGroup,
            Hammer,
            Campfire,
            Ship,
            Max,
        }
        /// <summary>
        /// The entity name is "Trigger Type : " followed by the enum name, e.g. "Trigger Type :
        /// Campfire".
        /// </summary>
        public ATrigger(Type t) : base("Trigger Type : " + t.ToString(), true)
        {
            IsInitialized = false;
            TriggerType = t;
            Pos = new Vector3(-1000.0f, 0.0f, 0.0f);
        }

        public Type TriggerType
        {
            get;
            private set;
        }
        public bool IsInitialized
        {
            get;
            private set;
        }
        protected RPG_Player _rpgPlayer;
        public RPG_Player RpgPlayer
        {
            get { return _rpgPlayer; }
        }

        public EffectController Effect
        {
            get;
            protected set;
        }
        /// <summary>
        /// _rpgPlayer must be assigned first, because the last line reads RpgPlayer.transform to
        /// set the parent.
        /// </summary>
        protected void Initialize(RPG_Player rpgPlayer)
        {
            _rpgPlayer = rpgPlayer;
            _Enabled = true;
            InitializeEntity();
            ResetTransform();
            GameObject.transform.parent = RpgPlayer.transform;
        }

        public override void UpdateEx(float timeDelta)
        {
        }

        public void Pause()
        {
        }
        public void Resume()
        {
        }
    }
	[System.Serializable]
    public abstract class ATriggerController : IUpdateObject
    {
        protected abstract void OnInitializeController();
        public abstract void Pause();
        public abstract void Resume();
        public abstract void Destroy();

        private ATrigger _trigger;
        public ATrigger TriggerBase { get { return _trigger; } }

        public ATriggerController(ATrigger trigger)
        {
            _trigger = trigger;
        }
        /// <summary>
        /// Public entry point; the actual setup lives in the subclass override.
        /// </summary>
        public void InitializeController()
        {
            OnInitializeController();
        }
    }
}
