namespace NetCommon
{
	/// <summary>
	/// 서버와 같이 쓰는 값. The kind of a treasure in Data_TreasureSetting; the treasure ids
	/// themselves are ExcelData.TreasureType.
	/// </summary>
	public static class DataDefine
	{
		public enum TreasureType
		{
			Normal,
			Premium,
		}
	}
}
