/*
 * Parses story definitions, each a code with a page count, from the Stories array of a JSON text
 * resource into a static table keyed by StoryCodes, cleared on every load. YSStoryPageInfo is a
 * separate page record that this loader does not create.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class YSStoryDataManager {
	public static Dictionary<StoryCodes, YSStoryInfo> m_storyInfoDict = new Dictionary<StoryCodes, YSStoryInfo>();

	public static void LoadDataFile(string dataFilePath) {
		TextAsset allDataText = (TextAsset)Resources.Load(dataFilePath);
		LoadData(allDataText.text);
	}

	public static void LoadData(string data) {
		m_storyInfoDict.Clear();

		var json = (Hashtable)YSMiniJSON.JsonDecode(data);
		var stories = (ArrayList)json["Stories"];
		for (int i = 0; i < stories.Count; ++i) {
			var storyInfo = new YSStoryInfo();
			var storyInfoHash = (Hashtable)stories[i];
			storyInfo.m_storyCode = (StoryCodes)Enum.Parse(typeof(StoryCodes), storyInfoHash["StoryCode"].ToString());
			storyInfo.m_pageCount = int.Parse(storyInfoHash["PageCount"].ToString());

			// A repeated story code keeps its first entry; lookups of absent codes return null.
			if (m_storyInfoDict.ContainsKey(storyInfo.m_storyCode)) continue;
			m_storyInfoDict.Add(storyInfo.m_storyCode, storyInfo);
		}
	}

	public static YSStoryInfo GetStoryInfo(StoryCodes storyCode) {
		return m_storyInfoDict.ContainsKey(storyCode) ? m_storyInfoDict[storyCode] : null;
	}
}

public class YSStoryInfo {
    public StoryCodes m_storyCode;
    public int m_pageCount;
}

public class YSStoryPageInfo {
    public string m_pageId;
    public bool m_isEnd;

    /// <summary>
    /// Only the id is set; m_isEnd starts false.
    /// </summary>
    public YSStoryPageInfo(string pageId) {
        this.m_pageId = pageId;
    }
}
