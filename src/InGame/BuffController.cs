/*
 * Holds the timed effects applied to a battle unit and combines them for the rest of the unit's
 * logic. BuffController.Add checks immunities and takes a Buff from an object pool. The Buff
 * resolves its table rows, parses its immunity and state sets, and becomes active only if
 * StateLimitations allows it; CheckAndActiveBuff retries inactive buffs later. Each frame the
 * controller updates every buff, which counts down its duration and raises periodic dot ticks,
 * then removes expired buffs and reports Event_Buff_Finish. Damage passes through percentage
 * shields before flat shields, and stats are summed into one shared StatArray on request.
 */
using UnityEngine;
using System.Collections.Generic;
using ExcelData;


namespace InGame
{
	/// <summary>
	/// Instances come from ObjectPoolCollection.Buff, so Init overwrites the per-use data and
	/// Release clears the state sets and most references.
	/// </summary>
	public class Buff : IUpdateObject, IRelease
	{
		public AUnitBattle _Unit;
		public AUnit _SkillUnit;
		public Data_Buff _Data;
		public Data_LvStatBuff _StatData;
		public Data_BuffState _DataState;

		public Data_ActiveSkill _DotSkillData;
		public Data_LvStatActiveSkill _DotSkillStatData;

		public Data_ActiveSkill _EndSkillData;
		public Data_LvStatActiveSkill _EndSkillStatData;


		/// <summary>
		/// Stat bonuses of this buff, reset from the level stat row in Init and summed by
		/// BuffController.GetBuffStat.
		/// </summary>
		private StatArray _buffStat = new StatArray();

		private HashSet<ImmunStateType> _immunStates = new HashSet<ImmunStateType>(); 
		private HashSet<BuffStateType> _buffStates = new HashSet<BuffStateType>();

		/// <summary>
		/// Remaining lifetime, starting at the level row's Duration. IsDone only looks at it when
		/// that Duration is positive, so a Duration of zero or less never expires.
		/// </summary>
		private float _duration = 0.0f;
		private float _tick = 0.0f;
		/// <summary>
		/// Remaining flat shield points, reduced by UseShield. _perShield is the fraction of each
		/// hit removed by UsePerShield.
		/// </summary>
		private int _shield = 0;
		private float _perShield = 0.0f;
		/// <summary>
		/// Tells whether Event_Buff_Start has been sent. It is set once
		/// StateLimitations.CanEffectBuff passes, either in Init or in a later ActiveBuff.
		/// </summary>
		private bool _isActive = false;

		public int Shield
		{
			get { return _shield;}
		}

		public float PercentageShield
		{
			get { return _perShield; }
		}

		/// <summary>
		/// 기간이 있는 Duration Buff이고 지속시간이 0보다 작을때 true를 리턴한다.
		/// 기본적으로 매프레임 true를 리턴 하므로 사용시 처리해야 한다.
		/// </summary>
		public bool IsDone
		{
			// Example: Duration 5 with updates of 2 seconds gives 5, 3, 1, then -1, so IsDone
			// turns true after the third update.
			get { return ( _StatData.Duration > 0 && _duration <= 0.0f ); }
		}


		public void Init( AUnitBattle unit, AUnit skillCastUnit, Data_Buff data, Data_LvStatBuff statData )
		{
			_Unit = unit;
			_SkillUnit = skillCastUnit;
			_Data = data;
			_StatData = statData;

			// A pooled instance still holds the links of its last use, so every optional link is
			// cleared before being looked up again.
			_DataState = null;

			_DotSkillData = null;
			_DotSkillStatData = null;

			_EndSkillData = null;
			_EndSkillStatData = null;

			_isActive = false;

			// A BuffStateID of zero or less means no state row, and LoadBuffState then adds no
			// states.
			if ( 0 < data.BuffStateID )
			{
				_DataState = DataManager.Data_BuffState.Find ( data.BuffStateID );
			}

			_duration = _StatData.Duration;
			_shield = _StatData.Shield;
			_perShield = _StatData.ShieldPercentage;
			_buffStat.Reset( statData );

			// These loads need _Data and _StatData set above, and LoadBuffState needs _DataState.
			// The activation check runs after them so StateLimitations receives a fully loaded
			// buff.
			LoadDotSkillData();
			LoadEndSkillData();
			LoadImmunState ();
			LoadBuffState ();


			// A buff that fails the check stays in the controller's list inactive until
			// CheckAndActiveBuff retries it through ActiveBuff.
			if (StateLimitations.CanEffectBuff(this))
			{
				_isActive = true;

				unit.SendStateEvent( CharacterEventType.Event_Buff_Start, this );
			}
		}

