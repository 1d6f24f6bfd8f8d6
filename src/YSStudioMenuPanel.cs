/// <summary>
/// Studio shop popup. Awake creates nine rows from m_scrollItemPrefab under m_contentTransform and
/// gives them StudioTypes 0 through 8 in order, so the enum and each row's icon list need at least
/// nine entries. Scale and position are reset after SetParent because reparenting keeps world
/// values. Open and RefreshAll redraw every active YSMenuItem under the panel.
/// </summary>
public class YSStudioMenuPanel : YSPopUpPanel
{
    public static YSStudioMenuPanel Instance;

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

            YSStudioMenuItem studioMenuItem = go.GetComponent<YSStudioMenuItem>();
            studioMenuItem.SetStudioInfo((StudioTypes)i);
            studioMenuItem.RefreshAll();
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
