using System;
using System.Collections.Generic;
using ExcelData;
using InGame;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Engine")]
	public class BattleTests : IDisposable
	{
		public BattleTests()
		{
			EngineHost.Reset();
		}

		public void Dispose()
		{
			EngineHost.Reset();
		}

		static SkillHitInfo Hit(AUnit caster, DamageType type, int damage)
		{
			SkillHitInfo skill = new SkillHitInfo();
			skill._UnitBase = caster;
			skill._SkillData = new Data_SkillUnit() { DamageType = type };
			skill._SkillStat = new Data_LvStatActiveSkill() { Damage = damage };
			return skill;
		}

		[Fact]
		public void Damage_HalvesArmour_DoublesOnCritical_AndArmourNeverHeals()
		{
			Unit_Hero caster = new Unit_Hero();
			Unit_Monster target = new Unit_Monster();
			caster.Data.Stat[StatType.PSD] = 40;
			caster.Data.Stat[StatType.MGD] = 10;
			target.Data.Stat[StatType.ARM] = 20;
			target.Data.Stat[StatType.MGR] = 1000;

			// (100 + 40 - 20/2) / 2
			Assert.Equal(65, BattleFormula.CalcDamage(Hit(caster, DamageType.Physical, 100), target, false));
			Assert.Equal(130, BattleFormula.CalcDamage(Hit(caster, DamageType.Physical, 100), target, true));
			Assert.Equal(0, BattleFormula.CalcDamage(Hit(caster, DamageType.Magical, 100), target, true));
			Assert.Equal(100, BattleFormula.CalcDamage(Hit(caster, DamageType.TrueDamage, 100), target, true));
		}

		[Fact]
		public void Pool_ReusesReturnedObjects_AndIgnoresNullAndDoubleReturns()
		{
			var pool = new Utility.ObjectPoolContainer<SkillHitInfo>();
			SkillHitInfo first = pool.New();
			pool.Delete(first);
			pool.Delete(first);
			pool.Delete(null);

			Assert.Same(first, pool.New());
			Assert.NotSame(first, pool.New());
		}

		[Fact]
		public void StraightProjectile_ReachesItsTarget_AndCallsBackOnce()
		{
			Projectile_Straight entity = new Projectile_Straight();
			entity.LocalPos = Vector3.zero;
			int arrived = 0;
			Trajectory_Straight trajectory = new Trajectory_Straight();
			trajectory.Init(entity, () => ++arrived);
			trajectory.SetData(10f, new Vector3(3f, 4f, 0f));

			for (int i = 0; i < 4; ++i)
				trajectory.UpdateEx(0.1f);
			Assert.Equal(0, arrived);
			Assert.Equal(4f * 0.6f, entity.LocalPos.x, 3);

			for (int i = 0; i < 4; ++i)
				trajectory.UpdateEx(0.1f);
			Assert.Equal(1, arrived);
			Assert.Equal(new Vector3(3f, 4f, 0f), entity.LocalPos);
		}

		[Fact]
		public void ParabolaProjectile_ArcsAboveTheLine_AndLandsOnTheTarget()
		{
			Projectile_Parabola entity = new Projectile_Parabola();
			entity.LocalPos = Vector3.zero;
			int arrived = 0;
			Trajectory_Parabola trajectory = new Trajectory_Parabola();
			trajectory.Init(entity, () => ++arrived);
			trajectory.SetData(100f, -1000f, new Vector3(100f, 0f, 0f));

			trajectory.UpdateEx(0.5f);
			Assert.Equal(50f, entity.LocalPos.x, 3);
			Assert.Equal(125f, entity.LocalPos.y, 3);

			trajectory.UpdateEx(0.5f);
			Assert.Equal(1, arrived);
			Assert.Equal(new Vector3(100f, 0f, 0f), entity.LocalPos);
		}
	}
}
