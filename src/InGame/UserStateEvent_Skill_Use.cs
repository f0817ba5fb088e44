/*
 * Handles the skill-use event. It announces the skill and plays its cast effect and sound. Then it
 * launches the projectile, tints the background, shakes the camera and queues any combo skill. A
 * skill that needs targets but has none goes back to the SkillUseInfo pool right after the cast
 * effect and sound.
 */
using System;
using InGame;
using UnityEngine;
using ExcelData;
using Utility;
using Vector3 = UnityEngine.Vector3;

namespace InGame
{
    public class UserStateEvent_Skill_Use : UserStateEvent
    {
        public UserStateEvent_Skill_Use (UserStateController parent) : base (parent, CharacterEventType.Event_Skill_Use)
        {
            
        }
        public override void OnEvent (object arg)
        {
            SkillUseInfo skill = (SkillUseInfo)arg;
            Data_SkillTactic userSkillData = skill._SkillData as Data_SkillTactic;
            if (Unit.EnableLog)
                Unit.Log ( string.Format ( "UserStateEvent_Skill_Shot {0}" , skill._SkillData.Id)  );
            UnitBroardCastEvent.OnUseUserSkill ( skill );
            GameManagerInterface.Instance.UserSkillShoot (skill._UnitBase.RpgPlayer,  skill);
            PlayEffect (skill, userSkillData);
            Unit.RpgPlayer.PlaySound (userSkillData.CastSoundEffect);
            // Only skills aimed at a position from the unit may go on without targets; otherwise
            // an empty target list ends here, with no projectile, tint, shake or combo.
            if(skill._ProjectileData.TargetSelectType != TargetSelectType.PosFromUnit &&
               skill.targetUnitList.Count == 0)
            {
                
                 ObjectPoolCollection.SkillUseInfo.Delete(skill);
                 return;
            }
            _UnitUser.Projectile.StartProjectile ( skill );
            BgColorChange (skill);
            CameraShake (skill);
            // A positive combo id other than the skill's own queues the follow-up with its level
            // and delay; the id check keeps a skill from chaining into itself.
            if (skill._SkillData.Id != skill._SkillData.ComboSkillId &&
                skill._SkillData.ComboSkillId > 0)
            {
                _UnitUser.Skill.UseSkill (skill._SkillData.ComboSkillId, skill._SkillData.ComboSkillLv, skill._SkillData.ComboSkillDelay, false);
            }
        }
        private void BgColorChange (SkillUseInfo skill)
        {
            if (skill._SkillData.UseScreenOverlay)
            {
                Unit.RpgPlayer.BG.ChangeBgColor ( GameConstData.Instance.ScreenOverayEffect );
            }
        }
        private void CameraShake (SkillUseInfo skill)
        {
            if (skill._CameraSetting == null)
                return;
            
            // Only settings whose start type is SkillStart shake here.
            if (skill._CameraSetting.Type != CameraShakeSetting.StartType.SkillStart)
                return;
            
            Unit.RpgPlayer.Camera.Shake (skill._CameraSetting);
        }

        private void PlayEffect (SkillUseInfo skill, Data_SkillTactic userSkillData)
        {
            if (userSkillData.CastEffect <= 0)
                return;

            Vector3 pos = Unit.LocalPos;
            var effectSkill = DataManager.Data_SkillEffect.Find (userSkillData.CastEffect);
            if (effectSkill != null)
            {
                // The unit is moved to the skill's start position only for the PlayUserSkill call
                // and put back right after.
                if (effectSkill.IsAttach)
                {
                    Unit.LocalPos = skill.startPosition;
                }
                // The cast effect always faces right.
                _UnitUser.Effect.PlayUserSkill (userSkillData.CastEffect, DirectionType.Right );
                Unit.LocalPos = pos;
            }
        }

    }

}
