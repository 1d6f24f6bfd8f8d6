/*
 * A configuration singleton placed in the scene. It exposes inspector values through getter
 * properties: store and country type, per-store info file URLs, starting money, fade times, share
 * and contact details, test switches and version numbers. It also has a few public tuning fields
 * that other scripts read directly. Awake publishes the component as Instance, and the rest of the
 * game reaches these settings through Instance. The store type chooses between the App Store and
 * Google Play URLs each time a URL property is read.
 */
using UnityEngine;

public class YSGameManager : MonoBehaviour
{
    public static YSGameManager Instance;

    /// <summary>
    /// Chooses which of each pair of store URLs AppInfoFileUrl and AssetInfoFileUrl return.
    /// </summary>
    [SerializeField]
    protected MarketTypes m_marketType;

    [SerializeField]
    protected SalesCountryTypes m_salesCountryType;

    [SerializeField]
    private string m_appVersionToShow;

    /// <summary>
    /// There is one URL per store, and only the one that matches m_marketType is read.
    /// </summary>
    [SerializeField]
    protected string m_appStorePlayAppInfoFileUrl, m_googlePlayAppInfoFileUrl;

    [SerializeField]
    protected string m_appStoreAssetInfoFileUrl, m_googlePlayAssetInfoFileUrl;

    [SerializeField]
    private long m_initialMoney;

    /// <summary>
    /// YSSupporterMenuItem compares a supporter's new level with this value right after each
    /// supporter level-up.
    /// </summary>
    public int m_supporterLevelBreakLevel = 19;
    /// <summary>
    /// The level the previous supporter must reach before the next one can be bought. The lock text
    /// shows this value plus one, so 29 is shown as 30.
    /// </summary>
    public int m_nextSupporterUnlockLevel = 29;
    public int m_supporterLevelToUnlockStaffShow = 29;
    public int[] m_heroStoryShowLevelList;
    public int[] m_subscriberCountForBadgeList;

    [SerializeField]
    private float m_sceneFadeInTime, m_sceneFadeOutTime;
    public int m_tapCountForGetSubscriber;

    public string m_couponCheckUrl;

    [SerializeField]
    private string m_facebookShareImageUrl;

    /// <summary>
    /// Contact
    /// </summary>
    [SerializeField]
    private string m_contactEmailAddress;

    [SerializeField]
    private string m_contactEmailTitle;

    /// <summary>
    /// For Test
    /// </summary>
    [SerializeField]
    private bool m_useLocalAssetForTest;

    [SerializeField]
    private bool m_deletePreviousPlayerDataForTest;

    [SerializeField]
    private bool m_startWithInfiniteMoneyForTest;

    [SerializeField]
    private bool m_skipLogoForTest;

    [SerializeField]
    private bool m_skipTitleSceneForTest;

    [SerializeField]
    private bool m_skipModeSelectSceneForTest;

    [SerializeField]
    private bool m_infiniteRewardByAdForTest;

    [SerializeField]
    private bool m_useItemToMeForTest;

    [SerializeField]
    private bool m_skipUnityAds;

    [SerializeField]
    private bool m_skipAdColony;
    /// <summary>
    /// End of For Test
    /// </summary>

    [SerializeField]
    private bool m_verifyImages;

    public string AppVersionToShow { get { return m_appVersionToShow; } }

    public MarketTypes MarketType { get { return m_marketType; } }
    public SalesCountryTypes SalesCountryType { get { return m_salesCountryType; } }

    /// <summary>
    /// AppStore returns the App Store URL. Every other market type falls back to the Google Play
    /// URL.
    /// </summary>
    public string AppInfoFileUrl
    {
        get
        {
            if (m_marketType == MarketTypes.AppStore)
            {
                return m_appStorePlayAppInfoFileUrl;
            }
            else
            {
                return m_googlePlayAppInfoFileUrl;
            }
        }
    }

    public string AssetInfoFileUrl
    {
        get
        {
            if (m_marketType == MarketTypes.AppStore)
            {
                return m_appStoreAssetInfoFileUrl;
            }
            else
            {
                return m_googlePlayAssetInfoFileUrl;
            }
        }
    }

    public long InitialMoney { get { return m_initialMoney; } }

    public float SceneFadeInTime { get { return m_sceneFadeInTime; } }

    public float SceneFadeOutTime { get { return m_sceneFadeOutTime; } }

    public string FacebookShareImageUrl { get { return m_facebookShareImageUrl; } }

    /// <summary>
    /// Contact
    /// </summary>
    public string ContactEmailAddress { get { return m_contactEmailAddress; } }

    public string ContactEmailTitle { get { return m_contactEmailTitle; } }


    // For Test
    public bool UseLocalAssetForTest { get { return m_useLocalAssetForTest; } }

    public bool DeletePreviousPlayerDataForTest { get { return m_deletePreviousPlayerDataForTest; } }

    public bool StartWithInfiniteMoneyForTest { get { return m_startWithInfiniteMoneyForTest; } }

    public bool SkipLogoForTest { get { return m_skipLogoForTest; } }

    public bool SkipTitleSceneForTest { get { return m_skipTitleSceneForTest; } }

    public bool SkipModeSelectSceneForTest { get { return m_skipModeSelectSceneForTest; } }

    public bool InfiniteRewardByAdForTest { get { return m_infiniteRewardByAdForTest; } }

    public bool UseItemToMeForTest { get { return m_useItemToMeForTest; } }

    public bool SkipUnityAds { get { return m_skipUnityAds; } }

    public bool SkipAdColony { get { return m_skipAdColony; } }

    public bool VerifyImages { get { return m_verifyImages; } }

    /// <summary>
    /// This is an auto-property, so Unity does not serialize it. It starts false each time this
    /// component is created.
    /// </summary>
    public bool IsAleadyCombackNotificationRegistered
    {
        get;
        set;
    }

    [SerializeField]
    protected int m_appExecuteVersion;
    [SerializeField]
    protected int m_photonConnectVersion;

    public int AppExecuteVersion { get { return m_appExecuteVersion; } }
    public int PhotonConnectVersion { get { return m_photonConnectVersion; } }

    /// <summary>
    /// Publishes this component as Instance. Any script that reads Instance before this runs sees
    /// null, and a second copy would replace the first.
    /// </summary>
    private void Awake()
    {
        Instance = this;
    }
}
