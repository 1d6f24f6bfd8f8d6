/*
 * Parses supporter definitions from the Supporters array of a JSON text resource into a static
 * table keyed by SupporterTypes, cleared on each load. Each YSSupporterInfo derives earning per
 * second and level-up price from its loaded base values and a level.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class YSSupporterDataManager {
    public static Dictionary<SupporterTypes, YSSupporterInfo> m_supporterInfoDict = new Dictionary<SupporterTypes, YSSupporterInfo>();

	public static void LoadDataFile(string dataFilePath)
	{
		TextAsset allDataText = (TextAsset)Resources.Load(dataFilePath);
		LoadData(allDataText.text);
	}

	public static void LoadData(string data) {
		m_supporterInfoDict.Clear();

		var json = (Hashtable)YSMiniJSON.JsonDecode(data);
		var supporters = (ArrayList)json["Supporters"];
		for (int i = 0; i < supporters.Count; ++i) {
			var supporterInfo = new YSSupporterInfo();
			var supporterInfoHash = (Hashtable)supporters[i];
			supporterInfo.m_supporterType = (SupporterTypes)Enum.Parse(typeof(SupporterTypes), supporterInfoHash["SupporterType"].ToString());
			supporterInfo.m_buyPrice = long.Parse(supporterInfoHash["BuyPrice"].ToString());
			supporterInfo.m_baseLevelUpPrice = long.Parse(supporterInfoHash["BaseLevelUpPrice"].ToString());
			supporterInfo.m_baseEarning = long.Parse(supporterInfoHash["BaseEarningPerSec"].ToString());
			// The tap bonus percentage becomes a fraction: 10 is stored as 0.1.
			supporterInfo.m_additionalTapBonusRate = float.Parse(supporterInfoHash["AdditionalTapBonusPercentage"].ToString()) * 0.01f;
			
			// A repeated supporter type keeps its first entry.
			if (m_supporterInfoDict.ContainsKey(supporterInfo.m_supporterType)) continue;
			m_supporterInfoDict.Add(supporterInfo.m_supporterType, supporterInfo);
		}
	}

	public static YSSupporterInfo GetSupporterInfo(SupporterTypes supporterType) {
		return m_supporterInfoDict.ContainsKey(supporterType) ? m_supporterInfoDict[supporterType] : null;
	}
}

public class YSSupporterInfo {
    public SupporterTypes m_supporterType;
    public long m_buyPrice;
    public long m_baseLevelUpPrice;
    public long m_baseEarning;
    public float m_additionalTapBonusRate;

    /// <summary>
    /// Earning grows linearly as base times level plus one, so base 5 at level 3 earns 20.
    /// </summary>
    public long GetEarningPerSec(int level) {
    	return m_baseEarning + m_baseEarning * level;
    }

    public long GetLevelUpPrice(int level) {
    	return RecursiveSumLevelUpPrice(level, m_baseLevelUpPrice);
	}

	/// <summary>
	/// Counts down from level, at each step adding value times (0.02 * level + 0.00021 * (level -
	/// 1) * level), truncated; base 1000 at level 2 adds 40 to reach 1040, then 20 at level 1 to
	/// reach 1060.
	/// </summary>
	private long RecursiveSumLevelUpPrice(int level, long value) {
        if(level == 0) return value;
		return RecursiveSumLevelUpPrice(level - 1, value + (long)(value * (0.02f * level + 0.00021f * ((level - 1) * level))));
	}
}
