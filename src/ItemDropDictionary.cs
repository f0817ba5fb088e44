/*
 * Answers which dungeons and stages reward a given item. It scans the normal stage data once per
 * item id and caches the result for later calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ExcelData;
using NetCommon;
using InGame;
using UI;

public static class ItemDropDictionary
{
	// <아이템, <인던, <스테이지>>>
	static private Dictionary<int, Dictionary<int, HashSet<int>>>	_itemDic = new Dictionary<int, Dictionary<int, HashSet<int>>>();

	// <인던, <스테이지>>
	static public Dictionary<int, HashSet<int>> FindItemDropIndun( int itemID)
	{
		// The cache is filled once per item id and is never cleared.
		if( _itemDic.ContainsKey( itemID))
			return _itemDic[itemID];

		return CreateDropInfo( itemID);
	}

	static private Dictionary<int, HashSet<int>> CreateDropInfo( int itemID)
	{
		Dictionary<int, HashSet<int>> indunList = new Dictionary<int, HashSet<int>>();

		createDropInfo( ref indunList, itemID, DataManager.Data_StageInfo_Normal.GetEnumerator());

		_itemDic.Add( itemID, indunList);
		return indunList;
	}

	static private Dictionary<int, HashSet<int>> createDropInfo( ref Dictionary<int, HashSet<int>> indunList, int itemID, IDictionaryEnumerator i_stage)
	{
		while( i_stage.MoveNext())
		{
			Data_StageInfoBase stage = i_stage.Value as Data_StageInfoBase;

			Data_StageItemReward itemReward = DataManager.Data_StageItemReward.Find(stage.Complete_ItemReward);
			if( itemReward == null)
				continue;

			// Every stage with a valid reward entry adds its dungeon as a key, even when the item
			// is not among its rewards, so callers can see dungeons mapped to empty sets.
			if( false == indunList.ContainsKey( stage.IndunId))
				indunList.Add( stage.IndunId, new HashSet<int>());

			// Only the first ItemCount entries of Item are checked, and the scan stops at the
			// first match.
			for( int i=0; i<itemReward.ItemCount; i++)
			{
				if( itemID == itemReward.Item[i])
				{
					if( false == indunList[stage.IndunId].Contains( stage.StageId))
						indunList[stage.IndunId].Add( stage.StageId);
					break;
				}
			}
		}

		return indunList;
	}
}