		public void Release()
		{
			_immunStates.Clear();
			_buffStates.Clear();

			_Unit = null;
			_SkillUnit = null;
			_Data = null;
			_DataState = null;

			_DotSkillData = null;
			_DotSkillStatData = null;

			_EndSkillData = null;
			_EndSkillStatData = null;
		}

		void LoadImmunState()
		{
			if ( string.IsNullOrEmpty(_Data.ImmunStates) )
				return;

			// ImmunStates is a comma-separated list of ImmunStateType names such as "Buff,DeBuff".
			// Enum.Parse throws on a name that is not a member, and duplicate names collapse in
			// the set.
			string[] splits = _Data.ImmunStates.Split(',');
			ImmunStateType ist;
			foreach ( string split in splits )
			{
				ist = (ImmunStateType)System.Enum.Parse( typeof(ImmunStateType), split );
				_immunStates.Add ( ist );
			}
		}

		void LoadBuffState()
		{
			if ( 0 >= _Data.BuffStateID )
				return;

			if ( null == _DataState )
				return;

			// None entries in the state row are placeholders and add nothing.
			for ( int i = 0, count = _DataState.StateType.Length; i < count; ++i )
			{				
				BuffStateType firstType = _DataState.StateType[i];

				if ( BuffStateType.None == firstType )
					continue;

				_buffStates.Add ( firstType );
			}
		}
		
		/// <summary>
		/// 버프 Tick을 지정하고 지속스킬 아이디가 지정되서 들어온 경우
		/// 해당 스킬을 해당 유닛에 장착시킨다.
		/// </summary>
		void LoadDotSkillData()
		{
			if ( _StatData.TickSkillId > 0 )
			{
				_DotSkillData = DataManager.GetSkill<Data_ActiveSkill>( _StatData.TickSkillId );
				// Level-specific data for the tick skill comes from the misc skill level table,
				// keyed by skill id and level together.
				_DotSkillStatData = DataManager.Data_LvStatMiscSkill.Find( new TwoKey( _StatData.TickSkillId, _StatData.TickSkillLv ) );

				if ( null == _DotSkillData || null == _DotSkillStatData )
				{
					Debug.LogError( string.Format( "[Buff] {0}:Buff DotSkill id:{1},lv:{2} Cant Find\n", _Data.Id, _StatData.TickSkillId, _StatData.TickSkillLv ) );
					return;
				}

				if ( false == (_DotSkillData.SkillType == SkillType.DotSkill ) )
				{
					Debug.LogError( string.Format( "[Buff] {0}:Buff DotSkill id:{1},lv:{2} is not dot skillType \n", _Data.Id, _StatData.TickSkillId, _StatData.TickSkillLv ) );
					return;
				}
			}
		}

		public void ActiveBuff()
		{
			// An already active buff returns at once, so CheckAndActiveBuff can call this on every
			// buff without resending Event_Buff_Start.
			if ( _isActive )
				return;

			if ( StateLimitations.CanEffectBuff(this) )
			{
				_isActive = true;
				_Unit.SendStateEvent( CharacterEventType.Event_Buff_Start, this );
			}
		}

