/*
 * Drives a pooled coin dropped in battle. Create loads the coin model when the entity has none,
 * then in the load callback (or at once if a model exists) places the coin, tweens it toward a
 * target and attaches a pooled shadow. MoveToDropBox later tweens the coin to a viewport point
 * mapped into world space and calls GetItemBox on the game manager when the tween completes.
 * Release returns the coin and its shadow to their pools.
 */
using UnityEngine;
using ExcelData;
using System;
using Holoville.HOTween;
using Utility;
using Vector3 = UnityEngine.Vector3;

namespace InGame
{
    public class DropCoinEntity : Entity
    {
        public enum Type
        {
            Monster,
            BossMonster
        }

        /// <summary>
        /// Set by Create; MoveToDropBox returns early while it is still null.
        /// </summary>
        private RPG_Player      RpgPlayer;
        /// <summary>
        /// Pooled shadow owned by this coin; it is ticked in UpdateEx and released with the coin.
        /// </summary>
        private ShadowEntity    _Shadow;
        private CoinDropAnimationData _AnimData;

        public DropCoinEntity() : base("DropCoinEntity", false)
        {
        }

        #region basic

        public void Create(RPG_Player rpg, CoinDropAnimationData animData, Vector3 startPos, Vector3 targetPos)
        {
            InitializeEntity();

            RpgPlayer = rpg;
            _AnimData = animData;
            // A coin reused from the pool may already have its model, so the async load and its
            // callback are skipped.
            if (null == ModelObject)
            {
                SetModel(animData.Res_Coin, () => 
                { 
                    MoveStartPos(startPos, targetPos);
                    CreateShadow(startPos, targetPos);
                });
            }
            else
            {
                MoveStartPos(startPos, targetPos);
                CreateShadow(startPos, targetPos);
            }
        }

        public override void Release()
        {
            // The coin is handed back to the DropCoin pool before its shadow and base resources
            // are released.
            ObjectPoolCollection.DropCoin.Delete(this);
            if (null != _Shadow)
            {
                _Shadow.Release();
                _Shadow = null;
            }

            ReleaseBase();
        }

        public override void UpdateEx(float deltaTime)
        {
            if (null != _Shadow)
            {
                _Shadow.UpdateEx(deltaTime);
            }
        }
        #endregion

        #region Shadow
        private void CreateShadow(Vector3 startPos, Vector3 targetPos)
        {
            // An existing shadow is reused only while its model object still exists; otherwise a
            // fresh one is taken from the Shadow pool.
            if(null == _Shadow || null == _Shadow.ModelObject)
            {
                _Shadow = ObjectPoolCollection.Shadow.New();
            }
            // The shadow follows this coin's transform under the player's transform and is given
            // the start height and 2f.
            _Shadow.Init(RpgPlayer.transform, GameObject.transform, startPos.y, 2f, Singleton<GameConstData>.Instance.InGameCommonSetting.Res_ShadowCommon);
        }
        #endregion

        #region coin drop
        private void MoveStartPos(Vector3 startPos, Vector3 targetPos)
        {
            SetTransformParent(RpgPlayer.transform);
            LocalPos = startPos;

            ModelObject.transform.localScale = new Vector3(_AnimData.CoinScale, _AnimData.CoinScale, _AnimData.CoinScale);
            // X and Y are tweened separately over the same duration with their own ease curves.
            // When the curves differ, the coin follows a curved path rather than a straight line.
            TweenParms xTweenParam = new TweenParms();

            xTweenParam.Prop("LocalPosX", targetPos.x);
            xTweenParam.Ease(_AnimData.StartCurveX);
            HOTween.To(this, _AnimData.MoveStartPosDuration, xTweenParam);

            TweenParms yTweenParam = new TweenParms();
            yTweenParam.Prop("LocalPosY", targetPos.y);
            yTweenParam.Ease(_AnimData.StartCurveY);
            HOTween.To(this, _AnimData.MoveStartPosDuration, yTweenParam);
        }
        #endregion

        #region DropBox
        public void MoveToDropBox(CoinDropAnimationData animData)
        {
            if (null == RpgPlayer)
                return;

            if (null == RpgPlayer.Camera || null == RpgPlayer.Camera.UnityCamera)
                return;

            // TargetUIPos is taken in viewport space and converted through the battle camera. z is
            // then replaced with the coin's own PosZ, so only x and y come from the UI point.
            Vector3 targetUiPos = RpgPlayer.Camera.UnityCamera.ViewportToWorldPoint(animData.TargetUIPos);
            targetUiPos.z = PosZ;

            TweenParms pos = new TweenParms();
            pos.Prop("position", targetUiPos);
            pos.Ease(animData.MoveTowardEaseType);
            pos.OnComplete(() =>
            {
                // Unity's overloaded null check catches a coin whose object was destroyed before
                // the tween finished.
                if (this == null)
                    return;

                Singleton<GameManagerInterface>.Instance.GetItemBox(RpgPlayer);
            });

            HOTween.To(GameObject.transform, animData.MoveTowardIconDuration, pos);
            HOTween.Play();
        }
        #endregion
    }
}
