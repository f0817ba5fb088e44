/*
 * Builds the data behind stat tooltips: localized stat names, lists of tooltip types parsed from
 * table strings, and TooltipData rows that pair a first value (value1) with a compared value
 * (value2). Each table class first picks the tooltip types to show, then computes one or two
 * StatArray snapshots and reads every type from them through its own GetValue switch. Awaken runes
 * fill only value1. Equipment compares the current stats with the same or the next enchant grade.
 * Heroes compare current stats without equipment, against the previous reincarnation, or against
 * the next level. A positive count caps how many rows come back, and zero or less means no cap.
 */
using System;
using System.Collections.Generic;
using ExcelData;
using NetCommon;

/// <summary>
/// One tooltip row holds the type shown and up to two numbers; value2 stays 0 where only one
/// snapshot is read, as in TooltipAwakenRuneTable.
/// </summary>
public class TooltipData {
	public TooltipType type;
	public float value1;
	public float value2;
	public bool displayValue = true;
}

namespace UI {
	public static class Tooltip {
		/// <summary>
		/// Maps each type to its string-table key and returns the text from DataManager.GetString;
		/// a type not listed in the switch passes string.Empty as the key.
		/// </summary>
		public static string GetStatName(TooltipType type) {
			string dataId = string.Empty;

			switch (type) {
			case TooltipType.BattlePower: dataId = "IDS_HERO_Stat_Text_0"; break;

			case TooltipType.GRO_SPEED: dataId = "IDS_HERO_Stat_Text_1"; break;
			case TooltipType.GRO_POWER: dataId = "IDS_HERO_Stat_Text_2"; break;
			case TooltipType.GRO_DEFENCE: dataId = "IDS_HERO_Stat_Text_3"; break;
			case TooltipType.GRO_LUCK: dataId = "IDS_HERO_Stat_Text_4"; break;
			case TooltipType.GRO_MAGIC: dataId = "IDS_HERO_Stat_Text_5"; break;

			case TooltipType.SPEED: dataId = "IDS_HERO_Stat_Text_6"; break;
			case TooltipType.POWER: dataId = "IDS_HERO_Stat_Text_7"; break;
			case TooltipType.DEFENCE: dataId = "IDS_HERO_Stat_Text_8"; break;
			case TooltipType.LUCK: dataId = "IDS_HERO_Stat_Text_9"; break;
			case TooltipType.MAGIC: dataId = "IDS_HERO_Stat_Text_10"; break;
			case TooltipType.HP: dataId = "IDS_HERO_Stat_Text_11"; break;
			case TooltipType.PSD: dataId = "IDS_HERO_Stat_Text_12"; break;
			case TooltipType.MGD: dataId = "IDS_HERO_Stat_Text_13"; break;
			case TooltipType.ARM: dataId = "IDS_HERO_Stat_Text_14"; break;
			case TooltipType.MGR: dataId = "IDS_HERO_Stat_Text_15"; break;
			case TooltipType.CRI: dataId = "IDS_HERO_Stat_Text_16"; break;
			case TooltipType.HPR: dataId = "IDS_HERO_Stat_Text_17"; break;
			case TooltipType.ATTD: dataId = "IDS_HERO_Stat_Text_18"; break;
			case TooltipType.ACT: dataId = "IDS_HERO_Stat_Text_19"; break;
			case TooltipType.MS: dataId = "IDS_HERO_Stat_Text_20"; break;
			case TooltipType.RGT: dataId = "IDS_HERO_Stat_Text_21"; break;
			case TooltipType.IDR: dataId = "IDS_HERO_Stat_Text_37"; break;

			case TooltipType.Damage: dataId = "IDS_HERO_Stat_Text_22"; break;
			case TooltipType.Cooltime: dataId = "IDS_HERO_Stat_Text_23"; break;
			case TooltipType.HpHeal: dataId = "IDS_HERO_Stat_Text_24"; break;
			case TooltipType.CooltimeReduce: dataId = "IDS_HERO_Stat_Text_25"; break;
			case TooltipType.Restraint: dataId = "IDS_HERO_Stat_Text_26"; break;
			case TooltipType.Stun: dataId = "IDS_HERO_Stat_Text_27"; break;
			case TooltipType.AirBorne: dataId = "IDS_HERO_Stat_Text_28"; break;
			case TooltipType.Silence: dataId = "IDS_HERO_Stat_Text_29"; break;
			case TooltipType.BossAurora: dataId = "IDS_HERO_Stat_Text_30"; break;
			case TooltipType.PhysicImmune: dataId = "IDS_HERO_Stat_Text_31"; break;
			case TooltipType.MagicImmune: dataId = "IDS_HERO_Stat_Text_32"; break;
			case TooltipType.Invincible: dataId = "IDS_HERO_Stat_Text_33"; break;
			case TooltipType.Confuse: dataId = "IDS_HERO_Stat_Text_34"; break;
			case TooltipType.Terror: dataId = "IDS_HERO_Stat_Text_35"; break;
			case TooltipType.Provoke: dataId = "IDS_HERO_Stat_Text_36"; break;
			}

			return DataManager.GetString(dataId);
		}

