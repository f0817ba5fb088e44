/*
 * Holds the option and user-info objects in static fields and moves them through LocalSaveSystem,
 * with each class stored under the ID in its LocalSaveID attribute.
 */
#region / System Method with ==================================================================
using Newtonsoft.Json;
#endregion

public static class LocalSave
{
	public static Option OptionData = new Option();
	public static UserInfo UserInfoData = new UserInfo();

	public static void Save()
	{
		LocalSaveSystem.Save(OptionData);
		LocalSaveSystem.Save(UserInfoData);
	}

	/// <summary>
	/// A null result from LocalSaveSystem is replaced by a default instance that is saved at once,
	/// so neither field is null after Load.
	/// </summary>
	public static void Load()
	{
		OptionData = LocalSaveSystem.Load<Option>();
		if (OptionData == null)
		{
			LocalSaveSystem.Save(OptionData = new Option());
		}

		UserInfoData = LocalSaveSystem.Load<UserInfo>();
		if (UserInfoData == null)
		{
			LocalSaveSystem.Save(UserInfoData = new UserInfo());
		}
	}

	[LocalSaveID("Option")]
	public class Option
	{
		public bool BGM = true;
		public bool SFX = true;

		// 알림
		public bool Push_HpPotion = true;
		public bool Push_Farming = true;
		public bool Push_Hero_Rebirth = true;
		public bool Push_Event_Alarm = true;
		public bool Push_Tactic_Research = true;
	}

	[LocalSaveID("UserInfo")]
	public class UserInfo
	{
		public bool readTermsAndConditions;
		public int BuildVersion = -1;
	}
}
