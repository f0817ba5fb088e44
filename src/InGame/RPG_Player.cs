/*
 * MonoBehaviour that owns one battle instance and ticks its subsystems at a fixed step. Awake only
 * constructs the controllers. InitializeRPG stores the create info, initializes them in a fixed
 * order and creates the users. PlayRPG starts the loop. Update turns real frame time into whole
 * UpdateTick steps, each passing UpdateTick rather than the frame delta to every manager.
 * SetVisible switches the step between 0.01 s (visible) and 0.2 s (hidden) and toggles camera,
 * background, BGM and animation to match.
 */
using Utility;
using UnityEngine;
using InGame;
using Vector3 = UnityEngine.Vector3;

namespace InGame
{
    public class RPG_Player : MonoBehaviour
    {
        /// <summary>
        /// Current simulation step in seconds; starts at 0.01 and is changed only by SetVisible.
        /// </summary>
        private float UpdateTick = 0.01f;
        /// <summary>
        /// UpdateTickMin is the longer 0.2 s step used while hidden; UpdateTickMax is the shorter
        /// 0.01 s step used while visible.
        /// </summary>
        const float UpdateTickMin = 0.2f;
        const float UpdateTickMax = 0.01f;
        protected BattleManager         _BattleMgr;
        protected UnitManager           _UnitManager;
        protected TriggerManager        _TriggerManager;
        protected BattleUI              _BattleUI;
        protected BattleBG              _BattleBg;
        protected BattleCamera          _BattleCamera;
        protected BattleTime            _BattleTime;
        protected BattleEffect          _BattleEffect;
        protected BattleStateController _BattleStateController;

        /// <summary>
        /// Unspent real time carried between frames; reset by PlayRPG.
        /// </summary>
        private float UpdateTickSum = 0f;

        private bool _Update = false;
        private AudioObject _BGM;

        #region basic property
        /// <summary>
        /// The player object is parented under the game manager only when that singleton exists;
        /// its world position is then set to offset.
        /// </summary>
        public static RPG_Player CreateObject(BattleInfo.CreateInfo createInfo, Vector3 offset)
        {
            GameObject go = new GameObject("RPG_Player Deck " + createInfo.deckID);
            RPG_Player obj = go.AddComponent<RPG_Player>();
            if(Singleton<GameManagerInterface>.IsExist())
            {
                go.transform.parent = Singleton<GameManagerInterface>.Instance.transform;
            }
            go.transform.position = offset;
            return obj;
        }
        /// <summary>
        /// Used to keep sound and background updates off while the battle is not on screen.
        /// </summary>
        public bool IsVisible { get { return Camera.IsVisible(); } }
        public int DeckID { get { return BattleInfo.createInfo.deckID; } }
        public BattleManager BattleMgr { get { return _BattleMgr; } }
        public UnitManager UnitManager { get { return _UnitManager; } }
        public TriggerManager TriggerManager { get { return _TriggerManager; } }
        public BattleUI BattleUI { get { return _BattleUI; } }
        public BattleBG     BG { get { return _BattleBg; } }
        public BattleCamera Camera { get { return _BattleCamera; } }
        public BattleTime Timer { get { return _BattleTime; } }
        public BattleEffect Effect { get { return _BattleEffect; } }
        public BattleStateController BattleStateController { get { return _BattleStateController; } }
        /// <summary>
        /// BattleInfo and BattleRandom return null until a battle manager exists.
        /// </summary>
        public BattleInfo BattleInfo { get { return _BattleMgr == null ? null : _BattleMgr.BattleInfo; } }
        public BattleRandom BattleRandom { get { return _BattleMgr == null ? null : _BattleMgr.BattleRandom; } }
        public BattleState BattleState { get { return _BattleStateController.CurState; } }
        #endregion

        #region MonoBehaviour
        /// <summary>
        /// Only constructs the controllers; none is initialized until InitializeRPG runs.
        /// </summary>
        void Awake()
        {
            // controller
            _BattleMgr = new BattleManager(this);
            _UnitManager = new UnitManager(this);
            _TriggerManager = new TriggerManager(this);
            _BattleUI = new BattleUI(this);
            _BattleBg = new BattleBG(this);
            _BattleTime = new BattleTime(this);
            _BattleStateController = new BattleStateController(this);
            _BattleCamera = new BattleCamera(this);
            _BattleEffect = new BattleEffect(this);
        }

        public void InitializeRPG(BattleInfo.CreateInfo createInfo)
        {
            // The create info is stored before any Init call; DeckID reads it through BattleInfo.
            _BattleMgr.SetCreateInfo(createInfo);

            // init controller
            _UnitManager.Init();
            _TriggerManager.Init();
            _BattleMgr.Init();
            _BattleUI.Init();
            _BattleBg.Init();
            _BattleTime.Init();
            _BattleStateController.Init();
            _BattleCamera.Init();
            _BattleEffect.Init();
            // A user is created only for deck 0, while an opponent user is created for every deck.
            if(createInfo.deckID == 0)
            {
                UnitManager.CreateUser(this);
            }
            _UnitManager.CreateOpponentUser();
        }

