using System;
using UnityEngine;

namespace InGame
{
    [Serializable]
    public class ScreenOverayEffect
    {
        public float fadeIn = 0;
        public float fadeOut = 0;
        /// <summary>
        /// Fadein/Fadeout에서 지워지는 시간이 포함되있지 않은 순수한 시간
        /// </summary>
        public float duration = 1;
        /// <summary>
        /// Default white overlay.
        /// </summary>
        public Color color = Color.white;
    }
}
