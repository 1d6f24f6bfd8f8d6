/*
 * Parses staff show definitions from the StaffShows array of a JSON text resource into a static
 * table keyed by StaffShowTypes, cleared on each load. Each YSStaffShowInfo values an owned show
 * by growing its price linearly with the seconds since purchase.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class YSStaffShowDataManager {
	public static Dictionary<StaffShowTypes, YSStaffShowInfo> m_staffShowInfoDict = new Dictionary<StaffShowTypes, YSStaffShowInfo>();

	public static void LoadDataFile(string dataFilePath) {
		TextAsset allDataText = (TextAsset)Resources.Load(dataFilePath);
		LoadData(allDataText.text);
	}

	public static void LoadData(string data) {
		m_staffShowInfoDict.Clear();

		var json = (Hashtable)YSMiniJSON.JsonDecode(data);
		var staffShows = (ArrayList)json["StaffShows"];
		for (int i = 0; i < staffShows.Count; ++i) {
			var staffShowInfo = new YSStaffShowInfo();
			var staffShowInfoHash = (Hashtable)staffShows[i];
			staffShowInfo.m_staffShowType = (StaffShowTypes)Enum.Parse(typeof(StaffShowTypes), staffShowInfoHash["StaffShowType"].ToString());
			staffShowInfo.m_price = long.Parse(staffShowInfoHash["Price"].ToString());
			// Both percentages are turned into fractions, so 5 is stored as 0.05.
			staffShowInfo.m_valueIncreaseRatePerSec = float.Parse(staffShowInfoHash["ValueIncreasePercentagePerSec"].ToString()) * 0.01f;
			staffShowInfo.m_additionalTapBonusRate = float.Parse(staffShowInfoHash["AdditionalTapBonusPercentage"].ToString()) * 0.01f;

			// A repeated show type keeps its first entry.
			if (m_staffShowInfoDict.ContainsKey(staffShowInfo.m_staffShowType)) continue;
			m_staffShowInfoDict.Add(staffShowInfo.m_staffShowType, staffShowInfo);
		}
	}

	/// <summary>
	/// Returns null when the type was not loaded.
	/// </summary>
	public static YSStaffShowInfo GetStaffShowInfo(StaffShowTypes staffShowType) {
		return m_staffShowInfoDict.ContainsKey(staffShowType) ? m_staffShowInfoDict[staffShowType] : null;
	}
}

public class YSStaffShowInfo {
    public StaffShowTypes m_staffShowType;
    public double m_price;
    public float m_valueIncreaseRatePerSec;
    public float m_additionalTapBonusRate;

    public long GetSellPrice(DateTime boughtTime) {
    	var timeSpan = DateTime.Now - boughtTime;
    	// Example: price 200, rate 0.05 and 30 seconds give 200 + 200 * 0.05 * 30 = 500; the span
    	// is measured from boughtTime to local DateTime.Now.
    	return (long)(this.m_price + this.m_price * m_valueIncreaseRatePerSec * timeSpan.TotalSeconds);
    }
}