        protected void OnDestroy()
        {
            // Release is skipped while the application is quitting.
            if (!GameApplication.isApplicationQuit)
                Release();
        }

        public void Release()
        {
        }

        public void PlayRPG()
        {
            // The accumulator is zeroed so time from before PlayRPG does not produce a burst of
            // steps.
            _Update = true;
            UpdateTickSum = 0f;

            _UnitManager.RemoveAll();
        }

        public void SetEnableUpdate(bool e)
        {
            _Update = e;
        }

        void Update()
        {
            if (false == _Update)
                return;

            UpdateTickSum += Time.deltaTime;

            // The comparison uses <=, so a sum exactly equal to one tick waits for the next frame.
            if (UpdateTickSum <= UpdateTick)
                return;

            // Example: with a 0.01 s tick and 0.035 s accumulated, c = 3, three steps run and
            // about 0.005 s carries over. With the hidden 0.2 s tick, a step runs roughly once
            // every 13 frames at 60 fps.
            int c = (int)(UpdateTickSum / UpdateTick);
            for (int i = 0; i < c; ++i)
            {
                UpdateTickSum -= UpdateTick;
                UpdateEx();
            }
        }

        void LateUpdate()
        {
            // The camera runs once per rendered frame with real delta time, after all Update
            // calls, instead of on the fixed step.
            _BattleCamera.UpdateEx(Time.deltaTime);
        }

        private void UpdateEx()
        {
            // The managers run in a fixed order each step, and the state controller comes after
            // units, triggers and time. The background is updated only while visible.
            BattleMgr.UpdateEx(UpdateTick);
            _UnitManager.UpdateEx(UpdateTick);
            _TriggerManager.UpdateEx(UpdateTick);
            _BattleTime.UpdateEx(UpdateTick);
            _BattleStateController.UpdateEx(UpdateTick);

            if (IsVisible)
            {
                _BattleBg.UpdateEx(UpdateTick);
            }
        }

        /// <summary>
        /// 사운드가 플레이될 수 있는 상태인지 유무를 검사해줘야 백그라운드에서 사운드가 플레이되지 않는다.
        /// </summary>
        public void PlaySound(int id)
        {
            // Both overloads drop the sound when the battle is not visible, so hidden battles stay
            // silent.
            if (false == IsVisible)
                return;

            BattleUtil.PlaySound(this, id);
        }
        public void PlaySound(string id)
        {
            if (false == IsVisible)
                return;

            BattleUtil.PlaySound(this, id);
        }

        public void PlayBGM(int id)
        {
            // The previous BGM is stopped so only one plays per player.
            if(null != _BGM)
            {
                _BGM.Stop();
            }

            _BGM = BattleUtil.PlayBGM(this, id);
        }
        public void SetBGMEnable(bool on)
        {
            // Without a playing BGM this does nothing.
            if(null != _BGM)
            {
                if (on)
                    _BGM.Unpause(2f);
                else
                    _BGM.Pause(2f);
            }
        }
        public void SetVisible(bool visible)
        {
            if (Camera != null)
                Camera.SetVisible(visible);

            // Example: hiding changes the step from 0.01 s to 0.2 s, about 20 times fewer steps
            // for the same time.
            UpdateTick = visible ? UpdateTickMax : UpdateTickMin;
            // The timer is resumed whether the player is shown or hidden.
            _BattleTime.Resume();
            _BattleBg.SetEnable(visible);
            SetBGMEnable(visible);
            UnitManager.SetEnableAnimation(visible);

            if (visible)
            {
                // Only when shown is the left user moved onto this RPG_Player.
                UnitManager.LeftUser.ChangeRpg(this);
            }
        }
        #endregion

        public void AddHero(int deckSlot)
        {
            _UnitManager.AddHero(deckSlot);
        }

        public void ChangeHero(int deckSlot)
        {
            _UnitManager.ChangeHero(deckSlot);
            Camera.RecalculateTargetUnit();
        }

        public void ReincarnationHero(int heroID)
        {
            _UnitManager.ReincarnationHero(heroID);
        }

        public void UpdateHeroStat(int deckSlot)
        {
            _UnitManager.UpdateHeroStat(deckSlot);
        }

        public int[] GetHeroSlotHpList()
        {
            // The result always has 4 entries. Empty slots stay 0, and HP is truncated and clamped
            // at 0, e.g. 12.7 becomes 12 and -3 becomes 0.
            int[] deckSlotList = new int[4];
            for (int i = 0; i < deckSlotList.Length; ++i)
            {
                AUnitBattle deckCharacter = UnitManager.GetUnitBySlot(i, TeamType.Left);
                if (null == deckCharacter)
                    continue;

                deckSlotList[i] = Mathf.Max(0, (int)deckCharacter.HP);
            }
            return deckSlotList;
        }   
    }
}
