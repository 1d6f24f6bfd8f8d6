/*
 * Parses studio definitions from the Studios array of a JSON text resource into a static table
 * keyed by StudioTypes, cleared on each load so a reload replaces it. Lookups return null for
 * studio types not loaded.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class YSStudioDataManager {
    public static Dictionary<StudioTypes, YSStudioInfo> m_studioInfoDict = new Dictionary<StudioTypes, YSStudioInfo>();
	
	public static void LoadDataFile(string dataFilePath)
	{
		TextAsset allDataText = (TextAsset)Resources.Load(dataFilePath);
		LoadData(allDataText.text);
	}

	public static void LoadData(string data) {
		m_studioInfoDict.Clear();

		var json = (Hashtable)YSMiniJSON.JsonDecode(data);
		var studios = (ArrayList)json["Studios"];
		for (int i = 0; i < studios.Count; ++i) {
			var studioInfo = new YSStudioInfo();
			var studioInfoHash = (Hashtable)studios[i];
			studioInfo.m_studioType = (StudioTypes)Enum.Parse(typeof(StudioTypes), studioInfoHash["StudioType"].ToString());
			studioInfo.m_unlockLevel = int.Parse(studioInfoHash["UnlockLevel"].ToString());
			// BuyPrice is parsed as a long, so it must be a whole number, and is then stored in
			// the double field.
			studioInfo.m_buyPrice = long.Parse(studioInfoHash["BuyPrice"].ToString());
			studioInfo.m_baseEarningPerSec = long.Parse(studioInfoHash["BaseEarningPerSec"].ToString());
			
			// A repeated studio type keeps its first entry.
			if (m_studioInfoDict.ContainsKey(studioInfo.m_studioType)) continue;
            m_studioInfoDict.Add(studioInfo.m_studioType, studioInfo);
		}
	}

	public static YSStudioInfo GetStudioInfo(StudioTypes studioType) {
        return m_studioInfoDict.ContainsKey(studioType) ? m_studioInfoDict[studioType] : null;
	}
}

public class YSStudioInfo {
    public StudioTypes m_studioType;
    public int m_unlockLevel;
    public double m_buyPrice;
    public long m_baseEarningPerSec;

    /// <summary>
    /// Earning is the loaded base, with no level scaling.
    /// </summary>
    public long GetEarningPerSec() {
        return m_baseEarningPerSec;
    }
}
