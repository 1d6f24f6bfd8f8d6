/*
 * Loads achievement definitions from JSON text into a static dictionary keyed by achievement type
 * and looks them up by that key. LoadDataFile reads a Resources text asset and passes its text to
 * LoadData, which clears the dictionary, then builds each entry with its list of levels.
 * GetAchievmentInfo returns null before any load or for a type absent from the data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class YSAchievementDataManager {
    static public Dictionary<AchievementTypes, YSAchievementInfo> m_achievementInfoDict = new Dictionary<AchievementTypes, YSAchievementInfo>();

    static public YSAchievementInfo GetAchievmentInfo(AchievementTypes achievementCode) {
        if(m_achievementInfoDict.ContainsKey(achievementCode)) {
            return m_achievementInfoDict[achievementCode];
        }
        return null;
    }

    static public void LoadDataFile(string dataFilePath) {
        TextAsset jsonDataFile = (TextAsset)Resources.Load(dataFilePath);

        LoadData(jsonDataFile.text);
    }

    static public void LoadData(string data) {
        m_achievementInfoDict.Clear();

        // The root must be an object holding an "Achievements" array; the casts throw otherwise.
        Hashtable resultHashtable = (Hashtable)YSMiniJSON.JsonDecode(data);
        ArrayList itemArrayList = (ArrayList)resultHashtable["Achievements"];

        for(int i = 0; i < itemArrayList.Count; i++) {
            Hashtable achievementItemTable = (Hashtable)itemArrayList[i];

            YSAchievementInfo item = new YSAchievementInfo();
            // Enum.Parse throws if the text does not name an AchievementTypes member, aborting the
            // rest of the load.
            item.AchievementType = (AchievementTypes)System.Enum.Parse(typeof(AchievementTypes), achievementItemTable["AchievementType"].ToString());
            item.CheckType = (AchievementCheckTypes)System.Enum.Parse(typeof(AchievementCheckTypes), achievementItemTable["CheckType"].ToString());

            ArrayList itemLevelArrayList = (ArrayList)achievementItemTable["Levels"];

            for(int j = 0; j < itemLevelArrayList.Count; j++) {
                Hashtable levelItemTable = (Hashtable)itemLevelArrayList[j];
                // Levels are appended in file order, so list index follows the JSON array order.
                YSAchievementLevelInfo levelInfo = new YSAchievementLevelInfo() {
                    GoalValue = float.Parse(levelItemTable["GoalValue"].ToString()),
                    RewardValue = double.Parse(levelItemTable["RewardValue"].ToString())
                };
                item.LevelInfoList.Add(levelInfo);
            }

            // On a duplicate type the first entry wins; later ones are parsed and then discarded.
            if(m_achievementInfoDict.ContainsKey(item.AchievementType) == true) { continue; }

            m_achievementInfoDict.Add(item.AchievementType, item);
        }
    }
}
