/*
 * Holds the current target of a battle unit. FindDeafultSkillTarget picks one for the unit's
 * default skill through BattleUtil and stores it, ClearTarget and Destroy drop it, and IsEmpty
 * reports true once no target is stored or it has died.
 */
using ExcelData;

namespace InGame
{
    public class TargetController : AUnitBattleController
    {
        private AUnitBattle _targetUnit;

        public AUnitBattle TargetUnit { get { return _targetUnit; } }
        /// <summary>
        /// A dead target counts as empty even though the reference is kept until cleared or
        /// replaced.
        /// </summary>
        public bool IsEmpty {
			get {
				return _targetUnit == null || !_targetUnit.IsAlive;
			}
		}

        public TargetController(AUnitBattle unit) : base(unit)
        {
        }

        protected override void OnInitializeController()
        {
            Enabled = true;
            _targetUnit = null;
        }

        public override void UpdateEx(float timeDelta)
        {
        }
        
        public void ClearTarget()
        {
            _targetUnit = null;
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
            _targetUnit = null;
        }

        public AUnitBattle FindDeafultSkillTarget()
        {
            if(null == Unit.Skill.DefaultSkill)
            {
                return null;
            }

            // The stored target is overwritten with the search result, so a failed search also
            // clears the previous target; with no default skill the old target is kept and null is
            // returned.
            _targetUnit = BattleUtil.FindDefaultTargetUnit(Unit, Unit.Skill.DefaultSkill);
            if(null == _targetUnit)
            {
                if(Unit.EnableLog)
                {
                    Unit.Log("[TargetController] Default Skill Target Empty \n");
                }
                return null;
            }

            return _targetUnit;
        }
    }
}
