/*
 * Concrete background layer that tiles a group of pooled prefabs along x and recycles those groups
 * as the layer scrolls. OnInitialize loads every prefab in _data.locationInfo into a shared static
 * SpawnPool and then builds groups on both sides. OnUpdate turns auto-scroll and camera movement
 * into a distance, and for each totalLength travelled GenerateByMoveDistance adds a group on the
 * leading side and removes one from the trailing side. _deleteQueue holds the live groups from
 * left to right, and _index_Left and _index_Right count the groups on each side to find the next
 * slot.
 */
using PathologicalGames;
using Utility;

using System.Collections.Generic;
using UnityEngine;
using UnityLibrary.AssetBundle;
using System;
using Vector3 = UnityEngine.Vector3;

namespace InGame
{
    /// <summary>
    /// PatternPositioner_PrefabList
    /// Index가 커지는 방향을 Right, 작아지는 방향을 Left 라고 가정한다.
    /// </summary>
    [ExecuteInEditMode]
    public class PatternPositioner_PrefabList : PatternPositioner , IPoolContainer 
    {
        
        /// <summary>
        /// One repeat group: an empty GameObject whose children are the spawned prefabs. init
        /// records that the children were already spawned, so a group reused from Pool_ScrollPivot
        /// keeps its prefabs and is only moved.
        /// </summary>
        public class ScrollObject : IRelease
        {
            public GameObject obj;
            public bool init;
            public bool colorUpdate = true;

            public ScrollObject()
            {
                obj = new GameObject();
            }

            public void Release()
            {
                GameObject.Destroy( obj );
            }

            public SpriteRenderer[] Renderers
            {
                get
                {
                    // GetComponentsInChildren runs again on every access, so callers store the
                    // array before looping over it.
                    return obj.GetComponentsInChildren<SpriteRenderer>();
                }
            }

            public string Name
            {
                get
                {
                    return obj.name;
                }
                set
                {
                    obj.name = value;
                }
            }
        }

        /// <summary>
        /// These are static, so every instance shares one SpawnPool and one set of loaded prefab
        /// names, and removing them affects all instances.
        /// </summary>
        private static SpawnPool _pool = null;
        private int _index_Right = 0 ;
        private int _index_Left = 0 ;
        private static HashSet<string> _poolList = new HashSet<string>();
        private bool _poolLoadComplete = false;
        /// <summary>
        /// Distance travelled since the last group swap. A positive value means content is needed
        /// on the right, a negative value on the left.
        /// </summary>
        private float _accumPosDelta = 0;
        private float _scrollAccum = 0;
        /// <summary>
        /// Recycles group objects: groups removed from the trailing side go back here and
        /// CreateChildGroup takes them out again.
        /// </summary>
        private Utility.ObjectPool<ScrollObject> Pool_ScrollPivot = new Utility.ObjectPool<ScrollObject>( () => new ScrollObject());

        /// <summary>
        /// The list of live groups, ordered left to right. Right-side groups are appended and
        /// left-side groups are inserted at the front.
        /// </summary>
        List<ScrollObject> _deleteQueue = new List<ScrollObject>();

        /// <summary>
        /// 패턴 배경을 초기화 한다. 모든 데이터는 _data로 이미 에디터에서 셋팅되어 있고 실행은 생성에 대한 요청만 한다.
        /// </summary>
        protected override void OnInitialize()
        {
            transform.localPosition = Vector3.zero ; 
            _index_Right = 0;
            _index_Left = 0;
            _deleteQueue.Clear();
            // Example: genOffsetX -250 with totalLength 1000 starts the value at 250, so a right
            // group is added after 750 units of rightward travel and a left group after 1250 units
            // leftward.
            _accumPosDelta = -_data.genOffsetX;
            _poolLoadComplete = false;
            // Groups are built only after every prefab has loaded. Until the callback sets
            // _poolLoadComplete, OnUpdate returns at once.
            CreatePool(()=>{
                _poolLoadComplete = true;
                PreGenerate();
            });
        }

        /// <summary>
        /// 메모리 풀을 제거(해제)한다.
        /// </summary>
        public override void Release()
        {
            if (null == transform )
            {
                return;
            }

            base.Release(); // call base class method

            // Groups waiting in the pool and live groups are released separately, and each Release
            // destroys the group's GameObject.
            Pool_ScrollPivot.Release();

            for (int i = 0; i < _deleteQueue.Count ; ++i )
            {
                _deleteQueue[i].Release();
            }

            _deleteQueue.Clear();
        }

        /// <summary>
        /// 데이터에 설정된 갯수만큼 미리 생성해 놓는다.( 화면 벗어나지 않도록 )
        /// </summary>
        ///
        void PreGenerate()
        {
            // Each pass adds one group on each side. Example: totalLength 1000, genOffsetX -250
            // and a count of 3 give right groups at -250, 750 and 1750, and left groups at -1250,
            // -2250 and -3250.
            for (int i = 0; i < _data.preGenerateCount; ++i)
            {
                CreateChildGroup(_index_Right * _data.totalLength,true );
                CreateChildGroup(_index_Left * _data.totalLength + _data.totalLength,false);
            }
        }

