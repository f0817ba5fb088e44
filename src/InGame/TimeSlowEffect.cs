/*
 * Serializable slow-motion settings: a duration, a time scale and a camera zoom to go with them.
 */
using System;

namespace InGame
{
    [Serializable]
    public class TimeSlowEffect
    {
        public float duration = 1;
        public float timeScale = 0.2f;
        public CameraZoomSetting cameraZoomEffect = new CameraZoomSetting();
    }
}
