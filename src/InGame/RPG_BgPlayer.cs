/*
 * MonoBehaviour that owns a stage's background layers and passes color, visibility, enable and
 * scroll commands to each one. Layers come either asynchronously through RPG_BgLoader_DataList or
 * directly from a PatternPositionerData already in memory, and in both cases each layer's
 * GameObject is reparented under the camera. RemoveAll cancels a pending load by disabling the
 * loader, then releases and destroys every layer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

namespace InGame
{
    /// <summary>
    /// RPG_BgPlayer
    /// </summary>
    public class RPG_BgPlayer : MonoBehaviour
    {
        /// <summary>
        /// Kept so RemoveAll can disable a load that has not finished yet.
        /// </summary>
        RPG_BgLoader _bgLoader;
        [HideInInspector]
        public List<PatternPositioner>  _PatternLocators = new List< PatternPositioner >();

        /////////////////////////////////////////////////////////////////////////
        // public method
        public void InitializePattern(string dataPath, Transform camera, Transform parent, Action onComplete )
        {
            // 스테이지 별 배경을 로드한다.
            _bgLoader = new RPG_BgLoader_DataList();
            _bgLoader.Enabled = true;
            _bgLoader.Load(dataPath, camera, parent, delegate(List<PatternPositioner> patternLocators)
            {
                // The loaded list replaces _PatternLocators instead of being added to it.
                _PatternLocators = patternLocators;
                _PatternLocators.ForEach(list =>
                {
                    // smoothTime 0 requests no ramp, so each layer's speed goes straight to its
                    // autoScrollSpeed.
                    list.StartAutoScroll(0.0f);
                    // The layer's own transform follows the camera, while its pivot stays under
                    // parent.
                    list.transform.parent = camera;
                });

                onComplete.Invoke();
            });
        }

        /// <summary>
        /// Synchronous variant. It appends to _PatternLocators and does not start auto-scroll.
        /// </summary>
        public void InitializePattern( PatternPositionerData data, Transform camera, Transform parent, Action onComplete ) 
        {
            for ( int i = 0 ; i < data.PatternData.Count ; ++i )
            {
                GameObject insObject = new GameObject( data.name );
                var patternPosition = insObject.AddComponent< PatternPositioner_PrefabList>() as PatternPositioner_PrefabList;
                patternPosition.SetData(data.PatternData[i]);
                patternPosition.Initialize(camera, parent);
                _PatternLocators.Add( patternPosition );
            }

            // Reparents every held layer, including layers added by earlier calls.
            _PatternLocators.ForEach(list =>
            {
                list.transform.parent = camera;
            });

            onComplete();
        }

        public void RemoveAll()
        {
            if (_bgLoader != null)
            {
                // A loader disabled here ignores its asset if that asset arrives later.
                _bgLoader.Enabled = false;
                _bgLoader = null;
            }

            for (int i = 0; i < _PatternLocators.Count; ++i)
            {
                // Release destroys the layer's pivot and the groups under it, and the layer's own
                // GameObject is destroyed next.
                _PatternLocators[i].Release();
                Destroy(_PatternLocators[i].gameObject);
            }

            _PatternLocators.Clear();
        }

        public void ChangeColor(Color cr)
        {
            for (int i = 0; i < _PatternLocators.Count; ++i)
            {
                _PatternLocators[i].ChangeColor(cr);
            }
        }

        public void SetVisible(bool visible)
        {
            for (int i = 0; i < _PatternLocators.Count; ++i)
            {
                _PatternLocators[i].SetVisible(visible);
            }
        }

        public void SetEnable( bool enable )
        {
            for (int i = 0; i < _PatternLocators.Count; ++i)
            {
                // Each layer toggles both its pivot and its own GameObject.
                _PatternLocators[i].SetEnable(enable);
            }
        }

        public void StartAutoScroll( float smoothTime )
        {
            _PatternLocators.ForEach(list =>
            {
                list.StartAutoScroll(smoothTime);
            });
        }

        public void StopAutoScroll( float smoothTime )
        {
            _PatternLocators.ForEach(list =>
            {
                list.StopAutoScroll(smoothTime);
            });
        }
    }
}
