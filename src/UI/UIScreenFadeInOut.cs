/*
 * Holds two pieces of UI infrastructure. UIScreenFadeInOut is a singleton that persists across
 * scene loads; it draws a full-screen GUITexture and fades its tint colour over time, optionally
 * loading a scene at the midpoint. UIBase is the MonoBehaviour base for UI elements. Its Awake
 * prepares the pivot, Animator, animation table and direct-child registry before calling subclass
 * hooks, and enabling or disabling the object drives the show and hide hooks. Its other members
 * play Animator clips, HOTween tweens, pooled effects and talk bubbles, using one static
 * "UIEffect" spawn pool that Awake creates when it is missing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
	public class UIScreenFadeInOut : Utility.SingletonNew<UIScreenFadeInOut>
	{   
		public GUITexture guiTextre;

		/// <summary>
		/// Runs when the singleton instance is made. The object survives scene loads, which
		/// FadeInOutLoadScene relies on because its second fade continues after the load.
		/// </summary>
		protected override void OnInstanceCreated()
		{
			DontDestroyOnLoad(gameObject);

			// A GUITexture is added only if none was assigned, and a texture is supplied only if
			// it has none, so an overlay set up in advance keeps its settings.
			if(null == guiTextre)
			{
                guiTextre = this.gameObject.AddComponent<GUITexture>();
			}
			
			if(null == guiTextre.texture)
			{
				SetEmptyTexture();
			}

            guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		}

		/// <summary>
		/// Builds a 1x1 black texture. Apply uploads the pixel change, and what appears on screen
		/// then depends on the tint set through SetColor.
		/// </summary>
		private void SetEmptyTexture()
		{
			Texture2D emptyTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false, true);
			emptyTexture.SetPixel(0, 0, Color.black);
			emptyTexture.Apply();
            guiTexture.texture = emptyTexture;
		}
		
		public void SetTexture(Texture tex)
		{
            guiTexture.texture = tex;
			// The new texture starts fully transparent, so it appears only once a fade raises the
			// alpha.
			this.SetColor(Color.clear);
		}
		
		public void SetColor(Color cr)
		{
            guiTexture.color = cr;
		}
		
		/// <summary>
		/// A zero or negative duration returns without changing the colour and without calling
		/// onComplete.
		/// </summary>
		public void Fade(Color cr, float duration, Action onComplete)
		{
			if(duration <= 0.0f)
			{
				return;
			}
			
			// Stops any running fade, so an earlier fade's onComplete will not run.
			StopAllCoroutines();
			StartCoroutine(fade(cr, 0.0f, duration, onComplete));
		}	   
		
		/// <summary>
		/// Interpolates toward b from the colour the overlay has when the delay ends. Example with
		/// duration 2: after 0.5 s of frame time, life is 1.5, r is 0.75 and the lerp factor is
		/// 0.25. The loop ends by real time while life shrinks by scaled deltaTime, so with a
		/// reduced timeScale the colour lags behind and then jumps to b at the end.
		/// </summary>
		private IEnumerator fade(Color b, float delay, float duration, Action onComplete)
		{
			yield return new WaitForSeconds(delay);
			
			float life = duration;
			Color a = guiTexture.color;

			float endRealTime = Time.realtimeSinceStartup + duration;

            // The int.MaxValue bound just makes this a per-frame loop; the real-time check is what
            // exits it.
            for (int i = 0; i < int.MaxValue; ++i)
			{
				if(endRealTime < Time.realtimeSinceStartup)
				{
					break;
				}
				
                life -= Time.deltaTime;

				var r = life / duration;
				guiTexture.color = Color.Lerp(a, b, 1f - r);
				
				yield return 0;
			}
			
			// Setting b explicitly gives the exact target colour even when the last frame stopped
			// short of it.
			guiTexture.color = b;
			
			if(null != onComplete)
			{
				onComplete();
			}
		}
		
		/// <summary>
		/// Runs two fades at once. With duration 2, the first fades to grey over 1 s and then loads
		/// sceneName. The second waits 1 s of scaled time, takes the current colour and fades to
		/// clear over the full 2 s, so the overlay is gone about 3 s after the call.
		/// </summary>
		public void FadeInOutLoadScene(float duration, string sceneName)
		{
			if(duration <= 0.0f)
			{
				return;
			}
			
			StopAllCoroutines();
			StartCoroutine(fade(Color.gray, 0.0f, duration * 0.5f, () => 
			{
				Application.LoadLevel(sceneName);
			}));
			
			StartCoroutine(fade(Color.clear, duration * 0.5f, duration, null));
		}
	}

    public abstract class UIBase : MonoBehaviour
    {
        /// <summary>
        /// Static, so it turns lifecycle logging on or off for every UI element at once.
        /// </summary>
        public static bool EnableLog = false;

        private string id;
        /// <summary>
        /// Computed on first read from the GameObject name without "(Clone)" and then cached, so
        /// renaming the object later does not change it. It is the key used in a parent's child
        /// list.
        /// </summary>
        public string ID
        {
            get
            {
                if (id == null)
                {
                    id = gameObject.name.Replace("(Clone)", string.Empty);
                }
                return id;
            }
        }
        protected virtual bool IdExist
        {
            get
            {
                return true;
            }
        }

        protected UIBase _Parent;
        public void SetParent(UIBase parent)
        {
            _Parent = parent;
        }

        /// <summary>
        /// Direct UIBase children keyed by ID, filled by MakeChildList and AddChild.
        /// </summary>
        protected Dictionary<string, UIBase> _childList = new Dictionary<string, UIBase>();

        /// <summary>
        /// Holds either the child named "pivot" or this transform; PlayScaleEffect scales it.
        /// </summary>
        protected Transform _pivot;
        protected Animator _Animation;

        /// <summary>
        /// id is the lookup key for PlayAnimation, delay is waited in seconds before playing, and
        /// clip supplies both the Animator state name and the length of the wait.
        /// </summary>
        [System.Serializable]
        public class UIAnimation
        {
            public string id;
            public float delay;
            public AnimationClip clip;
        }
        [SerializeField]
        protected UIAnimation _OnShowAnimation;
        [SerializeField]
        protected UIAnimation _OnHideAnimation;

        [SerializeField]
        public List<UIAnimation> _AnimationList = new List<UIAnimation>();
        protected Dictionary<string, UIAnimation> _AnimationDic = new Dictionary<string, UIAnimation>();

        /// <summary>
        /// Invoked with this element on every enable and disable, after the subclass hooks.
        /// </summary>
        public System.Action<UIBase> _OnShowDelegate;
        public System.Action<UIBase> _OnHideDelegate;




        #region override function

        /// <summary>
        /// Order matters: the pool, pivot, Animator, animation table and child list are all ready
        /// before OnAwakeUI runs, so subclasses can use them there.
        /// </summary>
        void Awake()
        {
            CreatePool();

            if (EnableLog)
            {
                Debug.Log(string.Format("[{0}] Awake \n", gameObject.name));
            }

            _pivot = this.transform.Find("pivot");
            //pivot 오브젝트가 없으면 본인을 대입한다.
            if (null == _pivot)
            {
                _pivot = this.transform;
            }
            if (null == _Animation)
            {
                _Animation = GetComponent<Animator>();
            }

            BuildAnimationData();
            MakeChildList();
            OnAwakeUI();
        }

        void Start()
        {
            if (EnableLog)
            {
                Debug.Log(string.Format("[{0}] Start \n", gameObject.name));
            }

            OnStartUI();
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated id. The table is built only in Awake, so later edits
        /// to _AnimationList are not seen.
        /// </summary>
        void BuildAnimationData()
        {
            _AnimationDic.Clear();
            foreach (UIAnimation data in _AnimationList)
            {
                _AnimationDic.Add(data.id, data);
            }
        }

        void OnDestroy()
        {
            if (EnableLog)
            {
                Debug.Log(string.Format("[{0}] OnDestroy \n", gameObject.name));
            }

            // Only forgets the children; they are not destroyed here.
            _childList.Clear();
            OnDestroyUI();
        }

        /// <summary>
        /// Activation itself counts as showing: the SetActive(true) call in the base Show reaches
        /// OnShowUI and the show delegate through here.
        /// </summary>
        void OnEnable()
        {
            OnAddContentsUpdater();

            OnEnableUI();

            OnShowUI();

            if (null != _OnShowDelegate)
            {
                _OnShowDelegate(this);
            }
        }
        /// <summary>
        /// Likewise, any deactivation runs the hide hook and delegate, including one caused by a
        /// parent being disabled.
        /// </summary>
        void OnDisable()
        {
            OnRemoveContentsUpdater();

            OnDisableUI();

            OnHideUI();

            if (null != _OnHideDelegate)
            {
                _OnHideDelegate(this);
            }
        }
        protected virtual void OnDestroyUI() { }
        protected virtual void OnAwakeUI() { }
        protected virtual void OnStartUI() { }
        protected virtual void OnEnableUI() { }
        protected virtual void OnDisableUI() { }
        protected virtual void OnAddContentsUpdater() { }
        protected virtual void OnRemoveContentsUpdater() { }
        #endregion

        #region public function
        public void Show()
        {
            Show(true);
        }
        /// <summary>
        /// Returns early if already visible, so OnEnable is not repeated. The show animation starts
        /// after activation because a coroutine needs an active object.
        /// </summary>
        protected virtual void Show(bool playAnim)
        {
            if (EnableLog)
            {
                Debug.Log(string.Format("[{0}] Show \n", gameObject.name));
            }

            if (IsShow())
            {
                return;
            }

            gameObject.SetActive(true);
            if (playAnim && null != _Animation && _OnShowAnimation != null && _OnShowAnimation.clip != null)
            {
                StartCoroutine(OnAnimationPlay(_OnShowAnimation, null, null));
            }
        }
        public virtual bool IsShow()
        {
            return gameObject.activeInHierarchy;
        }

        public void Hide()
        {
            Hide(true);
        }

        /// <summary>
        /// activeSelf is checked rather than activeInHierarchy, so an object hidden only through
        /// its parent is still deactivated itself.
        /// </summary>
        protected virtual void Hide(bool playAnim)
        {
            if (EnableLog)
            {
                Debug.Log(string.Format("[{0}] Hide \n", gameObject.name));
            }

            if (!gameObject.activeSelf)
            {
                return;
            }

            // The animated path also needs activeInHierarchy because the coroutine cannot run on
            // an inactive object. The object is deactivated only after the clip finishes.
            if (playAnim && gameObject.activeInHierarchy && null != _Animation && _OnHideAnimation != null && _OnHideAnimation.clip != null)
            {
                StartCoroutine(OnAnimationPlay(_OnHideAnimation, null, () =>
                {
                    gameObject.SetActive(false);
                }));
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        public virtual void UpdateUI()
        {
        }
        protected virtual void OnShowUI() { }
        protected virtual void OnHideUI() { }
        protected virtual void OnUIAnimationStart(string name) { }
        protected virtual void OnUIAnimationFinish(string name) { }

        /// <summary>
        /// Hides every registered child immediately, with no animation; children that are already
        /// inactive return at once.
        /// </summary>
        public void HideChild()
        {
            IDictionaryEnumerator it = _childList.GetEnumerator();
            while (it.MoveNext())
            {
                UIBase child = it.Value as UIBase;
                child.Hide(false);
            }
        }
        public void HideChild<T>() where T : UIBase
        {
            IDictionaryEnumerator it = _childList.GetEnumerator();
            while (it.MoveNext())
            {
                UIBase child = it.Value as UIBase;
                if (child is T)
                {
                    child.Hide(false);
                }
            }
        }
        public void HideChildExceptT<T>() where T : UIBase
        {
            IDictionaryEnumerator it = _childList.GetEnumerator();
            while (it.MoveNext())
            {
                UIBase child = it.Value as UIBase;
                if (!(child is T))
                {
                    child.Hide(false);
                }
            }
        }

        /// <summary>
        /// childPath is relative to this transform. Returns null when the path is missing, with an
        /// error logged, or when that child has no T component.
        /// </summary>
        protected T FindControl<T>(string childPath) where T : UIWidget
        {
            Transform tr = this.transform.FindChild(childPath);
            if (null == tr)
            {
                Debug.LogError(string.Format("UI Cant Find Control {0} : child {1} \n", gameObject.name, childPath));
                return null as T;
            }

            return tr.GetComponent<T>();
        }


        /// <summary>
        /// Returns null both for an unknown id and for a child that is not a T.
        /// </summary>
        public T FindChild<T>(string id) where T : UIBase
        {
            if (_childList.ContainsKey(id))
            {
                return _childList[id] as T;
            }
            else
            {
                return null as T;
            }
        }
        public UIBase FindChild(string id)
        {
            if (_childList.ContainsKey(id))
            {
                return _childList[id];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the first T in dictionary enumeration order, which does not decide which of
        /// several matches wins.
        /// </summary>
        public T FindChild<T>() where T : UIBase
        {
            IDictionaryEnumerator it = _childList.GetEnumerator();
            while (it.MoveNext())
            {
                UIBase child = it.Value as UIBase;
                if (child is T)
                {
                    return child as T;
                }
            }
            return null as T;
        }
        public List<T> FindChildList<T>() where T : UIBase
        {
            List<T> foundList = new List<T>();
            IDictionaryEnumerator it = _childList.GetEnumerator();
            while (it.MoveNext())
            {
                UIBase child = it.Value as UIBase;
                if (child is T)
                {
                    foundList.Add(child as T);
                }
            }
            return foundList;
        }





        /// <summary>
        /// With a duplicate ID the existing entry is kept, but the new element still gets this as
        /// its parent.
        /// </summary>
        public void AddChild(UIBase ui)
        {
            if (!_childList.ContainsKey(ui.ID))
            {
                _childList.Add(ui.ID, ui);
            }

            ui.SetParent(this);
        }

        /// <summary>
        /// Looks only at direct children, and only at the first UIBase on each. For example,
        /// children named "Slot" and "Slot(Clone)" both get the ID "Slot": the first is registered,
        /// and the second is logged and skipped.
        /// </summary>
        protected void MakeChildList()
        {
            _childList.Clear();

            for (int i = 0; i < transform.childCount; ++i)
            {
                UIBase ui = transform.GetChild(i).GetComponent<UIBase>();
                if (null == ui)
                {
                    continue;
                }

                if (string.IsNullOrEmpty(ui.ID))
                {
                    continue;
                }

                if (null != FindChild(ui.ID))
                {
                    Debug.LogError(string.Format("[UIScreenBase] {0} MakeChildList Error, {1} aleady exist\n", ID, ui.ID));
                    continue;
                }

                _childList.Add(ui.ID, ui);
                ui.SetParent(this);
            }
        }

        #endregion

        #region Animation Play

        public bool PlayAnimation(string id, Action onAnimationStart, Action onAnimationFinished)
        {
            if (!_AnimationDic.ContainsKey(id))
            {
                return false;
            }

            StartCoroutine(OnAnimationPlay(_AnimationDic[id], onAnimationStart, onAnimationFinished));

            return true;
        }

        /// <summary>
        /// Requires animData.clip and _Animation to be set; Show and Hide check this, but
        /// PlayAnimation does not. With delay 0.2 and a 0.5 s clip, onAnimationFinished runs about
        /// 0.7 s of scaled time after the start hooks.
        /// </summary>
        protected IEnumerator OnAnimationPlay(UIAnimation animData, Action onAnimationStart, Action onAnimationFinished)
        {
            OnUIAnimationStart(animData.clip.name);

            if (null != onAnimationStart)
            {
                onAnimationStart.Invoke();
            }

            yield return new WaitForSeconds(animData.delay);

            // The Animator must have a state named exactly like the clip.
            _Animation.Play(animData.clip.name);
            yield return new WaitForSeconds(animData.clip.length);

            if (null != onAnimationFinished)
            {
                onAnimationFinished.Invoke();
            }

            OnUIAnimationFinish(animData.clip.name);
        }

        #endregion

        #region Effect functions

        /// <summary>
        /// The true flag makes `to` an offset from the current world position; loop is passed to
        /// HOTween's Loops.
        /// </summary>
        protected void PlayMoveTweenRelative(float duration, Vector3 to, int loop, Holoville.HOTween.EaseType ease, Holoville.HOTween.Core.TweenDelegate.TweenCallback onComplete)
        {
            Holoville.HOTween.HOTween.To(transform, duration,
                new Holoville.HOTween.TweenParms()
                    .Prop("position", to, true)
                .Ease(ease)
                .Loops(loop)
                .OnComplete(onComplete)
            );
        }

        /// <summary>
        /// Sets the pivot's scale to from first, then tweens its localScale to the absolute value
        /// to.
        /// </summary>
        protected void PlayScaleEffect(float duration, Vector3 from, Vector3 to, Holoville.HOTween.EaseType ease, Holoville.HOTween.Core.TweenDelegate.TweenCallback onComplete)
        {
            _pivot.transform.localScale = from;

            Holoville.HOTween.HOTween.To(_pivot.transform, duration,
                new Holoville.HOTween.TweenParms()
                    .Prop("localScale", to, false)
                .Ease(ease)
                .OnComplete(onComplete)
            );
        }

        /// <summary>
        /// Tweens the colour of this object's Renderer material, so a Renderer must be attached.
        /// </summary>
        protected void PlayColorEffect(float duration, Color32 to, Holoville.HOTween.EaseType ease, Holoville.HOTween.Core.TweenDelegate.TweenCallback onComplete)
        {
            Holoville.HOTween.HOTween.To(gameObject.renderer.material, duration,
                new Holoville.HOTween.TweenParms()
                    .Prop("color", to, false)
                .Ease(ease)
                .OnComplete(onComplete)
            );
        }

        /// <summary>
        /// Skips entries with no prefab path or a zero duration; otherwise plays under this
        /// transform with no delay.
        /// </summary>
        public void PlayEffect(UIEffectList.PlayInfo info)
        {
            if (string.IsNullOrEmpty(info.prefabPath) || info.duration == 0.0f)
            {
                return;
            }

            PlayEffect(info.prefabPath, info.duration, info.offset, this.transform, 0.0f);
        }

        /// <summary>
        /// The coroutine runs on the InGame.GameManagerInterface singleton rather than on this
        /// element, so the effect still finishes and despawns if this element is disabled first.
        /// </summary>
        public void PlayEffect(string prefabPath, float duration, Vector3 posOffset, Transform parent, float delay)
        {
            if (string.IsNullOrEmpty(prefabPath) || duration == 0.0f)
            {
                return;
            }

            UIDialogLoader.LoadEffect_Resource(prefabPath, (GameObject gObj) =>
            {
                if (null != gObj)
                {
                    Utility.Singleton<InGame.GameManagerInterface>.Instance.StartCoroutine(EffectPlay(gObj, duration, posOffset, parent, delay));
                }
            });
        }

        /// <summary>
        /// The position is the prefab's local position plus posOffset, in the parent's space: a
        /// prefab at (0, 50, 0) with offset (10, 0, 0) lands at (10, 50, 0).
        /// </summary>
        IEnumerator EffectPlay(GameObject gObj, float duration, Vector3 posOffset, Transform parent, float delay)
        {
            yield return new WaitForSeconds(delay);

            GameObject effect = Spawn(gObj.transform).gameObject;

            effect.transform.parent = parent;
            effect.transform.localScale = Vector3.one;
            effect.transform.localPosition = gObj.transform.localPosition + posOffset;

            UIEffectDestroyDisabled dis = effect.GetComponent<UIEffectDestroyDisabled>();
            if (null == dis)
            {
                effect.AddComponent<UIEffectDestroyDisabled>();
            }

            // The Animator and every UISprite below it, including sprites on inactive children,
            // are enabled before the effect is shown.
            Animator anim = effect.GetComponent<Animator>();
            if (null != anim)
            {
                anim.enabled = true;

                UISprite[] allSprite = anim.GetComponentsInChildren<UISprite>(true);
                for (int i = 0; i < allSprite.Length; ++i)
                {
                    allSprite[i].enabled = true;
                }
            }

            yield return new WaitForSeconds(duration);

            // An effect that is no longer active in the hierarchy is left alone instead of being
            // despawned.
            if (effect.activeInHierarchy)
            {
                Despawn(effect.transform);
            }
        }

        /// <summary>
        /// Closes existing talk bubbles under this element first. It then spawns a new one under
        /// _parent, or under this transform when _parent is null, and shows msg on it.
        /// </summary>
        public void PlayTalkWithMessage(UITalkInfoList.TalkInfo info, string msg, Transform _parent)
        {
            if (string.IsNullOrEmpty(info.prefabPath))
            {
                return;
            }

            RemoveAllTalk();

            UIDialogLoader.LoadEffect_Resource(info.prefabPath, (GameObject gObj) =>
            {
                if (null != gObj)
                {
                    GameObject talkObj = Entity.Spawn(gObj.transform).gameObject;
                    if (null == _parent)
                    {
                        talkObj.transform.parent = this.transform;
                    }
                    else
                    {
                        talkObj.transform.parent = _parent;
                    }
                    talkObj.transform.localScale = Vector3.one;
                    talkObj.transform.localPosition = gObj.transform.localPosition + info.posOffset;

                    UIPopupDialog_Talk talk = talkObj.GetComponent<UIPopupDialog_Talk>();
                    talk.ShowTalk(msg, info.duration, info.delay, info.resetScale, true);
                }
            });
        }

        public void PlayTalk(UITalkInfoList.TalkInfo info)
        {
            PlayTalk(info, null, null);
        }
        public void PlayTalk(UITalkInfoList.TalkInfo info, Transform _parent)
        {
            PlayTalk(info, _parent, null);
        }
        /// <summary>
        /// The other two overloads forward here. onComplete receives the talk component after
        /// ShowTalk, and is not called when the prefab fails to load.
        /// </summary>
        public void PlayTalk(UITalkInfoList.TalkInfo info, Transform _parent, System.Action<UIPopupDialog_Talk> onComplete)
        {
            if (string.IsNullOrEmpty(info.prefabPath))
            {
                return;
            }

            RemoveAllTalk();

            UIDialogLoader.LoadEffect_Resource(info.prefabPath, (GameObject gObj) =>
            {
                if (null != gObj)
                {
                    GameObject talkObj = Entity.Spawn(gObj.transform).gameObject;
                    if (null == _parent)
                    {
                        talkObj.transform.parent = this.transform;
                    }
                    else
                    {
                        talkObj.transform.parent = _parent;
                    }
                    talkObj.transform.localScale = Vector3.one;
                    talkObj.transform.localPosition = gObj.transform.localPosition + info.posOffset;


                    UIPopupDialog_Talk talk = talkObj.GetComponent<UIPopupDialog_Talk>();
                    talk.ShowTalk(info, true);

                    if (null != onComplete)
                    {
                        onComplete.Invoke(talk);
                    }
                }
            });
        }

        /// <summary>
        /// GetComponentsInChildren skips inactive objects, so only active bubbles on or under this
        /// element are closed; bubbles placed under another parent are not found.
        /// </summary>
        public void RemoveAllTalk()
        {
            UIPopupDialog_Talk[] talkList = GetComponentsInChildren<UIPopupDialog_Talk>();
            for (int i = 0; i < talkList.Length; ++i)
            {
                talkList[i].CloseTalk();
            }
        }

        #endregion
        static PathologicalGames.SpawnPool _SpawnPool;
        /// <summary>
        /// Creates the "UIEffect" pool once, on the UI layer and under the first UIRoot when one
        /// exists. _SpawnPool is assigned only by the call that creates the pool; if the pool
        /// already exists, it is not looked up.
        /// </summary>
        public static void CreatePool()
        {
            if (PathologicalGames.PoolManager.Pools == null)
                return; 

            if (!PathologicalGames.PoolManager.Pools.ContainsKey("UIEffect"))
            {
                _SpawnPool = PathologicalGames.PoolManager.Pools.Create("UIEffect");

                _SpawnPool.gameObject.layer = LayerMask.NameToLayer("UI");

                if (UIRoot.list != null)
                {
                    if (UIRoot.list.Count > 0)
                    {
                        _SpawnPool.transform.parent = UIRoot.list[0].transform;
                    }
                }
            }
        }
        /// <summary>
        /// Returns null while no pool has been created.
        /// </summary>
        public static Transform Spawn(Transform obj)
        {
            if (null != _SpawnPool)
            {
                return _SpawnPool.Spawn(obj);
            }
            return null;
        }

        public static void Despawn(Transform obj)
        {
            // Uses Unity's bool conversion, so a destroyed pool counts as absent; despawned
            // objects are moved back under the pool's transform.
            if (_SpawnPool)
            {
                _SpawnPool.Despawn(obj, _SpawnPool.transform);
            }
        }
    }

}
