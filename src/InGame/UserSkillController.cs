/*
 * Builds and runs the user unit's tactic skills. On controller init, each TacticInfo in
 * Unit.Data.SkillData becomes a UserSkill with table and level stats and its opening cooldown.
 * Each update while the battle is Playing advances cooldowns that are not ready, notifies
 * GameManagerInterface when one becomes ready, and may fire the first ready skill automatically.
 * Firing resolves the skill tables, gathers targets and sends a skill-use event to the unit's
 * state controller; the cooldown restarts only on success. Add, remove and level changes keep
 * _skillList and Unit.Data.SkillData in step.
 */
using NetCommon;
using Utility;
using ExcelData;
using System;
using UnityEngine;
using System.Collections.Generic;
using Vector3 = UnityEngine.Vector3;

namespace InGame
{
    [Serializable]
    public class UserSkillController : AUnitUserController
    {
        //사용중인 스킬을 저장
        //효과의 쿨타임은 이 곳에서 관리할 것
        private List<UserSkill> _skillList = new List<UserSkill>();

        public UserSkillController(AUnitUser unit)
            : base(unit)
        {
        }

        #region Properties
        public List<UserSkill> SkillList
        {
            get
            {
                return _skillList;
            }
        }
        #endregion

        #region Public Methods
        protected override void OnInitializeController()
        {
            Enabled = true;
            AddSkillList();
        }

        /// <summary>
        /// Runs only while the list is empty, so a second init does not duplicate skills. Null
        /// entries and IDs missing from either table are skipped with an error log, so positions in
        /// _skillList may differ from positions in SkillData.
        /// </summary>
        private void AddSkillList()
        {
            if (_skillList.Count != 0)          return;
            _skillList.Clear();
            for (int i = 0; i < Unit.Data.SkillData.Count; ++i)
            {
                TacticInfo res = Unit.Data.SkillData[i];
                if (res == null)          continue;

                UserSkill info = new UserSkill();
                Data_SkillTactic skillData = DataManager.GetSkill<Data_SkillTactic>(res.ID);
                Data_LvStatTacticSkill data = LvStatCalculator.Data_LvStatTacticSkill(res.ID, res.LV);
                if (null == skillData)
                {
                    Debug.LogError(string.Format("[UserSkillController] 택틱추가실패 ID:{0} : 스킬데이터를 찾을수 없습니다.", res.ID));
                    continue;
                }
                if (data == null)
                {
                    Debug.LogError(string.Format("[UserSkillController] 택틱추가실패 ID:{0} : 스킬 스탯데이터를 찾을수 없습니다.", res.ID));
                    continue;
                }

                info.Init(Unit, skillData, data);
                // New skills start on their opening cooldown, so they are not ready yet.
                info.ResetStartCoolTime();
                _skillList.Add(info);
            }
        }
       
        public override void UpdateEx(float timeDelta)
        {
            // Pause clears Enabled, which stops both cooldown ticking and auto casting.
            if (false == Enabled)                               return;
            if (Unit.RpgPlayer.BattleState != BattleState.Playing)  return;
            UpdateCooldown(timeDelta);
            UpdateAutoSkill();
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
            _skillList.Clear();
        }

