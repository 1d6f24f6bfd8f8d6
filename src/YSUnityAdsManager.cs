using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// 광고 매니저 - 유니티 광고 사용
/// </summary>
public class YSUnityAdsManager : YSAdManager
{
    #region Singleton and Components
    public static YSUnityAdsManager Instance;//static Instance of YSUnityAdsManager which allows it to be accessed by any other script.
    #endregion

    /// <summary>
    /// Unity Ads implementation of YSAdManager, filling the reward callbacks it inherits.
    /// </summary>
    protected void Awake()
    {
        base.Awake();

        Instance = this;
    }

    #region
    //현재 준비된 광고가 있는지 확인
    public bool IsReadyNormalVideoAd()
    {
        return Advertisement.IsReady();
    }

    //준비된 광고 보여줌 준비되지 않으면 보여주지 않기 때문에 표시됐는지의 여부를 반환함
    public bool ShowNormalVideoAd()
    {
        if (IsReadyNormalVideoAd())
        {
            // True means the show was requested. The outcome of a normal ad is never observed.
            Advertisement.Show();

            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion

    #region Reward
    //광고 준비여부를 체크
    public bool IsReadyRewardVideoAd()
    {
        return Advertisement.IsReady("rewardedVideo");
    }

    public bool IsShowing()
    {
        return Advertisement.isShowing;
    }


    //보상형 광고 보여줌
    public bool ShowRewardVideoAd(AdCallback finishCallback, AdCallback failedCallback)
    {

        if (IsReadyRewardVideoAd())
        {

            // Clearing first leaves only this call's callbacks, so handlers from an earlier
            // request never fire for this ad.
            OnRewardVideoAdFinished = null;
            OnRewardVideoAdFinished += finishCallback;

            OnRewardVideoAdSkippedOrFailed = null;
            OnRewardVideoAdSkippedOrFailed += failedCallback;

            ShowOptions options = new ShowOptions();
            options.resultCallback = RewardVideoAdResultHandler;

            // The placement name must match the one checked in IsReadyRewardVideoAd.
            Advertisement.Show("rewardedVideo", options);
           
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion

    //결과 됐을 때 처리
    private void RewardVideoAdResultHandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                {
                    if (OnRewardVideoAdFinished != null)
                        OnRewardVideoAdFinished();
                }
                break;
            // Skipped and failed share one callback, so only Finished should grant the reward.
            case ShowResult.Skipped:
                {
                    if (OnRewardVideoAdSkippedOrFailed != null)
                        OnRewardVideoAdSkippedOrFailed();
                }
                break;
            case ShowResult.Failed:
                {
                    if (OnRewardVideoAdSkippedOrFailed != null)
                        OnRewardVideoAdSkippedOrFailed();
                }
                break;
            // Any other result invokes neither callback.
            default:
                break;
        }
    }
}
