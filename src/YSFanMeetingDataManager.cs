/*
 * Loads fan meeting definitions and a shared base level-up price from a JSON text resource into
 * static state, and derives level-up prices from that base. LoadData clears the table, reads
 * BaseLevelUpPrice, then fills the table from the FanMeetings array, so a reload replaces
 * everything. Lookups return null for types not loaded.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class YSFanMeetingDataManager {
    public static Dictionary<FanMeetingTypes, YSFanMeetingInfo> m_fanMeetingInfoDict = new Dictionary<FanMeetingTypes, YSFanMeetingInfo>();
    public static int m_baseLevelUpPrice;

    public static void LoadDataFile(string dataFilePath) {
        TextAsset allDataText = (TextAsset)Resources.Load(dataFilePath);
        LoadData(allDataText.text);
    }

    public static void LoadData(string data) {
        m_fanMeetingInfoDict.Clear();

        var json = (Hashtable)YSMiniJSON.JsonDecode(data);
        m_baseLevelUpPrice = int.Parse(json["BaseLevelUpPrice"].ToString());
        var fanMeetings = (ArrayList)(json["FanMeetings"]);
        for (int i = 0; i < fanMeetings.Count; ++i) {
            var fanMeetingInfo = new YSFanMeetingInfo();
            var fanMeetingInfoHash = (Hashtable)fanMeetings[i];
            fanMeetingInfo.m_fanMeetingType = (FanMeetingTypes)Enum.Parse(typeof(FanMeetingTypes), fanMeetingInfoHash["FanMeetingType"].ToString());
            fanMeetingInfo.m_unlockLevel = int.Parse(fanMeetingInfoHash["UnlockLevel"].ToString());

            // A repeated fan meeting type keeps its first entry.
            if (m_fanMeetingInfoDict.ContainsKey(fanMeetingInfo.m_fanMeetingType)) continue;
            m_fanMeetingInfoDict.Add(fanMeetingInfo.m_fanMeetingType, fanMeetingInfo);
        }
    }

    public static YSFanMeetingInfo GetFanMeetingInfo(FanMeetingTypes fanMeetingType) {
        return m_fanMeetingInfoDict.ContainsKey(fanMeetingType) ? m_fanMeetingInfoDict[fanMeetingType] : null;
    }

	/// <summary>
	/// Each level multiplies the price by 1.5, truncating to a whole number at every step: base 100
	/// gives 100 at level 0, then 150, 225, and 337 at level 3.
	/// </summary>
	public static long GetLevelUpPrice(int level) {
		return RecursiveSumLevelUpPrice(level, m_baseLevelUpPrice);
	}

	private static long RecursiveSumLevelUpPrice(int level, long value) {
		if (level == 0) return value;
		// The multiply runs in float before the cast back to long.
		return RecursiveSumLevelUpPrice(level - 1, (long)(value * 1.5f));
	}
}

public class YSFanMeetingInfo {
    public FanMeetingTypes m_fanMeetingType;
    public int m_unlockLevel;
}
