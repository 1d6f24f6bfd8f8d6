/*
 * Row button that opens the coupon entry panel.
 */
using UnityEngine;

public class YSCouponMenuItem : MonoBehaviour
{
	public void OnInputButtonClicked ()
	{
		YSCouponPanel.Instance.Open ();
	}
}
