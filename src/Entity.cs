/*
 * Wraps a Unity GameObject as an updatable, releasable game entity whose visible model is loaded
 * asynchronously from an asset bundle and parented under either a "Rot" child or the entity's own
 * object. The constructor calls CreatePool when USE_POOL is set, then InitializeEntity creates or
 * reactivates the root object. SetModel starts LoadObject, whose callback spawns or instantiates
 * the model, attaches an animator and fires the stored completion action. ReleaseBase and
 * DeleteModel undo this by cancelling any pending download, releasing the animator, returning the
 * model to the pool or destroying it, and deactivating the root.
 */
using UnityEngine;
using System;
using PathologicalGames;
using UnityLibrary.AssetBundle;
using Utility;
using Vector3 = UnityEngine.Vector3;

// 게임 컴포넌트 엔티티 베이스
public abstract class Entity : IUpdateObject, IRelease
{
    /// <summary>
    /// When true, SetModel renames the root object and the load callback renames the model after
    /// the asset path.
    /// </summary>
    public static bool EntityNameCheck = false;        //Entity Name 체크 
    //using pool system
    public static bool USE_POOL = true;

    protected GameObject _gameObject;
    protected GameObject _modelObject;
    /// <summary>
    /// Parent of the model: a "Rot" child of _gameObject when createRotRoot is set, otherwise
    /// _gameObject itself.
    /// </summary>
    protected GameObject _rotRootObject;
    protected Transform _transform;
    /// <summary>
    /// The prefab's localScale, captured at load and written back on reset and before despawn, so a
    /// pooled instance goes back with the asset's own scale.
    /// </summary>
    protected Vector3 _initModelScale;
    /// <summary>
    /// Non-null only while a load is in flight; DeleteModel uses it to cancel, and the load
    /// callback clears it.
    /// </summary>
    private BundleDownloadInfo _downloadInfo;   //downloading information
    protected EntityAnimator _animator = null;       //Animation Controller 
    /// <summary>
    /// Kept in a field so the asynchronous callback can call it; a later SetModel or
    /// LoadPartsObject overwrites it.
    /// </summary>
    protected Action onLoadModelComplete;

    /// <summary>
    /// One "EntityObject" pool shared by all entities; models go through it only while USE_POOL is
    /// true, otherwise they are instantiated and destroyed directly.
    /// </summary>
    private static SpawnPool _SpawnPool = null;

    private bool createRotRoot = false;    

    public abstract void Release();

    private string _Name;

    protected string _modelObjectPath = string.Empty;
    public string ModelPath
    {
        get
        {
            return _modelObjectPath;
        }
    }
    protected Vector3 _pos = Vector3.zero;
    protected Vector3 _localPos = Vector3.zero;     //부모트랜스폼을 따라 가는 위치
    protected Vector3 _scale = Vector3.one;

    public Entity(string name, bool createRotRoot)
    {
        _Name = name;
        if (USE_POOL)
        {
            CreatePool();
        }

        // Must be assigned before InitializeEntity, which reads it to decide whether to build the
        // "Rot" child.
        this.createRotRoot = createRotRoot;

        InitializeEntity();
    }

    public EntityAnimator GetEntityAnimator(){ return _animator;}

    public bool IsReleased { get; protected set; }

    /// <summary>
    /// Also reuses a released entity: if the root object still exists it is only reactivated, and
    /// the Rot setup from first creation is kept.
    /// </summary>
    public void InitializeEntity()
    {        
        IsReleased = false;

        if (null != _gameObject)
        {
            _gameObject.SetActive(true);
        }
        else
        {
            _gameObject = new GameObject("Entity " + _Name);
            _transform = _gameObject.transform;

            if (createRotRoot)
            {
                if (null == _rotRootObject)
                {
                    _rotRootObject = new GameObject("Rot");
                }

                _rotRootObject.transform.parent = _gameObject.transform;
            }
            else
            {
                // With no Rot child the model hangs directly under the root, and LoadObject skips
                // the bounds-height offset.
                _rotRootObject = _gameObject;
            }
        }
    }

    protected void ReleaseBase()
    {       
        // Repeat calls return here, so teardown runs once per InitializeEntity.
        if (IsReleased)
        {
            return;
        }
        IsReleased = true;

        // IsReleased is set first, so a load callback arriving later sees it and returns without
        // placing a model.
        DeleteModel();

        if (null != _gameObject)
        {
            // The root is detached and hidden, not destroyed, so InitializeEntity can bring it
            // back.
            _gameObject.transform.parent = null;
            _gameObject.SetActive(false);
        }
    }

    public void SetModel(string assetPath, Action onComplete)
    {
        onLoadModelComplete = onComplete;

        // An empty path completes at once and leaves any current model in place.
        if (string.IsNullOrEmpty(assetPath))
        {
            onLoadModelComplete();
            return;
        }

        if (null != _gameObject)
        {
            _gameObject.SetActive(true);
        }

        if(EntityNameCheck)
            _gameObject.name =  string.Format("Entity : {0}", assetPath);

        LoadObject(assetPath);
    }