		/// <summary>
		/// 문자열을 ','를 기준으로 분리해 목록 생성
		/// </summary>
		public static List<TooltipType> GetTooltipTypeList(string str) {
			List<TooltipType> list = new List<TooltipType>();

			// Splits on ',' only and keeps order and duplicates, so "HP,SPEED" gives [HP, SPEED].
			// Enum.Parse is case-sensitive and throws for any piece that names no TooltipType
			// member, including the empty piece produced by an empty string or a trailing comma.
			string[] split = str.Split(new char[] { ',' });
			for (int i = 0; i < split.Length; i++) {
				TooltipType t = (TooltipType)Enum.Parse(typeof(TooltipType), split[i]);
				list.Add(t);
			}

			return list;
		}
	}

	public static class TooltipAwakenRuneTable {
		/// <summary>
		/// Sums the stats from the hero's awaken runes and lists every nonzero one in StatType
		/// order, filling only value1.
		/// </summary>
		public static List<TooltipData> Stat(HeroInfo info, int count) {
			StatArray stat = AwakenRuneStat.GetStat(info.RuneSNList, NetDataContainer.Item_InfoList, true);
			List<TooltipData> runeData = new List<TooltipData>();

			// Indices 0 to 21 are cast to StatType; TooltipEquipment.GetEnchantTooltip scans the
			// same 22-stat range.
			for (int i = 0; i < 22; i++) {
				if (stat.stat[i] == 0) {
					continue;
				}

				TooltipData data = new TooltipData();
				// The conversion goes by name: the StatType name must match a TooltipType member
				// exactly, or Enum.Parse throws.
				data.type = (TooltipType)Enum.Parse(typeof(TooltipType), ((StatType)i).ToString());
				data.value1 = GetValue(stat, data.type);
				runeData.Add(data);

				// Example: count 3 with five nonzero rune stats returns the first three; count 0
				// returns all five.
				if (count > 0 && runeData.Count >= count) {
					break;
				}
			}

			return runeData;
		}

