/*
 * Parses gear definitions from the Gears array of a JSON text resource into a static table keyed
 * by GearTypes, cleared on each load so the latest data replaces the old. Each YSGearInfo values
 * an owned gear by linear growth over the seconds since purchase.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class YSGearDataManager {
	public static Dictionary<GearTypes, YSGearInfo> m_gearInfoDict = new Dictionary<GearTypes, YSGearInfo>();

	public static void LoadDataFile(string dataFilePath)
	{
		TextAsset allDataText = (TextAsset)Resources.Load(dataFilePath);
		LoadData(allDataText.text);
	}

	public static void LoadData(string data) {
		m_gearInfoDict.Clear();

		var json = (Hashtable)YSMiniJSON.JsonDecode(data);
		var gears = (ArrayList)json["Gears"];
		for (int i = 0; i < gears.Count; ++i) {
			var gearInfo = new YSGearInfo();
			var gearInfoHash = (Hashtable)gears[i];
			gearInfo.m_gearType = (GearTypes)Enum.Parse(typeof(GearTypes), gearInfoHash["GearType"].ToString());
			gearInfo.m_unlockLevel = int.Parse(gearInfoHash["UnlockLevel"].ToString());
			gearInfo.m_price = long.Parse(gearInfoHash["Price"].ToString());
			// The percentage is stored as a fraction: 2 becomes 0.02.
			gearInfo.m_valueIncreaseRatePerSec = float.Parse(gearInfoHash["ValueIncreasePercentagePerSec"].ToString()) * 0.01f;

			// Duplicate gear types keep the first entry.
			if (m_gearInfoDict.ContainsKey(gearInfo.m_gearType)) continue;
			m_gearInfoDict.Add(gearInfo.m_gearType, gearInfo);
		}
	}

	public static YSGearInfo GetGearInfo(GearTypes carType) {
		return m_gearInfoDict.ContainsKey(carType) ? m_gearInfoDict[carType] : null;
	}
}

public class YSGearInfo {
	public GearTypes m_gearType;
	public int m_unlockLevel;
	public double m_price;
	public float m_valueIncreaseRatePerSec;

	public long GetSellPrice(DateTime boughtTime) {
		var timeSpan = DateTime.Now - boughtTime;
		// Example: price 500, rate 0.02 and 100 seconds give 500 + 500 * 0.02 * 100 = 1500.
		return (long)(this.m_price + this.m_price * m_valueIncreaseRatePerSec * timeSpan.TotalSeconds);
	}
}
