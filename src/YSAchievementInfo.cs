/*
 * Describes one achievement: its type, its check type and a level list that is created once and
 * filled by callers through the getter-only property.
 */
using System.Collections.Generic;

public class YSAchievementInfo
{
    private List<YSAchievementLevelInfo> m_levelInfoList = new List<YSAchievementLevelInfo>();

    public AchievementTypes AchievementType { get; set; }
    public AchievementCheckTypes CheckType { get; set; }

    public List<YSAchievementLevelInfo> LevelInfoList { get { return m_levelInfoList; } }
}
