/*
 * Parses teacher definitions from the Teachers array of a JSON text resource into a static table
 * keyed by TeacherTypes, cleared on every load. Each YSTeacherInfo computes earning per second and
 * level-up price from its base values with the same formulas YSSupporterInfo uses.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class YSTeacherDataManager {
    public static Dictionary<TeacherTypes, YSTeacherInfo> m_teacherInfoDict = new Dictionary<TeacherTypes, YSTeacherInfo>();

	public static void LoadDataFile(string dataFilePath)
	{
		TextAsset allDataText = (TextAsset)Resources.Load(dataFilePath);
		LoadData(allDataText.text);
	}

	public static void LoadData(string data) {
		m_teacherInfoDict.Clear();

		var json = (Hashtable)YSMiniJSON.JsonDecode(data);
		var teachers = (ArrayList)json["Teachers"];
		for (int i = 0; i < teachers.Count; ++i) {
			var teacherInfo = new YSTeacherInfo();
			var teacherInfoHash = (Hashtable)teachers[i];
			teacherInfo.m_teacherType = (TeacherTypes)Enum.Parse(typeof(TeacherTypes), teacherInfoHash["TeacherType"].ToString());
			teacherInfo.m_unlockPrice = long.Parse(teacherInfoHash["UnlockPrice"].ToString());
			teacherInfo.m_baseLevelUpPrice = long.Parse(teacherInfoHash["BaseLevelUpPrice"].ToString());
			teacherInfo.m_baseEarningPerSec = long.Parse(teacherInfoHash["BaseEarningPerSec"].ToString());

			// A repeated teacher type keeps its first entry, and lookups of absent types return
			// null.
			if (m_teacherInfoDict.ContainsKey(teacherInfo.m_teacherType)) continue;
			m_teacherInfoDict.Add(teacherInfo.m_teacherType, teacherInfo);
		}
	}

	public static YSTeacherInfo GetTeacherInfo(TeacherTypes teacherType) {
		return m_teacherInfoDict.ContainsKey(teacherType) ? m_teacherInfoDict[teacherType] : null;
	}
}

public class YSTeacherInfo {
    public TeacherTypes m_teacherType;
    public long m_baseLevelUpPrice;
    public long m_unlockPrice;
    public long m_baseEarningPerSec;

    /// <summary>
    /// Base 8 at level 2 earns 8 + 16 = 24 per second.
    /// </summary>
    public long GetEarningPerSec(int level) {
    	return m_baseEarningPerSec + m_baseEarningPerSec * level;
    }

	public long GetLevelUpPrice(int level) {
		return RecursiveSumLevelUpPrice(level, m_baseLevelUpPrice);
	}

	/// <summary>
	/// Level 0 returns the base; each step down adds a truncated share that grows with level, so
	/// base 500 at level 1 adds 500 * 0.02 = 10 to give 510.
	/// </summary>
	private long RecursiveSumLevelUpPrice(int level, long value) {
        if(level == 0) return value;
		return RecursiveSumLevelUpPrice(level - 1, value + (long)(value * (0.02f * level + 0.00021f * ((level - 1) * level))));
	}
}
