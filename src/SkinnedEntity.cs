/*
 * Builds a character from a root model and separately loaded part assets by merging the parts'
 * meshes into the root's SkinnedMeshRenderer. LoadPartsObject resets the transform and calls
 * LoadAssetBundle, which loads the root under the Rot object and only then requests every part.
 * Each part callback collects its SkinnedPartsElement, and when the count reaches the number of
 * requested paths, Generate combines the meshes, rebinds bones by name against the root's
 * hierarchy and assigns materials, and then the completion action fires. SkinnedPartsElement is
 * the component each part prefab carries to supply its mesh, material and bone names.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityLibrary.AssetBundle;

/// <summary>
/// 스킨드 파츠별 
/// </summary>
[Serializable()]
public class SkinnedPartsElement : MonoBehaviour
{
    public SkinnedMeshRenderer mesh;
    public Material mat;
    /// <summary>
    /// Matched by name against transforms under the root; names with no match are skipped, so the
    /// bones array holds only matched ones.
    /// </summary>
    public string[] boneNames;
}

public abstract class SkinnedEntity : Entity
{
    public SkinnedEntity(bool createRotRoot)
        : base("SkinnedEntity", createRotRoot)
    {

    }


    /// <summary>
    /// 파츠에셋 로드.
    /// </summary>
    /// <param name="rootAssetBundlePath">베이스. 스킨을 적용하기 위한 베이스</param>
    /// <param name="partsAssetPathList">파츠 에셋 경로 목록</param>
    public void LoadPartsObject(string rootAssetBundlePath, string[] partsAssetPathList, Action onComplete)
    {
        onLoadModelComplete = onComplete;

        // An empty root path completes at once without loading parts.
        if (string.IsNullOrEmpty(rootAssetBundlePath))
        {
            onLoadModelComplete();
            return;
        }

        ResetTransform();

        // Requires _gameObject to exist.
        _gameObject.SetActive(true);

        LoadAssetBundle(rootAssetBundlePath, partsAssetPathList);
    }

    private void LoadAssetBundle(string rootAssetBundlePath, string[] partsAssetPathList)
    {
        GameObject root = null;
        // root and elementList are captured by every part callback and shared among them.
        List<SkinnedPartsElement> elementList = new List<SkinnedPartsElement>();

        LoadModelRootAssetBundle(rootAssetBundlePath, (GameObject rootObj) => {
            
            root = rootObj;

            // Parts are requested inside the root callback, so they start only once the root
            // exists; if the root fails to load nothing follows and completion never fires. With
            // an empty path list, Generate and completion never run.
            for (int i = 0; i < partsAssetPathList.Length; i++)
            {
                // Declared inside the loop so each callback captures its own path for its error
                // message.
                string assetPath = partsAssetPathList[i];

                UnityLibrary.AssetBundle.AssetBundleManager.LoadObject(assetPath, (UnityEngine.Object obj) =>
                {
                    if (obj == null)
                    {
                        Debug.LogError(string.Format("[SkinnedEntity] Load Parts Asset[{0}] Error", assetPath));
                        // A failed or componentless part is never added, so the count never
                        // reaches the total and completion does not fire.
                        return;
                    }
                    // The instance exists only so its component can be read; Generate destroys the
                    // mesh's GameObject afterwards.
                    GameObject partsObj = GameObject.Instantiate(obj) as GameObject;
                    SkinnedPartsElement element = partsObj.GetComponent<SkinnedPartsElement>();
                    if (element == null)
                    {
                        // 겟컴포넌트 에러
                        Debug.LogError(string.Format("[SkinnedEntity] Load Parts Asset[{0}], SkinnedPartsElement Component cant find", assetPath));
                        return;
                    }

                    elementList.Add(element);
                    // The list follows arrival order, not path order; with 3 paths, the third
                    // arrival triggers Generate exactly once.
                    if (elementList.Count == partsAssetPathList.Length)
                    {
                        // 스킨 조합
                        Generate(root, elementList);

                        onLoadModelComplete();

                    }
                });
            }

        });


    }

    private void LoadModelRootAssetBundle(string rootAssetBundle, Action<GameObject> onComplete)
    {
        UnityLibrary.AssetBundle.AssetBundleManager.LoadObject(rootAssetBundle, (UnityEngine.Object obj) =>
        {            
            if (obj == null)
            {
                Debug.LogError(string.Format("[SkinnedEntity] LoadModelRoot Asset [{0}] Error", rootAssetBundle));
                return;
            }

            _modelObject = GameObject.Instantiate(obj) as GameObject;

            _modelObject.transform.parent = _rotRootObject.transform;
            _modelObject.transform.position = Vector3.zero;

            if( Entity.EntityNameCheck )
                _modelObject.name = rootAssetBundle;            

            _animator = EntityAnimator.CreateAnimator(_modelObject);

            // Needs a renderer on the model; Rot is raised by half the bounds height and the model
            // moves up with it, e.g. extents.y 1 lifts both by 1.
            _rotRootObject.transform.localPosition = new Vector3(0, _modelObject.renderer.bounds.extents.y, 0);

            if (_animator != null)
            {
                _animator.Initialize(_modelObject,
                    Utility.Singleton<InGame.GameManagerInterface>.Instance);
            }



            onComplete(_modelObject);
        });        
    }

    private GameObject Generate(GameObject root, List<SkinnedPartsElement> elementList)
    {
        // Real-time seconds; the log multiplies the difference by 1000, so 0.012 s prints as 12
        // ms.
        var stopwatch = Time.realtimeSinceStartup;

        List<CombineInstance> combineInstances = new List<CombineInstance>();
        List<Material> materials = new List<Material>();
        List<Transform> bones = new List<Transform>();

        // Includes the root's own transform.
        Transform[] baseBones = root.GetComponentsInChildren<Transform>();

        for (int i = 0; i < elementList.Count; i++)
        {
            SkinnedPartsElement element = elementList[i];
            SkinnedMeshRenderer smr = element.mesh;
            // One material per submesh, in the same order as the combine instances, keeps combined
            // submesh k paired with material k, provided each part has as many materials as
            // submeshes.
            materials.AddRange(smr.materials);

            for (int j = 0; j < smr.sharedMesh.subMeshCount; j++)
            {
                // parts combine
                CombineInstance combine;
                combine = new CombineInstance();
                combine.mesh = smr.sharedMesh;
                combine.subMeshIndex = j;
                combineInstances.Add(combine);
            }

            for (int j = 0; j < element.boneNames.Length; j++)
            {
                var bone = element.boneNames[j];
                int baseJ = 0;
                for (; baseJ < baseBones.Length; baseJ++)
                {
                    Transform baseBone = baseBones[baseJ];

                    // Linear search by name; with duplicate names the first transform found wins.
                    if (baseBone.name != bone) continue;

                    bones.Add(baseBone);
                    break;
                }
            }
            //if not needed anymore
            GameObject.Destroy(smr.gameObject);
        }

        // The root's own object must carry the SkinnedMeshRenderer.
        SkinnedMeshRenderer meshRenderer = root.GetComponent<SkinnedMeshRenderer>();
        meshRenderer.sharedMesh = new Mesh();
        // mergeSubMeshes false keeps each part submesh separate for its material; useMatrices
        // false leaves vertices in each mesh's own space.
        meshRenderer.sharedMesh.CombineMeshes(combineInstances.ToArray(), false, false);
        // Bone order follows the parts in list order, then each part's boneNames order.
        meshRenderer.bones = bones.ToArray();
        meshRenderer.materials = materials.ToArray();
        Debug.Log("Generating character took: " + (Time.realtimeSinceStartup - stopwatch) * 1000 + " ms");

        return root;
    }
}
