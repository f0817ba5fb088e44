/*
 * Holds one pooled hit record: caster, skill data, level stat, projectile, buff and camera
 * settings copied from the skill that caused it, plus hit position and a hit counter. Set fills it
 * from an existing skill, Init builds it straight from data, and Release only zeroes hitCount, so
 * other fields keep old values until the next Set or Init.
 */
using ExcelData;
using UnityEngine;


namespace InGame
{
	// define
	public class SkillHitInfo : SkillBase, IRelease
	{
		// management field------------
		public int 					hitCount;
		public Vector3				hitPosition;
		public DirectionType		direction;
		// ----------------------------
		
		public SkillHitInfo(){}
		
		public void Release()
		{
			hitCount = 0;
		}
		
		public void Set(SkillBase skill, Vector3 hitPosition)
		{
			_UnitBase 				= skill._UnitBase;
			_SkillData 				= skill._SkillData;
			_SkillStat 				= skill._SkillStat;
			_ProjectileData 		= skill._ProjectileData;
			_BuffData 				= skill._BuffData;
			_CameraSetting			= skill._CameraSetting;

			this.hitPosition		= hitPosition;
			hitCount				= 0;
		}

		/// <summary>
		/// Only this overload also copies the caster's facing direction.
		/// </summary>
		public void Set(SkillUseInfo skill, Vector3 hitPosition)
		{
			_UnitBase 				= skill._UnitBase;
			_SkillData 				= skill._SkillData;
			_SkillStat 				= skill._SkillStat;
			_ProjectileData 		= skill._ProjectileData;
			_BuffData 				= skill._BuffData;
			_CameraSetting			= skill._CameraSetting;
			
			this.hitPosition		= hitPosition;
			this.direction			= skill.direction;
			hitCount				= 0;
		}
		
		public void Init(AUnit parent, Data_SkillBase skillData, Data_LvStatBase skillStatData)
		{
			hitCount = 0;
			
			base.Init(parent, skillData, skillStatData);			
		}
	}
}
