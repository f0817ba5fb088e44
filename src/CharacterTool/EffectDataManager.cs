/*
 * Loads effect-tool JSON assets into a singleton and plays the effects and sounds they describe on
 * a character. EffectDataManager.Create instantiates a prefab from an asset bundle only when no
 * instance exists yet. Once the instance is created, its assigned TextAssets are deserialized into
 * EffectEventData records, and Find looks them up by Id. GameEffectTool.Play takes one EventData
 * and starts the bone animation. It starts one coroutine per effect, which loads, places and later
 * destroys a prefab, and it hands each sound to AudioController.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityLibrary.AssetBundle;

namespace CharacterTool
{
    public class EffectDataManager : Utility.Singleton<EffectDataManager>
    {
        public static string AssetPath = "_AssetBundleData/EffectTool";
        public static string AssetBundlePath = "EffectTool/EffectTool.prefab";
        /// <summary>
        /// Each entry's text is parsed as one EffectEventData JSON document by ParseJsonList.
        /// </summary>
        public List<TextAsset> assetList = new List<TextAsset>();
        /// <summary>
        /// Rebuilt from scratch by ParseJsonList, and Find searches it, so it stays empty until
        /// ParseJsonList has run.
        /// </summary>
        private List<EffectEventData> dataList = new List<EffectEventData>();


        /// <summary>
        /// Calls onComplete at once when an instance already exists. Otherwise it calls it only
        /// after the bundle prefab has loaded and been instantiated, and never if that load returns
        /// null.
        /// </summary>
        public static void Create(Action onComplete)
        {
            if (EffectDataManager.IsExist() == false)
            {
                AssetBundleManager.LoadObject(AssetBundlePath, (obj) =>
                {
                    if(null == obj)
                        return;

                    var go = UnityEngine.Object.Instantiate(obj as GameObject);
                    go.name = "EffectDataManager";
                    
                    if (onComplete != null)
                        onComplete();
                });
            }
            else
            {
                if (onComplete != null)
                    onComplete();
            }
        }

        protected override void OnInstanceCreated()
        {
            ParseJsonList();
        }

        /// <summary>
        /// Clears the list and deserializes each asset in order, skipping null entries. It returns
        /// the manager's own list rather than a copy, so callers see later rebuilds.
        /// </summary>
        public List<EffectEventData> ParseJsonList()
        {
            dataList.Clear();

            for (int i = 0; i < assetList.Count; ++i)
            {
                var asset = assetList[i];

                // The cast makes Unity's overloaded null check apply, so a destroyed asset is
                // skipped as well.
                if (null == (UnityEngine.Object)asset)
                    continue;

                var schema = EffectEventData.Deserialize(asset.text);

                dataList.Add(schema);
            }

            return dataList;
        }

        public EffectEventData Find(string id)
        {
            // Returns the first record whose Id matches, or null when none does.
            return dataList.Find((data) =>
            {
                return data.Id == id;
            });
        }
    }

    public class GameEffectTool : MonoBehaviour
    {
        private EventData _data;
        private SmoothMoves.BoneAnimation _boneAnimation;

        /// <summary>
        /// Sets the component's event data and plays its animation if a SmoothMoves.BoneAnimation
        /// is present. Effects with an empty PrefabPath and sounds with an empty ID are skipped,
        /// and each remaining effect runs in its own coroutine.
        /// </summary>
        public void Play(EventData data)
        {
            _data = data;
            _boneAnimation = GetComponent<SmoothMoves.BoneAnimation>();

            if (null != _boneAnimation)
                _boneAnimation.Play(data.AnimationName);

            // 이펙트 플레이..
            foreach (var effData in _data.EffectDataList)
            {
                if (string.IsNullOrEmpty (effData.PrefabPath))
                    continue;

                StartCoroutine(PlayEffect(effData));
            }

            // 사운드 ..
            foreach (var EventSound in _data.SoundDataList)
            {
                if (string.IsNullOrEmpty(EventSound.ID))
                    continue;

                PlaySound(EventSound);
            }
        }
        

        /// <summary>
        /// Starts counting LifeTime when the load is requested, not when it completes, so a slow
        /// load shortens how long the effect shows.
        /// </summary>
        IEnumerator PlayEffect(EventEffect effData)
        {
            GameObject effectLoaded = null;
            // Set inside the load callback whether or not the load succeeded, so the wait below
            // ends even on failure.
            bool loadDone = false;

            yield return new WaitForSeconds(effData.Delay);

            AssetBundleManager.LoadObject(effData.PrefabPath, (obj) =>
            {
                loadDone = true;

                if(null == obj)
                    return;

                effectLoaded = new GameObject(effData.PrefabPath);
                var effectNode = (UnityEngine.Object.Instantiate(obj)) as GameObject;
                effectNode.transform.parent = effectLoaded.transform;
                effectNode.transform.localPosition = Vector3.zero;
                // effectLoaded has no parent yet, so this puts it at Offset in world space.
                effectLoaded.transform.localPosition = effData.Offset.ToUnityVector();

                if (!string.IsNullOrEmpty(effData.BoneName))
                {
                    var boneTransform = GetComponent<SmoothMoves.BoneAnimation>().GetBoneTransform(effData.BoneName);

                    // If the bone is not found, the effect stays at Offset without rotation or
                    // scale applied, and it is still destroyed after LifeTime.
                    if (null == boneTransform)
                        return;

                    // Adds the bone's world position to the offset.
                    effectLoaded.transform.localPosition += boneTransform.position;

                    if (effData.AttachBone)
                    {
                        // Unity keeps the world position when the parent changes, so the effect
                        // stays where it was placed and then follows the bone.
                        effectLoaded.transform.parent = boneTransform;
                    }
                }

                // A world rotation of Rotate degrees around the Z axis.
                effectLoaded.transform.rotation = Quaternion.Euler(0, 0, effData.Rotate);

                // Set after any parenting, so with AttachBone the scale is relative to the bone.
                effectLoaded.transform.localScale = new Vector3(effData.Scale, effData.Scale, effData.Scale);
            });

            yield return new WaitForSeconds(effData.LifeTime);

            // Prevents a load that outlasts LifeTime from leaving its object alive: the destroy
            // waits until the callback has run.
            while (!loadDone)
                yield return null;

            // If the load failed, nothing is destroyed.
            if (null != effectLoaded)
                GameObject.Destroy(effectLoaded);
        }

        void PlaySound(EventSound EventSound)
        {
            AudioController.Play(EventSound.ID, EventSound.Volume, EventSound.Delay, 0);
        }
    }

}
