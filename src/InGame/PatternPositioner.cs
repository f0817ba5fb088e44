/*
 * Abstract MonoBehaviour base for a scrolling background layer. It owns a pivot GameObject under a
 * given parent and moves that pivot along x, either by an auto-scroll speed or by a fraction of
 * camera movement. Initialize must run first: it records the camera's start position, creates the
 * pivot once and calls OnInitialize, and only then does LateUpdate forward to OnUpdate each frame.
 * Subclasses read _currentScrollSpeed, which StartAutoScroll and StopAutoScroll tween with
 * HOTween, and call UpdateAutoScroll and UpdateScrollPivotByFactor to move the pivot.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;
using UnityEngine;

namespace InGame
{
    /// <summary>
    /// PatternPositioner
    /// </summary>
    /// 
    public abstract class PatternPositioner : MonoBehaviour
    {
        [SerializeField]
        protected bool _isScrollStartOnStart = false;

        /// <summary>
        /// HOTween animates this field by its name string in StartAutoScroll and StopAutoScroll, so
        /// renaming it breaks both tweens.
        /// </summary>
        [HideInInspector]
        public float _currentScrollSpeed;

        [SerializeField]
        public PatternPositionerData.Data _data;
        /// <summary>
        /// Cached local position of _scrollPivot. Its x accumulates and is written back to the
        /// pivot each move, so it must match the pivot's real position.
        /// </summary>
        protected Vector3 _scrollPivotPos = Vector3.zero;

        protected bool _isInit = false;
        protected bool _isScrolling = false;

        protected GameObject _scrollPivot;
        protected Transform _transformParent;
        protected Transform _transformCamera;

        /// <summary>
        /// Camera local position from the previous frame, which subclasses use to get the camera's
        /// movement per frame.
        /// </summary>
        protected Vector3 _prevTargetPos;

        protected abstract void OnUpdate();
        protected abstract void OnInitialize();
        ///////////////////////////////////////////////////////////////////////////////////////

        void Start()
        {
            // Lets a layer scroll on its own in play mode. With a null parent the pivot is created
            // at the scene root, and with a null camera no camera movement is tracked.
            if (_isScrollStartOnStart && Application.isPlaying)
            {
                Initialize(null,null);
                StartAutoScroll(0.0f);
            }
        }

        public void Initialize(Transform transformCamera, Transform parent)
        {
            _isInit = true;
            _isScrolling = false;
            _transformCamera = transformCamera;
            _transformParent = parent;

            // create pivot
            _prevTargetPos = null != _transformCamera ? _transformCamera.localPosition : Vector3.zero;
            // CreateScrollPivot returns early when a pivot already exists, so a second Initialize
            // keeps the old pivot and its position.
            CreateScrollPivot();
            OnInitialize();
        }

        public void LateUpdate()
        {
            // Nothing runs before Initialize, which also keeps OnUpdate from reaching a pivot that
            // does not exist yet.
            if( !_isInit )
            {
                return ;    
            }
            OnUpdate();
        }

        protected void UpdateAutoScroll( float moveDeltaX )
        {
            _scrollPivotPos.x += moveDeltaX;
            _scrollPivot.transform.localPosition = _scrollPivotPos;
        }

        /// <summary>
        /// Moves the pivot by scrollFactor times the camera movement and returns the rest. Example:
        /// moveDeltaX 10 with scrollFactor 0.3 shifts the pivot by 3 and returns 7.
        /// </summary>
        protected float UpdateScrollPivotByFactor( float moveDeltaX )
        {
            // update pattern pivot pos
            float cachedMoveDeltaX = moveDeltaX * _data.scrollFactor;
            _scrollPivotPos.x += cachedMoveDeltaX;
            _scrollPivot.transform.localPosition = _scrollPivotPos;
            return moveDeltaX - cachedMoveDeltaX;
        }

        private void CreateScrollPivot()
        {
            if (null!=_scrollPivot)
            {
                return;
            }

            _scrollPivot = new GameObject("ScrollPivot : " + this.name);
            _scrollPivot.transform.parent = _transformParent;
            _scrollPivot.transform.localPosition = Vector3.zero;

            _scrollPivotPos = _scrollPivot.transform.localPosition;
        }

        public virtual void Release()
        {
            // Destroying the pivot also destroys every object parented under it.
            Destroy(_scrollPivot.gameObject);
        }

        public void SetEnable( bool enable )
        {
            // The pivot is parented to _transformParent rather than created under this object, so
            // the pivot and this object are toggled separately.
            _scrollPivot.gameObject.SetActive(enable);
            gameObject.SetActive(enable);
        }

        public void SetData( PatternPositionerData.Data data )
        {
            _data = data;
        }

        /// <summary>
        /// 자동스크롤하도록 한다.
        /// </summary>
        public void StartAutoScroll(float smoothTime)
        {
            // Tweens on this object are killed first, so a running stop tween cannot later clear
            // _isScrolling or pull the speed back to 0.
            HOTween.Kill(this);
            _isScrolling = true;
            _currentScrollSpeed = 0.0f;

            // With autoScrollSpeed 0 no tween starts and the speed stays 0.
            if (0 != _data.autoScrollSpeed)
            {
                // Ramps the speed linearly from 0 to autoScrollSpeed over smoothTime seconds.
                HOTween.To(this, smoothTime, new TweenParms().Prop("_currentScrollSpeed", new PlugFloat(_data.autoScrollSpeed, EaseType.Linear)));
            }
        }

        public void StopAutoScroll(float smoothTime)                                                                                                                            
        {
            // _isScrolling is cleared only when the tween to 0 completes. If StartAutoScroll kills
            // this tween first, the flag stays set.
            HOTween.To(this, smoothTime, new TweenParms().Prop("_currentScrollSpeed", new PlugFloat(0.0f, EaseType.Linear)).OnComplete((TweenDelegate.TweenCallback)delegate { _isScrolling = false; }));
        }

        public void ChangeAutoScrollSpeed( float speed )
        {
            // SetData stores a reference to the Data object, so this change is seen by every
            // holder of that object. A tween already running keeps its old target.
            _data.autoScrollSpeed = speed;
        }


        public void ChangeScrollFactor(float factor)
        {
            _data.scrollFactor = factor;
        }

        /// <summary>
        /// Empty defaults that subclasses override to recolor or hide their sprites.
        /// </summary>
        public virtual void ChangeColor(Color cr) { }
        public virtual void SetVisible(bool visible) { }
    }
}
