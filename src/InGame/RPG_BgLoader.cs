/*
 * Loaders that build background layers and pass them to a callback. RPG_BgLoader_DataList loads an
 * asset holding PatternPositionerData and creates and initializes one PatternPositioner_PrefabList
 * per Data entry. RPG_BgLoader_SceneList loads a scene additively and collects the
 * PatternPositioner_PrefabList components it then finds. Enabled lets the owner cancel a pending
 * DataList load, because its callback checks the flag when the asset arrives.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityLibrary.AssetBundle;

namespace InGame
{
    /// <summary>
    /// RPG_BgLoader
    /// </summary>
    public abstract class RPG_BgLoader
    {
        /// <summary>
        /// Only RPG_BgLoader_DataList reads this, and only when its asset arrives. If it is false
        /// by then, the result is dropped and onComplete is not called.
        /// </summary>
        public bool Enabled
        {
            get;
            set;
        }

        public abstract void Load( string resDataName , Transform camera , Transform parent , Action<List<PatternPositioner>> onComplete );
    }

    /// <summary>
    /// RPG_BgLoader_DataList
    /// </summary>
    public class RPG_BgLoader_DataList : RPG_BgLoader
    {
        override public void Load(string resDataName , Transform camera , Transform transParent , Action<List<PatternPositioner>> onComplete )
        {
            var patternPositioner = new List<PatternPositioner>(); 
            AssetBundleManager.LoadObject(resDataName, (obj) =>
            {
                if (!Enabled)
                {
                    return;
                }

                if (null == obj)
                {
                    Debug.LogError(string.Format("[RPG_BgLoader_DataList] Load [{0}] Failed \n", resDataName));
                    return;
                }

                // The loaded object must be a GameObject with a PatternPositionerData component.
                var goParent = obj as GameObject;
                var arrData = goParent.GetComponent<PatternPositionerData>().PatternData;
                for (int i = 0; i < arrData.Count; ++i)
                {
                    var data = arrData[i];
                    // Each layer gets its own GameObject named after the resource. Initialize
                    // starts the prefab loading, so a layer may have no groups yet when onComplete
                    // runs.
                    GameObject insObject = new GameObject(resDataName);
                    var patternPosition = insObject.AddComponent< PatternPositioner_PrefabList>() as PatternPositioner_PrefabList;
                    patternPosition.SetData(data);
                    patternPosition.Initialize(camera, transParent);
                    patternPositioner.Add(patternPosition);
                }

                // Called once after all entries are built. An empty PatternData list gives an
                // empty list.
                onComplete( patternPositioner );
            });
        }
    }

    /// <summary>
    /// RPG_BgLoader_SceneList
    /// 
    ///  해당 클래스는 씬을 읽어서 PatternPositioner_PrefabList를 뽑아낸다.
    /// </summary>
    public class RPG_BgLoader_SceneList : RPG_BgLoader
    {
        public override void Load(string sceneName, Transform camera, Transform parent, Action<List<PatternPositioner>> onComplete)
        {
            // UnityEngine.Application.LoadLevel을 실행하기 위해서 강제로 MonoBehaviour를 잡아낸다.
            var runner = UnityEngine.Object.FindObjectOfType(typeof(RPG_BgPlayerEditorTest)) as RPG_BgPlayerEditorTest;
            // Without a host object the load stops here and onComplete is not called.
            if (null == runner)
            {
                Debug.LogError("RPG_BgPlayerEditorTest 가 해당씬에 필요합니다");
                return;
            }

            runner.StartCoroutine(load(sceneName, camera, parent, onComplete));
        }

        IEnumerator load(string sceneName, Transform camera, Transform parent, Action<List<PatternPositioner>> onComplete)
        {
            var patternLocators = new List<PatternPositioner>();
            // The additive load finishes on a later frame, so the search waits one frame before it
            // looks.
            Application.LoadLevelAdditive(sceneName);
            yield return (int)0;

            // Finds every active PatternPositioner_PrefabList in the loaded scenes, not only those
            // from sceneName. The camera and parent arguments are not applied to them.
            var list = UnityEngine.Object.FindObjectsOfType<PatternPositioner_PrefabList>();

            if (list != null)
            {
                patternLocators.AddRange(list);
            }

            onComplete(patternLocators);
        }
    }
}
