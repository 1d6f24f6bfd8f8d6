/*
 * Parses skill definitions from the Skills array of a JSON text resource into YSSkillInfo objects
 * held in a static table keyed by SkillTypes. LoadData clears the table first, so each load
 * replaces prior entries; later duplicates of a skill type are skipped and the first is kept.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class YSHeroDataManager {
	public static Dictionary<SkillTypes, YSSkillInfo> m_passiveInfoDict = new Dictionary<SkillTypes, YSSkillInfo>();

	public static void LoadDataFile(string dataFilePath)
	{
		TextAsset allDataText = (TextAsset)Resources.Load(dataFilePath);
		LoadData(allDataText.text);
	}

	public static void LoadData(string data) {
		m_passiveInfoDict.Clear();

		var json = (Hashtable)YSMiniJSON.JsonDecode(data);
		var upgrades = (ArrayList)json["Skills"];
		for (int i = 0; i < upgrades.Count; ++i) {
			var upgradeInfo = new YSSkillInfo();
			var upgradeInfoHash = (Hashtable)upgrades[i];
			upgradeInfo.m_skillType = (SkillTypes)Enum.Parse(typeof(SkillTypes), upgradeInfoHash["SkillType"].ToString());
			upgradeInfo.m_unlockPrice = long.Parse(upgradeInfoHash["UnlockPrice"].ToString());
			upgradeInfo.m_baseLevelUpPrice = long.Parse(upgradeInfoHash["BaseLevelUpPrice"].ToString());
			
			if (m_passiveInfoDict.ContainsKey(upgradeInfo.m_skillType)) continue;
			m_passiveInfoDict.Add(upgradeInfo.m_skillType, upgradeInfo);
		}
	}

	/// <summary>
	/// Returns null for a skill type absent from the loaded data.
	/// </summary>
	public static YSSkillInfo GetHeroPassiveInfo(SkillTypes upgradeType) {
		return m_passiveInfoDict.ContainsKey(upgradeType) ? m_passiveInfoDict[upgradeType] : null;
	}
}
