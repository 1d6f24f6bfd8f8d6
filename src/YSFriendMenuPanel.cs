/*
 * Friend upgrade popup. Awake creates four YSFriendMenuItem rows from a prefab under the scroll
 * content, with upgrade types 0 to 3. Open re-runs RefreshAll on every YSMenuItem child so their
 * texts are current each time the panel is shown.
 */
using UnityEngine;

public class YSFriendMenuPanel : YSPopUpPanel
{
    public static YSFriendMenuPanel Instance;

    public Object m_scrollItemPrefab;
    public Transform m_contentTransform;

    protected void Awake()
    {
        base.Awake();

        Instance = this;

        for (int i = 0; i < 4; i++)
        {
            GameObject obj = (GameObject)GameObject.Instantiate(m_scrollItemPrefab);
            obj.transform.SetParent(m_contentTransform);
            // Scale and position are reset after SetParent so each row keeps the prefab's size at
            // the content's origin.
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            YSFriendMenuItem item = obj.GetComponent<YSFriendMenuItem>();
            item.m_upgradeType = (FriendUpgradeTypes)i;
            item.RefreshAll();
        }
    }

    public override void Open()
    {
        base.Open();

        YSMenuItem[] menuItemList = this.GetComponentsInChildren<YSMenuItem>();

        foreach (YSMenuItem item in menuItemList)
        {
            item.RefreshAll();
        }
    }
}