    public void ResetTransform() {

        if (null != _transform)
        {
            _transform.parent = null;
            // The parent is cleared first, so world and local position coincide and both cached
            // fields become zero.
            Pos = Vector3.zero;
            Rot = Quaternion.identity;
            Scale = Vector3.one;
        }

        if (null != _modelObject)
        {            
            _modelObject.transform.localScale = _initModelScale;
        }

    }

    /// <summary>
    /// 모델 로드 
    /// </summary>
    private void LoadObject(string assetPath)
    {              
        if (null == _gameObject)
        {
            Debug.LogError(string.Format("모델로드 실패:초기화 안됨 {0}", assetPath));
            return;
        }

        if (this.IsReleased)
        {
            Debug.LogError(string.Format("모델로드 실패:릴리즈됨 {0}", assetPath));
            return;
        }
        
        // Only one model is held: a pending download for an earlier path is cancelled and the
        // current model returned before the new load starts.
        DeleteModel();

        _modelObjectPath = assetPath;

        _downloadInfo = AssetBundleManager.LoadObject(assetPath, (UnityEngine.Object obj) =>
        {
            _downloadInfo = null;
            // On a failed load, a missing root or a released entity, the callback returns without
            // calling onLoadModelComplete.
            if (null == obj)
            {
                return;
            }

            if (null == _gameObject)
            {
                return;
            }           
            
            if (this.IsReleased)
            {
                return;
            }

            GameObject modelObj = obj as GameObject;

            // Read from the prefab before spawning, so it is the asset's scale rather than
            // whatever a pooled instance last had.
            _initModelScale = modelObj.transform.localScale;

            if(USE_POOL)
                _modelObject = Entity.Spawn(modelObj.transform).gameObject;
            else
                _modelObject = UnityEngine.Object.Instantiate(modelObj) as GameObject;
            _modelObject.transform.parent = null;
            

            if (createRotRoot)
            {
                // Rot is zeroed before the model is placed so its world position, read just below,
                // is not shifted by an earlier offset.
                _rotRootObject.transform.localPosition = Vector3.zero;
            }
            _modelObject.transform.parent = _rotRootObject.transform;
            _modelObject.transform.localPosition = Vector3.zero;
            _modelObject.transform.localScale = _initModelScale;

            Vector3 pos = _modelObject.transform.position;
            if (createRotRoot)
            {
                if( null != _modelObject.renderer )
                    _rotRootObject.transform.localPosition = new Vector3(0, _modelObject.renderer.bounds.extents.y, 0);
            }
            _modelObject.transform.position = pos;

//Entity Name Check
            if (EntityNameCheck)
            {
                _modelObject.name = assetPath;
            }

            // The animator is built after placement and completion fires last, so callers receive
            // a fully set-up model.
            _animator = EntityAnimator.CreateAnimator(_modelObject);
            if (_animator != null)
            {
                _animator.Initialize(_modelObject,
                    Singleton<InGame.GameManagerInterface>.Instance);
            }

            if (onLoadModelComplete != null)
            {
                onLoadModelComplete();
            }
        });
    }

    /// <summary>
    /// With nothing loaded this only cancels a pending download, if any, and returns.
    /// </summary>
    public void DeleteModel()
    {        
        //downloading : cancel
        if (_downloadInfo != null)
        {            
            SingletonNew<AssetBundleManager>.Instance.StopLoad(_downloadInfo);
            _downloadInfo = null;
        }

        if (null == _modelObject)
        {
            return;
        }
        
        //animation
		if (_animator != null)
        {
			_animator.Release();
            _animator = null;
        }

        //model
        _modelObject.transform.parent = null;
        // Scale is restored before the instance goes back, so the next Spawn starts from the
        // prefab scale.
        _modelObject.transform.localScale = _initModelScale;
        
        if (USE_POOL)
            Despawn(_modelObject.transform);
        else
            UnityEngine.Object.Destroy(_modelObject);   

        _modelObject = null;
    }

    /// <summary>
    /// The animator's bone position is offset by the model's world position, then turned into the
    /// root's local space; e.g. bone (0,1,0), model and root both at (5,0,0) unrotated gives world
    /// (5,1,0) and result (0,1,0). Without an animator it returns zero.
    /// </summary>
    public Vector3 GetBonePos(string name)
    {
        if (_animator == null)
        {
            return Vector3.zero;
        }

        Vector3 pos = _animator.GetBonePos(name);
        if (null != ModelObject)
        {
            pos = pos + ModelObject.transform.position;
        }
        pos = _transform.InverseTransformPoint(pos);
        return pos;
    }
    public Transform GetBoneTransform(string name)
    {
        if ( _animator == null)
		{
			return null;
		}

		return _animator.GetBoneTransform(name);
    }

    #region property

