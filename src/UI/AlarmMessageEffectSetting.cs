/*
 * Serializable settings for an alarm message: how long it stays visible, how long it takes to move
 * out, and its move-in and move-out offsets.
 */
using UnityEngine;

namespace UI
{
    [System.Serializable]
    public class AlarmMessageEffectSetting
    {
        public float visibleDuration = 2.0f;
        public float moveOutDuration = 1.0f;

        public Vector3 moveInOffset = new Vector3(0, 100f, 0);
        public Vector3 moveOutOffset = new Vector3(0, 100f, 0);
    }
}
