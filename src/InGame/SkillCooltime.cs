using ExcelData;

namespace InGame
{
	/// <summary>
	/// A skill that waits out a cooldown between casts. The defaults count _coolTime down to 0 on
	/// each update; subclasses set it up in OnInit.
	/// </summary>
	public abstract class SkillCooltime : SkillBase
	{
		protected float _coolTime = 0f;
		private bool _enabled = false;

		public bool Enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}

		public virtual bool IsReadyToUse
		{
			get { return _coolTime <= 0f; }
		}

		/// <summary>
		/// Fraction of the full cooldown already passed, 1 when ready.
		/// </summary>
		public virtual float CooltimeRatio
		{
			get
			{
				if (null == _SkillStat || _SkillStat.CoolTime <= 0f)
					return 1f;
				return UnityEngine.Mathf.Clamp(1f - _coolTime / _SkillStat.CoolTime, 0f, 1f);
			}
		}

		public virtual float Cooltime
		{
			get { return _coolTime; }
		}

		public new void Init(AUnit parent, Data_SkillBase skillData, Data_LvStatBase statData)
		{
			base.Init(parent, skillData, statData);
			OnInit();
		}

		protected virtual void OnInit()
		{
		}

		public virtual void UpdateEx(float deltaTime)
		{
			if (false == Enabled)
				return;
			UpdateCooltime(deltaTime);
		}

		protected virtual void UpdateCooltime(float deltaTime)
		{
			if (_coolTime <= 0f)
				return;
			_coolTime -= deltaTime;
			if (_coolTime < 0f)
				_coolTime = 0f;
		}

		public virtual void ResetCoolTime()
		{
			_coolTime = _SkillStat.CoolTime;
		}

		public virtual void ResetStartCoolTime()
		{
			_coolTime = _SkillStat.StartCoolTime;
		}

		/// <summary>
		/// Sets the remaining cooldown to a fraction of the full one: 0 makes the skill ready.
		/// </summary>
		public void ResetCoolTimeByRatio(float ratio)
		{
			_coolTime = _SkillStat.CoolTime * ratio;
		}
	}
}
