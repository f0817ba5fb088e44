/*
 * Queues character events for a user unit and dispatches each to its registered handler once its
 * delay has run out. Handlers register themselves, because the UserStateEvent constructor calls
 * AddEvent; the constructor here only needs to create the skill-start and skill-use handlers.
 * Input takes a message from the pool and UpdateEx counts delays down while enabled. A message
 * goes back to the pool once it is dispatched, or when Destroy clears the queue.
 */
using System.Collections.Generic;
using InGame;
using UnityEngine;
using ExcelData;
using Utility;

namespace InGame
{
    public class UserStateController : AUnitUserController
    {
        public class StateMsg : IRelease
        {
            public CharacterEventType type;
            public object arg;
            public float delay;

            public void Release ()
            {
            
            }
        }
        private Dictionary<CharacterEventType, UserStateEvent> _StateFuncList = new Dictionary<CharacterEventType, UserStateEvent> ();
        private List<StateMsg> _StateMsgList = new List<StateMsg> ();
        public UserStateController (AUnitUser unit) : base (unit)
        {
            // The instances are not stored here; their base constructor registers them in
            // _StateFuncList.
            new UserStateEvent_Skill_Start (this);
            new UserStateEvent_Skill_Use (this);


        }
        protected override void OnInitializeController ()
        {
            Enabled = true;
        }
        public override void UpdateEx (float timeDelta)
        {
            if (!Enabled)
            {
                return;
            }
            ProcessMsg (timeDelta);
        }
        public override void Pause ()
        {
            Enabled = false;
        }
        public override void Resume ()
        {
            Enabled = true;
        }
        public override void Destroy ()
        {
            foreach (var item in _StateMsgList)
            {
                ObjectPoolCollection.UserStateController_StateMsg.Delete (item);
            }
            _StateMsgList.Clear ();
        }
        public void AddEvent (CharacterEventType inputType, UserStateEvent state)
        {
            // The first handler registered for a type wins; later ones are ignored.
            if (!_StateFuncList.ContainsKey (inputType))
            {
                _StateFuncList.Add (inputType, state);
            }
        }
        public void Input (CharacterEventType inputType, object arg, float delay)
        {
            // Events are dropped once the stage has ended, and when no handler exists for the
            // type.
            if (Unit.RpgPlayer.BattleState == BattleState.StageEnd)
            {
                return;
            }
            if (!_StateFuncList.ContainsKey (inputType))
            {
                return;
            }

            StateMsg msg=ObjectPoolCollection.UserStateController_StateMsg.New ();
            msg.type = inputType;
            msg.arg = arg;
            msg.delay = delay;
            _StateMsgList.Add (msg);
        }
        private void ProcessMsg (float timeDelta)
        {
            if (_StateMsgList.Count == 0)
                return;

            // A message whose delay is zero or below is dispatched; others lose timeDelta.
            // Example: delay 0.5 with 0.25 steps becomes 0.25, then 0, and is dispatched on the
            // third update. Removing the message before OnEvent keeps the index right, and a
            // zero-delay message queued by a handler is dispatched later in this same pass.
            for (int i=0; i<_StateMsgList.Count; )
            {
                StateMsg msg = _StateMsgList [i];
                if (msg.delay <= 0)
                {
                    _StateMsgList.RemoveAt (i);
                    _StateFuncList [msg.type].OnEvent (msg.arg);
                    ObjectPoolCollection.UserStateController_StateMsg.Delete (msg);
                }
                else
                {
                    msg.delay -= timeDelta;
                    ++i;
                }
            } 
        }
    }
    
    public abstract class UserStateEvent
    {
        protected AUnit _Unit;
        /// <summary>
        /// Null when the unit is not an AUnitUser.
        /// </summary>
        protected AUnitUser _UnitUser;
        protected UserStateController _parent;
        public CharacterEventType _InputType;
        public UserStateEvent (UserStateController parent, CharacterEventType inputType)
        {
            _parent = parent;
            _Unit = parent.UnitBase;
            _UnitUser = parent.UnitBase as AUnitUser;
            // Because registration happens here, creating a subclass instance is enough to hook it
            // up.
            _parent.AddEvent (inputType, this);
            _InputType = inputType;
        }
        public AUnit Unit {
            get{
                return _Unit;
            }
        }
        public AUnitUser UnitUser {
            get{
                return _UnitUser;
            }
        }
        public abstract void OnEvent (object arg);
    }


}
