/*
 * Summoned unit with a limited lifetime. Initialize sets it up, requests the model, computes
 * stats, starts the countdown from the table lifetime and announces the unit. Each UpdateEx
 * reduces the remaining time. When it drops below zero, the unit stops acting, is reported dead to
 * enemies, and fades out before the manager deletes it.
 */
using System;

using ExcelData;
using Holoville.HOTween.Core;
using UnityEngine;


namespace InGame
{
    public class Unit_Summon : AUnitBattle
    {
        private Data_UnitSummon _excelData;
        private float _lifeTime;

        public override bool IsAlive
        {
            get
            {
                // Dead at zero HP or less; otherwise alive only while both the table lifetime and
                // the remaining time are positive, so a table LifeTime of 0 never counts as alive.
                if (this.HP <= 0)
                {
                    return false;
                }

                return _excelData.LifeTime > 0f && _lifeTime > 0f;
            }
        }

        #region Initialize
        public Unit_Summon() : base(AUnitBattle.Type.Summon)
        {
        }

        public override void Initialize(CreateData createData, RPG_Player player)
        {
            base.Initialize(createData, player);
			
			GameObject.transform.parent = RpgPlayer.transform;
            _excelData = createData.UnitData as Data_UnitSummon;

            this.InitController();

            this.State.Enabled = true;

            // The unit is placed at its start position before the model loads and again inside the
            // load callback.
            this.Move.MoveToStartPos(Data.StartPos);
            this.Model.SetDefaultModel(_excelData.PrefabPath, () => {

                this.Animation.InitializeController();
                this.Color.InitializeController();
                this.Direction.UpdateScale();

                this.Move.MoveToStartPos(Data.StartPos);
                this.HpBar.LoadHpBar();

                this.Shadow.LoadShadow(GameConstData.Instance.InGameCommonSetting.Res_ShadowCommon);

                // Walk animation plays only if the unit may move and it is already moving (not
                // Stop).
                if (StateLimitations.CanMove(this))
                {
                    if (this.Move.MoveState != MoveState.Stop)
                        this.Animation.Play(AnimationType.Walk);
                }

                this.Skill.UseSkill(_excelData.RegenSkill, 1, 0f);

                BattleUtil.AddRegenBuff(this, _excelData.RegenBuffIDs);
            });
	        // Stats and lifetime are set right after the load request, not inside its callback.
	        this.UpdateStat();

            _lifeTime = _excelData.LifeTime;
            UnitBroardCastEvent.OnUnitCreate(this);
        }
        #endregion
        #region Release Fuction
        public override void Release()
        {
            ReleaseBase();
            DestroyController();
            ObjectPoolCollection.Summon.Delete(this);
        }
        #endregion
        #region 업데이트 펑션

        public override void UpdateEx(float deltaTime)
        {
            if (!this.Enabled)
            {
                return;
            }

            base.UpdateEx(deltaTime);
            // The lifetime counts down after the base update each frame.
            this.CheckLifeTime(deltaTime);
        }

        private void CheckLifeTime(float deltaTime)
        {
            if (this.IsAlive)
            {
                // Ends the life only when the time crosses below zero; for example, 0.05 left and
                // a 0.1 frame give -0.05. After that IsAlive is false, so OnLifeTimeOver runs
                // once.
                if (_lifeTime > 0f)
                {
                    _lifeTime -= deltaTime;
                    if (_lifeTime < 0f)
                    {
                        this.OnLifeTimeOver();
                    }
                }
            }
        }

        private void OnLifeTimeOver()
        {
            // Skills, movement and buffs are disabled so the summon stops acting during the fade.
            // Enemies are then told of its death so they drop its buffs and retarget.
            this.Skill.Enabled = false;
            this.Move.Enabled = false;
            this.Buff.Enabled = false;

            UnitBroardCastEvent.OnUnitDead(this);

            this.Shadow.SetDeathFadeOut();

            // The manager deletes the unit only after the fade-out finishes.
            this.Color.PlayDeathFadeOut(() => {
                RpgPlayer.UnitManager.OnUnitDeleted(this);
            });
        }
        #endregion



    }
}
