/*
 * Monster unit. Initialize sets up controllers and stats and announces the unit at once. LoadModel
 * loads the prefab once and, in its callback, applies an optional skin, plays a spawn or idle
 * animation and calls StartUnit. StartUnit shows the HP bar and shadow, fires the regen skill and
 * buffs, looks for a target, and notifies the game manager for bosses. UpdateStat combines buffs,
 * base stats and level, then scales HP in arcade dungeons.
 */
using System;

using ExcelData;
using UnityEngine;
using Holoville.HOTween.Plugins;

namespace InGame
{
    public class Unit_Monster : AUnitBattle
    {
        private bool loadModel = false;
        private Data_UnitMonster _excelData;

        #region Initialize
        public Unit_Monster() : base(AUnitBattle.Type.Monster)
        {
        }
        public override void Initialize(CreateData createData, RPG_Player rpgPlayer)
        {
            // Reset before base setup so that a pooled instance reloads its model.
            loadModel = false;

            base.Initialize(createData, rpgPlayer);

            GameObject.transform.parent = RpgPlayer.transform;
            _excelData = createData.UnitData as Data_UnitMonster;
            IsBattleState = false;

            InitController();
    
			State.Enabled = true;

			this.UpdateStat();
            // Monsters announce their creation during Initialize, before the model exists.
            UnitBroardCastEvent.OnUnitCreate(this);
        }
        public override void LoadModel(bool autoStart)
        {
            if(loadModel)
                return;
            loadModel = true;

            Model.SetDefaultModel(_excelData.PrefabPath, () => {
                
                // 디버그용.
                if(Entity.EntityNameCheck)
                {
                    this.GameObject.name = string.Format("[Unit_Monster] id={0} ", Data.ID);
                    this.ModelObject.name = string.Format("[Model_Monster] res={0} ", Data.UnitData.PrefabPath);
                }
                // The skin is applied before the animation and colour controllers are initialised.
                this.ChangeSkin();

                Animation.InitializeController();
                // Plays Regen if the model has that clip, otherwise Idle.
                if(Animation.HaveAnimation(AnimationType.Regen))
                {
                    Animation.Play(AnimationType.Regen);
                }
                else
                {
                    Animation.Play(AnimationType.Idle);
                }
                Color.InitializeController();
                Direction.UpdateScale();

                // Unlike heroes, monsters start whatever the autoStart value.
                this.StartUnit();
            });
        }
        #endregion
        #region Unit Event Fuction
        public override void StartUnit()
        {
            HpBar.LoadHpBar();
            this.Shadow.LoadShadow(GameConstData.Instance.InGameCommonSetting.Res_ShadowCommon);

            Skill.UseSkill(_excelData.RegenSkill, 1, 0f);
            Color.Change_DefaultShader();


            // Regen buffs are added before the target search.
            BattleUtil.AddRegenBuff(this, _excelData.RegenBuffIDs);
            BattleUtil.CheckTargetAndMoveTo(this);


            //보스 몬스터 처리.
            Data_UnitMonster monsterData = this.Data.UnitData as Data_UnitMonster;
            // Direct cast of the unit data. A boss is reported to the game manager together with
            // the owning player.
            if (monsterData.MonsterType == MonsterType.Boss)
            {
                Utility.Singleton<GameManagerInterface>.Instance.BossMonsterEnter(_rpgPlayer);
            }
        }
        #endregion
        #region SkinChange Event Fuction
        private void ChangeSkin()
        {
            SMAtlasList smAtlas = this.ModelObject.GetComponent<SMAtlasList>();

            // Skipped when the model has no SMAtlasList or the row has no skin name. A named skin
            // that cannot be found is logged as an error, and the original material stays.
            if (null != smAtlas && !string.IsNullOrEmpty(_excelData.Skin))
            {
                SmoothMoves.TextureAtlas atlas = smAtlas.FindSkin(_excelData.Skin);
                if (null == atlas)
                {
                    Debug.LogError(string.Format("{0} 스킨데이터를 찾을수 없습니다.", _excelData.Skin));
                    return;
                }

                // Swaps the atlas's original material for the skin material on the bone animation,
                // then gives the same material to the animator.
                this.ModelObject.GetComponent<SmoothMoves.BoneAnimation>().SwapMaterial(smAtlas._Original.material, atlas.material);

                EntityAnimator_SmoothMove test = _animator as EntityAnimator_SmoothMove;
                test.ChangeSkinMaterial(atlas.material);
            }
        }

        #endregion
        #region UnitData 관련.
        public override void UpdateStat()
        {
            // Order matters: buffs reset the array, base stats are added, then StatCalculator
            // applies level and job. The arcade HP scale comes last, so it multiplies the final
            // HP.
            StatArray buffStat = this.Buff.GetBuffStat();
            Data.Stat.Reset(buffStat);
            Data.Stat.Add(Data.BaseStat);
            StatCalculator.Make(ref Data.Stat, Data.LV, Data.UnitData.Job);

            // 아케이드 던전이면 몬스터 hp 증가.
            if (_rpgPlayer.BattleInfo.indunData.DungeonType == DungeonType.Arcade)
            {
                // For example, a scale of 1.5 with 1000 HP gives 1500 HP.
                Data.Stat[StatType.HP] = ((Data_StageInfo_Arcade)_rpgPlayer.BattleInfo.stageData).MonsterHpScale * Data.Stat[StatType.HP];
            }
    
            if (EnableLog)
                Log(string.Format("Update Stat = [{0}]", this.Data.Stat.ToString()));
        }
        #endregion
        #region 이벤트 펑션
        #region Release Fuction
        public override void Release()
        {
            ReleaseBase();
            DestroyController();
            // Returns the instance to the monster pool after release.
            ObjectPoolCollection.Monster.Delete(this);
        }
        #endregion
        #region Update Fuction
        public override void UpdateEx(float deltaTime)
        {
            if (!this.Enabled)
                return;

            base.UpdateEx(deltaTime);
        }

        #endregion
        #endregion
    }
}
