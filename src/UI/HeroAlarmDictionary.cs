/*
 * Keeps a per-hero snapshot of which upgrade actions StateChecker allows, so alarm checks can be
 * answered from cached flags. Build makes a fresh snapshot from HeroListGenerator.All(false).
 * Rebuild only refreshes heroes that are already present, so heroes gained later need another
 * Build. Every lookup returns false for a hero id that is not in the snapshot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ExcelData;
using NetCommon;
using InGame;
using UI;

namespace UI
{
	public static class HeroAlarmDictionary
	{
		/// <summary>
		/// This is the number of equipment slots checked per hero. It indexes both Equip and
		/// canEnchantEquipment, so Equip must have at least this many entries.
		/// </summary>
		private const int EQUIP_MAX = 4;

		public class Info
		{
			public Data_UnitHero _HeroData;
			public bool		canSummon;
			public bool		canLevelUp;
			public bool		canReincarnation;
			public bool		canAwake;
			public bool[]	canEnchantEquipment = new bool[EQUIP_MAX];
			public bool		canEquipPromotion;
			public Info( Data_UnitHero data)
			{
				_HeroData = data;
			}
			public void Recalculate()
			{
				// state
				canSummon = StateChecker.CanSummonHero(_HeroData.Id, false);
				canLevelUp = StateChecker.CanLevelUpHero(_HeroData.Id, false);
				canReincarnation = StateChecker.CanReincarnationHero(_HeroData.Id, false);
				canAwake = StateChecker.CanAwakeHero(_HeroData.Id, false);
				// Flags are stored by slot index, in the same order as _HeroData.Equip.
				for(int i=0; i<EQUIP_MAX; i++) canEnchantEquipment[i] = StateChecker.CanEnchantEquipment(_HeroData.Id, _HeroData.Equip[i], false);
				canEquipPromotion = StateChecker.CanEquipPromotion(_HeroData.Id, false);
			}
			public int GetID(){ return _HeroData.Id;}
			/// <summary>
			/// Level-up is not counted here; it is only reported through CanLevelUp.
			/// </summary>
			public bool HaveUpgrade()
			{
				if( canSummon) return true;
				if( canReincarnation) return true;
				if( canAwake) return true;
				if( canEquipPromotion) return true;
				for(int i=0; i<EQUIP_MAX; i++) if( canEnchantEquipment[i]) return true;
				return false;
			}
		}
		static private Dictionary<int, Info>	_InfoContainer = new Dictionary<int, Info>();
		static public void Build()
		{
			// Replacing the dictionary drops heroes that are no longer in the list. Dictionary.Add
			// throws ArgumentException if the list holds the same hero id twice.
			_InfoContainer = new Dictionary<int, Info>();
			List<Data_UnitHero> MyHeroes = HeroListGenerator.All(false);
			for(int i = 0; i < MyHeroes.Count; i++)
			{
				Info newInfo = new Info( MyHeroes[i]);
				newInfo.Recalculate();
				_InfoContainer.Add( newInfo.GetID(), newInfo);
			}
		}
		// 영웅 정보 재계산
		static public void Rebuild()
		{
			// Recalculates the flags in place. No keys are added or removed, so only Build picks
			// up newly owned heroes.
			IDictionaryEnumerator it = _InfoContainer.GetEnumerator();
			while( it.MoveNext()) (it.Value as Info).Recalculate();
		}

		static public bool HaveUpgrade()
		{
			IDictionaryEnumerator it = _InfoContainer.GetEnumerator();
			while( it.MoveNext()) if((it.Value as Info).HaveUpgrade()) return true;
			return false;
		}

		static public bool HaveUpgrade( int heroID)
		{
            if (_InfoContainer.ContainsKey(heroID) == false) return false;
			return _InfoContainer[heroID].HaveUpgrade();
		}

		static public bool CanLevelUp( int heroID)
		{
			if( _InfoContainer.ContainsKey( heroID) == false) return false;
			return _InfoContainer[heroID].canLevelUp;
		}
		
		static public bool CanReincarnation( int heroID)
		{
			if( _InfoContainer.ContainsKey( heroID) == false) return false;
			return _InfoContainer[heroID].canReincarnation;
		}

		/// <summary>
		/// Finds the slot that holds equipID and returns that slot's flag. If the same id sits in
		/// several slots the first one wins, and an id that is in no slot gives false.
		/// </summary>
		static public bool CanEnchantEquipment( int heroID, int equipID)
		{
			if( _InfoContainer.ContainsKey( heroID) == false) return false;
			Info info = _InfoContainer[heroID];
			for( int i=0; i< EQUIP_MAX; i++)
			{
				if( info._HeroData.Equip[i] == equipID)
					return info.canEnchantEquipment[i];
			}
			return false;
		}
		static public bool CanEnchantEquipment( int heroID)
		{
			if( _InfoContainer.ContainsKey( heroID) == false) return false;
			Info info = _InfoContainer[heroID];
			for( int i=0; i< EQUIP_MAX; i++)
				if( info.canEnchantEquipment[i] == true)
					return true;
			return false;
		}
		static public bool CanEquipPromotion( int heroID)
		{
			if( _InfoContainer.ContainsKey( heroID) == false) return false;
			Info info = _InfoContainer[heroID];
			for( int i=0; i< EQUIP_MAX; i++)
				if( info.canEquipPromotion == true)
					return true;
			return false;
		}
		static public bool CanAwake( int heroID)
		{
			if( _InfoContainer.ContainsKey( heroID) == false) return false;
			Info info = _InfoContainer[heroID];
			return info.canAwake;
		}

	}

}
