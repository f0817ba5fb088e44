/*
 * Serializable settings for a rescue move: a delay, start and move offsets measured from the
 * camera, an ease type and a duration.
 */
using UnityEngine;
using System;

namespace InGame
{
    [Serializable]
    public class Data_InGame_RescueSetting
    {
        public float Delay;
        public float StartPosFromCamera;
        public Holoville.HOTween.EaseType MoveType;
        public float MovePosFromCamera;
        public float MovePosDuration;
    }
}
