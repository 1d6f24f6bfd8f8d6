/*
 * Parses channel definitions from the Channels array of a JSON text resource into a static table
 * keyed by ChannelTypes, and answers lookups from it. LoadDataFile loads the resource and passes
 * its text to LoadData, which clears the table before refilling it, so each load replaces all
 * earlier entries. Each YSChannelInfo prices an owned channel by growing its price linearly with
 * the seconds since purchase.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class YSChannelDataManager {
	public static Dictionary<ChannelTypes, YSChannelInfo> m_channelInfoDict = new Dictionary<ChannelTypes, YSChannelInfo>();

	public static void LoadDataFile(string dataFilePath) {
		TextAsset allDataText = (TextAsset)Resources.Load(dataFilePath);
		LoadData(allDataText.text);
	}

	public static void LoadData(string data) {
		m_channelInfoDict.Clear();

		var json = (Hashtable)YSMiniJSON.JsonDecode(data);
		var channels = (ArrayList)json["Channels"];
		for (int i = 0; i < channels.Count; ++i) {
			var channelInfo = new YSChannelInfo();
			var channelInfoHash = (Hashtable)channels[i];
			channelInfo.m_channelType = (ChannelTypes)Enum.Parse(typeof(ChannelTypes), channelInfoHash["ChannelType"].ToString());
			channelInfo.m_unlockLevel = int.Parse(channelInfoHash["UnlockLevel"].ToString());
			channelInfo.m_price = long.Parse(channelInfoHash["Price"].ToString());
			// Percentages become fractions here, so a JSON value of 1 is stored as 0.01 per
			// second.
			channelInfo.m_valueIncreaseRatePerSec = float.Parse(channelInfoHash["ValueIncreasePercentagePerSec"].ToString()) * 0.01f;
			channelInfo.m_additionalTapBonusRate = float.Parse(channelInfoHash["AdditionalTapBonusPercentage"].ToString()) * 0.01f;

			// When a channel type repeats, the first entry stays and later ones are skipped.
			if (m_channelInfoDict.ContainsKey(channelInfo.m_channelType)) continue;
			m_channelInfoDict.Add(channelInfo.m_channelType, channelInfo);
		}
	}

	public static YSChannelInfo GetChannelInfo(ChannelTypes channelType) {
		// Returns null for a type not loaded, including before any load.
		return m_channelInfoDict.ContainsKey(channelType) ? m_channelInfoDict[channelType] : null;
	}
}

public class YSChannelInfo {
    public ChannelTypes m_channelType;
    public int m_unlockLevel;
    public double m_price;
    public float m_valueIncreaseRatePerSec;
    public float m_additionalTapBonusRate;

	public long GetSellPrice(DateTime boughtTime) {
		var timeSpan = DateTime.Now - boughtTime;
		// Example: price 1000, rate 0.01 and 60 seconds owned give 1000 + 1000 * 0.01 * 60 = 1600;
		// the cast drops any fraction.
		return (long)(this.m_price + this.m_price * m_valueIncreaseRatePerSec * timeSpan.TotalSeconds);
	}
}