        /// <summary>
        /// 매프레임마다 Update
        /// </summary>
        protected override void OnUpdate()
        {
            if( !_poolLoadComplete )
            {
                return ;    
            }

            float targetMoveOffset = 0;
            float moveDeltaX = 0;

            // Auto-scroll moves the pivot itself. The sign is then flipped, because a pattern
            // moving right needs new groups on its left.
            if (0 != _currentScrollSpeed)
            {
                moveDeltaX = Time.deltaTime * _currentScrollSpeed ;
                UpdateAutoScroll(moveDeltaX);
                moveDeltaX = -moveDeltaX;
            }

            // Camera movement since the last frame. The pivot follows by scrollFactor, and only
            // the remainder returned by UpdateScrollPivotByFactor counts as travel.
            if ( null != _transformCamera)
            {
                targetMoveOffset += _transformCamera.localPosition.x - _prevTargetPos.x;
                _prevTargetPos = _transformCamera.localPosition;
                targetMoveOffset = UpdateScrollPivotByFactor(targetMoveOffset);
            }

            GenerateByMoveDistance(moveDeltaX + targetMoveOffset);
        }

        void GenerateByMoveDistance( float distance )
        {
            // Nothing is added or removed when totalLength is zero or negative.
            if( _data.totalLength <= 0.0f )
            {
                return ;
            }

            _accumPosDelta += distance;
            // The sign picks the side: positive adds groups on the right and removes them on the
            // left, negative does the reverse.
            bool dirRight = _accumPosDelta > 0.0f ;
            float abs = Mathf.Abs(_accumPosDelta);
        
            // Example: totalLength 1000 and an accumulator of -2300 give a count of 2, so two
            // groups are added on the left and two removed on the right. The accumulator keeps
            // -300, because C# % keeps the sign of the dividend.
            if (abs > _data.totalLength)
            {
                int count = (int)(abs / _data.totalLength);
                // More than 20 lengths in one frame is treated as a jump: logged and skipped, and
                // the accumulator keeps only its remainder.
                if( count > 20 )
                {
                    Debug.LogError(string.Format("Pattern Position Prefab : Too Many Object count:{0}, abs:{1}, totallen:{2}, distance:{3}",count,abs,_data.totalLength,distance));
                    _accumPosDelta = _accumPosDelta % _data.totalLength;
                    return ;
                }

                _accumPosDelta = _accumPosDelta % _data.totalLength;

                for (int i = 0; i < count ; ++i)
                {
                    float newPos = 0;

                    // The next right slot lies _index_Right lengths out. Left slots get one extra
                    // length because CreateChildGroup negates them, so the first left slot is
                    // -totalLength.
                    if( dirRight )
                    {
                        newPos = _index_Right * _data.totalLength;
                    }
                    else
                    {
                        newPos = _index_Left * _data.totalLength + _data.totalLength;
                    }
                       
                    // Each step adds one group and removes one, so the live count stays at twice
                    // preGenerateCount. Adding first means the list is not empty when
                    // DeleteChildGroup indexes it.
                    CreateChildGroup(newPos , dirRight);
                    DeleteChildGroup( dirRight );
                }
            }
        }


        /// <summary>
        /// 패턴을 그룹 단위로 생성
        /// </summary>
        void CreateChildGroup( float newPos , bool dirRight )
        {
            // Without a pivot no group is created and neither side index moves.
            if( null == _scrollPivot )
            {
                return ;    
            }

            // Left positions arrive positive and are mirrored here. The side index advances before
            // genOffsetX shifts the position.
            if( false == dirRight )
            {
                newPos = -newPos;
                _index_Left++;
            }
            else
            {
                _index_Right++;
            }

            newPos += _data.genOffsetX;

            // A reused group keeps its spawned prefabs, and only its name, parent and position are
            // set again.
            var newChild = Pool_ScrollPivot.GetObject();
            newChild.Name = string.Format("child {0}", newPos);
            newChild.obj.transform.parent = _scrollPivot.transform;
            newChild.obj.transform.localPosition = new Vector3( newPos , 0.0f , 0.0f );

            if( false == newChild.init )
            {
                // Spawns each prefab by name from the shared pool. This relies on CreatePool
                // having added a prefab pool for every name.
                _data.locationInfo.ForEach(locationInfo =>
                {
                    Transform spawned = _pool.Spawn(locationInfo._PrefabName);
                    spawned.parent = newChild.obj.transform;
                    spawned.localPosition = locationInfo._LocalPos;
                    //ZOrder가 계산 되지 않도록 locationInfo._LocalPos.z로 저장한넘을 그대로 적용 
                    spawned.position = new Vector3(spawned.position.x, spawned.position.y, locationInfo._LocalPos.z);
                    // Before this line, world z was set to the stored local z, so each prefab's
                    // depth does not depend on the pivot's z.
                    spawned.localScale = locationInfo._Scale;
                    spawned.rotation = locationInfo._Rot;
                });

                newChild.init = true;
                // colorUpdate is copied only when the group is first built, and a reused group
                // keeps that value.
                newChild.colorUpdate = _data.colorUpdate;
            }

            // Appending right groups and inserting left groups at the front keeps the list ordered
            // left to right for DeleteChildGroup.
            if (dirRight)
            {
                _deleteQueue.Insert(_deleteQueue.Count , newChild);
            }
            else
            {
                _deleteQueue.Insert(0, newChild);
            }
        }

