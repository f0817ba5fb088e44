/*
 * Hero unit in battle. Initialize binds the unit to its player, reads the hero table row and the
 * server HeroInfo, builds controllers and computes stats. LoadModel loads the prefab once and, in
 * its callback, sets up animation, colour and facing before optionally calling StartUnit.
 * StartUnit picks one of three presentations: event unit, camp mode (revival, ghost or normal), or
 * regular battle, which announces the unit and starts it walking toward a target. UpdateStat
 * rebuilds stats from server data, OnDamaged mirrors HP into the cached HeroInfo, and
 * UpdateHeroEquipEffect swaps the effects for the current promotion tier.
 */
using System;
using System.Collections.Generic;

using ExcelData;
using NetCommon;
using Holoville.HOTween.Core;
using UnityEngine;

namespace InGame
{
    public class Unit_Hero : AUnitBattle
    {
        /// <summary>
        /// Hero table row taken with an as-cast, so it is null when the create data is another row
        /// type; LoadModel reads its PrefabPath.
        /// </summary>
        private Data_UnitHero _excelData;
        /// <summary>
        /// Server hero record fetched in Initialize; OnDamaged writes the current HP back into it.
        /// </summary>
        private HeroInfo _heroInfo;

        /// <summary>
        /// Guards LoadModel so the prefab is requested only once per Initialize, which resets this
        /// flag.
        /// </summary>
        private bool loadModel = false;

        /// <summary>
        /// Effects for the current promotion tier (bottom, centre and head), kept so
        /// UpdateHeroEquipEffect can remove the previous set before playing a new one.
        /// </summary>
        private Effect_Graphic _EffectBottom = null;
        private Effect_Graphic _EffectCenter = null;
        private Effect_Graphic _EffectHead = null;

        #region Initialize
        public Unit_Hero() : base(AUnitBattle.Type.Hero)
        {
        }

        public override void Initialize(CreateData createData, RPG_Player rpgPlayer)
        {
            // Base setup runs first so that GameObject, RpgPlayer and Data are available to the
            // lines below.
            base.Initialize(createData, rpgPlayer);

            GameObject.transform.parent = RpgPlayer.transform;
            _excelData = createData.UnitData as Data_UnitHero;
            // Looked up by the table id; UpdateStat looks the hero up again by Data.ID.
            _heroInfo = NetDataContainer.GetHeroInfo(Data.UnitData.Id);

            IsBattleState = false;

            InitController();
            // Reset so that a pooled instance reused for a new hero loads its model again.
            loadModel = false;			
    
			State.Enabled = true;

            // Stats are computed right away, before any model is loaded.
            this.UpdateStat();
        }

        public override void LoadModel(bool autoStart)
        {
            // A second call before the next Initialize does nothing, even with a different
            // autoStart.
            if (loadModel)
                return;
            loadModel = true;

            // The callback runs once the model is ready. Animation and colour controllers need the
            // model, so StartUnit waits until then when autoStart is true.
            Model.SetDefaultModel(_excelData.PrefabPath, () => {
                Animation.InitializeController();
                Color.InitializeController();
                Direction.UpdateScale();

                if (autoStart)
                    this.StartUnit();
            });

        }
        #endregion
        #region Unit Event Fuction
        public override void StartUnit()
        {
            this.Talk.LoadTalk();
            this.Shadow.LoadShadow(GameConstData.Instance.InGameCommonSetting.Res_ShadowCommon);

            // Event units only show the idle pose and promotion effects; they neither announce
            // themselves nor look for targets.
            if (Data.IsEventUnit)
            {
                UpdateHeroEquipEffect();

                Animation.Play(AnimationType.Idle);
                Color.ChangeDefaultColor(UnityEngine.Color.black);
                Color.SetDefaultColor();	

            }
            else if (RpgPlayer.BattleInfo.createInfo.isCampMode)
            {
                // In camp mode, a reviving hero is greyed and stopped and a ghost is greyed with
                // the ghost effect. Only a normal hero gets an HP bar.
                if (Data.IsReincarnation == true)
                {
                    this.OnReincarnationCamp();
                }
                else if (Data.IsGhost == true)
                {
                    Color.Change_GrayShader();
    
                    Animation.Play(AnimationType.Stop);
                    this.Effect.PlayGraphic(GameConstData.Instance.CampfireSetting.HeroGhostEffect, Direction.DirectionType);
                }
                else
                {
                    HpBar.LoadHpBar();

                    Animation.Play(AnimationType.Idle);
                }

                // The enter effect and promotion effects play for all three camp cases, after the
                // case-specific setup.
                this.Effect.PlayGraphic(GameConstData.Instance.InGameEffectList.Effec_HeroEnter, Direction.DirectionType);
                this.UpdateHeroEquipEffect();

                Color.ChangeDefaultColor(UnityEngine.Color.black);
                Color.SetDefaultColor();	
            }
            else
            {
                // 게임에 참여했다는 신호 - HPBar 및 보스몹 연출용.
                UnitBroardCastEvent.OnUnitCreate(this);



                // The return value is ignored; the call is made for its side effect of choosing a
                // target and moving.
                if (BattleUtil.CheckTargetAndMoveTo(this)) { }

                // Support-team heroes switch to the tint shader with the support colour, while
                // others keep black as the default. SetDefaultColor then applies whichever was
                // chosen.
                if (Data.IsSupportTeam)
                {
                    Color.Change_TintShader();
                    Color.ChangeDefaultColor(GameConstData.Instance.InGameEffectList.Color_HeroSupportTeam);
                    this.Effect.PlayGraphic(GameConstData.Instance.InGameEffectList.Effect_HeroSupportTeam, Direction.DirectionType);
                }
                else
                {
                    Color.ChangeDefaultColor(UnityEngine.Color.black);
                }
                Color.SetDefaultColor();	
        
                Animation.Play(AnimationType.Walk);

                this.HpBar.LoadHpBar();

                this.Effect.PlayGraphic(GameConstData.Instance.InGameEffectList.Effec_HeroEnter, Direction.DirectionType);
                BattleUtil.PlaySound(_rpgPlayer, GameConstData.Instance.InGameEffectList.Sound_Hero_Enter);

                this.UpdateHeroEquipEffect();
            }

        }

