using UnityEngine;

/// <summary>
/// 구글 애널리틱스 매니저: 씬의 각 기록을 플러그인에 넘김
/// </summary>
public class YSGAManager : MonoBehaviour
{
    public static YSGAManager Instance;

    public GoogleAnalyticsV4 m_googleAnalytics;

    private void Awake()
    {
        Instance = this;
    }

    public void LogScreen(string screenName)
    {
        m_googleAnalytics.LogScreen(screenName);
    }

    public void LogEvent(string category, string action, string label)
    {
        LogEvent(category, action, label, 0);
    }

    public void LogEvent(string category, string action, string label, long value)
    {
        m_googleAnalytics.LogEvent(category, action, label, value);
    }

    public void LogItem(ItemHitBuilder builder)
    {
        m_googleAnalytics.LogItem(builder);
    }

    public void LogTransaction(TransactionHitBuilder builder)
    {
        m_googleAnalytics.LogTransaction(builder);
    }
}
