/*
 * Pop-up that refreshes every active menu item placed under it when it opens; it builds no items
 * itself.
 */
using UnityEngine;

public class YSStockMenuPanel : YSPopUpPanel
{
	public static YSStockMenuPanel Instance;

	#region Base
	protected void Awake()
	{
		base.Awake();

		Instance = this;
	}

	public override void Open()
	{
		base.Open();

		YSMenuItem[] items = base.GetComponentsInChildren<YSMenuItem>();
		foreach (YSMenuItem item in items)
			item.RefreshAll();
	}
	#endregion
}
