/*
 * Handles an animation-start event by logging the clip name when logging is on, then passing it
 * with the unit's facing to the unit's effect handler.
 */
using UnityEngine;

namespace InGame
{
	public class StateEvent_Animation_Started : StateEvent 
    {
        public StateEvent_Animation_Started(StateController parent) : base(parent, CharacterEventType.Event_Animation_Started)
        {
        }

        public override void OnEvent(object arg)
        {
            // A non-string argument throws InvalidCastException here.
            string clipName = (string)arg;
            if(Unit.EnableLog)
            {
                Unit.Log(string.Format("StateEvent_Animation_Started {0}", clipName));
            }
            BattleUnit.Effect.OnAnimationPlay(clipName, BattleUnit.Direction.DirectionType);
        }
    }
}