		/// <summary>
		/// 버프가 제거(완료)시 종료 스킬이 지정되서 들어온 경우
		/// 해당 스킬을 해당 유닛에 장착시킨다.
		/// </summary>
		void LoadEndSkillData()
		{
			if ( _StatData.EndSkillId > 0 )
			{
				_EndSkillData = DataManager.GetSkill<Data_ActiveSkill>( _StatData.EndSkillId );
				_EndSkillStatData = DataManager.Data_LvStatMiscSkill.Find( new TwoKey(_StatData.EndSkillId, _StatData.EndSkillLv) );

				if ( null == _EndSkillData || null == _EndSkillStatData )
				{
					Debug.LogError( string.Format( "[Buff] {0}:Buff _EndSkillData id:{1},lv:{2} Cant Find\n", _Data.Id, _StatData.EndSkillId, _StatData.EndSkillLv ) );
					return;
				}

				if ( false == (_EndSkillData.SkillType == SkillType.EndBuffSkill ) )
				{
					Debug.LogError( string.Format( "[Buff] {0}:Buff _EndSkillData id:{1},lv:{2} is not dot skillType \n", _Data.Id, _StatData.EndSkillId, _StatData.EndSkillLv ) );
					return;
				}
			}
		}

		/// <summary>
		/// Returns the damage left after this shield. Example: shield 30 and damage 50 leave 20
		/// damage, and the shield drops to -20, clamped to 0 with a finish event. Shield 30 and
		/// damage 10 leave 0 damage and shield 20.
		/// </summary>
		public int UseShield( int dam )
		{
			if ( _shield <= 0 )
				return dam;

			int ret = dam - _shield;
			_shield = _shield - dam;
			if ( ret <= 0 ) ret = 0;

			if ( _shield <= 0 )
			{
				_shield = 0;
				_Unit.SendStateEvent( CharacterEventType.Event_Buff_Finish, this );
			}

			return ret ;
		}

		public int UsePerShield( int dam )
		{
			if ( _perShield <= 0.0f )
				return dam;

			// The reduced part is truncated by the int cast: perShield 0.25 on damage 10 removes
			// (int)2.5 = 2, returning 8.
			return dam - (int)( _perShield * dam );
		}

		public override void UpdateEx( float timeDelta )
		{
			// While Enabled is false, neither the duration nor the tick timer advances.
			if ( false == Enabled ) 
				return;

			// The countdown stops once it is at or below zero, so the value ends at most one
			// frame's delta below zero.
			if ( _duration > 0.0f )
			{
				_duration -= timeDelta;
			}

			UpdateTickTime( timeDelta );
		}

		void UpdateTickTime( float timeDelta )
		{
			if ( _StatData.Tick <= 0.0f )
				return;

			_tick += timeDelta;

			// Several ticks can fire in one frame, one per whole Tick interval elapsed.
			if ( _tick > _StatData.Tick )
			{
				// Example: Tick 1.0 and an accumulated 2.5 fire 2 dot ticks and keep 0.5. An
				// accumulated value exactly equal to Tick waits a frame because the test is
				// strictly greater.
				int count = (int) (_tick / _StatData.Tick);
				for ( int i = 0; i < count; ++i )
				{
					CreateDotSkill();
				}

				_tick -= count * _StatData.Tick;
			}
		}
		
		void CreateDotSkill()
		{
			// Without a dot skill the tick timer still runs, but no event is raised.
			if ( null == _DotSkillData )
				return;

			_Unit.SendStateEvent( CharacterEventType.Event_Buff_DotSkillTick, this );
		}

		public bool IsBuffState( BuffStateType type )
		{
			return _buffStates.Contains( type );
		}

		public bool IsImmunState( ImmunStateType type )
		{
			return _immunStates.Contains( type );
		}

		public bool HaveBuffState()
		{
			// True only when a buff state row was found in Init.
			return !( null == _DataState );
		}

		public StatArray GetBuffStat()
		{
			return _buffStat;
		}		
	}


	/// <summary>
	/// Owns the unit's buff list. Buffs stay in insertion order, which fixes the order in which
	/// flat shields absorb damage.
	/// </summary>
	public class BuffController : AUnitBattleController
	{
		private List<Buff> _buffList = new List<Buff>();
		/// <summary>
		/// Shared result buffer for GetBuffStat: each call clears and refills the same instance
		/// that earlier callers received.
		/// </summary>
		private StatArray _buffStatAll = new StatArray();		
				
