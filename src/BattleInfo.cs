using System.Collections.Generic;
using ExcelData;

/// <summary>
/// State of one deck's battle: what to play (createInfo), the stage data it resolves to, and the
/// progress and rewards the states and the UI read. BattleManager fills it from the create info.
/// </summary>
public class BattleInfo
{
	/// <summary>
	/// What a deck plays. Callers keep the object and change it between stages.
	/// </summary>
	public class CreateInfo
	{
		public int deckID;
		public int indunID;
		public int stageID;
		public int randomSeed;
		public bool isCampMode;
		public bool isHellMode;
		public NetCommon.Hero_InfoList supportTeamInfo;

		public CreateInfo() { }
	}

	// Switches shared by every battle (tool, cheat and option UI).
	public static bool noDamageMode = false;
	public static bool autoModeUnitSkill = true;
	public static bool autoModeUserSkill = false;
	public static bool effectEnable = true;

	public CreateInfo createInfo;
	public Data_StageInstanceDungeon indunData;
	public Data_StageInfoBase stageData;
	public Data_StageMapSetting mapSetting;

	/// <summary>
	/// Index of the current wave; -1 until the first wave starts.
	/// </summary>
	public int waveCount = -1;
	public float battleTimer = 0f;
	public bool bossExist = false;

	public int _RewardCoinTotal = 0;
	public List<NetCommon.ItemInfo> _RewardItemList = new List<NetCommon.ItemInfo>();

	/// <summary>
	/// Number of waves in the stage; the last wave is WaveCountTotal - 1.
	/// </summary>
	public int WaveCountTotal
	{
		get { return stageData == null ? 0 : stageData.MaxWave; }
	}

	/// <summary>
	/// Looks up the stage rows for createInfo and starts the stage over: no wave, timer at 0.
	/// Rewards stay; PlayStage clears them.
	/// </summary>
	public void Set(CreateInfo info)
	{
		createInfo = info;
		indunData = DataManager.Data_StageInstanceDungeon.Find(info.indunID);

		TwoKey key = new TwoKey(info.indunID, info.stageID);
		// The hell row only for a stage played in hell mode: a camp keeps the flag of the deck's
		// last battle, and its dungeon (e.g. farming) may have no hell rows.
		if (info.isHellMode && !info.isCampMode)
			stageData = DataManager.Data_StageInfo_NormalHell.Find(key);
		else
			stageData = DataManager.GetStageInfo<Data_StageInfoBase>(key);

		mapSetting = stageData == null ? null : DataManager.Data_MapSetting.Find(stageData.Map_Setting);

		waveCount = -1;
		battleTimer = 0f;
		bossExist = false;
	}
}
