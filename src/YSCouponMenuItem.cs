using UnityEngine;

public class YSCouponMenuItem : MonoBehaviour
{
	public YSCouponMenuItem ()
	{
	}

	public void OnInputButtonClicked ()
	{
		YSCouponPanel.Instance.Open ();
	}
}
