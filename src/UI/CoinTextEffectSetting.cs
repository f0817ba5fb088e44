using System;
using UnityEngine;

namespace UI
{
    [Serializable]
    public class CoinTextEffectSetting
    {
        public string prefabPath;

        /// <summary>
        /// 텍스트 갯수
        /// </summary>
        public int textCount = 10;

        /// <summary>
        /// 텍스트 출력 간격
        /// </summary>
        public float textInterval = 0.2f;

        public float startDelay;

        /// <summary>
        /// 폰트 알파
        /// </summary>
        public float fontAlphaFrom = 0.0f;
        public float fontAlphaDuration = 1.0f;
        public float fontAlphaTo = 1.0f;

        /// <summary>
        /// 텍스프 랜덤 이동
        /// </summary>
        public float moveDuration = 1.0f;
        /// <summary>
        /// Offset each text moves over moveDuration.
        /// </summary>
        public Vector3 moveOffset = new Vector3(0, 50, 0);

        /// <summary>
        /// 스케일
        /// </summary>
        public float scaleDuration = 1;
        public Vector3 scaleFrom = new Vector3(1, 1, 1);
        /// <summary>
        /// Scales from size 1 to size 2 over scaleDuration.
        /// </summary>
        public Vector3 scaleTo = new Vector3(2, 2, 2);
    }
}
