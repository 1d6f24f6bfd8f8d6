/*
 * Popup with no behaviour of its own beyond YSPopUpPanel; Awake only publishes it through
 * Instance.
 */
using UnityEngine;

public class YSLoadingLockPanel : YSPopUpPanel
{
	public static YSLoadingLockPanel Instance;

	protected void Awake()
	{
		base.Awake();
		Instance = this;
	}
}