        public UserSkill GetSkill(int id)
        {
            for (int i = 0; i < _skillList.Count; ++i)
            {
                if (_skillList[i]._SkillData.Id == id)
                {
                    return _skillList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// slot indexes _skillList order, and slots past the end are ignored. A disabled skill's
        /// UpdateEx returns early, so its timer freezes.
        /// </summary>
        public void SetEnableCooltime(int slot, bool e)
        {
            if (_skillList.Count <= slot)     return;
            _skillList[slot].Enabled = e;
        }

        public void SetEnableCooltime(bool e)
        {
            for (int i = 0; i < _skillList.Count; ++i)
            {
                _skillList[i].Enabled = e;
            }
        }

        /// <summary>
        /// Removes every skill with the ID from, then appends to at the end of both lists. A null
        /// to only removes.
        /// </summary>
        public void ChangeSkill(int from, TacticInfo to)
        {
            RemoveSkill(from);
            if(to != null) 
                AddSkill(to);
        }

        /// <summary>
        /// Matches by ID in both the runtime list and the unit's data, so every duplicate is
        /// removed.
        /// </summary>
        private void RemoveSkill(int id)
        {
            _skillList.RemoveAll(delegate(UserSkill skill) { return skill._SkillData.Id == id; });
            Unit.Data.SkillData.RemoveAll(delegate(TacticInfo info) { return info.ID == id; });
        }

        /// <summary>
        /// Appends to the end of both lists and applies the opening cooldown.
        /// </summary>
        private void AddSkill(TacticInfo data)
        {
            UserSkill info = new UserSkill();
            Data_SkillTactic skillData = DataManager.GetSkill<Data_SkillTactic>(data.ID);
            Data_LvStatTacticSkill skillStat = LvStatCalculator.Data_LvStatTacticSkill(data.ID, data.LV);
            info.Init(Unit, skillData, skillStat);
            info.ResetStartCoolTime();
            _skillList.Add(info);
            Unit.Data.SkillData.Add(data);
        }

        /// <summary>
        /// Re-inits matching skills with the new level's stats but keeps their current cooldown. It
        /// then replaces the TacticInfo in SkillData.
        /// </summary>
        public void StatUpdate(TacticInfo data)
        {
            for (int i = 0; i < _skillList.Count; ++i)
            {
                UserSkill skill = _skillList[i];
                if (skill._SkillData.Id == data.ID)
                {
                    Data_SkillTactic skillData = DataManager.GetSkill<Data_SkillTactic>(data.ID);
                    Data_LvStatTacticSkill skillStat = LvStatCalculator.Data_LvStatTacticSkill(data.ID, data.LV);
                    skill.Init(Unit, skillData, skillStat);
                }
            }
            // The index is found before removal so the new entry goes back to the same place. For
            // example, [A,B,C] with B updated gives index 1, then [A,C] after removal, then
            // [A,B',C]. If no entry had the ID, nothing is inserted.
            int index = Unit.Data.SkillData.FindIndex(delegate(TacticInfo info) { return info.ID == data.ID; });
            Unit.Data.SkillData.RemoveAll(delegate(TacticInfo info) { return info.ID == data.ID; });
            if (index >= 0)
                Unit.Data.SkillData.Insert(index, data);
        }

        /// <summary>
        /// Puts every skill on its full cooldown, not the opening one.
        /// </summary>
        public void ResetCooltime()
        {
            for (int i = 0; i < _skillList.Count; ++i)
            {
                _skillList[i].ResetCoolTime();
            }
        }
        #endregion

        private void UpdateCooldown(float timeDelta)
        {
            //쿨타임 기반 업데이트
            for (int i = 0; i < _skillList.Count; ++i)
            {
                // Only skills still cooling down are ticked, so the ready notice fires once, on
                // the tick that reaches zero.
                if (_skillList[i].IsReadyToUse == false)
                {
                    _skillList[i].UpdateEx(timeDelta);
                    if (_skillList[i].IsReadyToUse == true)
                    {
                        Utility.Singleton<GameManagerInterface>.Instance.UserSkillCooltime(Unit.RpgPlayer, _skillList[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Auto cast is skipped when the battle auto-skill flag is off, outside Playing, in Farming
        /// dungeons, or when the unit's state forbids casting.
        /// </summary>
        private void UpdateAutoSkill()
        {
            if (BattleInfo.autoModeUserSkill == false)
                return;
            if (Unit.RpgPlayer.BattleState != BattleState.Playing)
                return;
            if (Unit.RpgPlayer.BattleInfo.indunData.DungeonType == DungeonType.Farming)
                return;
            if (StateLimitations.CanCastSkill(Unit) == false)
                return;
            UserSkill autoSkill = null;
            for (int i = 0; i < _skillList.Count; ++i)
            {
                if (_skillList[i].IsReadyToUse == false)        continue;
                // A LimitLv of 0 or below means no level gate. Otherwise the user's level must
                // reach it; for example, a skill with LimitLv 20 is skipped at Lv 19.
                if (_skillList[i]._SkillData.LimitLv > 0)
                {
                    if (_skillList[i]._SkillData.LimitLv > Unit.Data.Lv)    continue;
                }
                // Takes the first eligible skill in list order, so at most one skill is cast per
                // update.
                autoSkill = _skillList[i];
                break;
            }
            if (autoSkill == null)      return;
            UseSkill(autoSkill, true);
        }

        /// <summary>
        /// If the cast fails, for example with no targets while checkTarget is set, the cooldown is
        /// not restarted and the skill stays ready for the next update.
        /// </summary>
        public bool UseSkill(UserSkill selectedSkill, bool checkTarget)
        {
            if (UseSkill(selectedSkill._UserSkillData.Id, selectedSkill._SkillStat.Lv, 0, checkTarget) == true)
            {
                selectedSkill.ResetCoolTime();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only SkillType.Tactic is accepted; other types log an error. Any missing table entry
        /// returns false and no event is sent.
        /// </summary>
        public bool UseSkill(int id, int lv, float delay, bool checkTarget)
        {
            if (id <= 0)                    return false;
            Data_SkillTactic skillData = DataManager.GetSkill<Data_SkillTactic>(id);
            if (null == skillData)          return false;
            
            Data_LvStatActiveSkill skillStatData = null;
            if (skillData.SkillType == SkillType.Tactic)
            {
                skillStatData = LvStatCalculator.Data_LvStatTacticSkill(id, lv);
            }
            else
            {
                Unit.Error(string.Format("tactic skill controller, skill type error id={0}", id));
                return false;
            }
            if (null == skillStatData)      return false;

            Data_Projectile projectileData = DataManager.Data_Projectile.Find(skillData.ProjectileID);
            if (null == projectileData)     return false;
            return UseSkill(skillData, skillStatData, projectileData, delay, checkTarget);
        }
        
        private bool UseSkill(Data_SkillTactic skillData, Data_LvStatActiveSkill skillStatData, Data_Projectile projectileData, float delay, bool checkTarget)
        {
            Vector3 shotPosition = BattleUtil.GetUserSkillAutoShotPosition(Unit, skillData);
            List<AUnitBattle> list = BattleUtil.GetUserSkillTargetList(Unit, projectileData, shotPosition);
            // With checkTarget false, the skill fires even when there are no targets.
            if (checkTarget == true && list.Count == 0)
                return false;

            SkillUseInfo skillUseInfo = ObjectPoolCollection.SkillUseInfo.New();
            skillUseInfo.Init(Unit, skillData, skillStatData);
            // Left-team units shoot to the right and all others shoot to the left.
            skillUseInfo.direction = Unit.AllyTeam == TeamType.Left ? DirectionType.Right : DirectionType.Left;
            skillUseInfo.startPosition = shotPosition;
            // Targets are copied into a new list rather than sharing the list returned by
            // BattleUtil.
            skillUseInfo.targetUnitList = new List<AUnitBattle>();
            skillUseInfo.targetUnitList.InsertRange(0, list);

            Unit.SendStateEvent(CharacterEventType.Event_Skill_Use, skillUseInfo, delay);
            return true;
        }

        /// <summary>
        /// Returns true if any skill with this ID is ready, and false when none match.
        /// </summary>
        public bool IsReadyToUse(int id)
        {
            for (int i = 0; i < _skillList.Count; ++i)
            {
                if (_skillList[i]._SkillData.Id == id)
                {
                    if (_skillList[i].IsReadyToUse == true)
                        return true;
                }
            }
            return false;
        }
    }
}
