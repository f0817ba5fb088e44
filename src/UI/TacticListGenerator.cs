/*
 * Filters the tactic table for UI lists. All builds the starting list and drops hidden tactics
 * that are still locked, unless told to keep them. CanSummonTactic and OwnedTactic each pull a
 * subset out of a given list, and with removeList they also take those entries out of the caller's
 * list, so successive calls can split one list into groups.
 */
using System.Collections.Generic;
using ExcelData;
using NetCommon;

namespace UI {
	public static class TacticListGenerator {
		/// <summary>
		/// 전략 리스트 생성
		/// </summary>
		/// <param name="includeHidden">히든 전략 포함</param>
		public static List<Data_SkillTactic> All( bool includeHidden ) {
			List<Data_SkillTactic> array = new List<Data_SkillTactic>();

			var enumerator = DataManager.Data_SkillTactic.GetEnumerator();

			while ( enumerator.MoveNext() ) {
				Data_SkillTactic t = enumerator.Value as Data_SkillTactic;

				// The flag ends up true only for a hidden tactic that has no quest book or whose
				// quest book is not yet complete; a hidden tactic with a completed book is treated
				// like a visible one.
				bool include = t.IsHidden;

				if ( include ) {
					// 히든 잠금 해제 여부 확인
					Data_QuestBook book = DataManager.Data_QuestBookTargetID.Find( t.Id, false );
					if ( book != null ) {
						include = !NetDataContainer.UserInfo.Quest_List.IsComplete( book.Id );
					}
				}

				// With includeHidden true, every tactic is added.
				if ( !include || includeHidden ) {
					array.Add( t );
				}
			}

			return array;
		}

		/// <summary>
		/// 소환 가능한 전략 분류
		/// </summary>
		public static List<Data_SkillTactic> CanSummonTactic( List<Data_SkillTactic> list, bool removeList ) {
			List<Data_SkillTactic> array = new List<Data_SkillTactic>();

			// i advances only when the current entry stays in list; after Remove, the next entry
			// slides into index i.
			for ( int i = 0; i < list.Count; ) {
				Data_SkillTactic t = list[i];

				// 소유 분류 여부 확인
				TacticInfo info = NetDataContainer.GetTacticInfo( t.Id );
				// Owned tactics are skipped, so they never count as summonable.
				if ( info != null ) {
					++i;
					continue;
				}

				// 소환 재료 보유 여부 확인
				Data_SkillTactic excelTactic = DataManager.Data_SkillTactic.Find( t.Id );
				int count = NetDataContainer.GetItemCount( excelTactic.ItemID );

				// Example: with ItemCount 10 and 12 of the item held, the tactic is added.
				if ( count >= excelTactic.ItemCount ) {
					array.Add( t );

					if ( removeList ) {
						list.Remove( t );
						continue;
					}
				}

				++i;
			}

			return array;
		}

		/// <summary>
		/// 소유한 전략 분류
		/// </summary>
		public static List<Data_SkillTactic> OwnedTactic( List<Data_SkillTactic> list, bool removeList ) {
			List<Data_SkillTactic> array = new List<Data_SkillTactic>();

			for ( int i = 0; i < list.Count; ) {
				Data_SkillTactic t = list[i];

				// 소유 분류 여부 확인
				TacticInfo info = NetDataContainer.GetTacticInfo( t.Id );
				if ( info != null ) {
					array.Add( t );

					if ( removeList ) {
						list.Remove( t );
						continue;
					}
				}

				++i;
			}

			return array;
		}
	}
}
