using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class YSItemDataManager {
    public static Dictionary<ItemTypes, YSItemInfo> m_buildingInfoDict = new Dictionary<ItemTypes, YSItemInfo>();

	public static void LoadDataFile(string dataFilePath) {
		TextAsset allDataText = (TextAsset)Resources.Load(dataFilePath);
		LoadData(allDataText.text);
	}

	public static void LoadData(string data) {
		m_buildingInfoDict.Clear();

		var json = (Hashtable)YSMiniJSON.JsonDecode(data);
		var buildings = (ArrayList)json["Items"];
		for (int i = 0; i < buildings.Count; ++i) {
			var buildingInfo = new YSItemInfo();
			var buildingInfoHash = (Hashtable)buildings[i];
			buildingInfo.m_itemType = (ItemTypes)Enum.Parse(typeof(ItemTypes), buildingInfoHash["ItemType"].ToString());
			// EffectRate is stored as given, with no scaling by 0.01, unlike the percentage fields
			// in the other tables.
			buildingInfo.m_effectRate = float.Parse(buildingInfoHash["EffectRate"].ToString());
			buildingInfo.m_effectTime = float.Parse(buildingInfoHash["EffectTime"].ToString());
			// The price is parsed as int, so a value outside the int range throws.
			buildingInfo.m_price = int.Parse(buildingInfoHash["Price"].ToString());

			// On a duplicate item type the first entry wins.
			if (m_buildingInfoDict.ContainsKey(buildingInfo.m_itemType)) continue;
			m_buildingInfoDict.Add(buildingInfo.m_itemType, buildingInfo);
		}
	}

	/// <summary>
	/// Returns null when the item type is absent.
	/// </summary>
	public static YSItemInfo GetItemInfo(ItemTypes supporterType) {
		return m_buildingInfoDict.ContainsKey(supporterType) ? m_buildingInfoDict[supporterType] : null;
	}
}

public class YSItemInfo {
	public ItemTypes m_itemType;
	public float m_effectRate;
	public float m_effectTime;
	public int m_price;
}
