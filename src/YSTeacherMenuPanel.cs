/// <summary>
/// Teacher shop popup. Awake instantiates nine prefab rows under m_contentTransform, for
/// TeacherTypes 0 to 8 in order, and resets each row's scale and position after reparenting. Each
/// row is set up and drawn at once. Open and RefreshAll redraw every active YSMenuItem found under
/// the panel, so the rows reflect current money and levels.
/// </summary>
public class YSTeacherMenuPanel : YSPopUpPanel
{
    public static YSTeacherMenuPanel Instance;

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

            YSTeacherMenuItem teacherMenuItem = go.GetComponent<YSTeacherMenuItem>();
            teacherMenuItem.SetTeacherInfo((TeacherTypes)i);
            teacherMenuItem.RefreshAll();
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
