/*
 * Places and animates a pooled campfire trigger. Create stores the event-shop flag, binds the
 * trigger to the player and loads the model asynchronously. When the model is loaded, an
 * EffectController keyed by the model's file name is built and onComplete is invoked.
 * SetInitAnimation positions the campfire and plays Regen or Regen2. When that animation finishes,
 * heroes are moved to the camp and Idle or Idle2 plays. Release returns the campfire to its pool.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System;
using Utility;
using Vector3 = UnityEngine.Vector3;

namespace InGame
{
    public class Trigger_Campfire : ATrigger
    {
        public Trigger_Campfire()
            : base(Type.Campfire)
        {

        }
        /// <summary>
        /// Picks the animation set: false uses Regen/Idle, true uses Regen2/Idle2.
        /// </summary>
        bool _EventShop;
        public void Create(RPG_Player rpgPlayer, bool eventShop, Action onComplete)
        {
            _EventShop = eventShop;
            Initialize(rpgPlayer);
            LoadModel(onComplete);
        }

        private void LoadModel(Action onComplete)
        {
            string model = Singleton<GameConstData>.Instance.CampfireSetting.Res;
            SetModel(model, () =>
            {
                // Effect is created only inside the load callback, so SetInitAnimation must not
                // run before onComplete has fired.
                Effect = new EffectController(RpgPlayer, this);
                // The effect key is the resource path without folder or extension, e.g.
                // "Fx/Campfire.prefab" gives "Campfire".
                Effect.Initialize(System.IO.Path.GetFileNameWithoutExtension(model));
                if (onComplete != null)
                {
                    onComplete();
                }
            });
        }

        public void SetInitAnimation()
        {
            Singleton<GameManagerInterface>.Instance.StartCoroutine(SetInitState());
        }
        private IEnumerator SetInitState()
        {
			// x comes from the camera's target position; y and z are both taken from the map's
			// LeftLineCenterY.
			Vector3 initPos = RpgPlayer.Camera.TargetPos;
			initPos.y = RpgPlayer.BattleInfo.mapSetting.LeftLineCenterY;
			initPos.z = RpgPlayer.BattleInfo.mapSetting.LeftLineCenterY;
			LocalPos = initPos;

            if(!_EventShop)
            {
                GetEntityAnimator().Play("Regen", anim => { SetIdleState(); });
                Effect.OnAnimationPlay("Regen", DirectionType.Left);
            }
            else
            {
                GetEntityAnimator().Play("Regen2", anim =>{ SetIdleState(); });
                Effect.OnAnimationPlay("Regen2", DirectionType.Left);
            }

            yield break;
        }

        public Transform GetHeroPosTransform(string bone)
        {
            return GetEntityAnimator().GetBoneTransform(bone);
        }

        /// <summary>
        /// Runs as the Regen/Regen2 completion callback, so heroes are moved only once the
        /// appearance animation has ended.
        /// </summary>
        private void SetIdleState()
        {
            // 전투에 영웅을 캠프모닥불 위치로 이동시킨다.
            BattleUtil.CampIdlePosition(_rpgPlayer);


            if (!_EventShop)
            {
                Effect.OnAnimationPlay("Idle", DirectionType.Left);
                GetEntityAnimator().Play("Idle", name => { });
            }
            else
            {
                Effect.OnAnimationPlay("Idle2", DirectionType.Left);
                GetEntityAnimator().Play("Idle2", name => { });
            }
        }

        public override void UpdateEx(float deltaTime)
        {
            // A disabled campfire skips the base update.
            if (false == Enabled)
                return;

            base.UpdateEx(deltaTime);
        }

        public override void Release()
        {
            // The campfire is returned to the Campfire pool before its base resources are
            // released.
            ObjectPoolCollection.Campfire.Delete(this);
            ReleaseBase();
        }
    }
}
