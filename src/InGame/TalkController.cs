/*
 * Shows a speech bubble above a battle unit for a set time. LoadTalk instantiates the talk prefab,
 * makes it follow the unit's head bone between the world camera and the UI camera, parents it
 * under the UI root and hides it; nothing is shown before that. SetMessage shows the bubble with
 * new text and restarts the countdown, UpdateEx counts it down and hides the bubble once it goes
 * negative, and Destroy removes the instance.
 */
using UnityEngine;

namespace InGame
{
    public class TalkController : AUnitBattleController
    {
        private UI.UIPopupDialog_Talk _Talk;
        /// <summary>
        /// Seconds left before the bubble hides; a negative value means hidden and stops the
        /// countdown.
        /// </summary>
        private float _CurrentVisibleTime;

        public TalkController(AUnitBattle unit) : base(unit)
        {
        }

        protected override void OnInitializeController()
        {
            Enabled = true;
        }

        public void LoadTalk()
        {
            string prefabPath = Utility.Singleton<GameConstData>.Instance.UITalkInfoList.Hero_InGame.prefabPath;

            GameObject prefabUIGauge = Resources.Load(prefabPath) as GameObject;

            if(null == prefabUIGauge)
            {
                Unit.Error(string.Format("Load HpBar error {0}", prefabPath));
                return;
            }
            
            GameObject inst = Object.Instantiate(prefabUIGauge) as GameObject;

            FollowTargetUI followTargetUI = inst.GetComponent<FollowTargetUI>();
            if(null == followTargetUI)
            {
                followTargetUI = inst.AddComponent<FollowTargetUI>();
            }

            // Without a UI camera the bubble is not set up and _Talk stays null, so later
            // SetMessage calls show nothing.
            if(null != UICamera.list && UICamera.list.size > 0)
            {
                //머리
                Vector3 offset = Unit.GetBonePos("Top");
                offset += Utility.Singleton<GameConstData>.Instance.UITalkInfoList.Hero_InGame.posOffset;
                
                followTargetUI.Init(UICamera.list[0].camera, 
                    Unit.RpgPlayer.Camera.UnityCamera, 
                    Unit.GameObject.transform, 
                    offset,
                    true);

                _Talk = inst.GetComponent<UI.UIPopupDialog_Talk>();
                _Talk.transform.parent = UIRoot.list[0].transform;
                _Talk.transform.localScale = Vector3.one;
                _Talk.gameObject.SetActive(false);
                // Panel depth follows the unit's slot id so bubbles of different units layer in a
                // fixed order.
                _Talk.GetComponent<UIPanel>().depth = Unit.Data.SlotID;
            }
            
            // Zero rather than a negative value lets the first UpdateEx push it below zero, which
            // hides the already inactive bubble once and then stops the countdown.
            _CurrentVisibleTime = 0.0f;
        }

        public override void Pause()
        {
            Enabled = false;
        }

        public override void Resume()
        {
            Enabled = true;
        }

        public override void Destroy()
        {
            if(null == _Talk)
            {
                return;
            }

            if(null != _Talk.gameObject)
            {
                Object.Destroy(_Talk.gameObject);
                _Talk = null;
            }
        }

        public override void UpdateEx(float timeDelta)
        {
            // Once the timer is negative the method returns early, so SetActive(false) runs only
            // once per display.
            if(_CurrentVisibleTime < 0.0f)
            {
                return;
            }
            if(null == _Talk)
            {
                return;
            }

            _CurrentVisibleTime -= timeDelta;
            if(_CurrentVisibleTime < 0.0f)
            {
                _Talk.gameObject.SetActive(false);
            }
        }

        void SetVisible()
        {
            if(null == _Talk)
            {
                return;
            }

            _Talk.gameObject.SetActive(true);
            // Each call restarts the full configured duration, so a new message extends the
            // display.
            _CurrentVisibleTime = Utility.Singleton<GameConstData>.Instance.UITalkInfoList.Hero_InGame.duration;
        }

        public void SetMessage(string msg)
        {
            // Messages are dropped while the player is not visible, leaving the bubble and its
            // timer unchanged.
            if(!Unit.RpgPlayer.IsVisible)
            {
                return;
            }
            
            SetVisible();

            if(null != _Talk)
            {
                _Talk.SetMessage(msg);
            }
        }
    }
}
