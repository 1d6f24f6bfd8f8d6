using UnityEngine;
using Nas;

/// <summary>
/// offwall 이벤트 핸들러(NAS)
/// </summary>
public class YSOffwallHandler : EventHandler {
	/// <summary>
	/// 월 닫기
	/// </summary>
	public override void OnNASWallClose ()
	{
		// All handlers check the manager instance first, because callbacks can arrive when no
		// manager is present.
		if (YSOffwallManager.Instance)
			YSOffwallManager.Instance.closeUI ();
	}

	/// <summary>
	/// NAS 리워드가 성공했을 경우 불러지는 유저포인트 API CALLBACK
	/// </summary>
	/// <param name="point">포인트</param>
	/// <param name="unit">포인트 단위</param>
	public override void OnUserPointSuccess(int point, string unit) {
		// A point total of zero or less ends the chain here and consumes nothing.
		if(point <= 0)
            return;
		// The full point total is passed on to be spent as a purchase count.
		if (YSOffwallManager.Instance)
			YSOffwallManager.Instance.NASReward_UsePoint (point);
	}

	/// <summary>
	/// 포인트 조회 실패 시 호출됨
	/// </summary>
	/// <param name="code"></param>
	public override void OnUserPointError(int code) {
        // All failure callbacks show the same localized error dialog.
        OnDialog(YSLocalizationManager.GetText("Dialog.OffwallRewared.Error"));
    }

	/// <summary>
	/// 포인트 사용 성공 시 불러지는 유저포인트API CALLBACK
	/// </summary>
	/// <param name="itemId">아이템 ID</param>
	/// <param name="purchaseCount">구매개수</param>
	/// <param name="point">사용 및 지불하기 위한 포인트</param>
	public override void OnPurchaseItemSuccess(string itemId, int purchaseCount, int point, string unit) {
		// Mana is granted for the purchase count that the plugin confirms, not for the points
		// queried earlier.
		if (YSOffwallManager.Instance)
			YSOffwallManager.Instance.NASReward_Success (purchaseCount);
	}

	/// <summary>
	/// 보유한 포인트가 부족하기 때문에 포인트 차감 실패
	/// </summary>
	/// <param name="itemId">아이템 ID</param>
	/// <param name="purchaseCount">구매개수</param>
	public override void OnPurchaseItemNotEnoughPoint(string itemId, int purchaseCount) {
        OnDialog(YSLocalizationManager.GetText("Dialog.OffwallRewared.Error"));
    }

	/// <summary>
	/// 포인트 차감 실패 (주로 네트워크 에러)
	/// </summary>
	/// <param name="itemId">아이템 ID</param>
	/// <param name="purchaseCount">구매개수</param>
	/// <param name="errorCode">에러코드<br>1 : 사용자 정보 없음(UUID)<br>500 : 서버 오류</param>
	public override void OnPurchaseItemError(string itemId, int purchaseCount, int errorCode) {
        OnDialog(YSLocalizationManager.GetText("Dialog.OffwallRewared.Error"));
    }

    private void OnDialog(string msg)
    {
        YSDialogPanel.Instance.Open(
        YSLocalizationManager.GetText("Dialog.OffwallRewared.Title"),
        msg,
        YSLocalizationManager.GetText("Dialog.OK"), null);
    }
}
