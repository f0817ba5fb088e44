using System;
using UnityEngine;

namespace InGame
{
    [Serializable]
    public class CameraZoomSetting
    {
        /// <summary>
        /// Camera offset used with the zoom.
        /// </summary>
        public Vector3 offset;

        /// <summary>
        /// 줌 값 
        /// </summary>
        public float zoom;

        /// <summary>
        /// 줌 지속시간
        /// </summary>
        public float duration;

        /// <summary>
        /// 줌이 일어나는 시간
        /// </summary>
        public float smoothTime;
    }
}
