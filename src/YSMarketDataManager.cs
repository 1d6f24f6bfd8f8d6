/*
 * Builds two static URL tables, rating and install, keyed by market and sales country, from a JSON
 * text resource. The JSON needs RatingURL and InstallURL objects, each holding one object per
 * market name with a URL per country name. Both tables are cleared on load and filled for every
 * market and country pair, and the getters fall back to an empty string for absent pairs.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class YSMarketDataManager {
	public static Dictionary<YSMarketKey, string> m_ratingUrlDict = new Dictionary<YSMarketKey, string>();
	public static Dictionary<YSMarketKey, string> m_installUrlDict = new Dictionary<YSMarketKey, string>();

	public static void LoadData(string dataFilePath) {
		TextAsset allDataText = (TextAsset)Resources.Load(dataFilePath, typeof(TextAsset));
		LoadData(allDataText);
	}

	public static void LoadData(TextAsset allDataText) {
		m_ratingUrlDict.Clear();
		m_installUrlDict.Clear();

		var json = (Hashtable)YSMiniJSON.JsonDecode(allDataText.text);
		var ratingUrlJson = (Hashtable)json["RatingURL"];

		// Casting the loop index to the enum visits every name only when the enum values run from
		// 0 up to count minus one.
		for (int i = 0; i < Enum.GetNames(typeof(MarketTypes)).Length; ++i) {
			for (int j = 0; j < Enum.GetNames(typeof(SalesCountryTypes)).Length; ++j) {
				// A market or country missing from the JSON makes this line throw, stopping the
				// load with the tables partly filled.
				var marketUrl = ((Hashtable)ratingUrlJson[((MarketTypes)i).ToString()])[((SalesCountryTypes)j).ToString()].ToString();
				var key = new YSMarketKey((MarketTypes)i, (SalesCountryTypes)j);

				if (m_ratingUrlDict.ContainsKey(key)) continue;
				m_ratingUrlDict.Add(key, marketUrl);
			}
		}

		var installUrlJson = (Hashtable)json["InstallURL"];

		for (int i = 0; i < Enum.GetNames(typeof(MarketTypes)).Length; ++i) {
			for (int j = 0; j < Enum.GetNames(typeof(SalesCountryTypes)).Length; ++j) {
				// Install URLs need the same complete market and country layout as the rating URLs
				// above.
				var marketUrl = ((Hashtable)installUrlJson[((MarketTypes)i).ToString()])[((SalesCountryTypes)j).ToString()].ToString();
				var key = new YSMarketKey((MarketTypes)i, (SalesCountryTypes)j);

				if (m_installUrlDict.ContainsKey(key)) continue;
				m_installUrlDict.Add(key, marketUrl);
			}
		}
	}

	public static string GetRatingUrl(MarketTypes marketType, SalesCountryTypes countryType) {
		string url = string.Empty;
		YSMarketKey key = new YSMarketKey(marketType, countryType);
		if (!m_ratingUrlDict.ContainsKey(key)) return url;
		url = m_ratingUrlDict[key];
		return url;
	}

	public static string GetInstallUrl(MarketTypes marketType, SalesCountryTypes countryType) {
		string url = string.Empty;
		YSMarketKey key = new YSMarketKey(marketType, countryType);
		if (!m_installUrlDict.ContainsKey(key)) return url;
		url = m_installUrlDict[key];
		return url;
	}
}