		/// <summary>
		/// BattlePower is derived from the whole array through NetCommon.Stat.CalcBattlePower, and
		/// each stat type reads its own StatType slot. Effect types such as Stun or Provoke return
		/// 0, as does any type not named in the switch.
		/// </summary>
		static float GetValue(StatArray heroStat, TooltipType type) {
			float value = 0f;

			switch (type) {
			case TooltipType.BattlePower: value = NetCommon.Stat.CalcBattlePower(heroStat); break;

			case TooltipType.GRO_DEFENCE: value = heroStat[StatType.GRO_DEFENCE]; break;
			case TooltipType.GRO_LUCK: value = heroStat[StatType.GRO_LUCK]; break;
			case TooltipType.GRO_MAGIC: value = heroStat[StatType.GRO_MAGIC]; break;
			case TooltipType.GRO_POWER: value = heroStat[StatType.GRO_POWER]; break;
			case TooltipType.GRO_SPEED: value = heroStat[StatType.GRO_SPEED]; break;

			case TooltipType.DEFENCE: value = heroStat[StatType.DEFENCE]; break;
			case TooltipType.LUCK: value = heroStat[StatType.LUCK]; break;
			case TooltipType.MAGIC: value = heroStat[StatType.MAGIC]; break;
			case TooltipType.POWER: value = heroStat[StatType.POWER]; break;
			case TooltipType.SPEED: value = heroStat[StatType.SPEED]; break;

			case TooltipType.PSD: value = heroStat[StatType.PSD]; break;
			case TooltipType.ARM: value = heroStat[StatType.ARM]; break;
			case TooltipType.MGD: value = heroStat[StatType.MGD]; break;
			case TooltipType.MGR: value = heroStat[StatType.MGR]; break;
			case TooltipType.HP: value = heroStat[StatType.HP]; break;
			case TooltipType.CRI: value = heroStat[StatType.CRI]; break;
			case TooltipType.HPR: value = heroStat[StatType.HPR]; break;
			case TooltipType.ATTD: value = heroStat[StatType.ATTD]; break;
			case TooltipType.ACT: value = heroStat[StatType.ACT]; break;
			case TooltipType.MS: value = heroStat[StatType.MS]; break;
			case TooltipType.RGT: value = heroStat[StatType.RGT]; break;
			case TooltipType.IDR: value = heroStat[StatType.IDR]; break;
			case TooltipType.Damage:
			case TooltipType.Cooltime:
			case TooltipType.HpHeal:
			case TooltipType.CooltimeReduce:
			case TooltipType.Restraint:
			case TooltipType.Stun:
			case TooltipType.AirBorne:
			case TooltipType.Silence:
			case TooltipType.BossAurora:
			case TooltipType.PhysicImmune:
			case TooltipType.MagicImmune:
			case TooltipType.Invincible:
			case TooltipType.Confuse:
			case TooltipType.Terror:
			case TooltipType.Provoke:
				value = 0f;
				break;
			}

			return value;
		}
	}

	public static class TooltipEquipment {
		/// <summary>
		/// value1 comes from the item's current state through EquipmentStat.GetStat(info), and
		/// value2 from its ID at its current EnchantGrade, so the two are read through different
		/// overloads.
		/// </summary>
		public static List<TooltipData> Stat(EquipInfo info, int count) {
			List<TooltipType> tooltipType = GetEnchantTooltip(info.ID, count);
			return Calculate(info, count, info.EnchantGrade, tooltipType);
		}

		/// <summary>
		/// Gives the same rows as Stat, but value2 is computed at EnchantGrade + 1 to preview the
		/// next enchant.
		/// </summary>
		public static List<TooltipData> Enchant(EquipInfo info, int count) {
			List<TooltipType> tooltipType = GetEnchantTooltip(info.ID, count);
			return Calculate(info, count, info.EnchantGrade + 1, tooltipType);
		}

		/// <summary>
		/// Builds one row per type in the given order, and enchant2 affects only the second
		/// snapshot. count is applied again here after GetEnchantTooltip has already capped the
		/// list with the same value, so the length does not change.
		/// </summary>
		static List<TooltipData> Calculate(EquipInfo info, int count, int enchant2, List<TooltipType> tooltipType) {
			StatArray heroStat1 = EquipmentStat.GetStat(info);
			StatArray heroStat2 = EquipmentStat.GetStat(info.ID, enchant2);
			List<TooltipData> removedData = new List<TooltipData>();

			for (int i = 0; i < tooltipType.Count; i++) {
				TooltipData data = new TooltipData();
				data.type = tooltipType[i];
				data.value1 = GetValue(heroStat1, tooltipType[i]);
				data.value2 = GetValue(heroStat2, tooltipType[i]);
				removedData.Add(data);

				if (count > 0 && removedData.Count >= count) {
					break;
				}
			}

			return removedData;
		}

