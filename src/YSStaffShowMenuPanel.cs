/*
 * Pop-up that builds one staff-show row per StaffShowTypes value when it awakes. It refreshes its
 * rows on open and whenever a row buys or sells.
 */
using UnityEngine;
using UnityEngine.UI;

public class YSStaffShowMenuPanel : YSPopUpPanel
{
	public static YSStaffShowMenuPanel Instance;

	public Object m_scrollItemPrefab;
	public Transform m_contentTransform;

	#region Base
	protected void Awake()
	{
		base.Awake();

		Instance = this;

        for (int i = 0; i < (int)StaffShowTypes.Count; i++)
		{
			// Item i gets staff-show type i, so the prefab must carry a YSStaffShowMenuItem.
			GameObject item = (GameObject)GameObject.Instantiate(m_scrollItemPrefab);
			item.transform.SetParent(m_contentTransform);
			// SetParent keeps world placement by default, so scale and position are reset to the
			// parent's unit scale and origin.
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;

			YSStaffShowMenuItem staffItem = item.GetComponent<YSStaffShowMenuItem>();
			staffItem.SetStaffShowInfo((StaffShowTypes)i);
            staffItem.RefreshAll();
		}
	}

	public override void Open()
	{
		base.Open();

		RefreshAll();
	}

	public void RefreshAll()
	{
		// GetComponentsInChildren without includeInactive skips inactive rows, so those keep their
		// old display.
		YSMenuItem[] items = base.GetComponentsInChildren<YSMenuItem>();
		foreach (YSMenuItem item in items)
			item.RefreshAll();
	}
	#endregion
}
