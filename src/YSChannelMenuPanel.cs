/*
 * Builds the channel list once in Awake with nine rows, one for each channel type value from 0 to
 * 8. Each row is parented to the scroll content with its scale and position reset. Every active
 * child row is redrawn when the panel opens or when a row calls RefreshAll after a purchase or
 * sale.
 */
using UnityEngine;

public class YSChannelMenuPanel : YSPopUpPanel
{
	public static YSChannelMenuPanel Instance;
	public Object m_scrollItemPrefab;
	public Transform m_contentTransform;

	protected void Awake ()
	{
		base.Awake ();

		Instance = this;

		for (int i = 0; i < 9; i++) 
		{
			GameObject itemObject = (GameObject) Instantiate (m_scrollItemPrefab);
			itemObject.transform.SetParent (m_contentTransform);
			itemObject.transform.localScale = Vector3.one;
			itemObject.transform.localPosition = Vector3.zero;

			YSChannelMenuItem menuItem = itemObject.GetComponent<YSChannelMenuItem> ();
			menuItem.SetChannelInfo ((ChannelTypes)i);
			menuItem.RefreshAll ();
		}
	}

	public override void Open ()
	{
		base.Open ();

		RefreshAll ();
	}

	public void RefreshAll ()
	{
		YSMenuItem[] items = GetComponentsInChildren<YSMenuItem> ();

		foreach (YSMenuItem item in items) {
			item.RefreshAll ();
		}
	}
}