        #endregion


        #region UnitData 관련.
        public override void UpdateStat()
        {
            // Keyed by Data.ID. A hero without server data keeps its previous level and stats
            // unchanged.
            HeroInfo heroInfo = NetDataContainer.GetHeroInfo(this.Data.ID);
            if (heroInfo == null)
            {
                // 파티에 서버 히어로데이터가 없는 경우 무시.
                return;
            }

            // 레벨 업데이트.
            this.Data.LV = heroInfo.LV;
            // A custom stat set replaces everything: no buffs, deck bonus or StatCalculator pass
            // are applied. Because of the return, BattlePower is not recalculated either.
            if (Data.CustomStat != null)
            {
                Data.Stat.Reset(Data.CustomStat);
                return;
            }
            else
            {
                // Otherwise stats are built in order: base stats from the hero info and item list,
                // then buffs, then the deck 2 unlock bonus, then StatCalculator with level and
                // job.
                Data.BaseStat = HeroStat.GetHeroStat(heroInfo, NetDataContainer.Item_InfoList, false);
                this.Data.Stat.Reset(Data.BaseStat);
                this.Data.Stat.Add(this.Buff.GetBuffStat());

                // Only deck 2 gets the Data_DeckUnlock bonus, looked up by that same id.
                if (_rpgPlayer.BattleInfo.createInfo.deckID == 2)
                {
                    Data_DeckUnlock deckData = DataManager.Data_DeckUnlock.Find(2);
                    this.Data.Stat.Add(deckData);
                }

                StatCalculator.Make(ref this.Data.Stat, this.Data.LV, this.Data.UnitData.Job);
            }
            // Battle power is computed from the final stat array.
            this.Data.BattlePower = NetCommon.Stat.CalcBattlePower(this.Data.Stat);

            if (EnableLog)
                Log(string.Format("Update Stat = [{0}]", this.Data.Stat.ToString()));
        }
        #endregion
        #region 이벤트 펑션

        #region UnitEquip EffectFuction
        public void UpdateHeroEquipEffect()
        {
            // Keyed by the table id. When there is no server info, the previous EquipPromotion is
            // kept.
            HeroInfo heroInfo = NetDataContainer.GetHeroInfo(this.Data.UnitData.Id);
            if (heroInfo != null)
                this.Data.EquipPromotion = heroInfo.EquipPromotionIndex;

            // The level-up effect plays on every call, including the calls from StartUnit and
            // revival.
            this.Effect.PlayGraphic(GameConstData.Instance.InGameEffectList.Effec_HeroLevelUp, Direction.DirectionType);

            // 업적에 따른 연출 갱신.
            InGame_HeroLvEffect effetData = null;
            // Picks the last entry whose Lv is at or below EquipPromotion; with entries in
            // ascending Lv order, that is the highest tier reached. For example, tiers 0, 3 and 6
            // with promotion 4 select tier 3. If none qualifies, effetData stays null.
            for (int i = 0; i < GameConstData.Instance.HeroLevelEffect.Count; i++)
            {
                InGame_HeroLvEffect tempEffectData = GameConstData.Instance.HeroLevelEffect[i];
                if (Data.EquipPromotion >= tempEffectData.Lv)
                {
                    effetData = tempEffectData;
                }
            }

            // Old effects are removed before new ones play, so tiers never stack. When no tier
            // qualifies, the old effects are removed and nothing replaces them.
            if (_EffectBottom != null)
                Effect.Remove(_EffectBottom);
            if (_EffectCenter != null)
                Effect.Remove(_EffectCenter);
            if (_EffectHead != null)
                Effect.Remove(_EffectHead);


            if (effetData != null)
            {
                _EffectBottom = Effect.PlayGraphic(effetData.Res_EffectBottom, Direction.DirectionType);
                _EffectCenter = Effect.PlayGraphic(effetData.Res_EffectCenter, Direction.DirectionType);
                _EffectHead = Effect.PlayGraphic(effetData.Res_EffectHead, Direction.DirectionType);
            }
        }
        #endregion
        #region Update Fuction
        public override void UpdateEx(float deltaTime)
        {
            // A disabled hero skips the base update entirely.
            if (!this.Enabled)
                return;

            base.UpdateEx(deltaTime);
        }
        #endregion
        #region Damaged Fuction

