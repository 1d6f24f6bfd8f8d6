/*
 * Parses item definitions from the Items array of a JSON text resource into a static table keyed
 * by ItemTypes, clearing it on each load. Unlike the percentage fields in the other managers,
 * EffectRate and EffectTime are stored exactly as written, with no scaling.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class YSItemDataManager {
    public static Dictionary<ItemTypes, YSItemInfo> m_itemInfoDict = new Dictionary<ItemTypes, YSItemInfo>();

	public static void LoadDataFile(string dataFilePath) {
		TextAsset allDataText = (TextAsset)Resources.Load(dataFilePath);
		LoadData(allDataText.text);
	}

	public static void LoadData(string data) {
		m_itemInfoDict.Clear();

		var json = (Hashtable)YSMiniJSON.JsonDecode(data);
		var items = (ArrayList)json["Items"];
		for (int i = 0; i < items.Count; ++i) {
			var itemInfo = new YSItemInfo();
			var itemInfoHash = (Hashtable)items[i];
			itemInfo.m_itemType = (ItemTypes)Enum.Parse(typeof(ItemTypes), itemInfoHash["ItemType"].ToString());
			itemInfo.m_effectRate = float.Parse(itemInfoHash["EffectRate"].ToString());
			itemInfo.m_effectTime = float.Parse(itemInfoHash["EffectTime"].ToString());
			// Price must be a whole number within int range, or parsing throws.
			itemInfo.m_price = int.Parse(itemInfoHash["Price"].ToString());

			// A repeated item type keeps its first entry, and lookups of absent types return null.
			if (m_itemInfoDict.ContainsKey(itemInfo.m_itemType)) continue;
			m_itemInfoDict.Add(itemInfo.m_itemType, itemInfo);
		}
	}

	public static YSItemInfo GetItemInfo(ItemTypes itemType) {
		return m_itemInfoDict.ContainsKey(itemType) ? m_itemInfoDict[itemType] : null;
	}
}

public class YSItemInfo {
	public ItemTypes m_itemType;
	public float m_effectRate;
	public float m_effectTime;
	public int m_price;
}
