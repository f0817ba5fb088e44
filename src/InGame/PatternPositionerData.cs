/*
 * Serializable layout data for background patterns, held on a MonoBehaviour so it can be loaded as
 * a GameObject. Each Data entry describes one scrolling layer: its speeds, its repeat length, how
 * many repeats to build at start, and the prefabs placed inside one repeat.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace InGame
{
    /// <summary>
    /// PatternPositionerData
    /// </summary>
    public class PatternPositionerData : MonoBehaviour
    {
        [Serializable]
        public class LocationInfo
        {
            public string _PrefabName;
            public string _PrefabPath;
            public Vector3 _LocalPos;
            public Vector3 _Scale;
            public Quaternion _Rot;
        }

        [Serializable]
        public class Data
        {
            public float autoScrollSpeed = 0.0f;
            /// <summary>
            /// Fraction of camera movement that is applied to the layer's pivot.
            /// </summary>
            public float scrollFactor;
            /// <summary>
            /// Width of one repeat. A value of 0 or less stops groups from being added or removed
            /// while scrolling.
            /// </summary>
            public float totalLength = 0.0f;
            /// <summary>
            /// Number of groups built on each side when the layer starts.
            /// </summary>
            public int preGenerateCount = 3;
            public List<LocationInfo> locationInfo = new List<LocationInfo>();
            // 프리팹 Instance 시에 해당값만큼 이동시켜서 생성한다. 원래는 parent가 있었지만 제거함(_transformParent)
            public float genOffsetX = -250f;

            // PatternPositioner_PrefabList의 컬러 업데이트 여부
            public bool colorUpdate = true;
        }

        public List<Data> PatternData = new List<Data>();
    }
}