		static List<TooltipType> GetEnchantTooltip(int id, int count) {
			List<TooltipType> tooltipList = new List<TooltipType>();

			// The types shown come from the grade 1 row of the enchant table for this ID, whatever
			// the item's current grade, so a stat that is zero at grade 1 gets no row.
			Data_EnchantEquipment table = DataManager.Data_EnchantEquipment.Find(new TwoKey(id, 1));
			// Reset fills a fresh StatArray from the table row, and its nonzero slots decide which
			// stats become tooltip rows.
			StatArray heroStat = new StatArray();
			heroStat.Reset(table);

			for (int i = 0, statTypeCount = 22; i < statTypeCount; i++) {
				StatType statType = (StatType)i;
				if (heroStat[statType] != 0) {
					// 툴팁 추가
					tooltipList.Add((TooltipType)Enum.Parse(typeof(TooltipType), statType.ToString()));

					// 툴팁 개수 조절
					if (count > 0 && tooltipList.Count >= count) {
						// Example: count 2 with four nonzero stats keeps the first two in StatType
						// order.
						break;
					}
				}
			}

			return tooltipList;
		}

		/// <summary>
		/// Resolves a hero's tooltip types by finding the hero row, following its Tooltip key into
		/// Data_Tooltip, then parsing that row's comma list with Tooltip.GetTooltipTypeList;
		/// TooltipHero.GetTooltip does the same.
		/// </summary>
		static List<TooltipType> GetHeroTooltip(int id) {
			Data_UnitHero UnitHero = DataManager.Data_UnitHero.Find(id);
			Data_Tooltip tooltip = DataManager.Data_Tooltip.Find(UnitHero.Tooltip);
			return Tooltip.GetTooltipTypeList(tooltip.TooltipList);
		}

		/// <summary>
		/// Uses the same mapping as the rune version: BattlePower comes through CalcBattlePower,
		/// stat types read their slot, and effect types and unlisted types give 0.
		/// </summary>
		static float GetValue(StatArray heroStat, TooltipType type) {
			float value = 0f;

			switch (type) {
			case TooltipType.BattlePower: value = NetCommon.Stat.CalcBattlePower(heroStat); break;
			case TooltipType.GRO_SPEED: value = heroStat[StatType.GRO_SPEED]; break;
			case TooltipType.GRO_POWER: value = heroStat[StatType.GRO_POWER]; break;
			case TooltipType.GRO_DEFENCE: value = heroStat[StatType.GRO_DEFENCE]; break;
			case TooltipType.GRO_LUCK: value = heroStat[StatType.GRO_LUCK]; break;
			case TooltipType.GRO_MAGIC: value = heroStat[StatType.GRO_MAGIC]; break;

			case TooltipType.SPEED: value = heroStat[StatType.SPEED]; break;
			case TooltipType.POWER: value = heroStat[StatType.POWER]; break;
			case TooltipType.DEFENCE: value = heroStat[StatType.DEFENCE]; break;
			case TooltipType.LUCK: value = heroStat[StatType.LUCK]; break;
			case TooltipType.MAGIC: value = heroStat[StatType.MAGIC]; break;

			case TooltipType.PSD: value = heroStat[StatType.PSD]; break;
			case TooltipType.ARM: value = heroStat[StatType.ARM]; break;
			case TooltipType.MGD: value = heroStat[StatType.MGD]; break;
			case TooltipType.MGR: value = heroStat[StatType.MGR]; break;
			case TooltipType.HP: value = heroStat[StatType.HP]; break;
			case TooltipType.CRI: value = heroStat[StatType.CRI]; break;
			case TooltipType.HPR: value = heroStat[StatType.HPR]; break;
			case TooltipType.ATTD: value = heroStat[StatType.ATTD]; break;
			case TooltipType.ACT: value = heroStat[StatType.ACT]; break;
			case TooltipType.MS: value = heroStat[StatType.MS]; break;
			case TooltipType.RGT: value = heroStat[StatType.RGT]; break;
			case TooltipType.IDR: value = heroStat[StatType.IDR]; break;
			case TooltipType.Damage:
			case TooltipType.Cooltime:
			case TooltipType.HpHeal:
			case TooltipType.CooltimeReduce:
			case TooltipType.Restraint:
			case TooltipType.Stun:
			case TooltipType.AirBorne:
			case TooltipType.Silence:
			case TooltipType.BossAurora:
			case TooltipType.PhysicImmune:
			case TooltipType.MagicImmune:
			case TooltipType.Invincible:
			case TooltipType.Confuse:
			case TooltipType.Terror:
			case TooltipType.Provoke:
				value = 0f;
				break;
			}

			return value;
		}
	}