        /// <summary>
        /// 패턴을 그룹 단위로 삭제
        /// </summary>
        /// 
        void DeleteChildGroup(bool dirRight)
        {
            // Moving right removes the leftmost group (index 0) and lowers the left count, and
            // moving left removes the rightmost group. Lowering the opposite count keeps that
            // side's next slot correct when the direction reverses.
            int index = 0;
            
            if (dirRight)
            {
                index = 0;
                _index_Left--;
            }
            else
            {
                index = _deleteQueue.Count-1;
                _index_Right--;
            }

            var selectedObject = _deleteQueue[index];
            _deleteQueue.RemoveAt(index);
            // The group goes back with its prefabs still attached, ready to be reused.
            Pool_ScrollPivot.PutObject(selectedObject);
        }

        /// <summary>
        /// 색상 보정
        /// </summary>
        /// 

        public override void ChangeColor( Color cr )
        {
            for (int i = 0; i < _deleteQueue.Count; ++i)
            {
                // Groups built with colorUpdate false keep their colors.
                if( false == _deleteQueue[i].colorUpdate )
                {
                    continue;
                }

                var arrsprite = _deleteQueue[i].Renderers;
                for (int j = 0; j < arrsprite.Length; ++j)
                {
                    arrsprite[j].color = cr;
                }
            }            
        }

        /// <summary>
        /// Visible
        /// </summary>
        /// 
        public override void SetVisible( bool visible )
        {
            for (int i = 0; i < _deleteQueue.Count; ++i)
            {
                var arrsprite = _deleteQueue[i].Renderers;
                for (int j = 0; j < arrsprite.Length; ++j)
                {
                    // Only the SpriteRenderers are toggled, and the group objects stay active.
                    arrsprite[j].enabled = visible ;
                }
            }
        }


        ///////////////////////////////////////////////////////////////////////////////
        // IPoolContainer member method

        public string PoolName()
        {
            // A fixed name, so every instance resolves to the same pool.
            return "pool_patternPositioner"; 
        }

        public void CreatePool(System.Action onComplete )
        {
            if ( false == PoolManager.Pools.ContainsKey(PoolName()) )
            {
                // Creates the pool only if missing; if it exists but _pool is null, the existing
                // pool is taken.
                _pool = PoolManager.Pools.Create(PoolName());
            }
            else if ( null == _pool )
            {
                _pool = PoolManager.Pools[PoolName()];
            }

            // Counts down once per locationInfo entry. Entries whose names are already pooled
            // report at once, and duplicate names each count. onComplete fires when the last entry
            // reports.
            int loadCount = _data.locationInfo.Count;
            for ( int i = 0 ; i < _data.locationInfo.Count; ++i )
            {
                var info = _data.locationInfo[i];
                AddPoolObject(info, () =>
                            {
                                loadCount--;
                                if (loadCount <= 0)
                                {
                                    onComplete();
                                }
                            }
                );
            }
        }

        /// <summary>
        /// Static form for callers without an instance. It destroys the shared pool object at once
        /// and forgets every loaded prefab name.
        /// </summary>
        public static void RemovePatternPool()
        {
            if ( null != _pool )
            {
                DestroyImmediate(_pool.gameObject);
                _pool = null;
                _poolList.Clear();
            }
        }

        public void RemovePool( )
        {
            if (null != _pool)
            {
                DestroyImmediate(_pool.gameObject);
                _pool = null;
                _poolList.Clear();
            }
            else
            {
                // Also removes a pool that PoolManager holds but _pool does not.
                if (PoolManager.Pools.ContainsKey(PoolName()))
                {
                    PoolManager.Pools.Destroy(PoolName());
                    _pool = null;
                    _poolList.Clear();
                }
            }
        }

        void AddPoolObject( PatternPositionerData.LocationInfo info, Action onComplete )
        {
            // The prefab name, not the path, decides whether an entry is already pooled, and a
            // pooled name completes without loading again.
            if( _poolList.Contains(info._PrefabName) )
            {
                onComplete();
                return ;
            }                
            AssetBundleManager.LoadObject(info._PrefabPath, (obj) =>
            {
                if (null == obj)
                {
                    return;
                }

                var goParent = obj as GameObject;
                // Registers the loaded asset as a prefab pool, then records its name so later
                // requests skip the load.
                _pool.CreatePrefabPool(new PrefabPool(goParent.transform));
                _poolList.Add(info._PrefabName);
                onComplete();
            });
        }
    }
}
