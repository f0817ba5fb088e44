using System.Collections.Generic;
using ExcelData;
using UnityEngine;

namespace InGame
{
	/// <summary>
	/// One skill of a unit with the data it was cast with. Pooled subclasses copy these fields
	/// from one another, so Init resolves everything a cast or a hit reads.
	/// </summary>
	public class SkillBase
	{
		public AUnit						_UnitBase;
		public Data_ActiveSkill				_SkillData;
		public Data_LvStatActiveSkill		_SkillStat;
		public Data_Projectile				_ProjectileData;
		public CameraShakeSetting			_CameraSetting;
		/// <summary>
		/// Buffs the skill applies, in the order of _SkillStat.BuffId; a missing row stays null.
		/// </summary>
		public Data_Buff[]					_BuffData;

		public SkillBase(){}

		public void Init(AUnit parent, Data_SkillBase skillData, Data_LvStatBase statData)
		{
			_UnitBase = parent;
			_SkillData = skillData as Data_ActiveSkill;
			_SkillStat = statData as Data_LvStatActiveSkill;

			_ProjectileData = null;
			if (null != _SkillData && _SkillData.ProjectileID > 0)
				_ProjectileData = DataManager.Data_Projectile.Find(_SkillData.ProjectileID);

			_CameraSetting = null;
			if (null != _SkillData && !string.IsNullOrEmpty(_SkillData.CameraShakeEffectId) && Utility.Singleton<GameConstData>.Instance != null)
			{
				string id = _SkillData.CameraShakeEffectId;
				_CameraSetting = Utility.Singleton<GameConstData>.Instance.CameraEffect_Shake.Find(c => c.ID == id);
			}

			_BuffData = null;
			if (null != _SkillStat && null != _SkillStat.BuffId)
			{
				_BuffData = new Data_Buff[_SkillStat.BuffId.Length];
				for (int i = 0; i < _BuffData.Length; ++i)
				{
					_BuffData[i] = DataManager.Data_Buff.Find(_SkillStat.BuffId[i]);
				}
			}
		}

		/// <summary>
		/// True when one of the buffs this skill applies carries the state.
		/// </summary>
		public bool IsBuffState(BuffStateType type)
		{
			if (null == _BuffData)
				return false;

			for (int i = 0; i < _BuffData.Length; ++i)
			{
				if (null == _BuffData[i] || _BuffData[i].BuffStateID <= 0)
					continue;

				Data_BuffState state = DataManager.Data_BuffState.Find(_BuffData[i].BuffStateID);
				if (null != state && null != state.StateType && System.Array.IndexOf(state.StateType, type) >= 0)
					return true;
			}
			return false;
		}

		/// <summary>
		/// A skill aimed at its own side (heal, buff) is beneficial: immunity, avoid and shields
		/// do not apply to it.
		/// </summary>
		public bool IsBeneficial()
		{
			return null != _ProjectileData && _ProjectileData.TargetTeamType == TargetTeamType.Ally;
		}
	}
}