	public static class TooltipHero {
		/// <summary>
		/// Both snapshots use the same level, reincarnation, passives and runes; only the second
		/// leaves equipment out (equip2 false), so value1 is the stat with equipment and value2 the
		/// stat without it.
		/// </summary>
		public static Dictionary<TooltipType, TooltipData> Stat(HeroInfo info, int count) {
			return Calculate(info, count, info.LV, info.LV, info.Reincarnation, info.Reincarnation, info.ReincarnationPassiveSkill.ToArray(), info.ReincarnationPassiveSkill.ToArray(), info.RuneSNList, info.RuneSNList, true, false, GetTooltip(info.ID));
		}

		/// <summary>
		/// Compares the previous reincarnation (value1) with the current one (value2), with
		/// equipment on both sides; for example, Reincarnation 3 compares 2 with 3.
		/// </summary>
		public static Dictionary<TooltipType, TooltipData> Reincarnation(HeroInfo info, int count) {
			return Calculate(info, count, info.LV, info.LV, info.Reincarnation - 1, info.Reincarnation, info.ReincarnationPassiveSkill.ToArray(), info.ReincarnationPassiveSkill.ToArray(), info.RuneSNList, info.RuneSNList, true, true, GetTooltip(info.ID));
		}

		/// <summary>
		/// Compares the current level (value1) with the next one (value2), for example LV 10
		/// against 11, with equipment on both sides.
		/// </summary>
		public static Dictionary<TooltipType, TooltipData> LevelUp(HeroInfo info, int count) {
			return Calculate(info, count, info.LV, info.LV + 1, info.Reincarnation, info.Reincarnation, info.ReincarnationPassiveSkill.ToArray(), info.ReincarnationPassiveSkill.ToArray(), info.RuneSNList, info.RuneSNList, true, true, GetTooltip(info.ID));
		}

		/// <summary>
		/// The hero's equipment data is looked up once and shared by both snapshots; equip1 and
		/// equip2 decide whether each snapshot gets that array or null.
		/// </summary>
		static Dictionary<TooltipType, TooltipData> Calculate(HeroInfo info, int count, int lv1, int lv2, int enchant1, int enchant2, int[] passive1, int[] passive2, long[] runeSnList1, long[] runeSnList2, bool equip1, bool equip2, List<TooltipType> tooltipType) {
			Data_EnchantEquipment[] equips = HeroStat.GetHeroEquipmentsData(info.EquipInfoList.ToArray());
			Item_InfoList itemInfoList = NetDataContainer.Item_InfoList;

			// The enchant1 and enchant2 values, which carry the reincarnation counts from the
			// public methods, go into the same argument position of HeroStat.GetHeroStat.
			StatArray heroStat1 = HeroStat.GetHeroStat(info.ID, lv1, enchant1, passive1, equip1 ? equips : null, runeSnList1, itemInfoList, true);
			StatArray heroStat2 = HeroStat.GetHeroStat(info.ID, lv2, enchant2, passive2, equip2 ? equips : null, runeSnList2, itemInfoList, true);
			Dictionary<TooltipType, TooltipData> data = new Dictionary<TooltipType, TooltipData>();

			for (int i = 0; i < tooltipType.Count; i++) {
				TooltipData t = new TooltipData();
				t.type = tooltipType[i];
				t.value1 = GetValue(heroStat1, tooltipType[i]);
				t.value2 = GetValue(heroStat2, tooltipType[i]);
				// Dictionary.Add throws ArgumentException if the hero's tooltip list names the
				// same type twice, so each type may appear only once there.
				data.Add(t.type, t);

				// As in the other tables, a positive count stops the loop once that many entries
				// exist.
				if (count > 0 && data.Count >= count) {
					break;
				}
			}

			return data;
		}

