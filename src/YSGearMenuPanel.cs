/*
 * Gear shop popup. Awake instantiates nine YSGearMenuItem rows, one for each GearTypes value 0 to
 * 8, and gives each its type before its first RefreshAll. Open refreshes all YSMenuItem children.
 */
using UnityEngine;

public class YSGearMenuPanel : YSPopUpPanel
{
	public static YSGearMenuPanel Instance;

	public Object m_scrollItemPrefab;
	public Transform m_contentTransform;

	protected void Awake()
	{
		base.Awake ();	

		Instance = this;

		for (int i = 0; i < 9; i++)
		{
			GameObject obj = (GameObject)GameObject.Instantiate (m_scrollItemPrefab);
			obj.transform.SetParent (m_contentTransform);
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			YSGearMenuItem item = obj.GetComponent<YSGearMenuItem> ();
			item.SetGearInfo ((GearTypes)i);
			item.RefreshAll ();
		}
	}

	public override void Open()
	{
		base.Open();

		RefreshAll();
	}

	public void RefreshAll()
	{
		// GetComponentsInChildren skips inactive objects by default, so only active rows are
		// refreshed.
		YSMenuItem[] menuItemList = this.GetComponentsInChildren<YSMenuItem>();

		foreach (YSMenuItem item in menuItemList)
		{
			item.RefreshAll();
		}
	}
}