    /// <summary>
    /// Writing the world position re-reads the local one from the transform so both caches agree;
    /// with no transform only _pos changes.
    /// </summary>
    public Vector3 Pos
    {
        get { return _pos; }
        set
        {
            _pos = value;

            if (null != _transform)
            {
                _transform.position = _pos;
                _localPos = _transform.localPosition;
            }
        }
    }
    /// <summary>
    /// Mirror of Pos: local write, world position re-read.
    /// </summary>
    public Vector3 LocalPos
    {
        get { return _localPos; }
        set 
        {
            _localPos = value;

            if (null != _transform)
            {
                _transform.localPosition = _localPos;
                _pos = _transform.position;
            }
        }
    }

    /// <summary>
    /// The single-axis setters change one component of the cache and push the whole vector, then
    /// refresh the other cache.
    /// </summary>
    public float LocalPosX
    {
        get { return _localPos.x; }
        set
        {
            _localPos.x = value;

            if (null != _transform)
            {
                _transform.localPosition = _localPos;
                _pos = _transform.position;
            }
        }
    }
    public float LocalPosY
    {
        get { return _localPos.y; }
        set
        {
            _localPos.y = value;

            if (null != _transform)
            {
                _transform.localPosition = _localPos;
                _pos = _transform.position;
            }
        }
    }
    public float LocalPosZ
    {
        get { return _localPos.z; }
        set
        {
            _localPos.z = value;

            if (null != _transform)
            {
                _transform.localPosition = _localPos;
                _pos = _transform.position;
            }
        }
    }

    public float PosX
    {
        get { return _pos.x; }
        set{
            _pos.x = value;

            if (null != _transform)
            {
                _transform.position = _pos;
                _localPos = _transform.localPosition;
            }
        }
    }
    public float PosY
    {
        get { return _pos.y; }
        set{
            _pos.y = value;

            if (null != _transform)
            {
                _transform.position = _pos;
                _localPos = _transform.localPosition;
            }
        }
    }
    public float PosZ
    {
        get { return _pos.z; }
        set{
            _pos.z = value;

            if (null != _transform)
            {
                _transform.position = _pos;
                _localPos = _transform.localPosition;
            }
        }
    }
    /// <summary>
    /// Cached even when no transform exists yet.
    /// </summary>
    public Vector3 Scale
    {
        get { return _scale; }
        set
        {
            if (null != _transform)
            {
                _transform.localScale = value;
            }

            _scale = value;
        }
    }
    /// <summary>
    /// Unlike Scale, the axis setters write to _transform without a null check, so they need it to
    /// exist.
    /// </summary>
    public float ScaleX
    {
        get { return _scale.x; }
        set {
            _scale.x = value;
            _transform.localScale = _scale;
        }
    }
    public float ScaleY
    {
        get { return _scale.y; }
        set {
            _scale.y = value;
            _transform.localScale = _scale; 
        }
    }
    public float ScaleZ
    {
        get { return _scale.z; }
        set {
            _scale.z = value;
            _transform.localScale = _scale; 
        }
    }

    /// <summary>
    /// Not cached; reads and writes go straight to the transform.
    /// </summary>
    public Quaternion Rot
    {
        get { return _transform.rotation; }
        set { _transform.rotation = value; }
    }

    /// <summary>
    /// _pos and _localPos are not refreshed here and keep their old values until the next position
    /// write.
    /// </summary>
    public void SetTransformParent(UnityEngine.Transform t)
    {
        _transform.parent = t;
    }

    
    public GameObject ModelObject
    {
        get { return _modelObject; }
    }

    public GameObject RotRootObject
    {
        get { return _rotRootObject; }
    }

    public GameObject GameObject
    {
        get { return _gameObject; }
    }
    
    #endregion

    #region Pool funcs
    public static void CreatePool()
    {
        // If a pool with this name is already registered, _SpawnPool is left as it was.
        if (!PoolManager.Pools.ContainsKey("EntityObject"))
            _SpawnPool = PoolManager.Pools.Create("EntityObject");       
    }

    public static void DespawnAll()
    {
        if (null != _SpawnPool)
            _SpawnPool.DespawnAll();
    }
    public static void DestroyAll()
    {
        if (null != _SpawnPool)
        {
            // The reference is cleared, so the next Spawn calls CreatePool again.
            UnityEngine.Object.Destroy(_SpawnPool.gameObject);
            _SpawnPool = null;
        }
    }
    public static UnityEngine.Transform Spawn(UnityEngine.Transform obj)
    {
        if (null == _SpawnPool)
            CreatePool();
        if (null != _SpawnPool)
            return _SpawnPool.Spawn(obj);
        // Null when no pool could be obtained.
        return null;
    }
    public static void Despawn(UnityEngine.Transform obj)
    {
        // Unity's bool conversion treats a destroyed pool as absent.
        if (_SpawnPool)
        {
            // Despawned instances are parented back under the pool's transform.
            _SpawnPool.Despawn(obj, _SpawnPool.transform);
        }
    }
    public static int SpawnedCount()
    {
        if (null != _SpawnPool)
            return _SpawnPool._spawned.Count;
        return 0;
    }
    #endregion
}
