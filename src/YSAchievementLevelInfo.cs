/// <summary>
/// One achievement level: a goal value, a reward value and Desc text.
/// </summary>
public class YSAchievementLevelInfo
{
    public double GoalValue { get; set; }
    public double RewardValue { get; set; }
    public string Desc { get; set; }
}
