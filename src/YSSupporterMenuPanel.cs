/// <summary>
/// Supporter shop popup. Awake builds nine rows from the prefab under m_contentTransform, one for
/// each SupporterTypes value from 0 to 8, and draws each row immediately. Scale and position are
/// reset because SetParent keeps world transform values. Open and RefreshAll redraw every active
/// YSMenuItem beneath the panel, so a purchase in one row updates the unlock state of the next.
/// </summary>
public class YSSupporterMenuPanel : YSPopUpPanel
{
    public static YSSupporterMenuPanel Instance;

    public UnityEngine.Object m_scrollItemPrefab;
    public UnityEngine.Transform m_contentTransform;

    protected void Awake()
    {
        base.Awake();

        Instance = this;

        for (int i = 0; i < 9; ++i)
        {
            UnityEngine.GameObject go = UnityEngine.Object.Instantiate(m_scrollItemPrefab) as UnityEngine.GameObject;
            go.transform.SetParent(m_contentTransform);
            go.transform.localScale = UnityEngine.Vector3.one;
            go.transform.localPosition = UnityEngine.Vector3.zero;

            YSSupporterMenuItem supporterMenuItem = go.GetComponent<YSSupporterMenuItem>();
            supporterMenuItem.SetSupporterInfo((SupporterTypes)i);
            supporterMenuItem.RefreshAll();
        }
    }

    override public void Open()
    {
        base.Open();

        RefreshAll();
    }

    public void RefreshAll()
    {
        YSMenuItem[] menuItemArray = GetComponentsInChildren<YSMenuItem>();

        for (int i = 0; i < menuItemArray.Length; ++i)
        {
            menuItemArray[i].RefreshAll();
        }
    }
}
