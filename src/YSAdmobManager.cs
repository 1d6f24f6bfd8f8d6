using UnityEngine;
using admob;

public class YSAdmobManager : MonoBehaviour {
	public static YSAdmobManager Instance;
	public string bannerId;
	public string interstitialAdId;

	void Awake() {
		// The latest instance to wake replaces any earlier one in the static field.
		Instance = this;
		// Initialization runs in Awake so that the banner shown in Start comes after it.
		Admob.Instance().initAdmob(bannerId, interstitialAdId);//The argument are BANNER_ID and INTERSTITIAL_ID, both of them are optional.
	}

	void Start() {
    	// The banner is anchored at the bottom centre with a margin of 0 and named
    	// "defaultBanner".
    	Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.BOTTOM_CENTER, 0, "defaultBanner");//First argument is AdSize, second is AdPosition, third is margin.
	}
}
