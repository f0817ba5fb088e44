/*
 * Handles the skill shot-start event: it sets the skill's facing from the caster's team, logs,
 * plays the shoot sound and spawns any summons the tactic skill lists.
 */
using InGame;
using UnityEngine;
using ExcelData;
using Utility;
using Vector3 = UnityEngine.Vector3;

namespace InGame
{
    public class UserStateEvent_Skill_Start : UserStateEvent
    {
        public UserStateEvent_Skill_Start (UserStateController parent) : base (parent, CharacterEventType.Event_Skill_ShotStart)
        {

        }
        public override void OnEvent (object arg)
        {
            SkillUseInfo skill = (SkillUseInfo)arg;
            Data_SkillTactic userSkillData = skill._SkillData as Data_SkillTactic;
            // Left-team casters face right; all others face left.
            if ((int)skill._UnitBase.AllyTeam == (int)TeamType.Left)
            {
                skill.direction = DirectionType.Right;
            }
            else
            {
                skill.direction = DirectionType.Left;
            }
            if (Unit.EnableLog)
                Unit.Log ( string.Format ( "UserStateEvent_Skill_Start {0}" , skill._SkillData.Id)  );
            Unit.RpgPlayer.PlaySound (skill._SkillData.SoundEffect_Shoot);
            CreateSummon (skill, userSkillData);
        }
        private void CreateSummon (SkillUseInfo skill, Data_SkillTactic userSkillData)
        {
            if (string.IsNullOrEmpty (userSkillData.CreateSummons))
                return;

            Vector3 startPos = skill.startPosition;
            // Summons start at the skill position but at the map's left-line centre height,
            // whatever the caster's team.
            startPos.y = skill._UnitBase.RpgPlayer.BattleInfo.mapSetting.LeftLineCenterY;
            BattleUtil.CreateSummon (skill._UnitBase, startPos, userSkillData.CreateSummons);
        }
    }


}