		/// <summary>
		/// The hero's tooltip types and their order come from its Data_Tooltip row.
		/// </summary>
		static List<TooltipType> GetTooltip(int id) {
			Data_UnitHero UnitHero = DataManager.Data_UnitHero.Find(id);
			Data_Tooltip tooltip = DataManager.Data_Tooltip.Find(UnitHero.Tooltip);
			return Tooltip.GetTooltipTypeList(tooltip.TooltipList);
		}

		/// <summary>
		/// Uses the same mapping as the other tables: BattlePower comes from the whole snapshot,
		/// stat types read their slot, and effect and unlisted types yield 0.
		/// </summary>
		static float GetValue(StatArray heroStat, TooltipType type) {
			float value = 0f;

			switch (type) {
			case TooltipType.BattlePower: value = NetCommon.Stat.CalcBattlePower(heroStat); break;

			case TooltipType.GRO_DEFENCE: value = heroStat[StatType.GRO_DEFENCE]; break;
			case TooltipType.GRO_LUCK: value = heroStat[StatType.GRO_LUCK]; break;
			case TooltipType.GRO_MAGIC: value = heroStat[StatType.GRO_MAGIC]; break;
			case TooltipType.GRO_POWER: value = heroStat[StatType.GRO_POWER]; break;
			case TooltipType.GRO_SPEED: value = heroStat[StatType.GRO_SPEED]; break;

			case TooltipType.DEFENCE: value = heroStat[StatType.DEFENCE]; break;
			case TooltipType.LUCK: value = heroStat[StatType.LUCK]; break;
			case TooltipType.MAGIC: value = heroStat[StatType.MAGIC]; break;
			case TooltipType.POWER: value = heroStat[StatType.POWER]; break;
			case TooltipType.SPEED: value = heroStat[StatType.SPEED]; break;

			case TooltipType.PSD: value = heroStat[StatType.PSD]; break;
			case TooltipType.ARM: value = heroStat[StatType.ARM]; break;
			case TooltipType.MGD: value = heroStat[StatType.MGD]; break;
			case TooltipType.MGR: value = heroStat[StatType.MGR]; break;
			case TooltipType.HP: value = heroStat[StatType.HP]; break;
			case TooltipType.CRI: value = heroStat[StatType.CRI]; break;
			case TooltipType.HPR: value = heroStat[StatType.HPR]; break;
			case TooltipType.ATTD: value = heroStat[StatType.ATTD]; break;
			case TooltipType.ACT: value = heroStat[StatType.ACT]; break;
			case TooltipType.MS: value = heroStat[StatType.MS]; break;
			case TooltipType.RGT: value = heroStat[StatType.RGT]; break;
			case TooltipType.IDR: value = heroStat[StatType.IDR]; break;

			case TooltipType.Damage:
			case TooltipType.Cooltime:
			case TooltipType.HpHeal:
			case TooltipType.CooltimeReduce:
			case TooltipType.Restraint:
			case TooltipType.Stun:
			case TooltipType.AirBorne:
			case TooltipType.Silence:
			case TooltipType.BossAurora:
			case TooltipType.PhysicImmune:
			case TooltipType.MagicImmune:
			case TooltipType.Invincible:
			case TooltipType.Confuse:
			case TooltipType.Terror:
			case TooltipType.Provoke:
				value = 0f;
				break;
			}

			return value;
		}
	}
}
