/// <summary>
/// One row in the supporter shop. It is set up by SetSupporterInfo, and Update refreshes button
/// affordability every frame. RefreshAll has four states: bought (title shows level plus one, with
/// price and earnings taken from YSPlayerData lists by type index), type 0 unbought (always
/// buyable), later types (buyable once the previous supporter reaches m_nextSupporterUnlockLevel),
/// and locked. For example, with 29, supporter 2 opens when supporter 1 reaches 29, and the lock
/// text says 30. Buying deducts the price, marks the supporter bought, refreshes and opens the
/// story named type+"_Get", which must exist in StoryCodes or Enum.Parse throws. Levelling up also
/// reports the total supporter level to CheckAchievement.
/// </summary>
public class YSSupporterMenuItem : YSMenuItem
{
    public UnityEngine.UI.Image m_icon;
    public UnityEngine.UI.Image m_lockIcon;
    public UnityEngine.UI.Text m_titleText;
    public UnityEngine.UI.Text m_priceText;
    public UnityEngine.UI.Text m_earningText;
    public UnityEngine.UI.Button m_buyButton;
    public UnityEngine.UI.Button m_levelUpButton;
    public UnityEngine.AudioClip m_successFx;
    [UnityEngine.SerializeField]
    public UnityEngine.Sprite[] m_iconSpriteList;

    private SupporterTypes m_supporterType;
    private YSSupporterInfo m_info;

    private void Start()
    {
        RefreshAll();
    }

    private void Update()
    {
        Refresh();
    }

    public void SetSupporterInfo(SupporterTypes supporterType)
    {
        m_supporterType = supporterType;
        m_info = YSSupporterDataManager.GetSupporterInfo(m_supporterType);
        m_icon.sprite = m_iconSpriteList[(int)m_supporterType];
    }

    public void OnBuyButtonClicked()
    {
        if (YSPlayerData.m_money >= m_info.m_buyPrice)
        {
            YSPlayerData.ReduceMoney(m_info.m_buyPrice);
            YSPlayerData.BuySupporter(m_supporterType);
            YSSupporterMenuPanel.Instance.RefreshAll();
            YSMainSceneManager.Instance.RefreshSupporters();

            YSStoryDetailPanel.Instance.Open((StoryCodes)System.Enum.Parse(typeof(StoryCodes), m_supporterType.ToString() + "_Get"), YSLocalizationManager.GetText("Supporter." + m_supporterType.ToString() + ".Name"));

            YSSoundManager.Instance.PlayFx(m_successFx);
        }
    }

    public void OnLevelUpButtonClicked()
    {
        long price = YSPlayerData.SupporterLevelUpPriceList[(int)m_supporterType];

        if (YSPlayerData.m_money >= price)
        {
            YSPlayerData.ReduceMoney(price);
            YSPlayerData.LevelUpSupporter(m_supporterType);
            YSSupporterMenuPanel.Instance.RefreshAll();
            YSMainSceneManager.Instance.RefreshSupporters();

            YSPlayerData.CheckAchievement(AchievementTypes.TotalSupportersLevel, YSPlayerData.GetTotalSupportersLevel());

            if (YSPlayerData.GetSupporterLevel(m_supporterType) == YSGameManager.Instance.m_supporterLevelBreakLevel)
            {
            }

            YSSoundManager.Instance.PlayFx(m_successFx);
        }
    }

    override public void RefreshAll()
    {
        if (YSPlayerData.IsSupporterBought(m_supporterType))
        {
            m_titleText.text = YSLocalizationManager.GetText("Supporter." + m_supporterType.ToString() + ".Name") + " Lv." + (YSPlayerData.GetSupporterLevel(m_supporterType) + 1).ToString();

            m_buyButton.gameObject.SetActive(false);
            m_levelUpButton.gameObject.SetActive(true);

            m_priceText.text = YSLocalizationManager.GetText("Common.Price") + " : " + YSGlobal.GetMoneyString(YSPlayerData.SupporterLevelUpPriceList[(int)m_supporterType]);
            m_earningText.text = YSLocalizationManager.GetText("Common.EarningPerSec") + " : " + YSGlobal.GetMoneyString(YSPlayerData.SupporterEarningPerSecList[(int)m_supporterType]);
            m_lockIcon.enabled = false;
            m_boughtFrame.enabled = true;
            m_availableFrame.enabled = false;
        }
        else if ((int)m_supporterType == 0)
        {
            m_titleText.text = YSLocalizationManager.GetText("Supporter." + m_supporterType.ToString() + ".Name");

            m_buyButton.gameObject.SetActive(true);
            m_levelUpButton.gameObject.SetActive(false);

            m_priceText.text = YSLocalizationManager.GetText("Common.Price") + " : " + YSGlobal.GetMoneyString(m_info.m_buyPrice);
            m_earningText.text = string.Empty;
            m_lockIcon.enabled = false;
            m_boughtFrame.enabled = false;
            m_availableFrame.enabled = true;
        }
        else if (YSPlayerData.GetSupporterLevel((SupporterTypes)((int)m_supporterType - 1)) >= YSGameManager.Instance.m_nextSupporterUnlockLevel) //others are appear~
        {
            m_titleText.text = YSLocalizationManager.GetText("Supporter." + m_supporterType.ToString() + ".Name");

            m_buyButton.gameObject.SetActive(true);
            m_levelUpButton.gameObject.SetActive(false);

            m_priceText.text = YSLocalizationManager.GetText("Common.Price") + " : " + YSGlobal.GetMoneyString(m_info.m_buyPrice);
            m_earningText.text = string.Empty;
            m_lockIcon.enabled = false;
            m_boughtFrame.enabled = false;
            m_availableFrame.enabled = true;
        }
        else
        {
            m_titleText.text = string.Format(YSLocalizationManager.GetText("Common.NeedPrevSupporterLevelForUnlock"), YSLocalizationManager.GetText("Supporter." + ((SupporterTypes)((int)m_supporterType - 1)).ToString() + ".Name"), YSGameManager.Instance.m_nextSupporterUnlockLevel + 1);
            m_buyButton.gameObject.SetActive(false);
            m_levelUpButton.gameObject.SetActive(false);
            m_priceText.text = string.Empty;
            m_earningText.text = string.Empty;
            m_lockIcon.enabled = true;
            m_boughtFrame.enabled = false;
            m_availableFrame.enabled = false;
        }

        Refresh();
    }

    public void Refresh()
    {
        if (YSPlayerData.IsSupporterBought(m_supporterType))
        {
            if (YSPlayerData.m_money >= m_info.GetLevelUpPrice(YSPlayerData.GetSupporterLevel(m_supporterType)))
            {
                m_levelUpButton.interactable = true;
            }
            else
            {
                m_levelUpButton.interactable = false;
            }
        }
        else
        {
            if (YSPlayerData.m_money >= m_info.m_buyPrice)
            {
                m_buyButton.interactable = true;
            }
            else
            {
                m_buyButton.interactable = false;
            }
        }
    }
}