		public BuffController( AUnitBattle unit ) : base( unit ) {}

		protected override void OnInitializeController()
		{
			_buffList.Clear();

			Enabled = true;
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
			RemoveAll();
		}

		public override void UpdateEx( float timeDelta ) 
		{ 
			if ( !Enabled )
				return;

			// Buffs are only removed after this loop, in CheckBuffDuration, so the captured count
			// stays valid while updating.
			for ( int i = 0, count = _buffList.Count; i < count; ++i )
				_buffList[i].UpdateEx( timeDelta );

			CheckBuffDuration();
		}

		void CheckBuffDuration()
		{
			// Expired buffs are collected first so that removing them does not shift the indices
			// still being scanned.
			List<Buff> doneList = new List<Buff>();

			for ( int i = 0, count = _buffList.Count; i < count; ++i )
			{
				if ( _buffList[i].IsDone )
				{
					doneList.Add ( _buffList[i] );
				}
			}

			if ( null == doneList )
				return;

			for ( int i = 0, count = doneList.Count; i < count; ++i )
			{
				Buff buff = doneList[i];
				// The local reference lets the finish event be sent after removal, when the buff
				// is no longer in the list.
				Remove( doneList[i] );
				Unit.SendStateEvent( CharacterEventType.Event_Buff_Finish, buff );
			}
		}

		void Remove ( Buff buff ) { _buffList.Remove ( buff ); }

		public void RemoveByCaster( AUnitBattle unit )
		{
			// The index advances only when nothing was removed, because a removal shifts the next
			// buff into slot i.
			for ( int i = 0; i < _buffList.Count;  )
			{
				// Only buffs cast by the given unit are dropped, and only those StateLimitations
				// allows removing on the caster's death. The finish event goes out while the buff
				// is still listed.
				if ( _buffList[i]._SkillUnit == unit && StateLimitations.CanRemoveBuffByUnitDeath(_buffList[i]) )
				{
					Unit.SendStateEvent( CharacterEventType.Event_Buff_Finish, _buffList[i] );
					Remove ( _buffList[i] );
				}
				else
					i++;
			}
		}

		public void RemoveAll()
		{
			for ( int i = 0, count = _buffList.Count; i < count; ++i )
			{
				// Each buff is released and handed back to the pool before the list is cleared.
				_buffList[i].Release();
				ObjectPoolCollection.Buff.Delete( _buffList[i] );
			}
			_buffList.Clear();
		}

		/// <summary>
		/// Buff 를 Unit에 추가한다.
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="lv">Level(등급).</param>
		/// <param name="skillCaster">SkillCaster.</param>
		public void Add( int id, int lv, AUnit skillCaster )
		{
			if ( 0 >= id )
				return;

			Data_Buff buffData = DataManager.Data_Buff.Find( id );
			if ( null == buffData )
			{
				Debug.LogError( string.Format( "[BuffController] id:{0}, lv:{1} buff data cant find\n", id, lv ) );
				return;
			}

			// Level stats come from LvStatCalculator with the buff id and level, not from a direct
			// table lookup.
			Data_LvStatBuff buffStatData = LvStatCalculator.Data_LvStatBuff( id, lv );
			if ( null == buffStatData )
			{
				Debug.LogError( string.Format( "[BuffController] id:{0}, lv:{1} buffStatData cant find\n", id, lv ) );
				return;
			}

			// An immunity on any current buff blocks new buffs of that kind: ImmunStateType.Buff
			// blocks beneficial ones and ImmunStateType.DeBuff blocks harmful ones.
			if ( buffData.Beneficial && IsImmunState( ImmunStateType.Buff ) )
				return;

			if ( false == buffData.Beneficial && IsImmunState( ImmunStateType.DeBuff ) )
				return;

			// Adding the same id twice gives two independent entries; nothing merges or refreshes
			// an existing buff.
			Buff instance = ObjectPoolCollection.Buff.New();
			instance.Init( Unit, skillCaster, buffData, buffStatData );
			_buffList.Add ( instance );
		}