        public override void OnDamaged(int damage)
        {
            // Damage is subtracted only while HP is positive, so a single hit can push HP below
            // zero (30 HP and 50 damage give -20) but later hits do not. The cached HeroInfo gets
            // HP truncated to int regardless.
            if (this.HP > 0)
            {
                this.HP -= damage;
            }
            _heroInfo.HP = (int)HP;
        }

        #endregion
        #region Release Fuction
        public override void Release()
        {
            // Base resources are released and controllers destroyed before the instance goes back
            // to the hero pool.
            ReleaseBase();
            DestroyController();


            ObjectPoolCollection.Hero.Delete(this);
        }
        #endregion
        #region FsmState Event Fuction
        // Hp 회복.
        public void UpdateHP(float hp, bool effect)
        {
            // Sets HP directly, without clamping to HPMax here; effect controls only whether the
            // heal graphic plays.
            this.HP = hp;
            this.HpBar.OnHeal();
            if (effect)
                this.Effect.PlayGraphic(GameConstData.Instance.CampfireSetting.HeroHealEffect, Direction.DirectionType);

        }
        public void OnHpHeal()
        {
            // A full heal always plays the heal effect.
            this.HP = this.HPMax;
            this.HpBar.OnHeal();
            this.Effect.PlayGraphic(GameConstData.Instance.CampfireSetting.HeroHealEffect, Direction.DirectionType);
        }

        // 영웅 교체.
        public void OnChange()
        {
            this.Effect.PlayGraphic(GameConstData.Instance.CampfireSetting.HeroChangeEffect, Direction.DirectionType);
        }

        // 장비 승급.
        public void OnEquipmentPromotion()
        {
            UpdateHeroEquipEffect();
        }

        // 부활 캠프.
        public void OnReincarnationCamp()
        {
            Color.Change_GrayShader();

            Animation.Play(AnimationType.Stop);
            this.Effect.PlayGraphic(GameConstData.Instance.CampfireSetting.HeroReincarnationEffect, Direction.DirectionType);
        }

        // 부활.
        public void OnReincarnation()
        {
            // In camp mode, revival only shows the grey, stopped pose. In battle it plays the
            // revival effect and removes the unit from the manager once the death fade-out ends.
            if(RpgPlayer.BattleInfo.createInfo.isCampMode)
            {
                OnReincarnationCamp();
            }
            else
            {
                this.Effect.PlayGraphic(GameConstData.Instance.InGameEffectList.Effec_HeroReincarnation, Direction.DirectionType);
          
                this.Color.PlayDeathFadeOut(() => {
                    RpgPlayer.UnitManager.OnUnitDeleted(this);
                });
            }
        }
   

        // 부활 완료.
        public void OnReincarnationComplete()
        {
            // All effects, including promotion effects, are cleared; then the revival effect plays
            // and the promotion effects are played again.
            Effect.RemoveAll();
            Effect.PlayGraphic(GameConstData.Instance.InGameEffectList.Effec_HeroReincarnation, Direction.DirectionType);

            Color.Change_DefaultShader();
            Color.ChangeDefaultColor(UnityEngine.Color.black);
            Color.SetDefaultColor();	

            this.UpdateHeroEquipEffect();

            Animation.Play(AnimationType.Idle);
        }

        #endregion

        /// <summary>
        /// 캠프 테스트
        /// </summary>

        public void OnDamagedTest(int damage)
        {
            // Same HP rule as OnDamaged, but the cached HeroInfo is not updated.
            if (this.HP > 0)
            {
                this.HP -= damage;
            }
        }
        #endregion
    }
}
