/*
 * On init, a skill starts with cooldown float.MaxValue, is enabled, and casts its data and owner
 * to unit types, which are null when mismatched.
 */
using ExcelData;
using InGame;

namespace InGame
{
    public class Skill : SkillCooltime
    {
        public Data_SkillUnit _UnitSkillData;
        public AUnitBattle _UnitBattle;
        protected override void OnInit()
        {
            _coolTime = float.MaxValue;
            Enabled = true;
            _UnitSkillData = _SkillData as Data_SkillUnit ;
            _UnitBattle = _UnitBase as AUnitBattle;
        }
    }
}