		public void CheckAndActiveBuff()
		{
			// Retries activation for buffs whose StateLimitations check failed when they were
			// added; already active buffs ignore the call.
			for ( int i = 0, count = _buffList.Count; i < count; ++i )
			{
				_buffList[i].ActiveBuff();
			}
		}

		public bool IsBuffState( BuffStateType type )
		{
			for ( int i = 0, count = _buffList.Count; i < count; ++i )
			{
				if ( _buffList[i].IsBuffState( type ) )
					return true;
			}
			return false;
		}

		public bool IsImmunState( ImmunStateType type )
		{
			for ( int i = 0, count = _buffList.Count; i < count; ++i )
			{
				if ( _buffList[i].IsImmunState( type ) )
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the first buff in list order that has the state, or null if none has it.
		/// </summary>
		public Buff GetBuffState( BuffStateType type )
		{
			for ( int i = 0, count = _buffList.Count; i < count; ++i )
			{
				if ( _buffList[i].IsBuffState( type ) )
					return _buffList[i];
			}
			return null;
		}

		/// <summary>
		/// True if any buff's state row sets BlockHitAnim; buffs without a state row are skipped.
		/// </summary>
		public bool HaveBlockAnimationState()
		{
			for ( int i = 0, count = _buffList.Count; i < count; ++i )
			{
				if ( false == _buffList[i].HaveBuffState() )
					continue;

				if ( null == _buffList[i]._DataState )
					continue;

				if ( _buffList[i]._DataState.BlockHitAnim )
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Counts buffs that have a state row, not distinct state types.
		/// </summary>
		public int GetBuffStateCount()
		{
			int result = 0;
			for ( int i = 0, count = _buffList.Count; i < count; ++i )
			{
				if ( false == _buffList[i].HaveBuffState() )
					continue;

				result++;
			}
			return result;
		}

		//////////////////////////////////////////////////////////////////////////
		// ShieldBuff
		//////////////////////////////////////////////////////////////////////////

		public bool HaveShield()
		{
			for ( int i = 0, count = _buffList.Count; i < count; ++i )
			{
				// A buff counts if it has remaining flat shield or any percentage shield.
				if ( _buffList[i].Shield > 0 || _buffList[i].PercentageShield > 0.0f )
					return true;
			}

			return false;
		}

		public int GetShield()
		{
			int result = 0;
			for ( int i = 0, count = _buffList.Count; i < count; ++i )
			{
				result += _buffList[i].Shield;
			}

			return result;
		}

		/// <summary>
		/// Sums the starting shields from the level rows, including shields already used up,
		/// whereas GetShield sums only what remains.
		/// </summary>
		public int GetTotalShield()
		{
			int result = 0;
			for ( int i = 0, count = _buffList.Count; i < count; ++i )
			{
				result += _buffList[i]._StatData.Shield;
			}
			
			return result;
		}

		public int UseShield( int dam )
		{
			//퍼센트 실드는 1번 씩만 쓰인다. ( 쌓이지 않는다 )
			for ( int i = 0, count = _buffList.Count; i < count; ++i )
			{
				// Example: two 0.5 percentage shields turn 100 damage into 50 and then 25. Flat
				// shields then absorb the rest in list order, each passing its leftover to the
				// next.
				dam = _buffList[i].UsePerShield( dam );
			}

			for ( int i = 0, count = _buffList.Count; i < count; ++i )
			{
				dam = _buffList[i].UseShield( dam );
			}

			if ( dam <= 0 ) 
				dam = 0;

			return dam ;
		}

		/// <summary>
		/// 매 업데이트에 호출하지 말고 조건이 만족되는 상황에서만 사용할 것
		/// </summary>
		/// <returns>The buff stat.</returns>
		public StatArray GetBuffStat()
		{
			_buffStatAll.Clear();
			for ( int i = 0, count = _buffList.Count; i < count; ++i )
			{
				_buffStatAll.Add( _buffList[i].GetBuffStat() );
			}

			return _buffStatAll;
		}
	}
}
